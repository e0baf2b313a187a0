using UnityEngine;

/// <summary>
/// The values the spawners give each car; the driving code is not among these scripts.
/// </summary>
public class TrafficCarMovement : MonoBehaviour
{
    public float forwardForce;
    public int currentLane;
}
