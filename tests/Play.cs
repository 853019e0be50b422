using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game of the example's scenes, as a player would, and fails on a script's error
public abstract class Play : IDisposable
{
    /// <summary>
    /// Console.SetError is process-wide, so tests run one at a time and each one restores the
    /// stream it found.
    /// </summary>
    private readonly TextWriter console = Console.Error;
    protected readonly StringWriter errors = new StringWriter();

    protected Play()
    {
        // Everything written to standard error during a test, Debug.LogError included, ends up in
        // errors.
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Console.SetError(console);
        // Any error fails the test, so a test that expects one must clear errors itself.
        Assert.Equal("", errors.ToString());
    }

    protected static GameAssets A
    {
        get { return Game.Assets; }
    }

    // The game scene with the introduction closed
    protected static void InGame()
    {
        Game.New(1);
        Press(KeyCode.E);
    }

    protected static void Press(KeyCode key)
    {
        // The key is held for one frame and released for the next, so a following Press is a new
        // key-down.
        Host.Frame(key);
        Host.Frame();
    }

    protected static void Wait(float seconds, params KeyCode[] held)
    {
        Host.Run(seconds, held);
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "can't click " + name);
        // One frame runs after the click so that per-frame scripts act on it.
        Host.Frame();
    }

    // The loaded object of that name, active or not
    protected static GameObject Obj(string name)
    {
        // Throws when no loaded object has that name.
        return Host.Objects.First(g => g.name == name);
    }

    protected static bool Shown(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static T Script<T>()
    {
        return GameObject.Find("GameManager").GetComponent<T>();
    }

    protected static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    // The player's controller and the camera: both on, or both off
    protected static bool InControl
    {
        // This and OutOfControl are not opposites: when only one of the two is on, both are false.
        get { return Player.GetComponent<ThirdPersonUserControl>().enabled && Obj("Main Camera").GetComponent<FreeCam>().enabled; }
    }

    protected static bool OutOfControl
    {
        get { return !Player.GetComponent<ThirdPersonUserControl>().enabled && !Obj("Main Camera").GetComponent<FreeCam>().enabled; }
    }

    // Puts the player beside a thing, as walking there would
    protected static void GoTo(string name, float dx = 1)
    {
        Player.transform.position = Obj(name).transform.position + new Vector3(dx, 0, 0);
        // The wait lets scripts that look for the player nearby see the new position.
        Wait(0.1f);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    protected static string Snapshot
    {
        get { return A.mixer.currentSnapshot.name; }
    }

    // Opens the shop with the tutorial turned off
    protected static void OpenShop()
    {
        // F7 turns the tutorial off for good, and two seconds walking forward reaches the shop.
        Press(KeyCode.F7);
        Wait(2, KeyCode.W);
        Press(KeyCode.E);
        Assert.True(Shown("ShopUI"));
    }
}
