using UnityEngine;

/// <summary>
/// Leapfrogs all tagged level colliders one section ahead when the player passes this trigger.
/// </summary>
public class RoadColliderMover : MonoBehaviour
{
    // this script will be destroyed with the level

    private Transform[] colliders;
    private const float levelLength = 198.5f;
    private bool disableTrigger;

    /// <summary>
    /// Collects every LevelCollider in the scene once at start, so colliders in sections spawned
    /// later are not in this array.
    /// </summary>
    private void Start()
    {
        // find all level colliders so their positions can be moved
        GameObject[] colliderObjects = GameObject.FindGameObjectsWithTag("LevelCollider");

        // make transforms to move
        colliders = new Transform[colliderObjects.Length];
        for (int i=0; i<colliderObjects.Length; i++)
        {
            colliders[i] = colliderObjects[i].transform;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // detects the player
        if (other.CompareTag("Player"))
        {
            // disable trigger
            if (disableTrigger) return;
            // Guards against moving the colliders twice, which would push them two sections ahead.
            disableTrigger = true;

            // move colliders
            MoveColliders();
        }
    }

    private void MoveColliders()
    {
        // move all collider transforms forwards by the level length
        foreach (Transform t in colliders)
        {
            Vector3 pos = t.position;
            // Must match the road section length, or the colliders drift out of step with the
            // spawned sections.
            pos.z += levelLength;
            t.position = pos;
        }
    }
}
