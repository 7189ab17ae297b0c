/*
 * On a collision whose collider tag matches any listed tag, destroys this object, the other one,
 * or both, as the two flags choose.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour
{
    [SerializeField] string[] strTag;

    [SerializeField] bool bDestroySelf; //Destroys this object
    [SerializeField] bool bDestroyOther; //Destroys other object

    void OnCollisionEnter(Collision collision)
    {
        // A tag listed twice calls Destroy twice on the same object.
        foreach (string str in strTag)
        {
            if (collision.collider.tag == str)
            {
                if (bDestroySelf)
                { //Destroys this object
                    Destroy(gameObject);
                }
                if (bDestroyOther)
                { //Destroys other object
                    Destroy(collision.gameObject);
                }
            }
        }
    }
}
