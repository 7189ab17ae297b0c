/*
 * After a first contact with an object of a listed tag, physics between that collider and this one
 * is ignored from then on.
 */
using UnityEngine;

public class IgnoreCollisions : MonoBehaviour
{
    [SerializeField] string[] ignoreTags;

    void OnCollisionEnter(Collision collision)
    {
        foreach (string str in ignoreTags)
        {
            if (collision.gameObject.tag == str)
            {
                Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
            }
        }
    }
}
