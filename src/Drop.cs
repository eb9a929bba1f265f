/*
 * Logs a message when DropApp is called and does nothing else.
 */
using UnityEngine;

public class Drop : MonoBehaviour {
    public void DropApp()
    {
        Debug.Log("Dropped");
    }
}
