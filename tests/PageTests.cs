/*
 * Drives the online pages with text commands against a stub game server on port 8657, giving each
 * command one 1/30-second frame. xUnit builds a new instance per test, so the constructor starts
 * the stub and restarts the program before every test, and Dispose stops the stub afterwards.
 * Helpers sign a user up and log in. The tests then read page texts by object name and wait on
 * them with Engine.RunUntil and a time limit.
 */
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The online pages (PLController on PageManager) from the start, against the server stand-in.</summary>
public class PageTests : IDisposable
{
    /// <summary>
    /// This class alone uses port 8657; the other test classes use 8655, 8658 and 8659, so their
    /// stubs do not share a port.
    /// </summary>
    readonly Stubs.GameServerStub server = new Stubs.GameServerStub("http://127.0.0.1:8657/");

    public PageTests()
    {
        server.Start();
        // Restart.Program sets PL_SERVER_URL and cuts each PLEngine delegate field back to its
        // first handler, which drops handlers added by earlier tests. It then loads scene.txt and
        // runs one frame.
        Restart.Program("http://127.0.0.1:8657/");
    }

    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Returns null when no object has the name, so a wait such as Text(x) != null polls until the
    /// element exists.
    /// </summary>
    static string Text(string name) { var go = GameObject.Find(name); return go == null ? null : go.GetComponent<Text>().text; }

    /// <summary>
    /// Each command gets one frame of 1/30 s, so the scene reacts before the next command is sent.
    /// </summary>
    static void Run(params string[] commands) { foreach (var c in commands) { Program.Run(c); Engine.Tick(1f / 30f); } }

    static void SignUpAndLogIn(string user)
    {
        // Waits up to 20 seconds for the register button to become interactable before the first
        // click.
        Assert.True(Engine.RunUntil(() => PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonRef.interactable, 20f));
        // The last command types nothing into the day field. With year 2000 and month 2, the check
        // below expects 29, the last day of February in a leap year.
        Run("click BraneVio_UserButton", "click User_Register_Button",
            "type RegisterPage_Username_TextField " + user, "type RegisterPage_Password_TextField pw", "type RegisterPage_Nickname_TextField Nick" + user,
            "type RegisterPage_Mobile_TextField 0123", "type RegisterPage_Email_TextField " + user + "@mail.example",
            "type RegisterPage_Year_TextField 2000", "type RegisterPage_Month_TextField 2", "type RegisterPage_Day_TextField");
        Assert.Equal("29", GameObject.Find("RegisterPage_Day_TextField").GetComponent<InputField>().text);   // a cleared day is set in range
        Run("type RegisterPage_Day_TextField 1", "click RegisterPage_Confirm_Button");
        Assert.NotNull(Text("RegisterPage_Country_Missing_Text"));   // no country chosen yet
        // Once a country is picked and the terms toggle is set, confirming again is expected to
        // bring up the success dialog.
        Run("click RegisterPage_Country_DropDown", "click Malaysia", "click RegisterPage_Term_Toggle", "click RegisterPage_Confirm_Button");
        Assert.True(Engine.RunUntil(() => Text("BraneVio_PopUp_Dialog_Text") == "Register Successful", 20f));
        Run("click BraneVio_PopUp_Okay_Button");
        LogIn(user, "pw");
    }

    static void LogIn(string user, string password)
    {
        Run("type User_Username_InputField " + user, "type User_Password_InputField " + password, "click User_Login_Button");
        // Login counts as done once the profile name text exists, waited for up to 30 seconds.
        Assert.True(Engine.RunUntil(() => Text("Profile_User_Name_Text") != null, 30f));
    }

    [Fact]
    public void HouseAdvertsAreFetchedShownAndATapOpensTheirLink()
    {
        // The page's advert Image starts with no sprite. The wait needs both that Image and
        // PLManager's advert sprite renderer to get a texture, and the tap must then log an
        // OpenURL line with the stub's address.
        var advert = GameObject.Find("BraneVioAdvert");
        var screensAdvert = UnityEngine.Object.FindObjectOfType<PLManager>().advertGO.GetComponent<SpriteRenderer>();
        Assert.Null(advert.GetComponent<Image>().sprite);
        Assert.True(Engine.RunUntil(() => advert.GetComponent<Image>().sprite != null && screensAdvert.sprite?.texture != null, 20f));
        // Captured.Log swaps Console.Out for a StringWriter during the click, so the logged output
        // can be searched as one string.
        Assert.Contains("OpenURL: http://127.0.0.1:8657/", Captured.Log(() => Run("click BraneVioAdvert")));
    }

