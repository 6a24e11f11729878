/*
 * Logs a message when Interact is called, as Player does on raycast hits.
 */
using UnityEngine;

public class ClearCounter : MonoBehaviour
{
    public void Interact()
    {
        Debug.Log("interact!!");
    }
}
