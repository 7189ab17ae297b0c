/*
 * Reloads the active scene on every frame the restart key is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{
    [SerializeField] KeyCode restartButton;
    void Update ()
    {
        if(Input.GetKey(restartButton))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
	}
}
