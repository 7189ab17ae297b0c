/*
 * Throws the first object in the player's hand on a mouse click, with horizontal speed set by the
 * cursor's distance from screen center.
 */
using UnityEngine;

public class ThrowObject : MonoBehaviour
{
    [SerializeField] Transform playerHand;

    [SerializeField] float velocityModifier = 10f;

    Vector3 screenCenter;

    float mouseDistance;

    void Start()
    {
        screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }

    void Update()
    {
        // The distance is capped at a third of the screen width, scaled to 0..1, then multiplied
        // by velocityModifier; width 900, cursor 150 away: 150/300 × 10 = 5.
        mouseDistance = (Vector3.Distance(screenCenter, Input.mousePosition) < Screen.width / 3) ? Vector3.Distance(screenCenter, Input.mousePosition) : Screen.width / 3;
        mouseDistance /= (Screen.width / 3);
        mouseDistance *= velocityModifier;

        //Check if holding an object and that the player is toggling the mouse
        if (playerHand.transform.childCount > 0 && Input.GetMouseButtonDown(0))
        {
            Toss(mouseDistance);
        }
    }

    //Toss objects, pretty straight forward
    void Toss(float distance)
    {
        GameObject childGameObj = playerHand.transform.GetChild(0).gameObject;
        childGameObj.transform.parent = null;
        Rigidbody childRB = childGameObj.AddComponent<Rigidbody>();
        childGameObj.AddComponent<BoxCollider>();
        childRB.mass = 5;

        Vector3 velocity = gameObject.GetComponent<PlayerMovement>().FacingDirection();
        // FacingDirection is a flat unit vector, so y of 1 gives a fixed upward lob while x and z
        // scale with distance.
        velocity.y = 1;

        velocity.x *= distance;
        velocity.z *= distance;

        childRB.velocity += velocity;
    }
}
