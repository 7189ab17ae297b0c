using UnityEngine;

/// <summary>
/// Holding the key keeps a stand figure and its camera alive; releasing destroys both.
/// </summary>
public class InvestigationStand : MonoBehaviour
{
    //Variables to activate the stand and objects
    [SerializeField] KeyCode activateStand;
    [SerializeField] GameObject stand;
    [SerializeField] GameObject standCamera;

    //Variables to check if stand has been activated, used to allow for the control of camera(s)
    bool isStandActive;
    bool isStandCreated;

    //The active stand object and stand camera
    GameObject createdStand;
    GameObject createdCamera;

    //The object that handles the game scripts
    GameObject scripts;

    void Start() 
    {
        //Get the first object with the tag "Scripts", hopefully always the first game object created in a level
        scripts = GameObject.FindGameObjectsWithTag("Scripts")[0];
    }

    void Update()
    {
        //Check if the key was pressed
        if (Input.GetKey(activateStand))
        {
            //Sets the stand to active for the cameraFollow
            isStandActive = true;
            //Spawns the stand and camera
            if (!isStandCreated)
            {
                //Spawn the objects
                createdStand = Instantiate(stand, transform.position, transform.rotation);
                createdCamera = Instantiate(standCamera, transform.position, Quaternion.identity);

                //Get the camera on the object and detroy any audio listeners
                Destroy(createdCamera.GetComponentInChildren<AudioListener>());

                //Pass info to the camera controller
                scripts.GetComponent<ControlCameras>().StandPlayer = createdStand.transform;
                // ControlCameras switches to the split view as long as StandPlayer is not null.
                scripts.GetComponent<ControlCameras>().StandCameraRig = createdCamera.transform;

                //Ignore the collision of the created object with the default object
                Physics.IgnoreCollision(GetComponent<Collider>(), createdStand.GetComponent<Collider>());

                //Sets the stand to created, so that only one stand is created
                isStandCreated = true;
            }
        }
        else
        {
            //Set the stand to inactive for the cameraFollow
            isStandActive = false;
            //Unset creation of the stand so that one can be made again
            isStandCreated = false;
            //Destroy the objects
            Destroy(createdStand);
            // Runs every frame without the key; Destroy on null does nothing.
            Destroy(createdCamera);

            //Remove the cemera ties with the camera controller
            scripts.GetComponent<ControlCameras>().StandPlayer = null;
            scripts.GetComponent<ControlCameras>().StandCameraRig = null;

            //Remove ties to created stand
            createdStand = null;
        }
    }

    //Check if the stand is in use
    public bool CheckForStand()
    {
        return isStandActive;
    }

    //Get the active stand
    public GameObject GetStandObject()
    {
        return createdStand;
    }
}
