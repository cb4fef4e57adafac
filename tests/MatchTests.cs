/*
 * Plays airtable matches through Play and asserts on the Game component, object positions and the
 * captured log. Play.Match writes the static player count, level and mallet fields, opens the
 * scene (clearing PlayerPrefs and resetting Time.time) and waits two seconds. The text commands
 * then drive frames: touch gives screen points, put places an object, hit reports a collision,
 * click presses a button. Because these fields are static and shared, every test sets what it
 * reads before opening the scene.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// The lookup runs on every access, so after each Open it returns the component from the scene
    /// that was just loaded.
    /// </summary>
    static Game Game => Play.Get<Game>("Game");

    /// <summary>
    /// Distance on the table plane only: y is height and is left out.
    /// </summary>
    static float Distance(Vector3 a, float x, float z) => Vector2.Distance(new Vector2(a.x, a.z), new Vector2(x, z));

    [Fact]
    public void OnePlayerMatchStartsIn3DWithTheChosenTableAndMallet()
    {
        // These statics are written before Open, which does not reset them, so the scene starts up
        // with them already set.
        Game.nplayer = 1;
        Game.itable = 2;
        NewPlayer1.mali = 1;
        string log = Play.Log(() => Play.Open("airtable")) + Play.Run("put Puck01 0 1.66 5", "wait 2");
        // Of the six tables, only index 2 is active.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 6).Where(i => Game.tables[i].activeSelf));
        Assert.True(Game.Colls[1].activeSelf && !Game.Colls[0].activeSelf);
        Assert.Equal(new[] { false, true, false, false }, Game.MP1.Select(m => m.activeSelf));
        Assert.True(Game.MD.activeSelf && Game.D2D3D.activeSelf);
        Assert.Equal("Cam3D", Camera.main.name);
        Assert.Equal("0 - 0", Game.scoreText.text);
        // After the two-second wait the puck sits at z 3.2, the same spot it returns to on the
        // player's side after a goal.
        Assert.Equal(3.2f, Play.At("Puck01").z, 3);
        Assert.Equal(6, Regex.Matches(log, "interFailedToLoad").Count);
    }

    [Fact]
    public void TwoPlayerMatchStartsIn2DWithoutTheDevice()
    {
        Game.itable = 0;
        Play.Match(2, 0, 2);
        Assert.True(Game.Colls[0].activeSelf);
        Assert.False(Game.MD.activeSelf || Game.D2D3D.activeSelf);
        // Match(2, 0, 2) gives both players mallet index 2, so only the third entry of MP2 is
        // active.
        Assert.Equal(new[] { false, false, true, false }, Game.MP2.Select(m => m.activeSelf));
        Assert.Equal("Cam2D", Camera.main.name);
    }

    [Fact]
    public void PlayerOneMovesTheMalletAndPushesThePuck()
    {
        Play.Match(1);
        // Five touches at x 240 climb from y 100 to 140 in steps of 10, with 0.04 s between them:
        // a steady upward drag.
        string log = Play.Run(Enumerable.Range(0, 5).SelectMany(i => new[] { "touch 240 " + (100 + 10 * i), "wait 0.04" }).ToArray());
        Assert.True(Play.At("M0").z > 2.2f);
        Assert.True(Play.At("Puck01").z > 3.2f);
        Assert.Single(Regex.Matches(log, "sound: malletChoc"));
        // A push after a second held aside comes from the mallet's last frames alone.
        Play.Match(1);
        Play.Run("put Puck01 0.7 1.66 3.2", "touch 240 100", "wait 0.02", "touch 340 100", "wait 1", "touch 340 130", "wait 0.02", "touch 340 134", "wait 0.02");
        Assert.True(Play.At("Puck01").z > 3.2f);
        Assert.Equal(0f, Play.Get<Rigidbody>("Puck01").velocity.x, 3);
    }

    [Fact]
    public void PlayerOneMalletStaysInItsHalf()
    {
        Play.Match(1);
        // The puck is moved aside to x 1 so the drag up to y 600 cannot hit it.
        Play.Run("put Puck01 1 1.66 5.5", "touch 240 100", "wait 0.04");
        for (int y = 100; y <= 600; y += 20)
            Play.Run("touch 240 " + y, "wait 0.04");
        // The upper bound works out to (1.683 + 6.324) / 2 + 0.15 = 4.1535, just past the
        // midpoint; the lower bound further down is 1.683 + 0.15 = 1.833.
        Assert.InRange(Play.At("M0").z, 3.5f, (1.683f + 6.324f) / 2 + 0.15f);
        for (int y = 600; y >= -300; y -= 20)
            Play.Run("touch 240 " + y, "wait 0.04");
        Assert.InRange(Play.At("M0").z, 1.683f + 0.15f, 2.5f);
    }

    [Fact]
    public void PlayerTwoPlaysTheTopHalfAndPlayerOneOnlyTheBottom()
    {
        Play.Match(2);
        // Each touch command carries two points: the one at y 100 drives M0 and the one at y 700
        // drives P2M0.
        Play.Run("touch 240 100 240 700", "wait 0.04", "touch 240 140 240 650", "wait 0.04");
        Assert.True(Play.At("M0").z > 2.2f);
        Assert.True(Play.At("P2M0").z < 5.8f);
        float z = Play.At("M0").z;
        // A lone touch that starts in the top half must leave M0 exactly where it was.
        Play.Run("release", "touch 240 700", "wait 0.04", "touch 240 600", "wait 0.04");
        Assert.Equal(z, Play.At("M0").z);
        // P2M0 is placed just under the puck and then moves up, and the puck may rise by less than
        // 0.01.
        Play.Run("release", "wait 0.02", "put P2M0 0 1.66 6", "put Puck01 0 1.66 6.2", "touch 240 100 240 700", "wait 0.02", "touch 240 100 240 720", "wait 0.02");
        Assert.True(Play.At("P2M0").z > 6 && Play.At("Puck01").z < 6.2f + 0.01f);
    }

    [Fact]
    public void DeviceChasesHarderAtHigherLevelsAndGoesBack()
    {
        // Starts a fresh one-player match at the given level, places the puck, waits, and returns
        // how far the device MD has moved along x.
        float Chase(int level, string puck = "0.5 1.66 5", string wait = "0.02")
        {
            Play.Match(1, level);
            Play.Run("put Puck01 " + puck, "wait " + wait);
            return Play.At("MD").x;
        }
        float novice = Chase(0);
        Assert.True(novice > 0 && Chase(2) > novice);
        // Mirroring the puck's x must mirror the device's x, to three decimals.
        Assert.Equal(-Chase(0, "0.5 1.66 6.2", "0.04"), Chase(0, "-0.5 1.66 6.2", "0.04"), 3);
        Play.Match(1);
        // After being pushed aside, MD has to settle back within 0.08 of (0, 6.1) on the table
        // plane in half a second.
        Play.Run("put MD 0.6 1.66 5.5", "wait 0.5");
        Assert.True(Distance(Play.At("MD"), 0, 6.1f) < 0.08f);
    }

    [Fact]
    public void GoalCountsForTheSideThatScored()
    {
        Play.Match(1);
        Assert.Contains("sound: publicChoc", Play.Run("hit GoalDevice Puck01"));
        Assert.Null(GameObject.Find("Puck01"));
        Assert.True(Game.goal.activeSelf);
        // The goal banner is sampled 0.5 s and 1 s after the goal, and its width has to shrink
        // between the two samples.
        Play.Run("wait 0.5");
        float width = Game.goal.GetComponent<RectTransform>().sizeDelta.x;
        Play.Run("wait 0.5");
        Assert.True(Game.goal.GetComponent<RectTransform>().sizeDelta.x < width);
        Play.Run("wait 1");
        Assert.Equal("1 - 0", Game.scoreText.text);
        Assert.False(Game.goal.activeSelf);
        // After a goal in the device's goal the puck restarts at z 4.85; after one in the player's
        // goal it restarts at 3.2.
        Assert.Equal(4.85f, Play.At("Puck01").z, 3);
        Play.Run("hit GoalPlayer Puck01", "wait 2");
        Assert.Equal("1 - 1", Game.scoreText.text);
        Assert.Equal(3.2f, Play.At("Puck01").z, 3);
    }

    [Fact]
    public void ThreeGoalsWinAndScoreByLevelThenTheMenuLoads()
    {
        Play.Match(1, 1);
        // The saved score starts at 10, and a win at level 1 is reported as 6 points, so 10 + 6 =
        // 16 is stored.
        PlayerPrefs.SetInt("score", 10);
        string log = Play.Run(Enumerable.Repeat(new[] { "hit GoalDevice Puck01", "wait 2" }, 3).SelectMany(c => c).ToArray());
        Assert.Equal("Congratulations, You Win", Game.winText1.text);
        Assert.Equal("You score 6 Points", Game.winText2.text);
        Assert.Equal(16, PlayerPrefs.GetInt("score", 0));
        Assert.Contains("submit score:False", log);
        // Once the win screen has been up for 5.1 s, the menu scene loads.
        Play.Run("wait 5.1");
        Assert.Equal("tables", Engine.scene);
    }

    [Theory]
    [InlineData(1, "GoalPlayer", "Device Wins")]
    [InlineData(2, "GoalDevice", "Player 1 Wins")]
    [InlineData(2, "GoalPlayer", "Player 2 Wins")]
    public void WinnerIsNamedBySideAndPlayers(int nplayer, string goal, string text)
    {
        Play.Match(nplayer);
        Play.Run(Enumerable.Repeat(new[] { "hit " + goal + " Puck01", "wait 2" }, 3).SelectMany(c => c).ToArray());
        Assert.Equal(text, Game.winText1.text);
        Assert.True(Game.winText1.gameObject.activeSelf);
    }

    [Fact]
    public void PuckOffTheTableComesBackOnTheSideThatDidNotHitItLast()
    {
        Play.Match(1);
        // Dropped below the table height of 1.66, the puck stays at y 1 for 1.4 s and is back at
        // the player's spot 0.2 s later.
        Play.Run("put Puck01 0 1 4.5", "wait 1.4");
        Assert.Equal(1f, Play.At("Puck01").y);
        Play.Run("wait 0.2");
        Assert.Equal(3.2f, Play.At("Puck01").z, 3);
        // The hit records the player's mallet as the last to touch the puck, so it comes back on
        // the device's side at 4.85.
        Play.Run("hit Puck01 MP1-0", "put Puck01 0 1 3", "wait 1.6");
        Assert.Equal(4.85f, Play.At("Puck01").z, 3);
    }

    [Fact]
    public void PuckSoundsOnMalletsAndBorders()
    {
        Play.Match(1);
        Assert.Contains("sound: tableChoc", Play.Run("hit Puck01 BordLeft"));
        Assert.Contains("sound: malletChoc", Play.Run("hit Puck01 MP1-0"));
        Assert.DoesNotContain("sound", Play.Run("hit Puck01 Device"));
    }

    [Fact]
    public void ViewSwitchesBetween3DAnd2D()
    {
        Play.Match(1);
        Play.Run("click View");
        // The view button shows the sprite of the view it will switch to: T3D while the 2D camera
        // is on.
        Assert.Equal("T3D", Game.DButton.sprite.name);
        Assert.Equal("Cam2D", Camera.main.name);
        Play.Run("click View");
        Assert.Equal("T2D", Game.DButton.sprite.name);
        Assert.Equal("Cam3D", Camera.main.name);
    }

    [Fact]
    public void ExitLoadsTheMenu()
    {
        Play.Match(1);
        Play.Run("click Exit", "wait 0.02");
        Assert.Equal("tables", Engine.scene);
    }
}
