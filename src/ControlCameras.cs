using UnityEngine;

/// <summary>
/// Switches between one full-screen main camera and a split view while a stand exists.
/// </summary>
public class ControlCameras : MonoBehaviour
{
    [SerializeField] Transform mainCameraRig;

    [SerializeField] Transform mainPlayer;

    Transform standCameraRig;
    Transform standPlayer;
    public Transform StandCameraRig { get { return standCameraRig; } set { standCameraRig = value; } }
    public Transform StandPlayer { get { return standPlayer; } set { standPlayer = value; } }

    void Update()
    {
        //If a stand has been activated
        if (standPlayer != null)
        {
            //Make the stand camera take the whole screen and the main camera be small
            standCameraRig.GetComponentInChildren<Camera>().rect = new Rect(0, 0, 1, 1);
            // Shows the main view as an inset at 70% across, 5% up, a quarter of the screen in
            // size.
            mainCameraRig.GetComponentInChildren<Camera>().rect = new Rect(.7f, .05f, .25f, .25f);
            // One above the stand camera's depth, so the inset draws over the full-screen stand
            // view.
            mainCameraRig.GetComponentInChildren<Camera>().depth = standCameraRig.GetComponentInChildren<Camera>().depth + 1;

            //Follow targets
            standCameraRig.position = standPlayer.position;
            mainCameraRig.position = mainPlayer.position;
        }
        else
        {
            //Make the main camera take the whole screen
            mainCameraRig.GetComponentInChildren<Camera>().rect = new Rect(0, 0, 1, 1);

            mainCameraRig.position = mainPlayer.position;
        }
    }
}
