/*
 * Makes non-trigger enemy colliders inside this trigger fall, but only while SetFall has switched
 * it on.
 */
using UnityEngine;
using UnityEngine.AI;

public class SetToFall : MonoBehaviour
{
    //Enemy tag
    [SerializeField] string enemyTag = "Enemy";

    bool setFall;

    /// <summary>
    /// Runs each physics step a collider stays inside, so an enemy already standing here falls once
    /// the flag is set.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        //Checks every frame for enemies, and sets them to fall
        if(collider.tag == enemyTag && !collider.isTrigger && setFall)
        {
            collider.GetComponent<NavMeshAgent>().enabled = false;
            collider.GetComponent<Rigidbody>().isKinematic = false;
            collider.GetComponent<Rigidbody>().useGravity = true;
            collider.GetComponent<EnemyAI>().state = EnemyAI.State.FALLING;
        }
    }

    //Setters
    public void SetFall(bool state)
    {
        setFall = state;
    }
}
