using UnityEngine;
using System.Linq;
using UnityEngine.AI;

/// <summary>
/// The example's one level, built in code as a scene file would hold it.
/// </summary>
public static class Level
{
    public static void Build()
    {
        //Ground around a gap, the trapdoor floor over it and a pit below
        Box("Ground", "Ground", At(0, -.5f, -2), At(24, 1, 20));
        Box("Ground", "Ground", At(0, -.5f, 14), At(24, 1, 4));
        Box("Ground", "Ground", At(-7, -.5f, 10), At(10, 1, 4));
        Box("Ground", "Ground", At(7, -.5f, 10), At(10, 1, 4));
        GameObject trapdoor = Box("Trapdoor", "Ground", At(0, -.5f, 10), At(4, 1, 4));
        GameObject drop = Box("Trapdoor Trigger", "Untagged", At(0, .1f, 10), At(2, .2f, 2), true, trapdoor.transform);
        drop.AddComponent<SetToFall>();
        drop.AddComponent<NavMeshObstacle>();
        GameObject pit = Box("Pit", "Untagged", At(0, -6, 10), At(8, 1, 8));
        Add<DestroyOnCollision>(pit, "strTag", new[] { "Enemy" }, "bDestroyOther", true);
        pit.AddComponent<ResetOnCollision>();

        //Prefabs: the stand, its camera rig and the object that the supply point hands out
        GameObject stand = Engine.Prefab(Box("Stand", "Untagged", At(0, .5f, 0), At(1, 1, 1)));
        stand.AddComponent<Rigidbody>();
        Add<InteractWithObjects>(stand, "supplyTag", "Supply", "buttonTag", "Button", "interactButton", KeyCode.E);
        GameObject standRig = Engine.Prefab(Rig("Stand Camera Rig", "Untagged"));
        GameObject stone = Engine.Prefab(Part("Stone", "Untagged", At(0, 0, 0)));
        stone.transform.localScale = At(.3f, .3f, .3f);
        stone.AddComponent<Renderer>();
        stone.AddComponent<ChangeStateOnLand>();
        Add<IgnoreCollisions>(stone, "ignoreTags", new[] { "Player" });

        //The hero, with a hand in front of it
        GameObject hero = Box("Hero", "Player", At(0, .5f, 0), At(1, 1, 1));
        Transform hand = Part("Hand", "Untagged", At(0, .5f, .4f), hero.transform).transform;
        hero.AddComponent<Rigidbody>();
        Add<PlayerMovement>(hero, "xSpeed", .5f, "zSpeed", .5f, "keyXPositive", KeyCode.D, "keyXNegative", KeyCode.A, "keyZPositive", KeyCode.W, "keyZNegative", KeyCode.S,
            "altKeyXPositive", KeyCode.RightArrow, "altKeyXNegative", KeyCode.LeftArrow, "altKeyZPositive", KeyCode.UpArrow, "altKeyZNegative", KeyCode.DownArrow);
        Add<InvestigationStand>(hero, "activateStand", KeyCode.Space, "stand", stand, "standCamera", standRig);
        Add<InteractWithObjects>(hero, "supplyTag", "Supply", "buttonTag", "Button", "interactButton", KeyCode.E, "playerHand", hand, "isHuman", true);
        Add<ThrowObject>(hero, "playerHand", hand);

        //The main camera, then the scripts that place the cameras
        GameObject mainRig = Rig("Main Camera Rig", "MainCamera");
        Add<CameraFollow>(mainRig, "target", hero.transform);
        GameObject scripts = Part("Scripts", "Scripts", At(0, 0, 0));
        Add<ControlCameras>(scripts, "mainCameraRig", mainRig.transform, "mainPlayer", hero.transform);
        Add<RestartLevel>(scripts, "restartButton", KeyCode.R);

        //A supply point, and a floor button that works the trapdoor
        Add<GiveObject>(Box("Supply", "Supply", At(3, .1f, 0), At(2, .2f, 2), true), "designatedObject", stone);
        Add<ActivateTrapdoor>(Box("Button", "Button", At(-3, .1f, 0), At(2, .2f, 2), true), "floor", trapdoor.transform);

        //A guard whose route crosses the trapdoor, and one that stands looking away from the start
        Guard("Guard", EnemyAI.Objective.MOVING, hero, At(-5, .5f, 10), At(5, .5f, 10));
        Guard("Sentry", EnemyAI.Objective.STATIONARY, hero, At(6, .5f, -6), At(6, .5f, -10));

        //The way out, and a figure walking its path out of the hero's way
        Add<LoadLevelOnCollision>(Box("Exit", "Untagged", At(-6, .5f, -8), At(2, 1, 1)), "strTag", "Player", "strSceneName", "Level2");
        GameObject follower = Part("Path Follower", "Untagged", At(-10, .5f, -2));
        follower.AddComponent<Renderer>();
        Add<PathFollow>(follower, "path", new[] { At(-10, .5f, 0), At(-7, .5f, 0), At(-7, .5f, -4), At(-10, .5f, -4) }.Select(point => Part("Point", "Untagged", point).transform).ToArray());
    }

    static void Guard(string name, EnemyAI.Objective objective, GameObject hero, Vector3 first, Vector3 second)
    {
        GameObject guard = Box(name, "Enemy", first, At(1, 1, 1));
        guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<Rigidbody>().isKinematic = true;
        Box("Hearing", "Untagged", first + At(0, -.4f, 0), At(8, .2f, 8), true, guard.transform);
        Camera eye = Part("Eye", "Untagged", first, guard.transform).AddComponent<Camera>();
        guard.transform.LookAt(second);
        Transform[] waypoints = { Marker(first), Marker(second) };
        Add<EnemyAI>(guard, "patrolSpeed", 3f, "chaseSpeed", 4f, "objective", objective, "waypoints", waypoints, "waitAtSpotUntil", 1f, "lookUntil", 1f, "investigateUntil", 3f,
            "player", hero, "enemyCamera", eye);
    }

    //A hidden marker at the guard's height
    static Transform Marker(Vector3 position)
    {
        GameObject marker = Part("Waypoint", "Untagged", position);
        marker.AddComponent<Renderer>();
        marker.AddComponent<TurnOffRenderer>();
        return marker.transform;
    }

    //A rig with a camera above it, listening where it is the main one
    static GameObject Rig(string name, string cameraTag)
    {
        GameObject rig = Part(name, "Untagged", At(0, 0, 0));
        GameObject camera = Part(name.Replace(" Rig", ""), cameraTag, At(0, 10, -6), rig.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        return rig;
    }

    //A box with a mesh and a collider the size of its scale
    static GameObject Box(string name, string tag, Vector3 position, Vector3 scale, bool isTrigger = false, Transform parent = null)
    {
        GameObject box = Part(name, tag, position, parent);
        box.transform.localScale = scale;
        box.AddComponent<Renderer>();
        box.AddComponent<BoxCollider>().isTrigger = isTrigger;
        return box;
    }

    static GameObject Part(string name, string tag, Vector3 position, Transform parent = null)
    {
        GameObject part = new GameObject(name) { tag = tag };
        part.transform.parent = parent;
        part.transform.position = position;
        return part;
    }

    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        return Engine.Set(gameObject.AddComponent<T>(), fields);
    }

    static Vector3 At(float x, float y, float z)
    {
        return new Vector3(x, y, z);
    }
}
