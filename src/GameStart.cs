using UnityEngine;

/// <summary>
/// On the scene's one object: inits ads and analytics, then opens the start screen with the
/// language choice over it.
/// </summary>
public class GameStart : MonoBehaviour
{
    public string interstitialId = "";
    public string rewardvideoId = "";
    public int interval = 3;
    public string appKey = "";

    void Start()
    {
        AdManager.Instance.Init(interstitialId, rewardvideoId, interval);
        GameAnalytics.Instance.Init(appKey);
        WindowMgr.Instance.OpenWindow<StartWindow>();
        WindowMgr.Instance.OpenWindow<SettingWindow>();
    }
}
