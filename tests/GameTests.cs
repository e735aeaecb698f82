/*
 * Plays the game in-process through its start: each test restarts the program, then feeds commands
 * such as "key KeypadEnter" and "click Pause" to Program.Run, advances frames with Engine.Tick or
 * Engine.RunUntil, and checks scene objects, label texts and gameData fields. The first two tests
 * start a local game server before the restart and stop it in a finally block, so it stops even
 * when an assertion fails. Every lookup goes by object name, so a renamed scene object makes
 * GameObject.Find return null and the helpers throw.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game as the start runs it: scene.txt loaded, commands typed in, frames ticked.</summary>
public class GameTests
{
    static void Start() { Restart.Program("http://127.0.0.1:8656/"); }

    static GameObject[] Ants()
    {
        // Only active copies count: Instantiate appends "(Clone)" to a copy's name, so the scene's
        // own ant objects are left out.
        return GameObject.All.Where(g => g.name.StartsWith("ant") && g.name.EndsWith("(Clone)") && g.activeInHierarchy).ToArray();
    }

    static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    static void Play()
    {
        // One frame runs between the key and the click, so the frame loop handles the key before
        // the opening is skipped.
        Program.Run("key KeypadEnter");
        Engine.Tick(1f / 30f);
        Program.Run("click SkipOpening");
        Assert.True(GameObject.Find("panelGamePlay").activeInHierarchy);
    }

    [Fact]
    public void KeysPlayAGameWhoseHighScoreOutlivesARestart()
    {
        var server = new Stubs.GameServerStub("http://127.0.0.1:8656/");
        server.Start();
        try
        {
            // The stored high score starts at zero, so the high score shown after the restart
            // comes from this game.
            ArrayPrefs.SetIntArray("highscore", new[] { 0 });
            Start();
            Play();
            // A, S, D shoot a chameleon's tongue when an ant walks up to it; an eaten ant scores.
            Assert.True(Engine.RunUntil(() =>
            {
                foreach (var (key, x) in new[] { ("A", -300.659f), ("S", -1.458008f), ("D", 346.3121f) })
                    if (Ants().Any(a => a.transform.localPosition.x > x - 80 && a.transform.localPosition.x < x - 30)) Program.Run("key " + key);
                return int.TryParse(Label("scoreLabel"), out int points) && points > 0;
            }, 30f));
            int score = int.Parse(Label("scoreLabel"));
            // Three ants that get past the chameleons end the game, which keeps the high score.
            Assert.True(Engine.RunUntil(() => GameObject.Find("panelGameEnd") != null, 30f));
            Assert.True(gameData.saveScore >= score);
            Assert.Equal(gameData.saveScore.ToString(), Label("endScoreLabel"));
            Program.Run("click Replay");
            Assert.NotNull(GameObject.Find("Pause"));   // the new game's panel comes back whole
            int best = gameData.saveScore;
            // Zeroing the field before Start shows that highScoreLabel is filled from what was
            // saved, not from the value left in memory.
            gameData.saveScore = 0;
            Start();
            Assert.Equal(best.ToString(), Label("highScoreLabel"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void PauseStopsTheAntsAndSoundTogglesTheMusic()
    {
        var server = new Stubs.GameServerStub("http://127.0.0.1:8656/");
        server.Start();
        try
        {
            Start();
            Play();
            Assert.True(Engine.RunUntil(() => Ants().Length > 0, 30f));
            var io = GameObject.Find("GameManager").GetComponent<IOManager>();
            var pauseButton = GameObject.Find("Pause");
            Program.Run("click Pause");
            io.inputRelease(pauseButton);   // letting go of a button fires its command no second time
            var pause = GameObject.Find("panelPause");
            Assert.NotNull(pause);
            var ant = Ants()[0];
            float x = ant.transform.localPosition.x;
            // Ten frames of 1/30 second each, a third of a second, must leave the paused ant where
            // it was.
            for (int i = 0; i < 10; i++) Engine.Tick(1f / 30f);
            Assert.Equal(x, ant.transform.localPosition.x);
            bool music = gameData.music;
            Program.Run("click Sound");
            io.inputRelease(GameObject.Find("Sound"));
            Assert.Equal(!music, gameData.music);
            Assert.Equal(music ? "Button_PauseSoundOff" : "Button_PauseSoundOn", GameObject.Find("soundSprite").GetComponent<UISprite>().spriteName);
            Program.Run("click Resume");
            Assert.False(pause.activeInHierarchy);
            Engine.Tick(1f / 30f);
            Assert.NotEqual(x, ant.transform.localPosition.x);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void LeftShiftTogglesTheAnimationTesterWithTwoClips()
    {
        Start();
        var anim = GameObject.Find("animationTester").GetComponent<Animation>();
        _ = anim["002"];   // a second clip beside the tester's own
        Assert.False(anim.isPlaying);
        Program.Run("key LeftShift");
        Engine.Tick(1f / 30f);
        Assert.True(anim.isPlaying);
        Program.Run("key LeftShift");
        Engine.Tick(1f / 30f);
        Assert.False(anim.isPlaying);
    }
}
