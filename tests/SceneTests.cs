/*
 * Checks level-wide pieces: the trapdoor button and the trapdoor's NavMeshObstacle, the pit, the
 * exit, the hazard, the restart key, the path follower, the waypoint markers and the gizmo log.
 * Log checks point Console.Error at a StringWriter and set the old writer back before asserting.
 * They can then read exact log lines without leaving the redirect in place for later tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : LevelTest
{
    /// <summary>
    /// Hero's spawn point; the restart test expects the hero back here.
    /// </summary>
    static readonly Vector3 Start = new Vector3(0, .5f, 0);

    [Fact]
    public void ButtonTogglesTheTrapdoorForTheHeroAndTheStand()
    {
        GameObject trapdoor = Find("Trapdoor");
        Hero.position = On("Button");
        Press(KeyCode.E);
        Assert.False(trapdoor.GetComponent<Renderer>().enabled);
        Assert.False(trapdoor.GetComponent<Collider>().enabled);

        // The Space frame makes the stand at the hero's spot, and the stand is then moved onto the
        // button, so the E press comes from the stand.
        Hero.position = Start;
        Engine.Frame(KeyCode.Space);
        Find("Stand").transform.position = On("Button");
        Engine.Frame(KeyCode.Space, KeyCode.E);
        Engine.Frame(KeyCode.Space);
        Assert.True(trapdoor.GetComponent<Renderer>().enabled);
        Assert.True(trapdoor.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void TrapdoorObstacleTurnsOnAtTheSixthOpenFrameAndClosingRestoresAll()
    {
        NavMeshObstacle obstacle = Find("Trapdoor Trigger").GetComponent<NavMeshObstacle>();
        Hero.position = On("Button");
        Press(KeyCode.E);
        // The E frame opens the trapdoor; the release frame and four more leave the obstacle off,
        // and the frame after them turns it on.
        Frames(4);
        Assert.False(obstacle.enabled);
        Engine.Frame();
        Assert.True(obstacle.enabled);

        // Closing turns the obstacle off at once, so a guard over the closed trapdoor keeps
        // patrolling.
        Press(KeyCode.E);
        Assert.False(obstacle.enabled);
        Find("Guard").transform.position = new Vector3(0, .5f, 10);
        Frames(5);
        Assert.Equal(EnemyAI.State.PATROL, Find("Guard").GetComponent<EnemyAI>().state);
    }

    [Fact]
    public void PitDestroysAFallingGuard()
    {
        Hero.position = On("Button");
        Press(KeyCode.E);
        Find("Guard").transform.position = new Vector3(0, .5f, 10);
        Frames(60);

        // The guard is destroyed while the Pit object stays in the level.
        Assert.DoesNotContain(Engine.Objects, gameObject => gameObject.name == "Guard");
        Assert.Contains(Engine.Objects, gameObject => gameObject.name == "Pit");
    }

    [Fact]
    public void ExitLoadsTheNextLevel()
    {
        // Walking along -z from here for 10 frames reaches the exit.
        Hero.position = new Vector3(-6, .5f, -6.9f);
        Frames(10, KeyCode.S);

        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HazardRestartsTheScene()
    {
        GameObject hero = Hero.gameObject;
        // Below the floor, the old hero is gone within 40 frames, and the level is still Level1,
        // not the next one.
        Hero.position = new Vector3(0, -3, 10);
        Frames(40);

        Assert.DoesNotContain(hero, Engine.Objects);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RestartKeyReloadsTheScene()
    {
        Hero.position = new Vector3(2, .5f, 2);
        Engine.Frame(KeyCode.R);

        Assert.Equal(Start, Hero.position);
    }

    [Fact]
    public void PathFollowerGoesRoundItsPointsLoggingItsAngles()
    {
        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        System.Console.SetError(log);
        Transform follower = Find("Path Follower").transform;
        int reached = 0;
        // The loop stops at 1000 frames or after six arrivals.
        for (int i = 0; i < 1000 && reached < 6; i++)
        {
            Engine.Frame();
            // Targets cycle through the first four Point objects in Engine.Objects order, so six
            // arrivals make one lap plus two points; each arrival moves the target on, so it is
            // counted once.
            Transform point = Engine.Objects.Where(gameObject => gameObject.name == "Point").ElementAt(reached % 4).transform;
            //Turning the short way round, it never faces away from its point
            Vector3 way = (point.position - follower.position).normalized;
            // An XZ dot product above -0.5 keeps the facing within 120 degrees of the target.
            Assert.True(follower.forward.x * way.x + follower.forward.z * way.z > -.5f);
            reached += Vector3.Distance(point.position, follower.position) <= 1 ? 1 : 0;
        }
        System.Console.SetError(error);

        Assert.Equal(6, reached);
        Assert.Contains("Has Turned: False. Angle: ", log.ToString());
    }

    [Fact]
    public void WaypointMarkersAreHidden()
    {
        // Assert.All also passes if no Waypoint objects exist.
        Assert.All(Engine.Objects.Where(gameObject => gameObject.name == "Waypoint"), marker => Assert.False(marker.GetComponent<Renderer>().enabled));
    }

    [Fact]
    public void GizmosAreDrawnOncePerLoad()
    {
        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        System.Console.SetError(log);
        // Only the reload and the two frames after it are logged, so the counts show that those
        // frames add no more sphere or ray lines.
        Engine.Load("Level1");
        Frames(2);
        System.Console.SetError(error);

        string[] lines = log.ToString().Split('\n');
        Assert.Equal(8, lines.Count(line => line.StartsWith("DrawSphere")));
        Assert.Equal(6, lines.Count(line => line.StartsWith("DrawRay")));
    }
}
