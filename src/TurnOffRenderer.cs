/*
 * Hides this object's renderer once at start, leaving the object otherwise active.
 */
using UnityEngine;

public class TurnOffRenderer : MonoBehaviour
{
    void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
