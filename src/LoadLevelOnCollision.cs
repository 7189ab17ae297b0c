/*
 * Loads the named scene when something whose collider has the set tag collides with this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelOnCollision : MonoBehaviour
{
    [SerializeField] string strTag;
    [SerializeField] string strSceneName;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == strTag)
        {
            SceneManager.LoadScene(strSceneName);
        }
    }
}
