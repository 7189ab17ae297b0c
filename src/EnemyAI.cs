using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

/// <summary>
/// Guard state machine: patrols waypoints, chases a seen player, investigates the last known spot
/// or a landing noise, and falls through trapdoors.
/// </summary>
public class EnemyAI : MonoBehaviour
{

    //Speeds and distances
    [SerializeField] float patrolSpeed = .5f; //How fast the enemy moves between waypoints
    [SerializeField] float distanceTolerance = 2f; //How close to the waypoint does it need to be to switch to the next waypoint

    [SerializeField] float chaseSpeed = 1f; //How fast the enemy moves towards the player
    [SerializeField] float sightDistance = 10f; //The distance of visibility of the enemy

    //Enum for what states are possible
    public enum Objective { MOVING, STATIONARY };
    public enum State { PATROL, CHASE, INVESTIGATE, FALLING };

    //Creation of objects from reference
    NavMeshAgent agent;
    public State state;
    bool alive;

    //Enum variable
    [SerializeField] Objective objective;

    //Patrol-related variables
    [SerializeField] Transform[] waypoints;

    int currentPoint;

    //Time before switching waypoints
    [SerializeField] float waitAtSpotUntil;
    float waitAtSpotTimer;

    float stationaryTimer;

    //Chase-related variables
    Transform target;
    bool isChasing;

    //Variable for how long the enemy should look in area before returning to patrol
    [SerializeField] float lookUntil;
    float lookTimer;

    //Investigate-related variables
    [SerializeField] float investigateUntil;
    float investigateTimer;

    Vector3 investigateSpot;

    //Variables related to vision detection
    [SerializeField] GameObject player;
    Collider playerCollider;

    [SerializeField] Camera enemyCamera;

    Plane[] planes;

    bool hasHit;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Needs at least one waypoint; an empty array throws here.
        agent.destination = waypoints[0].position;
        agent.updatePosition = true;
        agent.updateRotation = true;

        state = State.PATROL;

        playerCollider = player.GetComponent<Collider>();

