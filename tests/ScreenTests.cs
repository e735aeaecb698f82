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
        Run("click LGSignUpButton", "type SUEmailConfirm zed@mail.example", "type SUPassword p&w", "type SUPasswordConfirm p&w",   // "&" in the password: the api/ GETs send it escaped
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
        // The scene loaded again brings a second manager, which gives way to the first: it wakes no further.
        Assert.DoesNotContain("Exception", Captured.Log(() => { UnityEngine.Object.Instantiate(PLManager.Instance.gameObject); Engine.Tick(1f / 30f); }));
        Assert.True(PlayerPrefs.HasKey("_password") && Shown("SKScreen"));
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

    [Fact]
    public void GroupChallengeListCountsDownBeforeItsListArrivesAndItsPlayersTableSelectsTheTouchedRow()
    {
        SignUpFromTheGame();
        var log = new System.IO.StringWriter(); var console = Console.Out;
        Console.SetOut(log);
        try
        {
            PLManager.Instance.ShowScreen("Group Challenge Screen 1");   // no button opens it
            GameObject.Find("GCTable").GetComponent<GCTable>().groupChallengeGames = null;   // as the engine leaves it: a list of a plain class is not serialized
            for (int i = 0; i < 40; i++) Engine.Tick(1f / 30f);   // the one-second countdown fires before a GUI pass
            Assert.True(Engine.RunUntil(() => Gui().Contains("Group of 3"), 20f));
            PLManager.Instance.StartGroupChallengeGame(PLManager.Instance.groupChallengeGames[0].game.id);   // zed joins it
            Assert.True(Engine.RunUntil(() => PLManager.Instance.plGameMode == PLManager.PLGameMode.GROUP_CHALLENGE_MODE, 20f));
            PLManager.Instance.ShowScreen("Group Challenge Screen 1");
            Assert.True(Engine.RunUntil(() => Gui().Contains("1/3"), 20f));
            Run("click 1");
            Assert.True(Engine.RunUntil(() => Gui().Contains("zed"), 5f));   // the players of the group: zed alone
            float y = Screen.height - 298f * Screen.height / 1080 - 10;   // near the top of the first row (the window's top is 298 of 1080)
            foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
            {
                Input.touches = new[] { new Touch { position = new Vector2(200, y), phase = phase } };
                Engine.Tick(1f / 30f);
            }
        }
        finally { Console.SetOut(console); Input.touches = new Touch[0]; }
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        Assert.Contains("Player selected row 0", log.ToString());
    }

    [Fact]
    public void TournamentAndLeaderboardPanelsOpenAndCloseSortButtonsReloadAndTheDeadlineStopsAtZero()
    {
        SignUpFromTheGame();
        Engine.Tick(86400f);   // a day on the home screen: the practice deadline has passed
        Assert.Contains("00h    00m", Gui());
        Run("click HMTournamentButton");
        Assert.True(Engine.RunUntil(() => Gui().Contains("Demo Player"), 20f));
        Run("click TRUserButton");   // by name, while by position descending is in use
        Assert.Equal("ORDER_BY_NAME", PLManager.Instance.trOrder);
        Run("click TRPOSButton");    // back by position, while by name descending is in use
        Assert.Equal("ORDER_BY_POS", PLManager.Instance.trOrder);
        Run("click TRCurrentRanking", "click TRCurrentRanking");   // the ranking list opens and closes
        Assert.True(!Shown("TRRankingFilter") && Shown("TRTable"));
        Run("click World"); Gui(); Run("click World"); Gui();   // the league list opens and closes
        Assert.True(!Shown("TRLeagueTable") && Shown("TRTable"));
        Run("click TRLeaderboardButton");
        Assert.True(Engine.RunUntil(() => Shown("LBScreen"), 20f));
        Run("click LBCurrentType", "click LBCurrentType");   // the period picker opens and closes
        Assert.True(!Shown("LBTypeFilter") && Shown("LBTable"));
        string log = Captured.Log(() => { Run("click World"); Gui(); Run("click World"); Gui(); });
        Assert.True(!Shown("LBLeagueTable") && Shown("LBTable"));
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void VersusScreenKeepsItsGemSpriteAndShowsVersusAndResultMarksAgainAfterAGroupChallengeResult()
    {
        SignUpFromTheGame();
        Run("click HMTournamentButton");
        Assert.True(Engine.RunUntil(() => Gui().Contains("Demo Player"), 20f));
        Run("click 1");
        Gui();
        Engine.Tick(1f / 30f);
        var gem = GameObject.FindWithTag("VSGuestGem").GetComponent<SpriteRenderer>();
        var sprite = gem.sprite;
        Engine.Tick(1f / 30f);
        Assert.Same(sprite, gem.sprite);   // no new sprite each frame
        var game = GameObject.FindWithTag("VSScreen").GetComponent<VSScreen>().game;
        var result = new PLHistoryDataObject.PLHistoryData();
        result.game.status = "COMPLETED";
        PLManager.Instance.ShowVersusScreen(null, result, null, null, null, "WinLoseChallenge");
        Engine.Tick(1f / 30f);
        Assert.False(Shown("VSVersus") || Shown("VSHostStatus"));
        var history = new PLHistoryDataObject.PLHistoryData();
        history.host.id = PLManager.Instance.CurrentUser().id;
        history.host.status = "WIN";
        history.guest.status = "LOSE";
        PLManager.Instance.ShowVersusScreen(null, history, null, null, null, "HistoryPVP");
        Engine.Tick(1f / 30f);
        Assert.True(Shown("VSHostStatus") && Shown("VSGuestStatus"));
        PLManager.Instance.ShowVersusScreen(game, null, null, null, null, "Tournament");
        Engine.Tick(1f / 30f);
        Assert.True(Shown("VSVersus"));
    }
}