    [Fact]
    public void SignedUpUserLogsInToTheirProfile()
    {
        Run("click BraneVio_VipButton", "click Vip_Cancel_Button");   // a VIP login begun and given up
        SignUpAndLogIn("ann");
        Assert.Equal("LZLK", UnityEngine.Object.FindObjectOfType<PLController>().world);   // the user's world, not the members'
        Assert.Equal("Nickann", Text("Profile_User_Name_Text"));
        Assert.Equal("100", Text("Profile_Stock_User_Coin_Text"));
    }

    [Fact]
    public void AFailedLoginLeavesNoLoadingBehindForTheNextOne()
    {
        Assert.True(Engine.RunUntil(() => PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonRef.interactable, 20f));
        // A wrong password for the demo user ends in a pop-up, and the wait below looks for that
        // pop-up's OK button.
        Run("click BraneVio_UserButton", "type User_Username_InputField demo", "type User_Password_InputField wrong", "click User_Login_Button");
        Assert.True(Engine.RunUntil(() => GameObject.Find("BraneVio_PopUp_Okay_Button") != null, 20f));
        string log = Captured.Log(() =>
        {
            Run("click BraneVio_PopUp_Okay_Button");
            LogIn("demo", "demo");
            // The condition never holds, so frames keep running for the whole second and a late
            // second loading message would be captured as well.
            Engine.RunUntil(() => false, 1f);
        });
        // Assert.Single fails on zero matches and on two or more.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "Complete Loading"));
    }

    [Fact]
    public void PlayPageOpensOnGroupChallengeWhenQuickMatchIsClosed()
    {
        // Alone on the server, the demo player has no quick match opponent, so the server closes quick match.
        Assert.True(Engine.RunUntil(() => PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonRef.interactable, 20f));
        Run("click BraneVio_UserButton");
        LogIn("demo", "demo");
        Run("click Profile_Play_Button");
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_GroupChallenge_IndexPage_Text") == "1 / 1", 20f));
    }

    [Fact]
    public void EachRankListShowsItsOwnRowsOnly()
    {
        SignUpAndLogIn("gus");
        Run("click Profile_Ranking_Button");
        // On the first list the new user is in the second row; on the top list the first row is
        // the demo user.
        Assert.True(Engine.RunUntil(() => Text("RankPage_User2_Name_Text") == "Nickgus", 20f));
        Run("click RankPage_TopRank_Toggle");
        Assert.True(Engine.RunUntil(() => Text("RankPage_User1_Name_Text") == "Demo Player", 20f));
        Run("click RankPage_FriendRank_Toggle");
        // Waiting for the loading wheel to be gone as well makes the name checks below run after
        // loading ends.
        Assert.True(Engine.RunUntil(() => Text("RankPage_IndexPage_Text") == "0 / 0" && GameObject.Find("BraneVio_LoadingWheelPage") == null, 20f));
        // Empty, not null: Text found the row objects, so their names were blanked rather than the
        // rows removed.
        Assert.Equal("", Text("RankPage_User1_Name_Text"));
        Assert.Equal("", Text("RankPage_User2_Name_Text"));
    }

    [Fact]
    public void GroupChallengeTabListsTheServersRooms()
    {
        SignUpAndLogIn("cid");
        Run("click Profile_Play_Button", "click PlayMenu_GroupChallenge_Toggle");
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_GroupChallenge_IndexPage_Text") == "1 / 1", 20f));
        Assert.Equal("Group of 3", Text("PlayMenu_GroupChallenge_Room1_Name_Text"));
        Assert.Equal("0/5", Text("PlayMenu_GroupChallenge_Room2_Player_Text"));
        Assert.False(string.IsNullOrEmpty(GameData.Instance.GroupChallengeData[0].Date));   // read from the rooms' "date"
        // Tapping the second room opens the room page showing that room's name.
        Run("click PlayMenu_GroupChallenge_Room2_Button");
        Assert.Equal("Group of 5", Text("PlayMenu_GroupChallengeRoom_Name_Text"));
    }

    [Fact]
    public void PracticeGameSubmitsItsTimeAtTheEndAndGameOverReturnsToThePracticePage()
    {
        SignUpAndLogIn("dee");
        Run("click Profile_Play_Button");
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_Practice_Qualified_Text") != null, 20f));
        Run("click PlayMenu_Practice_Play_Button");
        Assert.True(Engine.RunUntil(() => GameObject.Find("SkipOpening") != null, 20f));
        Run("click SkipOpening");
        // No key pressed: three ants walk past and the game ends; its play time goes to the server.
        Assert.True(Engine.RunUntil(() => GameObject.Find("BraneVioGameOverButton") != null, 60f));
        // The game mode key is absent from PlayerPrefs once the game is over.
        Assert.False(PlayerPrefs.HasKey("GAMEMODE"));
        Run("click BraneVioGameOverButton");
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_Practice_Qualified_Text") != null, 20f));
    }

