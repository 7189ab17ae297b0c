/*
 * Hands out the inspector-set prefab for InteractWithObjects to spawn.
 */
using UnityEngine;

public class GiveObject : MonoBehaviour
{
    [SerializeField] GameObject designatedObject;

    public GameObject assignedObject()
    {
        return designatedObject;
    }
}
