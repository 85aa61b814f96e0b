/*
 * Empty MonoBehaviour base class that TransitionAlpha derives from; it adds no behaviour of its
 * own.
 */
using UnityEngine;

public class BaseTween : MonoBehaviour
{
    public BaseTween()
    {

    }
}