        alive = true;
        // Runs one state per frame until alive is false; nothing shown sets it false.
        StartCoroutine("FSM");
    }

    /* FSM Method
     * This method controls which state the enemy is currently 
     * in.
     */
    IEnumerator FSM()
    {
        while (alive)
        {
            switch (state)
            {
                case State.PATROL:
                    Patrol();
                    break;
                case State.CHASE:
                    Chase();
                    break;
                case State.INVESTIGATE:
                    Investigate();
                    break;
                case State.FALLING:
                    Fall();
                    break;
            }
            yield return null;
        }
    }

    //Patrol method
    void Patrol()
    {
        agent.speed = patrolSpeed;

        //Patrol between points if the objective is to move
        if (objective == Objective.MOVING)
        {
            //Check if the enemy has gotten close enough to the current waypoint to change to the next one
            if (Vector3.Distance(transform.position, waypoints[currentPoint].position) >= distanceTolerance)
            {
                agent.SetDestination(waypoints[currentPoint].position);
            }
            else
            {
                //Wait at the spot for a while before going to the next waypoint
                if (Vector3.Distance(transform.position, waypoints[currentPoint].position) < distanceTolerance)
                {
                    if (waitAtSpotTimer < waitAtSpotUntil)
                    {
                        waitAtSpotTimer += Time.deltaTime;
                    }
                    else
                    {
                        //Check if the next waypoint is greater than the length of the array, if so, reset the patrol route
                        currentPoint++;
                        if (currentPoint >= waypoints.Length)
                        {
                            currentPoint = 0;
                        }

                        waitAtSpotTimer = 0;
                    }
                }
            }
        }
        else //Stay at current spot
        {
            // A stationary guard returns to waypoint 0 and, within 0.2 units of it, turns slowly
            // toward waypoint 1, so it needs two waypoints.
            agent.SetDestination(waypoints[0].position);

            //Turn around after getting pushed
            if(Vector3.Distance(transform.position, waypoints[0].position) <= .2)
            {
                // LookAt only computes the target rotation; the original is restored so the turn
                // can be eased by Lerp.
                Quaternion originalRot = transform.rotation;
                transform.LookAt(waypoints[1]);
                Quaternion newRot = transform.rotation;
                transform.rotation = originalRot;
                transform.rotation = Quaternion.Lerp(transform.rotation, newRot, Time.deltaTime);
            }
        }
    }

    //Chasing method
    void Chase()
    {
        agent.speed = chaseSpeed;

        //Go towards the player's position
        agent.SetDestination(target.position);

        // Keeps the player's latest position for Investigate once sight is lost.
        investigateSpot = target.position;
    }

    //Investigate method
    void Investigate()
    {
        investigateTimer += Time.deltaTime;

        //Move towards last seen position of the player
        agent.SetDestination(investigateSpot);

        //Go back to patrol after a while
        if(investigateTimer >= investigateUntil)
        {
            // After investigateUntil seconds the guard gives up and clears isChasing so the look
            // timer stops.
            state = State.PATROL;
            investigateTimer = 0;
            isChasing = false;
        }
    }

    void Fall()
    {
        //Move towards the ground
        GetComponent<Rigidbody>().velocity += Vector3.down;
    }

    void Update()
    {
        //Constantly check for the player in the enemy's frustum
        planes = GeometryUtility.CalculateFrustumPlanes(enemyCamera);

        // The frustum test is only a cheap bounds check; the rays in CheckForPlayer decide real
        // sight.
        if (GeometryUtility.TestPlanesAABB(planes, playerCollider.bounds))
        {
            CheckForPlayer();
        }
        else
        {
            if (isChasing)
            {
                //Go back to old spot after losing track of the player
                lookTimer += Time.deltaTime;

                // After lookUntil seconds out of view the guard goes to the last seen spot.
                if (lookTimer >= lookUntil)
                {
                    state = State.INVESTIGATE;
                    lookTimer = 0;
                }
            }
        }
    }

    /// <summary>
    /// Three rays cast from the camera: straight ahead and at 45 degrees to each side, each up to
    /// sightDistance.
    /// </summary>
    void CheckForPlayer()
    {
        RaycastHit hit;

        if(Physics.Raycast(enemyCamera.transform.position, transform.forward, out hit, sightDistance))
        {
            CheckCollision(hit);
        }

        if (Physics.Raycast(enemyCamera.transform.position, (transform.forward + transform.right).normalized, out hit, sightDistance))
        {
            CheckCollision(hit);
        }

        if (Physics.Raycast(enemyCamera.transform.position, (transform.forward - transform.right).normalized, out hit, sightDistance))
        {
            CheckCollision(hit);
        }
    }

    void CheckCollision(RaycastHit hit)
    {
        //Chase after the player if found
        if (hit.collider.tag == "Player")
        {
            state = State.CHASE;
            target = hit.collider.gameObject.transform;
            isChasing = true;
        }
    }

    //Events that cause the guard to change state
    void OnTriggerStay(Collider collider)
    {
        // Runs every frame the object stays in range, so the investigate spot keeps being
        // refreshed.
        if(collider.tag == "Landed")
        {
            //Guard hears the scout landing and moves towards it
            state = State.INVESTIGATE;
            investigateSpot = collider.gameObject.transform.position;
            collider.gameObject.GetComponent<ChangeStateOnLand>().Discovered();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Player")
        {
            // Touching the player only restarts the level while chasing; a patrolling guard can be
            // bumped.
            if(state == State.CHASE)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }

    //Draw waypoints in the scene editor
    void OnDrawGizmos()
    {
        if(waypoints.Length != 0)
        {
            for (int i = 0; i < waypoints.Length; i++)
            {
                if (waypoints[i] != null)
                {
                    Gizmos.DrawSphere(waypoints[i].position, 1);
                }
            }
        }

        Debug.DrawRay(enemyCamera.transform.position, transform.forward * sightDistance, Color.green);
        Debug.DrawRay(enemyCamera.transform.position, (transform.forward + transform.right).normalized * sightDistance, Color.green);
        Debug.DrawRay(enemyCamera.transform.position, (transform.forward - transform.right).normalized * sightDistance, Color.green);
    }
}
