/*
 * Runs the menu scene against a local leaderboard server and checks how entries are shown,
 * uploaded and ranked. Each test gets a fresh server on a free port, points http_proxy at it and
 * starts scene 0 with its own preferences file. Dispose undoes all three steps. Entries are seeded
 * with Add over a direct connection. Input commands then give the game frames to download them
 * before Text and Flag read the UI.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test runs the menu against its own leaderboard stand-in on 127.0.0.1, reached through http_proxy.
public class LeaderboardTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the operating system pick a free port, so the real address is read back from
    /// server.Urls.
    /// </summary>
    readonly WebApplication server = Dreamlo.Start("http://127.0.0.1:0");
    /// <summary>
    /// Saved before the constructor overwrites it, so Dispose can put back whatever value later
    /// tests rely on.
    /// </summary>
    readonly string proxy = Environment.GetEnvironmentVariable("http_proxy");
    readonly string prefs = Path.GetTempFileName();

    public LeaderboardTests()
    {
        // Must come before Game.Start so the scene's first requests already reach this test's
        // server.
        Environment.SetEnvironmentVariable("http_proxy", server.Urls.First());
        Game.Start(0, prefs);
    }

    public void Dispose()
    {
        // Blocks until the server has shut down, so it cannot overlap the next test's server.
        server.DisposeAsync().AsTask().Wait();
        Environment.SetEnvironmentVariable("http_proxy", proxy);
        File.Delete(prefs);
    }

    void Add(string name, int score)
    {
        // UseProxy is off because http_proxy points at this same server. For example, Add("ann",
        // 120) requests /lb/private-code/add/ann/120 directly.
        using (var client = new HttpClient(new HttpClientHandler { UseProxy = false })) client.GetStringAsync(server.Urls.First() + "/lb/private-code/add/" + name + "/" + score).Wait();
    }

    static string Text(string name) { return Game.Find<Text>(name).text; }

    static bool Flag(string screen, string flag) { return Game.Find<Animator>(screen).GetBool(flag); }

    [Fact]
    public void MenuShowsTheBestEntryAsGrandChampion()
    {
        Add("bob", 50);
        Add("ann", 120);
        Add("cy", 80);
        Game.Run("wait 60");
        // ann holds the highest of the three scores, so she is expected whatever order the entries
        // were added in.
        Assert.Equal("ann 120", Text("ChampionName") + " " + Text("ChampionScore"));
    }

    [Fact]
    public void ShotListShowsEveryEntryAndShotExitClosesIt()
    {
        Add("bob", 50);
        Add("ann", 120);
        // Shoots the options button and then the list button further left, which is why both flags
        // are set afterwards.
        Game.Run("right 30\nup\nFire1\nleft 60\nup\nFire1\nwait 60");
        Assert.Equal("ann 120 bob 50", string.Join(" ", new[] { "Name1", "Score1", "Name2", "Score2" }.Select(Text)));
        Assert.True(Flag("MainScreen", "OptionsOpen") && Flag("MainScreen", "Highscore"));

        // Shooting the list's exit must remove the HighscoreGet object and clear both flags on
        // both screens.
        Game.Run("left 30\nup\nFire1\nwait 10");
        Assert.Null(GameObject.FindGameObjectWithTag("HighscoreGet"));
        foreach (string screen in new[] { "MainScreen", "OptionsScreen" })
        {
            Assert.False(Flag(screen, "Highscore") || Flag(screen, "OptionsOpen"));
        }
    }

    [Fact]
    public void SubmittedEntryIsUploadedAndListed()
    {
        Add("bob", 50);
        // The quoted name with a space stays one argument. After the upload, the submission object
        // tagged Highscore is gone and ann lee is listed above bob.
        Game.Run("wait 2\nsend Highscores AddNewHighscore \"ann lee\" 120\nwait 60");
        Assert.Null(GameObject.FindGameObjectWithTag("Highscore"));
        Assert.Equal("ann lee 120 bob", Text("Name1") + " " + Text("Score1") + " " + Text("Name2"));
    }

    [Fact]
    public void LowestListedScoreIsTheTwentieth()
    {
        for (int score = 1; score <= 21; score++) Add("p" + score, score);
        Game.Run("wait 60");
        // With scores 1 to 21, the twenty listed are 21 down to 2, so the lowest is 2 and not 1.
        Assert.Equal(2, Game.Find<CheckLowestHighscoreForLeaderboard>("LowestHighscore").lowestHighscore);
    }

    [Fact]
    public void WithoutServerDownloadPrintsErrorAndMenuGoesOn()
    {
        // With the server stopped the download fails. Console output is restored in finally, so a
        // failed run cannot leave Console redirected for later tests.
        server.StopAsync().Wait();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Game.Run("wait 60\nleft 30\nup\nFire1\nwait 60");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Error downloading", output.ToString());
        // The list screen still opens after the failed download.
        Assert.True(Flag("MainScreen", "Highscore"));
    }
}
