using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in is one static scene, so the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene every test plays in, started as the example starts it.
/// </summary>
static class World
{
    public static readonly string StartLog;
    public static readonly string StartWindows;

    static World()
    {
        StartLog = Capture(() =>
        {
            new GameObject("Scene").AddComponent<GameStart>().appKey = "key";
            Host.Frame();
        });
        StartWindows = string.Join(",", GameObject.Find("UIRoot").transform.GetComponentsInChildren<Transform>().Where(t => t.parent != null && t.parent.name == "UIRoot").Select(t => t.name));
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static int Count(string log, string line) => log.Split('\n').Count(l => l.Trim() == line);

    public static void Click(string path) => GameObject.Find(path).GetComponent<Button>().onClick.Invoke();

    public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    public static void Wait(float seconds)
    {
        for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// A new match on the open battle. With redPlays false no node is on TargetBlocks, so AutoHook
    /// never fires.
    /// </summary>
    public static BattleWindow Battle(bool redPlays = true)
    {
        WindowMgr.Instance.CloseWindow<ResultWindow>();
        WindowMgr.Instance.OpenWindow<BattleWindow>();
        BattleWindow battle = BattleWindow.Instance;
        battle.Restart();
        battle.resList.ForEach(res => res.gameObject.layer = redPlays ? 8 : 0);
        // After a match that ended, play waits for the clouds to open.
        for (int frame = 0; battle.pause && frame < 200; frame++)
        {
            Host.Frame();
        }
        return battle;
    }
}
