/*
 * Each test plays one job of the game from its start through the World and Host helpers: Click
 * presses a button by path, Wait and Host.Frame advance frames, Capture collects what the stub
 * services print, and Battle sets up a match. The checks then read hook states, linked nodes,
 * stores, on-screen texts and which windows are active. Windows, PlayerPrefs and the ad counter
 * live on in static state between tests. Several tests therefore open or close the windows they
 * need first, or finish the work they start.
 */
using System;
using System.Linq;
using System.Reflection;
using Enums;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each from the start as the example plays it.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartInitsAdsAndAnalyticsAndOpensStartThenLanguage()
    {
        Assert.Contains("AdMob: init", World.StartLog);
        // The Umeng stub prints "start KEY on CHANNEL", so the game started analytics with key
        // "key" on channel "App Store".
        Assert.Contains("Umeng: start key on App Store", World.StartLog);
        // The expected order is StartWindow first, then SettingWindow, which the next test uses to
        // choose the language.
        Assert.Equal("StartWindow,SettingWindow", World.StartWindows);
    }

    [Fact]
    public void LanguageButtonClicksSetsLanguageAndCloses()
    {
        WindowMgr.Instance.OpenWindow<SettingWindow>();
        // The stub AudioSource prints the clip's name, and a clip from Resources.Load is named by
        // the path it was loaded from, so "click" is that path.
        string log = World.Capture(() => World.Click("SettingWindow/btnEnglish"));
        Assert.Contains("AudioSource: play click", log);
        Assert.Equal(SystemLanguage.English, RefLanguage.CurLang);
        Assert.False(SettingWindow.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void StartButtonOpensBattleWithEmptyStoresAndOpeningClouds()
    {
        // A match left open by an earlier test is closed first, so Start opens BattleWindow
        // afresh.
        WindowMgr.Instance.CloseWindow<BattleWindow>();
        WindowMgr.Instance.OpenWindow<StartWindow>();
        World.Click("StartWindow/Button");
        Assert.True(BattleWindow.Instance.gameObject.activeSelf);
        Assert.False(StartWindow.Instance.gameObject.activeSelf);
        // Both stores start at 0 of a 500 maximum, in the "{0:f0}/500" text format checked later.
        Assert.Equal("0/500", World.Text("cvsPlayer1/playerRes/ResText"));
        Assert.Equal("0/500", World.Text("cvsPlayer2/playerRes/ResText"));
        Transform cloud = GameObject.Find("BattleWindow/imgCloudLeft").transform;
        // Wait(1) is 60 frames at the stub's fixed 1/60 s. The left cloud is then partway out, and
        // after a further 1.1 s it rests at -1920.
        World.Wait(1);
        Assert.InRange(cloud.localPosition.x, -1000, -920);
        World.Wait(1.1f);
        Assert.Equal(-1920, cloud.localPosition.x);
    }

    [Fact]
    public void BlueHookCapturesTheNodeItHitsAndSweepsFromThere()
    {
        BattleWindow battle = World.Battle(false);
        // S fires the blue hook. It shoots for under 0.6 s, then waits, and by 1.3 s it hangs on
        // resList[1], sweeping from there with its right vector turned to negative x.
        Host.Frame(KeyCode.S);
        Assert.Equal(HookState.Shoot, battle.blueHook.hookState);
        World.Wait(0.6f);
        Assert.Equal(HookState.Wait, battle.blueHook.hookState);
        World.Wait(0.7f);
        Assert.Same(battle.resList[1], battle.blueHook.parentNode);
        World.Wait(1);
        Assert.True(battle.blueHook.GetCurrentTransform().right.x < 0);
    }

    [Fact]
    public void HookHittingAWallComesBackAndThePlayerIsAngry()
    {
        BattleWindow battle = World.Battle(false);
        // AddLine links the blue player straight to resList[1] without a shot, and 1.7 s lets the
        // hook settle there. S then fires it at a wall, and 1.2 s later it is coming back.
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[1]);
        World.Wait(1.7f);
        Host.Frame(KeyCode.S);
        World.Wait(1.2f);
        Assert.Equal(HookState.Back, battle.blueHook.hookState);
        // Sprite names are their Resources paths, so the player image has been swapped to the
        // angry sprite.
        Assert.Equal("playerBlueAngry", GameObject.Find("cvsPlayer1").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RedHookFiresOnDownAndByItselfAtANode()
    {
        BattleWindow battle = World.Battle(false);
        Host.Frame(KeyCode.DownArrow);
        Assert.Equal(HookState.Shoot, battle.redHook.hookState);
        // Battle() without false appears to leave red to play by itself. InitState(1) fixes the
        // random sequence, so the 1800 frames (30 s) give the same run every time.
        battle = World.Battle();
        UnityEngine.Random.InitState(1);
        bool fired = false;
        for (int frame = 0; frame < 1800 && !fired; frame++)
        {
            Host.Frame();
            fired = battle.redHook.hookState == HookState.Shoot;
        }
        Assert.True(fired);
    }

    [Fact]
    public void ActiveLinkDrainsItsNodeIntoTheStore()
    {
        BattleWindow battle = World.Battle(false);
        Host.Frame();
        World.Click("BattleWindow/cvsBattle/btnHook");
        World.Wait(1.3f);
        float store = battle.bluePlayer.GetRes();
        World.Wait(1);
        // Draining runs 0.035 a frame, so 1 s of 60 frames adds 2.1. The node began with 100, and
        // the store only fills from it, so node + store stays 100.
        Assert.Equal(store + 60 * 0.035f, battle.bluePlayer.GetRes(), 3);
        Assert.Equal(100 - battle.bluePlayer.GetRes(), battle.resList[1].GetCurrentResource(), 3);
        Assert.Equal(string.Format("{0:f0}/500", battle.bluePlayer.GetRes()), World.Text("cvsPlayer1/playerRes/ResText"));
        // The liquid sits at -120 + 0.24 per unit stored: an empty store gives -120 and a full 500
        // gives 0.
        Assert.Equal(-120 + battle.bluePlayer.GetRes() * 0.24f, GameObject.Find("cvsPlayer1/playerRes/ResMask/Liquid").transform.localPosition.y, 2);
    }

    [Fact]
    public void GrowingLinkCutsAnOpposingGrowingLinkAndSendsItsHookHome()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[9]);
        World.Wait(1);
        // Blue's link from node 13 to 14 is growing while red's link to node 9 grows. Crossing it
        // costs the blue hook a point of hp and sends the red hook home, where it keeps rotating.
        battle.AddLine(PlayerType.Blue, battle.resList[13], battle.resList[14]);
        World.Wait(0.4f);
        Assert.Equal(2, battle.blueHook.hp);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
        Assert.Equal(HookState.Rotate, battle.redHook.hookState);
        World.Wait(1);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
    }

    [Fact]
    public void TakingANodeKnocksOffTheHookThereAndBreaksItsLinks()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[17]);
        World.Wait(0.8f);
        Assert.Same(battle.resList[17], battle.redHook.parentNode);
        // Blue takes node 17, where red's hook hangs. Red's hook is knocked back to its player,
        // and red's store stays put for the next 0.5 s because its link is gone.
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[17]);
        World.Wait(2.8f);
        Assert.Same(battle.resList[17], battle.blueHook.parentNode);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
        float redStore = battle.redPlayer.GetRes();
        World.Wait(0.5f);
        Assert.Equal(redStore, battle.redPlayer.GetRes());
    }

    [Fact]
    public void RespawnKeysSendWaitingHooksHome()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[9]);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[17]);
        // W and UpArrow send the blue and red waiting hooks home; 2 s covers the trip back.
        // btnRebirth then does the same for blue at once.
        Host.Frame(KeyCode.W);
        Host.Frame(KeyCode.UpArrow);
        World.Wait(2);
        Assert.Same(battle.bluePlayer, battle.blueHook.parentNode);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[9]);
        World.Click("BattleWindow/cvsBattle/btnRebirth");
        Assert.Equal(HookState.Rotate, battle.blueHook.hookState);
    }

    [Fact]
    public void StorePastTheTopEndsTheMatchWithScoreAndBest()
    {
        BattleWindow battle = World.Battle(false);
        // Score is reset, so the best shown equals this round's 880.
        PlayerPrefs.SetInt("Score", 0);
        battle.redPlayer.AddRes(120);
        battle.bluePlayer.AddRes(499.95f);
        string log = World.Capture(() => World.Wait(2.1f));
        Assert.True(ResultWindow.Instance.gameObject.activeSelf);
        Assert.Equal("本次得分：880  最高分：880", World.Text("ResultWindow/ScoreText"));
        // The Social stub prints once per report, and a count of 1 means 2.1 s of frames past the
        // top reported the score only once. The same holds for the GameOver line.
        Assert.Equal(1, World.Count(log, "Social: report 880 to Score"));
        Assert.Equal(1, World.Count(log, "GameOver"));
        Assert.True(battle.pause);
        Assert.Equal(0, GameObject.Find("BattleWindow/imgCloudLeft").transform.localPosition.x);
        // The match is paused, so S no longer fires and the hook keeps rotating.
        Host.Frame(KeyCode.S);
        Assert.Equal(HookState.Rotate, battle.blueHook.hookState);
    }

    [Fact]
    public void ResultRestartPlaysAgainAndBackReturnsToStart()
    {
        BattleWindow battle = World.Battle(false);
        battle.bluePlayer.AddRes(499.95f);
        World.Wait(0.1f);
        // Restart resets the store to 0. After 2.1 s S fires again, so input works once more in
        // the new match.
        World.Click("ResultWindow/btnRestart");
        Assert.False(ResultWindow.Instance.gameObject.activeSelf);
        Assert.True(battle.gameObject.activeSelf);
        Assert.Equal(0, battle.bluePlayer.GetRes());
        World.Wait(2.1f);
        Host.Frame(KeyCode.S);
        Assert.Equal(HookState.Shoot, battle.blueHook.hookState);
        battle.bluePlayer.AddRes(499.95f);
        World.Wait(0.1f);
        World.Click("ResultWindow/btnBack");
        Assert.False(ResultWindow.Instance.gameObject.activeSelf);
        Assert.False(battle.gameObject.activeSelf);
        Assert.True(StartWindow.Instance.gameObject.activeSelf);
        // The clouds finish closing here, not in the next test's match.
        World.Wait(2);
    }

    [Fact]
    public void AdButtonShowsAnAdEveryIntervalRounds()
    {
        AdManager ads = AdManager.Instance;
        // GameOver is called once with Interval 1 before Interval becomes 3. With that start, the
        // first two clicks print no "show" and the third shows a video.
        ads.Interval = 1;
        ads.GameOver();
        ads.Interval = 3;
        WindowMgr.Instance.OpenWindow<StartWindow>();
        string log = World.Capture(() =>
        {
            World.Click("StartWindow/btnAd");
            World.Click("StartWindow/btnAd");
        });
        Assert.DoesNotContain("show", log);
        log = World.Capture(() => World.Click("StartWindow/btnAd"));
        Assert.Contains("Unity Ads: show video", log);
    }

    [Fact]
    public void RewardButtonAddsCoinsForAWatchedVideo()
    {
        WindowMgr.Instance.OpenWindow<StartWindow>();
        int coins = PlayerPrefs.GetInt("Coins");
        World.Click("StartWindow/btnReward");
        // Each watched video adds 200 to the Coins value in PlayerPrefs.
        Assert.Equal(coins + 200, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void RateRankAndMoreOpenTheirPages()
    {
        WindowMgr.Instance.OpenWindow<StartWindow>();
        string log = World.Capture(() =>
        {
            World.Click("StartWindow/btnRate");
            World.Click("StartWindow/btnRank");
            World.Click("StartWindow/btnMore");
        });
        // Application.OpenURL in the stub prints one line per call, so the log holds the three
        // pages in click order.
        Assert.Equal("Application: open https://example.com/rate\nApplication: open https://example.com/rank\nApplication: open https://example.com/more\n", log);
    }

    [Fact]
    public void BreakEffectFlashesWhereTheLinkBrokeAndHides()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[9]);
        Host.Frame(KeyCode.W);
        // Single also checks that the broken link left exactly one flash under cvsEffect.
        FlashProxy effect = battle.cvsEffect.GetComponentsInChildren<FlashProxy>().Single();
        Assert.Equal(-4, effect.transform.position.x, 3);
        World.Wait(0.15f);
        // The flash fades: at 0.15 s alpha is 0.35, and by 0.35 s the object is hidden.
        Assert.Equal(0.35f, effect.GetComponent<Image>().color.a, 3);
        World.Wait(0.2f);
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void SpriteMovePingPongsBetweenItsPoints()
    {
        SpriteMove sprite = new GameObject("sprite").AddComponent<SpriteMove>();
        sprite.toVec = new Vector3(2, 0, 0);
        // The sprite goes from 0 to toVec x = 2 and back. At 0.5 s it is near x = 1 on the way
        // out, at 1.5 s near 1 on the way back, and at 2 s near 0, one leg each second.
        World.Wait(0.5f);
        Assert.InRange(sprite.transform.localPosition.x, 0.9f, 1.1f);
        World.Wait(1);
        Assert.InRange(sprite.transform.localPosition.x, 0.9f, 1.1f);
        World.Wait(0.5f);
        Assert.InRange(sprite.transform.localPosition.x, 0, 0.1f);
        UnityEngine.Object.Destroy(sprite.gameObject);
        // One more frame follows Destroy, so the object is gone before another test runs frames.
        Host.Frame();
    }

    [Fact]
    public void CollisionTestTurnsRedWhileItsSegmentCrosses()
    {
        collision_test test = new GameObject("collision").AddComponent<collision_test>();
        GameObject[] points = new[] { 0f, 0.1f, 0.1f, 0f }.Select((x, i) => new GameObject("p" + i)).ToArray();
        // Points 0 and 3 start at the origin; points 1 and 2 form a vertical segment at x = 0.1
        // from y = -1 to 1.
        points[1].transform.position = new Vector3(0.1f, -1, 0);
        points[2].transform.position = new Vector3(0.1f, 1, 0);
        test.a = points[0];
        test.b = points[1];
        test.c = points[2];
        test.d = points[3];
        FieldInfo color = typeof(collision_test).GetField("color", BindingFlags.Instance | BindingFlags.NonPublic);
        // After 5 frames d is still short of x = 0.1, so segment a–d does not yet cross and the
        // color stays green.
        World.Wait(5 / 60f);
        Assert.Equal(Color.green, (Color)color.GetValue(test));
        World.Wait(7 / 60f);
        Assert.Equal(Color.red, (Color)color.GetValue(test));
        // d moves 0.01 a frame: 12 frames bring it to 0.12, past the segment at 0.1, so the color
        // has turned red.
        Assert.Equal(0.12f, points[3].transform.position.x, 3);
        UnityEngine.Object.Destroy(test.gameObject);
        Array.ForEach(points, UnityEngine.Object.Destroy);
        Host.Frame();
    }

    [Fact]
    public void EmptyWindowsOpenAndClose()
    {
        OpensAndCloses<LaunchWindow>();
        OpensAndCloses<LoadingWindow>();
        OpensAndCloses<MainWindow>();
        OpensAndCloses<SelectLevelWindow>();
    }

    /// <summary>
    /// The constraint gives each window type its static Instance, so the helper can check that
    /// OpenWindow shows it and CloseWindow hides it.
    /// </summary>
    static void OpensAndCloses<T>() where T : BaseWindowWrapper<T>
    {
        WindowMgr.Instance.OpenWindow<T>();
        Assert.True(BaseWindowWrapper<T>.Instance.gameObject.activeSelf);
        WindowMgr.Instance.CloseWindow<T>();
        Assert.False(BaseWindowWrapper<T>.Instance.gameObject.activeSelf);
    }
}
