/*
 * Two end-to-end checks, run one at a time across the assembly because they change process-wide
 * environment variables and use the PLEngine singleton. The first reads a saved high score back
 * through gameData; the second makes a failed login against a local stub server.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void HighScoreSavedIsLoadedOnTheNextStart()
    {
        // Points the variable at a folder named with a fresh Guid, so each run gets a path that no
        // earlier run used.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pp-" + Guid.NewGuid()));
        ArrayPrefs.SetIntArray("highscore", new[] { 42 });
        var data = new GameObject("GameManager", typeof(gameData)).GetComponent<gameData>();
        data.loadSaveData();
        Assert.Equal(42, gameData.saveScore);
    }

    [Fact]
    public void LoginOfUnknownUserReportsAnError()
    {
        var server = new Stubs.GameServerStub("http://127.0.0.1:8655/");
        server.Start();
        Environment.SetEnvironmentVariable("PL_SERVER_URL", "http://127.0.0.1:8655/");
        // The finally stops the stub and clears PL_SERVER_URL even when the assertion fails.
        try
        {
            string error = null;
            PLEngine.Instance.OnLoginError += (e, t) => error = e;
            var runner = new GameObject("runner", typeof(MonoBehaviour)).GetComponent<MonoBehaviour>();
            runner.StartCoroutine(PLEngine.Instance.LoginRequest("nobody", "secret", "0.1.0", "Test", "false", "LZLK"));
            Assert.True(Engine.RunUntil(() => error != null, 20f));
        }
        finally { server.Stop(); Environment.SetEnvironmentVariable("PL_SERVER_URL", null); }
    }
}
