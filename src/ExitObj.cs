/*
 * Keeps the cursor confined to the window each frame and quits the application when Escape is
 * pressed.
 */
using UnityEngine;

public class ExitObj : MonoBehaviour
{
    void Update()
    {
        Cursor.lockState = CursorLockMode.Confined;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
