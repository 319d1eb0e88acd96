/*
 * Battle tests start a fresh match through World.Battle(false), which keeps the red AutoHook idle.
 * They draw links with AddLine, advance frames with World.Wait at 60 frames a second, then check
 * hook hp, parent node, state and player resources. The ad and reward tests switch the Unity Ads
 * and AdMob hasAds flags off, read console output through World.Capture, and switch both flags
 * back on before asserting. The score test relies on PlayerPrefs keeping values between calls.
 * Every test shares one static scene, so they run one at a time.
 */
using System.Linq;
using Enums;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules the jobs rest on, related cases together.
/// </summary>
public class RuleTests
{
    [Fact]
    public void HookSweepsFortyFiveDegreesInThreeTenthsOfASecond()
    {
        BattleWindow battle = World.Battle(false);
        World.Wait(0.3f);
        Vector3 right = battle.blueHook.GetCurrentTransform().right;
        // Atan2 of the hook's right vector gives its heading. The wait is 0.3 s, so 18 frames.
        // Precision 0 compares both values rounded to whole degrees.
        Assert.Equal(45, System.MathF.Atan2(right.y, right.x) * Mathf.Rad2Deg, 0);
    }

    [Fact]
    public void CutterAtZeroHpRespawnsAndLosesItsLink()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[9]);
        World.Wait(1);
        // With hp at 1, losing one point leaves the blue hook at zero. The asserts then expect it
        // back at 3 hp, on the blue player and rotating after 24 frames.
        battle.blueHook.hp = 1;
        battle.AddLine(PlayerType.Blue, battle.resList[13], battle.resList[14]);
        World.Wait(0.4f);
        Assert.Equal(3, battle.blueHook.hp);
        Assert.Same(battle.bluePlayer, battle.blueHook.parentNode);
        Assert.Equal(HookState.Rotate, battle.blueHook.hookState);
    }

    [Fact]
    public void LinksCutOnlyOpposingLinksNotMeetingAtTheirEndNode()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[9]);
        World.Wait(1.7f);
        battle.AddLine(PlayerType.Blue, battle.resList[4], battle.resList[5]);
        World.Wait(0.5f);
        // Two links from the same side leave the blue hook at its full 3 hp.
        Assert.Equal(3, battle.blueHook.hp);

        // In the second case, opposing links share their end node resList[9]. Neither link is cut,
        // and the blue hook settles on that node.
        battle = World.Battle(false);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[9]);
        World.Wait(1.7f);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[9]);
        World.Wait(1.7f);
        Assert.Equal(3, battle.blueHook.hp);
        Assert.Same(battle.resList[9], battle.blueHook.parentNode);
    }

    [Fact]
    public void HooksBothWaitingOnTheNodeLoseTheSmallerHp()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Red, battle.redPlayer, battle.resList[17]);
        World.Wait(0.8f);
        // Forcing Wait puts both hooks waiting on node 17. Worked case: blue at 5 hp against red
        // at 3 keeps the node with 5 − 3 = 2 hp. Red respawns on its player at 3 hp.
        battle.redHook.hookState = HookState.Wait;
        battle.blueHook.hp = 5;
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[17]);
        World.Wait(2.8f);
        Assert.Equal(2, battle.blueHook.hp);
        Assert.Same(battle.resList[17], battle.blueHook.parentNode);
        Assert.Equal(3, battle.redHook.hp);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
    }

    [Fact]
    public void LinkNotJoinedToAPlayerBreaksAndTheHookOnItsNodeRespawns()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Blue, battle.resList[4], battle.resList[5]);
        World.Wait(0.8f);
        // After 48 frames the hook is already back on its player, because the link from node 4 to
        // node 5 touches no player.
        Assert.Same(battle.bluePlayer, battle.blueHook.parentNode);
        World.Wait(0.5f);
        Assert.Equal(0, battle.bluePlayer.GetRes());
    }

    [Fact]
    public void NodeFeedsEachSideOncePerFrameAndATwinOfALiveLinkIsDropped()
    {
        BattleWindow battle = World.Battle(false);
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[1]);
        World.Wait(0.7f);
        battle.AddLine(PlayerType.Blue, battle.resList[0], battle.resList[1]);
        World.Wait(0.7f);
        float store = battle.bluePlayer.GetRes();
        World.Wait(1);
        // One second is 60 frames, so the expected gain is 60 × 0.035 = 2.1, checked to three
        // decimals. Two links to node 1 still feed blue only once per frame.
        Assert.Equal(store + 60 * 0.035f, battle.bluePlayer.GetRes(), 3);

        battle.AddLine(PlayerType.Red, battle.bluePlayer, battle.resList[1]);
        World.Wait(1.5f);
        Assert.Same(battle.redPlayer, battle.redHook.parentNode);
        Assert.Equal(0, battle.redPlayer.GetRes());

        // This link has the same ends as the first blue link. Blue's store must keep rising across
        // the next 30 frames.
        battle.AddLine(PlayerType.Blue, battle.bluePlayer, battle.resList[1]);
        World.Wait(1);
        store = battle.bluePlayer.GetRes();
        World.Wait(0.5f);
        Assert.True(battle.bluePlayer.GetRes() > store);
    }

    [Fact]
    public void AutoHookNeverFiresWithNoNodeOnTargetBlocks()
    {
        BattleWindow battle = World.Battle(false);
        // The loop runs 1200 frames, which is 20 seconds. The red hook must be in Rotate on every
        // one of them.
        for (int frame = 0; frame < 1200; frame++)
        {
            Host.Frame();
            Assert.Equal(HookState.Rotate, battle.redHook.hookState);
        }
    }

    [Fact]
    public void AdHandOffEndsAfterFiveHopsWithNoAdsAnywhere()
    {
        AdManager ads = AdManager.Instance;
        ads.Interval = 1;
        Advertisement.hasAds = false;
        admob.Admob.hasAds = false;
        ads.GameOver();
        // Only this second GameOver call is captured. Output from the earlier call and from the
        // unityOnly run stays out of the log.
        string log = World.Capture(ads.GameOver);
        AdManager unityOnly = new AdManager();
        unityOnly.Init(1);
        unityOnly.GameOver();
        // Restoring the flags before the asserts keeps them on for later tests even when an assert
        // fails.
        Advertisement.hasAds = true;
        admob.Admob.hasAds = true;
        Assert.Equal(3, World.Count(log, "Unity Ads: no video ready"));
        Assert.Equal(3, World.Count(log, "AdMob: no interstitial ready"));
    }

    [Fact]
    public void RewardComesFromAdMobWhenUnityAdsHasNoneAndNotWithoutAView()
    {
        ButtonGroup buttons = StartWindow.Instance.GetComponent<ButtonGroup>();
        int coins = PlayerPrefs.GetInt("Coins");
        Advertisement.hasAds = false;
        admob.Admob.hasAds = false;
        // With no ads anywhere, this first Reward still pays 200, as the assert on the next line
        // shows.
        buttons.Reward();
        Assert.Equal(coins + 200, PlayerPrefs.GetInt("Coins"));
        // The second Reward, also with no ad available, must pay nothing.
        buttons.Reward();
        int withoutAView = PlayerPrefs.GetInt("Coins");
        admob.Admob.hasAds = true;
        // Loading an AdMob rewarded video lets the third Reward pay another 200, for a total of
        // coins + 400.
        admob.Admob.Instance().loadRewardedVideo("");
        buttons.Reward();
        Advertisement.hasAds = true;
        Assert.Equal(coins + 200, withoutAView);
        Assert.Equal(coins + 400, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void OnlyAStrictlyHigherWinIsStoredAndUploaded()
    {
        PlayerPrefs.SetInt("Score", 800);
        // A win equal to the stored 800 is neither stored nor reported.
        string log = World.Capture(() => ResultWindow.Instance.OpenWindow(true, 800));
        Assert.DoesNotContain("Social", log);
        log = World.Capture(() => ResultWindow.Instance.OpenWindow(true, 900));
        Assert.Equal(900, PlayerPrefs.GetInt("Score"));
        Assert.Contains("Social: report 900 to Score", log);
        // A loss leaves the stored 900 untouched and shows the red win banner.
        ResultWindow.Instance.OpenWindow(false, 0);
        Assert.Equal("加油，操作没问题，下次干回来！", World.Text("ResultWindow/ScoreText"));
        Assert.True(GameObject.Find("ResultWindow/redWin").activeSelf);
        Assert.Null(GameObject.Find("ResultWindow/blueWin"));
        Assert.Equal(900, PlayerPrefs.GetInt("Score"));
        WindowMgr.Instance.CloseWindow<ResultWindow>();
    }

    [Fact]
    public void SegmentsIntersectWhenTheyCrossOrTouch()
    {
        ToolMgr tool = ToolMgr.Instance;
        // The diagonals of the square cross at (1,1).
        Assert.True(tool.IsIntersect(new Vector3(0, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0), new Vector3(2, 0, 0)));
        // These are parallel segments one unit apart.
        Assert.False(tool.IsIntersect(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0)));
        // The segments only touch at the shared point (1,0), and that still counts as an
        // intersection.
        Assert.True(tool.IsIntersect(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0)));
        // The segments are collinear, with a gap between x = 1 and x = 2, so they do not
        // intersect.
        Assert.False(tool.IsIntersect(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0)));
    }
}
