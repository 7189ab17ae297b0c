/*
 * Checks the hero's controls: moving with the main keys while facing the mouse, the stand that
 * exists only while Space is held, picking stones up at the supply and throwing them. The stand
 * splits the screen between two cameras, and a frame without Space removes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : LevelTest
{
    [Fact]
    public void MainKeysMoveTheHeroFacingTheMouse()
    {
        // The mouse sits straight above the default point (400, 300), so the hero ends up facing
        // +z.
        Engine.Mouse = new Vector3(400, 600, 0);
        Frames(10, KeyCode.D, KeyCode.W);

        Assert.True(Hero.position.x > .2f && Hero.position.z > .2f);
        Assert.Equal(1, Hero.forward.z, 3);
    }

    [Fact]
    public void StandMovesWithMainKeysAndHeroWithAltKeysUntilLetGo()
    {
        // The first Space frame makes the stand; while Space stays held, D moves only the stand
        // and UpArrow moves only the hero.
        Engine.Frame(KeyCode.Space);
        Frames(10, KeyCode.Space, KeyCode.D, KeyCode.UpArrow);

        Transform stand = Find("Stand").transform;
        Assert.True(stand.position.x > .2f);
        Assert.Equal(0, stand.position.z, 3);
        Assert.True(Hero.position.z > .2f);
        Assert.Equal(0, Hero.position.x, 3);

        Engine.Frame();
        Assert.DoesNotContain(Engine.Objects, gameObject => gameObject.name == "Stand" || gameObject.name == "Stand Camera Rig");
    }

    [Fact]
    public void StandSplitsTheViewAndEachRigFollowsItsFigure()
    {
        Camera main = Find("Main Camera").GetComponent<Camera>();
        Frames(10, KeyCode.Space, KeyCode.D);

        Camera stand = Find("Stand Camera").GetComponent<Camera>();
        // While the stand exists, the main camera shrinks to a corner inset one depth above the
        // full-screen stand camera; a frame without Space puts it back to full screen.
        Assert.Equal(new Rect(.7f, .05f, .25f, .25f), main.rect);
        Assert.Equal(new Rect(0, 0, 1, 1), stand.rect);
        Assert.Equal(stand.depth + 1, main.depth);
        Assert.Equal(Find("Stand").transform.position, Find("Stand Camera Rig").transform.position);
        Assert.Equal(Hero.position, Find("Main Camera Rig").transform.position);

        Engine.Frame();
        Assert.Equal(new Rect(0, 0, 1, 1), main.rect);
    }

    [Fact]
    public void CameraRigFollowsTheHeroOrTheHeldStand()
    {
        // Turning ControlCameras off tests the rig following on its own, without the view split.
        Find("Scripts").GetComponent<ControlCameras>().enabled = false;
        Transform rig = Find("Main Camera Rig").transform;

        Frames(10, KeyCode.D);
        Assert.Equal(Hero.position, rig.position);
        Frames(10, KeyCode.Space, KeyCode.W);
        Assert.Equal(Find("Stand").transform.position, rig.position);
    }

    [Fact]
    public void InteractKeyAtTheSupplyPutsACopyInTheHand()
    {
        PickUp();

        Assert.Equal(1, Hand.childCount);
        Assert.Equal("Stone", Hand.GetChild(0).gameObject.name);
        Assert.Equal(Hand.position, Hand.GetChild(0).position);
    }

    [Fact]
    public void HandHoldsFiveAtMostAndTheStandPicksUpNothing()
    {
        // Seven pickups leave five stones in the hand.
        for (int i = 0; i < 7; i++)
        {
            PickUp();
        }
        Assert.Equal(5, Hand.childCount);

        // Taking one stone out frees a slot, so a pickup by the stand at the supply would raise
        // the count; it stays at four. The hero is first moved off the supply.
        Hand.GetChild(0).parent = null;
        Hero.position = new Vector3(0, .5f, 0);
        Engine.Frame(KeyCode.Space);
        Find("Stand").transform.position = On("Supply");
        Engine.Frame(KeyCode.Space, KeyCode.E);
        Engine.Frame(KeyCode.Space);
        Assert.Equal(4, Hand.childCount);
    }

    [Fact]
    public void LeftButtonThrowsFasterTheFartherTheMouseIsFromTheCentre()
    {
        PickUp();
        PickUp();
        // The mouse is 100 px right of the centre, so the expected speed is 100 / 266 * 10, about
        // 3.76; at 400 px off the formula would give about 15.04, but the assert expects 10, so
        // the speed stops at 10.
        Engine.Mouse = new Vector3(500, 300, 0);
        Press(KeyCode.Mouse0);
        // Last stone without a parent is the one just thrown, taken before the second throw adds
        // another.
        GameObject near = Engine.Objects.Last(gameObject => gameObject.name == "Stone" && gameObject.transform.parent == null);
        Engine.Mouse = new Vector3(800, 300, 0);
        Press(KeyCode.Mouse0);

        Assert.Equal(0, Hand.childCount);
        Assert.Equal(100f / 266 * 10, near.GetComponent<Rigidbody>().velocity.x, 2);
        Assert.Equal(10, Engine.Objects.Last(gameObject => gameObject.name == "Stone").GetComponent<Rigidbody>().velocity.x, 2);
        // Untagged shows the near stone has not been marked Landed.
        Assert.Equal("Untagged", near.tag);
    }

    [Fact]
    public void ThrownObjectStopsCollidingWithTheHeroAfterTouchingIt()
    {
        // After 100 frames the stone has come to rest; walking 40 frames along +x has to carry the
        // hero more than 1 unit past it.
        PickUp();
        Engine.Mouse = new Vector3(500, 300, 0);
        Press(KeyCode.Mouse0);
        Frames(100);
        Transform stone = Find("Stone").transform;

        Frames(40, KeyCode.D);
        Assert.True(Hero.position.x > stone.position.x + 1);
    }
}
