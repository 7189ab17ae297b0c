using UnityEngine;

/// <summary>
/// Walks a looping path by turning first, then easing toward each point.
/// </summary>
public class PathFollow : MonoBehaviour
{
    [SerializeField] float moveSpeed = 5f;

    [SerializeField] float turnSpeed = 5f;

    [SerializeField] float reachDistanceTolerance = 1f;

    [SerializeField] float angleDistanceTolerance = 1f;

    [SerializeField] Transform[] path;

    int currentPoint;

    bool hasTurned;

    void Start()
    {
    }

    void Update()
    {
        // Requires a non-empty path; an empty array throws on this index.
        Vector3 dirToPoint = path[currentPoint].position - transform.position;

        //Distance to the next point
        float distToPoint = Vector3.Distance(path[currentPoint].position, transform.position);

        //Find the angle in rads, then converts to degrees via a Math function.
        Vector3 anglesTo = new Vector3(0, (float)(System.Math.Atan2(dirToPoint.x, dirToPoint.z) * 180.0 / System.Math.PI), 0);

        //Checking for negative numbers
        anglesTo.y = anglesTo.y < 0 ? 360 + anglesTo.y : anglesTo.y;

        //Difference of the current angle and target angle, the short way round
        float angleDifference = Mathf.DeltaAngle(transform.eulerAngles.y, anglesTo.y);

        //Only move if the turn has been made
        if (hasTurned)
        {
            // Eases toward the point, covering a fraction of the remaining gap each frame, so it
            // slows near the end.
            transform.position = Vector3.Lerp(transform.position, path[currentPoint].position, Time.deltaTime * moveSpeed);
        }

        //Turn X degrees to the point using Lerp
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0, transform.eulerAngles.y + angleDifference, 0), Time.deltaTime * turnSpeed);

        //Check if the turn has been done
        if (System.Math.Abs(angleDifference) < angleDistanceTolerance)
        {
            hasTurned = true;
        }

        //Go to the next point
        if (distToPoint <= reachDistanceTolerance)
        {
            currentPoint += 1;
            hasTurned = false;
        }

        if (currentPoint >= path.Length)
        {
            currentPoint = 0;
        }

        //Displaying current angle and target angle
        Debug.Log("Has Turned: " + hasTurned + ". Angle: " + anglesTo.y + ". Current angle: " + transform.eulerAngles.y + ". Current difference: " + angleDifference);
    }

    void OnDrawGizmos()
    {
        if (path.Length != 0)
        {
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] != null)
                {
                    Gizmos.DrawSphere(path[i].position, reachDistanceTolerance);
                }
            }
        }
    }
}
