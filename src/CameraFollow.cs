using UnityEngine;

/// <summary>
/// Keeps this rig on the target, or on its stand while the stand key is held.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    [SerializeField] Transform target;

    //Stand tag
    [SerializeField] string standTag;

    void Update()
    {
        //Check if the stand is being used or not
        if (!target.gameObject.GetComponent<InvestigationStand>().CheckForStand())
        {
            // Requires an InvestigationStand on the target; without one GetComponent returns null
            // and this throws.
            transform.position = target.position;
        }
        else
        {
            transform.position = target.gameObject.GetComponent<InvestigationStand>().GetStandObject().transform.position;
        }
    }
}
