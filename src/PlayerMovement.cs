using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    //Preset movement speeds
    [SerializeField] float xSpeed;
    [SerializeField] float zSpeed;

    //Variables for button controls of the main character
    [SerializeField] KeyCode keyXPositive;
    [SerializeField] KeyCode keyXNegative;
    [SerializeField] KeyCode keyZPositive;
    [SerializeField] KeyCode keyZNegative;

    //Variables for button controls of the stand character
    [SerializeField] KeyCode altKeyXPositive;
    [SerializeField] KeyCode altKeyXNegative;
    [SerializeField] KeyCode altKeyZPositive;
    [SerializeField] KeyCode altKeyZNegative;

    //Vectors to affect speed of player
    Vector3 xVector3;
    Vector3 zVector3;

    //Target to where the mouse points
    Vector3 targetMouse;
    
    //Facing position of the player with respect to the mouse
    Vector3 screenCenter;
    Vector3 lookAtPoint;

    //Creation of two rigidbody objects for the stand with the player
    Rigidbody currentBody;
    Transform currentTrans;
    Rigidbody altBody;

    void Start()
    {
        xVector3 = new Vector3(xSpeed, 0, 0);
        zVector3 = new Vector3(0, 0, zSpeed);

        //Create the coords of the center
        screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        //Set the current body and transform an ease of access
        currentBody = GetComponent<Rigidbody>();
        currentTrans = transform;
    }

    /// <summary>
    /// Moves the stand figure with the main keys while the stand is held, and the hero with the alt
    /// keys.
    /// </summary>
    void FixedUpdate()
    {
        //Check if the stand is "active", if so, use the stand character
        if(GetComponent<InvestigationStand>().CheckForStand())
        {
            //Change the transform and body to the ones on the stand
            currentBody = GetComponent<InvestigationStand>().GetStandObject().GetComponent<Rigidbody>();
            currentTrans = GetComponent<InvestigationStand>().GetStandObject().transform;

            //Make the alt body the one on the primary character
            altBody = GetComponent<Rigidbody>();
        }
        else
        {
            //Otherwise, set back to the base components
            currentBody = GetComponent<Rigidbody>();
            currentTrans = transform;

            //Remove the alt body as it is not being used
            altBody = null;
        }

        //Go right using velocity
        if (Input.GetKey(keyXPositive))
        {
            // Velocity is added each physics step, so speed builds while a key is held; with else
            // if, left is ignored when right is also pressed.
            currentBody.velocity += xVector3;
        }

        //Go left using velocity
        else if (Input.GetKey(keyXNegative))
        {
            currentBody.velocity -= xVector3;
        }

        //Go up using velocity
        if (Input.GetKey(keyZPositive))
        {
            currentBody.velocity += zVector3;
        }

        //Go down using velocity
        else if (Input.GetKey(keyZNegative))
        {
            currentBody.velocity -= zVector3;
        }

        //If the alt body is present, control that object well as well
        if (altBody != null)
        {
            //Go right using velocity
            if (Input.GetKey(altKeyXPositive))
            {
                altBody.velocity += xVector3;
            }

            //Go left using velocity
            else if (Input.GetKey(altKeyXNegative))
            {
                altBody.velocity -= xVector3;
            }

            //Go up using velocity
            if (Input.GetKey(altKeyZPositive))
            {
                altBody.velocity += zVector3;
            }

            //Go down using velocity
            else if (Input.GetKey(altKeyZNegative))
            {
                altBody.velocity -= zVector3;
            }
        }

        //Get target mouse position and normalize it to -1/1
        targetMouse = new Vector3(Input.mousePosition.x - screenCenter.x, 0, Input.mousePosition.y - screenCenter.y).normalized;

        //Get up to date position
        lookAtPoint = targetMouse + currentTrans.position;

        //Face that position
        currentTrans.LookAt(lookAtPoint);
    }

    //Getters
    public Vector3 FacingDirection()
    {
        // Returns the unit direction only, not a world point; ThrowObject uses it as a throw
        // direction.
        return targetMouse;
    }
}
