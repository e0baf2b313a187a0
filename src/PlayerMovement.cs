using UnityEngine;

/// <summary>
/// Only the sound flag the menus set; the driving code is not among these scripts.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public bool pauseSound;
}
