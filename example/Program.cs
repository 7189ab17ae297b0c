using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//The start: builds the level for every scene name and plays it a frame a line from standard input
Engine.Builder = name =>
{
    Console.WriteLine("loaded " + name);
    Level.Build();
};
Engine.Load("Level1");
for (int frame = 1; Console.ReadLine() is string line; frame++)
{
    //The KeyCode names held in this frame, and the mouse's screen position as x,y where given
    List<KeyCode> keys = new List<KeyCode>();
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] mouse = word.Split(',');
        if (mouse.Length == 2)
        {
            Engine.Mouse = new Vector3(float.Parse(mouse[0]), float.Parse(mouse[1]), 0);
        }
        else
        {
            keys.Add(Enum.Parse<KeyCode>(word));
        }
    }
    Engine.Frame(keys.ToArray());

    GameObject hero = GameObject.FindGameObjectsWithTag("Player")[0];
    Console.Write($"{frame} {SceneManager.GetActiveScene().name} hero {hero.transform.position} hand {hero.transform.GetChild(0).childCount}");
    Console.Write($" stand {hero.GetComponent<InvestigationStand>().CheckForStand()} main {GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>().rect}");
    foreach (EnemyAI guard in Engine.Components<EnemyAI>())
    {
        Console.Write($" {guard.gameObject.name} {guard.state} {guard.transform.position}");
    }
    Console.WriteLine();
}
foreach (GameObject gameObject in Engine.Objects)
{
    string hidden = gameObject.GetComponent<Renderer>()?.enabled == false ? " hidden" : "";
    string noCollider = gameObject.GetComponent<Collider>()?.enabled == false ? " no collider" : "";
    Console.WriteLine($"{gameObject.name} {gameObject.tag} {gameObject.transform.position}{hidden}{noCollider}");
}
