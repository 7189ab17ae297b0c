/*
 * Each frame, mirrors a toggle onto a floor: when open, the floor is hidden and non-solid, its
 * SetToFall child drops enemies, and after five frames a navigation obstacle is enabled; when
 * closed, all of it reverts.
 */
using UnityEngine;
using UnityEngine.AI;

public class ActivateTrapdoor : MonoBehaviour
{
    [SerializeField] bool openTrapdoor;

    [SerializeField] Transform floor;

    int openFrames;

    void Update()
    {
        //Open/close trapdoor
        if (openTrapdoor)
        {
            floor.GetComponentInChildren<SetToFall>().SetFall(true);
            floor.GetComponent<Renderer>().enabled = false;
            floor.GetComponent<Collider>().enabled = false;
            // The obstacle waits five open frames, and closing resets the count, so each reopening
            // waits again.
            if (openFrames < 5)
            {
                openFrames++;
            }
            else
            {
                floor.GetComponentInChildren<NavMeshObstacle>().enabled = true;
            }
        }
        else
        {
            floor.GetComponentInChildren<SetToFall>().SetFall(false);
            floor.GetComponent<Renderer>().enabled = true;
            floor.GetComponent<Collider>().enabled = true;
            floor.GetComponentInChildren<NavMeshObstacle>().enabled = false;
            openFrames = 0;
        }
    }

    public void ToggleButton()
    {
        openTrapdoor = !openTrapdoor;
    }
}
