using UnityEngine;

public class InteractWithObjects : MonoBehaviour
{
    [SerializeField] string supplyTag;
    [SerializeField] string buttonTag;
    [SerializeField] KeyCode interactButton;
    [SerializeField] Transform playerHand;

    [SerializeField] bool isHuman;

    bool interactPressed;

    bool interactThisStep;

    void Update()
    {
        //Keeps the press until a physics step takes it, as a frame may hold none or several
        if (Input.GetKeyDown(interactButton))
        {
            interactPressed = true;
        }
    }

    void FixedUpdate()
    {
        //Only this step's triggers see the press
        interactThisStep = interactPressed;
        interactPressed = false;
    }
    
    void OnTriggerStay(Collider other)
    {
        if(isHuman)
        {
            // Only the human picks up supplies, and at most five held objects.
            if (other.tag == supplyTag && interactThisStep && playerHand.transform.childCount < 5)
            {
                // Creates a copy of the supply's prefab parented to the hand, for ThrowObject to
                // toss.
                Instantiate(other.gameObject.GetComponent<GiveObject>().assignedObject(), playerHand.position, playerHand.rotation, playerHand);
            }
        }

        // Presses every ActivateTrapdoor on the button, so one button can run several trapdoors.
        if(other.tag == buttonTag && interactThisStep)
        {
            foreach(ActivateTrapdoor trapdoor in other.GetComponents<ActivateTrapdoor>())
            {
                trapdoor.ToggleButton();
            }
        }
    }
}
