using UnityEngine;

/// <summary>
/// The lock overlays of a level button; LevelSelection hides both once the level is unlocked.
/// </summary>
public class ItemPlaceHolder : MonoBehaviour
{
    public GameObject lockedScreen;
    public GameObject lockImage;
}