    [Fact]
    public void TournamentHistoryRowShowsThePlayersOwnResult()
    {
        SignUpAndLogIn("fay");
        Run("click Profile_Play_Button");
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_Practice_Qualified_Text") != null, 20f));
        Run("click PlayMenu_Tournament_Toggle");
        // A fee text of 3 shows that the tournament tab has loaded.
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_Tournament_Fee_Text") == "3", 20f));
        Run("click PlayMenu_Tournament_Play_Button");
        Assert.True(Engine.RunUntil(() => GameObject.Find("SkipOpening") != null, 20f));
        Run("click SkipOpening");
        Assert.True(Engine.RunUntil(() => GameObject.Find("BraneVioGameOverButton") != null, 60f));
        Run("click BraneVioGameOverButton");
        // Alone in the tournament, the new player ranks first.
        Assert.True(Engine.RunUntil(() => Text("PlayMenu_Tournament_Rank_Text") == "1", 20f));
        // Another player enters the same tournament afterwards and scores more; then the week ends.
        using (var http = new HttpClient())
        {
            // Posts a play entry with an empty score, then a score of 500, both as the demo user.
            // Result blocks on each call, and EnsureSuccessStatusCode throws on a non-success
            // status.
            foreach (var (route, score) in new[] { ("play", ""), ("score", "500") })
                http.PostAsync("http://127.0.0.1:8657/game/tournament/" + route, new FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
                    { ["username"] = "demo", ["password"] = "demo", ["isMember"] = "false", ["score"] = score })).Result.EnsureSuccessStatusCode();
            // Reflection reads the stub's private tournaments field as a non-generic IDictionary
            // and takes the entry under key false, matching isMember=false.
            var week = ((System.Collections.IDictionary)server.GetType().GetField("tournaments", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server))[false];
            // Setting End to now puts the week's end in the past by the next request.
            week.GetType().GetField("End").SetValue(week, DateTime.UtcNow);
            http.GetAsync("http://127.0.0.1:8657/game/tournament/detail?username=demo&password=demo&isMember=false").Result.EnsureSuccessStatusCode();
        }
        // Both the result notification and the history row show the player's own place and score.
        Run("click PlayMenu_Back_Button", "click Profile_Notification_Button");
        Assert.True(Engine.RunUntil(() => !string.IsNullOrEmpty(Text("Info_Notification_1_Description_Text")), 20f));
        Run("click Info_Notification_1_Description_Button");
        // Demo's 500 beats this player's 0, so the result shows place 2 with score 0.
        Assert.True(Engine.RunUntil(() => Text("TournamentResult_Rank_Text") == "2", 20f));
        Assert.Equal("0", Text("TournamentResult_Score_Text"));
        Run("click TournamentResult_Back_Button", "click Info_History_Toggle");
        Assert.True(Engine.RunUntil(() => GameObject.Find("Info_History_Room1_Button") != null, 20f));
        Run("click Info_History_Room1_Button");
        // The history row, opened later, must show the same place and score as the notification.
        Assert.Equal("2", Text("TournamentResult_Rank_Text"));
        Assert.Equal("0", Text("TournamentResult_Score_Text"));
    }

    [Fact]
    public void UserWithNoFriendsFindsOneAndAsksThem()
    {
        SignUpAndLogIn("eve");
        Run("click Profile_Friends_Button");
        Assert.True(Engine.RunUntil(() => GameObject.Find("FriendPage_Search_Button") != null, 20f));
        Run("type FriendPage_Search_TextField Demo", "click FriendPage_Search_Button");
        Assert.True(Engine.RunUntil(() => Text("FriendPage_Friend1_Name_Text") == "Demo Player", 20f));
        Run("click FriendPage_Friend1_Button");
        server.Stop();   // the request is sent while the server can't be reached; OK sends it again
        Run("click FriendProfile_AddFriend_Button");
        Assert.True(Engine.RunUntil(() => Text("BraneVio_PopUp_Dialog_Text") == "Could not connect to server. Press Ok to reconnect", 20f));
        server.Start();
        Run("click BraneVio_PopUp_Okay_Button");
        Assert.True(Engine.RunUntil(() => Text("BraneVio_PopUp_Dialog_Text") == "You've successfully request to add friend.", 20f));
        Run("click BraneVio_PopUp_Okay_Button");
        Assert.Null(GameObject.Find("User_Login_Button"));   // the sign-up pop-up's answer is gone with it
    }
}
