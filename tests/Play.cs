// Each test plays a new run of the game through the example's scenes, with input as a player gives it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        // Static state outlives each test, so every test starts from a cleared engine, no
        // GameManager and no pause.
        Engine.Reset();
        GameManager.instance = null;
        PauseMenu.isPaused = false;
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    // Holds mouse button 0 over a point of the world, as the main camera shows it.
    protected static void Point(float x, float y)
    {
        Input.mouseHeld = true;
        // 108 pixels to a world unit about the screen centre: Point(1, -2) is pixel (1068, 324).
        Input.mousePosition = new Vector3(960 + 108 * x, 540 + 108 * y, 0);
    }

    // Faces the point with the mouse and walks there with the Vertical axis.
    protected static void Walk(float x, float y)
    {
        Point(x, y);
        Input.axes["Vertical"] = 1;
        Transform player = Find("Player").transform;
        // Stops within 0.1, counted as |dx| + |dy|, or after 600 frames, so a point out of reach
        // can't hang the test.
        for (int i = 0; i < 600 && Math.Abs(player.position.x - x) + Math.Abs(player.position.y - y) > 0.1f; i++) Engine.Frame();
        Input.axes["Vertical"] = 0;
        Input.mouseHeld = false;
        // One more frame plays out the release.
        Engine.Frame();
    }

    // From an ending back to the menu, then on to the first level, as a player starts a new run.
    protected static void NewRunFromTheMenu()
    {
        Game.Click("OnButtonClickLoadMenu");
        Game.Wait(1.1f);
        Game.Click("OnButtonClickLoadNextLevel");
        Game.Wait(1.1f);
    }

    protected static string Ending(int number) => $"Ending {number}: {Game.endings[number]}";
}
