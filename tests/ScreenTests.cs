using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>PLManager's screens (the 2D set), opened from the game, against the server stand-in.</summary>
public class ScreenTests : IDisposable
{
    readonly Stubs.GameServerStub server = new Stubs.GameServerStub("http://127.0.0.1:8658/");

    public ScreenTests()
    {
        server.Start();
        PlayerPrefs.DeleteAll();   // no remembered login
        Restart.Program("http://127.0.0.1:8658/");
    }

    public void Dispose() { server.Stop(); }

    static void Run(params string[] commands) { foreach (var c in commands) { Program.Run(c); Engine.Tick(1f / 30f); } }

    static List<string> Gui() { GUI.drawn.Clear(); Engine.OnGUI(); return GUI.drawn.ToList(); }

    static bool Shown(string screen) { var go = GameObject.FindWithTag(screen); return go != null && go.activeInHierarchy; }

    static void PlayToTheEnd()
    {
        Run("key KeypadEnter", "click SkipOpening");
        Assert.True(Engine.RunUntil(() => GameObject.Find("panelGameEnd") != null, 60f));
    }

    static void SignUpFromTheGame()
    {
        PlayToTheEnd();
        Run("click PauseMenu");   // the end panel's menu button: back to the menu, with the login screen over it
        Assert.True(Shown("LGScreen"));
        Assert.True(GameObject.Find("panelMainMenu").activeInHierarchy);
        Run("click LGSignUpButton", "type SUEmailConfirm zed@mail.example", "type SUPassword pw", "type SUPasswordConfirm pw",
            "click SUNextButton", "type SUNickname zed", "click SUAgreeCheckbox", "click SUSignUp");
        Assert.True(Engine.RunUntil(() => Shown("HMScreen"), 20f));
    }

    [Fact]
    public void GameEndMenuOpensTheLoginScreenAndASignedUpPlayerSeesTheirHomeAndStock()
    {
        SignUpFromTheGame();
        Assert.True(Engine.RunUntil(() => Gui().Contains("zed"), 5f));
        Run("click HMStockButton");
        Assert.True(Engine.RunUntil(() => Gui().Contains("COINS"), 20f));
        Assert.Equal("100", Gui()[1]);
    }

    [Fact]
    public void QuickMatchFromTheTournamentTableIsPlayedAndItsResultShown()
    {
        SignUpFromTheGame();
        Run("click HMTournamentButton");
        Assert.True(Engine.RunUntil(() => Gui().Contains("Demo Player"), 20f));
        Run("click 1");   // the row of the first player
        Gui();
        Engine.Tick(1f / 30f);   // the screen places its buttons
        Assert.True(Shown("VSScreen"));
        Run("click VSStartButton");
        Assert.True(Engine.RunUntil(() => PLManager.Instance.plGameMode == PLManager.PLGameMode.PVP_MODE, 20f));
        PlayToTheEnd();
        Run("click BraneVioButtonGameOver");
        Assert.True(Engine.RunUntil(() => Shown("VSScreen") && GameObject.FindWithTag("VSScreen").GetComponent<VSScreen>().gameType == "WinLose", 20f));
        Assert.Equal(90, PLManager.Instance.CurrentUser().coinCount);   // the stake of 10 paid
    }
}
