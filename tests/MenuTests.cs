/*
 * Drives the "tables" menu through Play and asserts on the Controller's steps, buttons and tables,
 * on PlayerPrefs and on the logged messages. The store state is controlled through reflection on
 * Purchaser's private static store controller: setting it to null makes the store look
 * uninitialized, and reading it provides products for ProcessPurchase. Tables are unlocked by "t"
 * prefs and mallets by "m" prefs. Several tests set these after Play.Menu has already loaded the
 * scene, so the controller must read them when the player navigates.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static bool Interactable(GameObject button) => button.GetComponent<Button>().interactable;

    /// <summary>
    /// This field is static, so a value written here carries over into later tests until a new
    /// scene's purchaser replaces it.
    /// </summary>
    static readonly FieldInfo store = typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static);

    [Fact]
    public void MenuOpensWithButtonsSlidInAndAsksForARatingOnce()
    {
        // The setup runs after the prefs are cleared and before the scene loads, so the menu
        // starts up with score 5 and air.fv 1 already saved.
        string log = Play.Log(() => Play.Open("tables", () =>
        {
            store.SetValue(null, null);
            PlayerPrefs.SetInt("score", 5);
            PlayerPrefs.SetInt("air.fv", 1);
        })) + Play.Run("wait 1.5");
        Controller c = Play.Get<Controller>("Controller");
        Assert.Equal(1, c.mstep);
        // After 1.5 s the first four buttons have slid in to x > -5 while the fifth stays hidden.
        Assert.All(c.mbuttons.Take(4), b => Assert.True(b.activeSelf && b.GetComponent<RectTransform>().anchoredPosition.x > -5));
        Assert.False(c.mbuttons[4].activeSelf);
        Assert.True(c.buttonStart.activeSelf);
        // With air.fv at 1, mbuttons[2] is disabled; in the purchase test it turns off once
        // air.noads is bought.
        Assert.False(Interactable(c.mbuttons[2]));
        Assert.Equal(1, PlayerPrefs.GetInt("Rank0", 0));
        Assert.True(c.tables[0].transform.eulerAngles.y > 0);
        Assert.Contains("OnInitialized: PASS", log);
        Assert.Contains("rate the game", log);
        Assert.Equal(1, PlayerPrefs.GetInt("rated", 0));
        // Since "rated" is now 1, loading the menu again must not ask for a rating.
        Assert.DoesNotContain("rate the game", Play.Log(() => Engine.Load("tables")));
    }

    [Fact]
    public void TablesWrapAndOnlyTableZeroOrABoughtOneCanBePlayed()
    {
        Controller c = Play.Menu();
        PlayerPrefs.SetInt("t5", 1);
        // Left from table 0 wraps to table 5, which counts as bought because its "t5" pref is set.
        Play.Run("click Left");
        Assert.Equal(5, c.table);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => c.tables[i].activeSelf));
        Assert.True(c.buttonStart.activeSelf && !c.buttonBuy.activeSelf && Interactable(c.mbuttons[0]));
        // Two clicks right go from 5 to 0 and then to the unbought table 1, which shows Buy and
        // disables the first two mode buttons.
        Play.Run("click Right", "click Right");
        Assert.Equal(1, c.table);
        Assert.True(!c.buttonStart.activeSelf && c.buttonBuy.activeSelf);
        Assert.False(Interactable(c.mbuttons[0]) || Interactable(c.mbuttons[1]));
    }

    [Fact]
    public void OnePlayerPicksLevelAndMalletThenTheMatchLoads()
    {
        Controller c = Play.Menu();
        PlayerPrefs.SetInt("t2", 1);
        PlayerPrefs.SetInt("m3", 1);
        Play.Run("click Right", "click Right", "click OnePlayer", "wait 2.3");
        Assert.Equal(2, c.mstep);
        Assert.Equal(1, Game.nplayer);
        Play.Run("click Champion", "wait 1.1");
        Assert.Equal(3, c.mstep);
        Assert.Equal(2, Game.level);
        Assert.True(c.mains[4].activeSelf);
        // Only the mallet bought through "m3" is marked with the TSelect sprite among SButton
        // entries 2 to 4.
        Assert.Equal(new[] { false, true, false }, c.SButton.Skip(2).Select(i => i.sprite == c.TSelect));
        Play.Run("click Mallet3", "wait 0.02");
        Assert.Equal("airtable", Engine.scene);
        // Mallet buttons are numbered one above the mali value they set: Mallet3 gives 2.
        Assert.Equal(2, NewPlayer1.mali);
        Assert.Equal(2, Game.itable);
    }

    [Fact]
    public void TwoPlayersPickTheirMalletsInTurn()
    {
        Controller c = Play.Menu();
        PlayerPrefs.SetInt("m4", 1);
        Play.Run("click TwoPlayers", "wait 1.1");
        Assert.Equal(3, c.mstep);
        Assert.Equal(2, Game.nplayer);
        Play.Run("click Mallet4");
        // The first pick hides the mallet panel; after 1.6 s it returns for the second player.
        Assert.False(c.mains[4].activeSelf);
        Play.Run("wait 1.6");
        Assert.True(c.mains[4].activeSelf);
        Assert.Equal("Player 2", c.TPlayer.text);
        Play.Run("click Mallet1", "wait 0.02");
        Assert.Equal("airtable", Engine.scene);
        Assert.Equal(3, NewPlayer1.mali);
        Assert.Equal(0, NewPlayer2.mali);
    }

    [Fact]
    public void UnpaidStoreLeavesTableMalletAndAdsLocked()
    {
        Controller c = Play.Menu();
        string log = Play.Run("click Right", "click Buy", "click NoAds");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'air.table1'", log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'air.noads'", log);
        Assert.True(c.buttonBuy.activeSelf && !c.buttonStart.activeSelf && Interactable(c.mbuttons[2]));
        // NewPlayer1.mali is reset so the later check shows the failed mallet purchase left it at
        // 0.
        NewPlayer1.mali = 0;
        Play.Run("click Left", "click TwoPlayers", "wait 1.1");
        // Mallet2 on an unbought mallet asks for product air.mallet1 and leaves the menu loaded.
        Assert.Contains("'air.mallet1'", Play.Run("click Mallet2", "wait 0.02"));
        Assert.Equal("tables", Engine.scene);
        Assert.Equal(0, NewPlayer1.mali);
        Assert.Equal(0, PlayerPrefs.GetInt("t1", 0) + PlayerPrefs.GetInt("m2", 0) + PlayerPrefs.GetInt("air.fv", 0));
    }

    [Fact]
    public void PurchasesUnlockTableMalletAndNoAds()
    {
        Controller c = Play.Menu();
        Purchaser purchaser = Play.Get<Purchaser>("Purchaser");
        // Calls ProcessPurchase directly with the store's product for the given id, without going
        // through the purchase flow.
        void Buy(string id) => purchaser.ProcessPurchase(new PurchaseEventArgs(((IStoreController)store.GetValue(null)).products.WithID(id)));
        Play.Run("click Right");
        Buy("air.table1");
        Assert.True(c.buttonStart.activeSelf && !c.buttonBuy.activeSelf && Interactable(c.mbuttons[0]));
        Buy("air.noads");
        Assert.Equal(1, PlayerPrefs.GetInt("air.fv", 0));
        Assert.False(Interactable(c.mbuttons[2]));
        Play.Run("click TwoPlayers", "wait 1.1");
        Buy("air.mallet1");
        // Buying air.mallet1 selects SButton[2], which is the button behind Mallet2.
        Assert.Same(c.TSelect, c.SButton[2].sprite);
        Play.Run("click Mallet2");
        Assert.Equal(1, NewPlayer1.mali);
    }

    [Fact]
    public void RestoreNeedsTheStoreAndAnApplePlatform()
    {
        Play.Open("tables");
        store.SetValue(null, null);
        Controller c = Play.Get<Controller>("Controller");
        // With the store controller set to null, Button5 only reports that purchasing is not
        // initialized.
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Play.Log(c.Button5));
        Play.Get<Purchaser>("Purchaser").InitializePurchasing();
        Assert.Contains("Not supported on this platform. Current = LinuxPlayer", Play.Log(c.Button5));
        // The platform is static, so the finally block puts it back to LinuxPlayer for the tests
        // that follow.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            Assert.Contains("RestorePurchases continuing: False", Play.Log(c.Button5));
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }

    [Fact]
    public void LeaderboardOpensAtMostOnceInThreeSeconds()
    {
        Play.Menu();
        // Time.time starts at 0 in Open, so this first click at 1.5 s is too early. The click at
        // 3.1 s opens the leaderboard, the one at 6.0 s falls within three seconds of it, and the
        // one at 6.2 s opens it again.
        Assert.DoesNotContain("leader", Play.Run("click Leaderboard"));
        Assert.Contains("no leaderboard can be shown", Play.Run("wait 1.6", "click Leaderboard"));
        Assert.DoesNotContain("leader", Play.Run("wait 2.9", "click Leaderboard"));
        Assert.Contains("leader", Play.Run("wait 0.2", "click Leaderboard"));
    }

    [Fact]
    public void StartOnARankedTableGoesToTheLevelStep()
    {
        Controller c = Play.Menu();
        Play.Run("click Start");
        // Start hides both table arrows at once; the level step follows 1.3 s later.
        Assert.False(c.left.activeSelf || c.right.activeSelf);
        Play.Run("wait 1.3");
        Assert.Equal(2, c.mstep);
    }
}
