using UnityEngine;

public class CameraMover : MonoBehaviour
{
    /// <summary>
    /// Index through currentPosition; other scripts switch views by changing it.
    /// </summary>
    [SerializeField] private Transform[] cameraPositions; // Array of predefined positions for the camera

    public float cameraSpeed = 5f; // Speed at which the camera moves

    public float cameraRotationSpeed = 5f; // Speed at which the camera rotates

    public int currentPosition = 0; // Current index of the camera position

    public bool inPosition = true;

    void Update()
    {
        // Check if the current position index is within bounds
        if (currentPosition >= 0 && currentPosition < cameraPositions.Length)
        {
            // Distance to the target position
            float difference = Vector3.Distance(transform.position, cameraPositions[currentPosition].position);

            // Smoothly move camera to the target position
            if (difference > 0.01f)
            {
                inPosition = false;
                // Lerp with deltaTime times speed eases in: each frame covers a share of the
                // remaining gap, about 8% at 60 fps with speed 5.
                transform.position = Vector3.Lerp(transform.position, cameraPositions[currentPosition].position, Time.deltaTime * cameraSpeed);
                transform.rotation = Quaternion.Lerp(transform.rotation, cameraPositions[currentPosition].rotation, Time.deltaTime * cameraRotationSpeed);
            }

            // inPosition turns true within 2 units, well before the camera stops at 0.01.
            if (difference < 2.0f)
            {
                inPosition = true;
            }
        }
        else
        {
            Debug.LogWarning("Current position index is out of bounds.");
        }

    }

    /// <summary>
    /// Snaps with no bounds check, so an out-of-range index throws here.
    /// </summary>
    public void ImmediateMove()
    {
        transform.position = cameraPositions[currentPosition].position;
        transform.rotation = cameraPositions[currentPosition].rotation;
    }

}
