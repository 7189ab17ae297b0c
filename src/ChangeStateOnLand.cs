/*
 * Sets the landing tag when the object hits ground; once Discovered has been called, it counts
 * time while still so tagged, then switches to the found tag.
 */
using UnityEngine;

public class ChangeStateOnLand : MonoBehaviour
{
    //Tags
    [SerializeField] string landingTag = "Landed";
    [SerializeField] string groundTag = "Ground";
    [SerializeField] string foundTag = "Found";

    //Timer
    [SerializeField] float changeTagUntil = 2f;

    bool hasDiscovered;

    float changeTagTimer;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == groundTag)
        {
            gameObject.tag = landingTag;
        }
    }

    void Update()
    {
        //Change tag after a while if no one has discovered it yet
        if (hasDiscovered && gameObject.tag == landingTag)
        {
            // With the default 2 seconds at 60 frames per second, the tag changes after about 120
            // frames; the timer is never reset.
            if (changeTagTimer < changeTagUntil)
            {
                changeTagTimer += Time.deltaTime;
            }
            else
            {
                gameObject.tag = foundTag;
            }
        }
    }

    public void Discovered()
    {
        hasDiscovered = true;
    }
}
