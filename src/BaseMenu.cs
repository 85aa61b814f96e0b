using UnityEngine;

/// <summary>
/// Base of every menu; MenuManager records the state each open menu was pushed for.
/// </summary>
public class BaseMenu : MonoBehaviour
{
    public GameManager.GameState state;
}
