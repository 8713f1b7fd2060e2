/*
 * Keeps the cursor in the lock state chosen by LockCursor or UnlockCursor. The state is reapplied
 * every frame, so any other change to Cursor.lockState is overwritten on the next Update.
 */
using UnityEngine;

public class CursorHelper : MonoBehaviour {
    bool locked = false;
    public void LockCursor() {
        locked = true;
    }

    public void UnlockCursor() {
        locked = false;
    }

    void Update() {
        if (locked) {
            Cursor.lockState = CursorLockMode.Locked;
        }
        else {
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
