using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The scripts keep static singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, with the host's own scene, in a fresh data folder, and drives it with the host's commands.
public sealed class Game : IDisposable
{
    readonly StringWriter _output = new StringWriter();
    /// <summary>
    /// Kept before the redirect so Dispose can hand the console back; without it later tests would
    /// go on writing into this game's buffer.
    /// </summary>
    readonly TextWriter _console = Console.Out;

    public string DataPath { get; }
    public string Screen { get; private set; }

    // What the stand-ins printed: URLs opened, scores and achievements reported, quits.
    public string Output { get { return _output.ToString(); } }

    public Game(object savedPrefs = null)
    {
        // A new folder per game under the temp path, so saved prefs and leaderboards never pass
        // from one test to the next.
        DataPath = Path.Combine(Path.GetTempPath(), "viking-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        // The object's property names become the saved keys: new { InvertedControls = 1 } writes
        // {"InvertedControls":1}. It is written before Restart so the first scene already loads
        // it.
        if (savedPrefs != null) File.WriteAllText(Path.Combine(DataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(savedPrefs));
        // Redirected before the scene is built, so whatever it prints on startup lands in Output
        // too.
        Console.SetOut(_output);
        Restart();
    }

    public void Restart()
    {
        // Builds over the same DataPath, so a second call sees what the earlier run saved.
        GameScene.Build(DataPath);
        Runtime.Frame();
        Screen = Commands.Screen();
    }

    public string Do(params string[] commands)
    {
        // Each command replaces Screen. Only the last one's screen is returned, and with no
        // commands the current one is.
        foreach (var command in commands) Screen = Commands.Run(command);
        return Screen;
    }

    // Runs frame by frame until the condition holds, failing after the given game time.
    public void WaitUntil(Func<bool> condition, float seconds, Action eachFrame = null)
    {
        // The condition is checked before each frame and once more after the last, so one that
        // already holds costs no frame.
        for (int i = 0; i < Runtime.FramesFor(seconds); i++)
        {
            if (condition()) return;
            eachFrame?.Invoke();
            Runtime.Frame();
        }
        Assert.True(condition(), "did not happen within " + seconds + " s");
    }

    // One frame of flying toward a height: the finger holds the fly half of the screen while the viking is below it.
    public void FlyToward(float y, bool inverted = false)
    {
        var player = PlayerControls.Instance;
        // Looks 0.12 s ahead along the vertical speed so the finger lets go before overshooting.
        // At y 1, rising at 5 per second, the guess is 1.6, which is already past a target of 1.5.
        bool below = player.transform.position.y + player._playerRigidBody.velocity.y * 0.12f < y;
        Do(below ? (inverted ? "touch 1500 540" : "touch 300 540") : "wait 0.02");
    }

    // One frame of hunting: a hammer thrown when level with the nearest alien coming in, else flying toward it;
    // a rest at the bottom while the planet passes.
    public void HuntAliens()
    {
        var planet = AsteroidSccript.Instance;
        // Only aliens between x -3.5 and 8.5 count, and the one with the smallest x is taken as
        // the nearest.
        var next = Runtime.All<Alien>().Where(a => a.gameObject.activeInHierarchy && a.transform.position.x > -3.5f && a.transform.position.x < 8.5f)
            .OrderBy(a => a.transform.position.x).FirstOrDefault();
        if (planet.isActiveAndEnabled && planet.transform.position.x > -10f && planet.transform.position.x < 12f)
            Do("wait 0.02");
        else if (next != null && Math.Abs(PlayerControls.Instance.transform.position.y - next.transform.position.y) < 0.5f)
            Do("touch 1500 540");
        else
            FlyToward(next != null ? next.transform.position.y : 0f);
    }

    // Starts a run: through the wheel screen to a difficulty, then the tap that sets the viking off.
    public string StartRun(string difficultyButton)
    {
        Do("click PlayBtn", "click PlayBtnFW", "click " + difficultyButton);
        return Do("touch 300 540");
    }

    // The height of the next mushroom coming at the viking, or the given one where none is.
    public static float NextMushroomHeight(float otherwise)
    {
        var next = Runtime.All<Mushroom>().Where(m => m.gameObject.activeInHierarchy && m.transform.position.x > -6f)
            .OrderBy(m => m.transform.position.x).FirstOrDefault();
        return next != null ? next.transform.position.y : otherwise;
    }

    public static T Active<T>(string name) where T : Component
    {
        return Runtime.All<T>().FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy);
    }

    public void Dispose()
    {
        // Any error the runtime logged during the test fails it here.
        Assert.Empty(Runtime.Errors);
        // Clears the static state, so the next test's scene starts without this one's objects.
        Runtime.Clear();
        Console.SetOut(_console);
        Directory.Delete(DataPath, true);
    }
}
