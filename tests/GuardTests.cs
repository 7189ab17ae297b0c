/*
 * Puts the level's two EnemyAI figures, Guard and Sentry, through set scenes and checks their
 * state, position and facing. Each test starts from the level that LevelTest loads and runs one
 * frame of. It places the hero or a guard by setting positions directly and advances whole frames.
 * Frame counts act as bounds: each assert pins down a frame by which a change must or must not
 * have happened.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GuardTests : LevelTest
{
    /// <summary>
    /// Each access searches Engine.Objects by name, so the getter returns whichever Guard currently
    /// exists; Linq First throws if there is none.
    /// </summary>
    static EnemyAI Guard => Find("Guard").GetComponent<EnemyAI>();
    static EnemyAI Sentry => Find("Sentry").GetComponent<EnemyAI>();

    [Fact]
    public void LandedObjectDrawsAHearingGuardUntilItIsFound()
    {
        PickUp();
        Hero.position = new Vector3(-5, .5f, 7);
        Press(KeyCode.Mouse0);
        // The stone is thrown from one spot and the hero then stands elsewhere, so the stone
        // itself has to draw the guard.
        Hero.position = new Vector3(5, .5f, 0);
        Frames(30);
        GameObject stone = Find("Stone");
        Assert.Equal("Landed", stone.tag);
        Assert.Equal(EnemyAI.State.INVESTIGATE, Guard.state);

        // The stone is tagged Found 131 frames after the throw, and the guard is on patrol again
        // 60 frames after that.
        Frames(101);
        Assert.Equal("Found", stone.tag);
        Frames(60);
        Assert.Equal(EnemyAI.State.PATROL, Guard.state);
    }

    [Fact]
    public void MovingGuardWalksItsWaypointsWaitingAtEach()
    {
        Frames(40);
        // Exact equality means the guard stops right on the waypoint and waits there; at frame 230
        // it is on the next one, and by frame 290 its x has dropped below 4 on the way back.
        Assert.Equal(new Vector3(-5, .5f, 10), Guard.transform.position);
        Frames(190);
        Assert.Equal(new Vector3(5, .5f, 10), Guard.transform.position);
        Frames(60);
        Assert.True(Guard.transform.position.x < 4);
    }

    [Fact]
    public void StationaryGuardGoesBackAndTurnsTowardItsSecondWaypoint()
    {
        // The hero is put far off so the sentry does not see it, and the sentry is pushed 2 units
        // along x from the spot it must return to.
        Hero.position = new Vector3(-10, .5f, 6);
        Sentry.transform.position = new Vector3(8, .5f, -6);
        Frames(300);

        Assert.Equal(new Vector3(6, .5f, -6), Sentry.transform.position);
        Assert.Equal(-1, Sentry.transform.forward.z, 2);
    }

    [Fact]
    public void GuardThatSeesTheHeroChasesAndItsTouchRestarts()
    {
        GameObject hero = Hero.gameObject;
        Hero.position = new Vector3(6, .5f, -9);
        // One frame of sight is enough to start CHASE; the captured hero object is checked because
        // a restart leaves a different Hero in the level.
        Engine.Frame();
        Assert.Equal(EnemyAI.State.CHASE, Sentry.state);

        Frames(50);
        Assert.DoesNotContain(hero, Engine.Objects);
    }

    [Fact]
    public void GuardFacingAwayOrBehindAWallSeesNothing()
    {
        Hero.position = new Vector3(6, .5f, -3);
        Frames(5);
        Assert.Equal(EnemyAI.State.PATROL, Sentry.state);

        // A wall with a collider at z -7.5 stands between the sentry and the hero at z -9.
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(6, .5f, -7.5f);
        wall.transform.localScale = new Vector3(2, 1, .2f);
        wall.AddComponent<BoxCollider>();
        Hero.position = new Vector3(6, .5f, -9);
        Frames(5);
        Assert.Equal(EnemyAI.State.PATROL, Sentry.state);
    }

    [Fact]
    public void GuardLosingSightInvestigatesThenPatrols()
    {
        Hero.position = new Vector3(6, .5f, -9);
        Engine.Frame();
        // With updateRotation off, the agent no longer turns the sentry, so moving the hero behind
        // it takes it out of view: CHASE holds through frame 45, INVESTIGATE follows by frame 55,
        // and PATROL by frame 205.
        Sentry.GetComponent<NavMeshAgent>().updateRotation = false;
        Hero.position = new Vector3(6, .5f, 0);
        Frames(45);
        Assert.Equal(EnemyAI.State.CHASE, Sentry.state);
        Frames(10);
        Assert.Equal(EnemyAI.State.INVESTIGATE, Sentry.state);
        Frames(150);
        Assert.Equal(EnemyAI.State.PATROL, Sentry.state);
    }

    [Fact]
    public void PatrollingGuardsTouchDoesNotRestart()
    {
        GameObject hero = Hero.gameObject;
        Hero.position = Guard.transform.position + new Vector3(0, 0, -.8f);
        Frames(5);

        Assert.Contains(hero, Engine.Objects);
    }

    [Fact]
    public void GuardOverTheOpenTrapdoorFalls()
    {
        // The button opens the trapdoor before the guard is put over it, so one frame disables the
        // agent and hands the guard to physics.
        Hero.position = On("Button");
        Press(KeyCode.E);
        Guard.transform.position = new Vector3(0, .5f, 10);
        Engine.Frame();

        Assert.Equal(EnemyAI.State.FALLING, Guard.state);
        Assert.False(Guard.GetComponent<NavMeshAgent>().enabled);
        Assert.False(Guard.GetComponent<Rigidbody>().isKinematic);
        Frames(10);
        Assert.True(Guard.transform.position.y < 0);
    }
}
