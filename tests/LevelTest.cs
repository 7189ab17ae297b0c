using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's level through the example's builder and plays it with keys, as a player would.
/// </summary>
public abstract class LevelTest
{
    protected LevelTest()
    {
        Engine.Builder = name => Level.Build();
        Engine.Mouse = new Vector3(400, 300, 0);
        Engine.Load("Level1");
        Engine.Frame();
    }

    protected static Transform Hero => Find("Hero").transform;
    protected static Transform Hand => Hero.GetChild(0);

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(gameObject => gameObject.name == name);
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    //Presses the key for one frame, then lets it go
    protected static void Press(params KeyCode[] keys)
    {
        Engine.Frame(keys);
        Engine.Frame();
    }

    //Standing height on the named floor pad
    protected static Vector3 On(string name)
    {
        return Find(name).transform.position + new Vector3(0, .4f, 0);
    }

    //Takes one object from the supply point and stays there
    protected static void PickUp()
    {
        Hero.position = On("Supply");
        Press(KeyCode.E);
    }
}
