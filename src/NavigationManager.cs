/*
 * Holds named navigation stacks as non-generic Stack objects keyed by string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NavigationManager
{
	public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
