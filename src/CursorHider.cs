/*
 * Hides and locks the cursor after one second without mouse motion, and shows it whenever the
 * mouse moves, which also clears the menu's current button highlight; with unlock set, the cursor
 * stays shown.
 */
using UnityEngine;

public class CursorHider : MonoBehaviour
{
    private float lastMouseMoveTime;
    [SerializeField] private MenuScript menuScript;
    public bool unlock = false;

    private void Start()
    {
        if (unlock)
        {
            // Unlock the cursor initially
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            lastMouseMoveTime = Time.time - 3f;
        }
        else
        {
            // Lock the cursor initially
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            // Backdated three seconds so the one-second idle check already passes on the first
            // frame.
            lastMouseMoveTime = Time.time - 3f;
        }
       
    }

    private void Update()
    {
        if (!Mathf.Approximately(Input.GetAxis("Mouse X"), 0f) || !Mathf.Approximately(Input.GetAxis("Mouse Y"), 0f))
        {
            // Unlock the cursor if the mouse is moved
            UnlockCursor();
            lastMouseMoveTime = Time.time;
        }

        // With unlock set, the cursor is never relocked here.
        if (!unlock && Time.time - lastMouseMoveTime >= 1f)
        {
            // Lock the cursor after 1 second of inactivity
            LockCursor();
        }
    }

    public void LockCursor()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void UnlockCursor()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        // Requires menuScript and its currentButton to be assigned.
        menuScript.currentButton.UnHighlight();
    }
}
