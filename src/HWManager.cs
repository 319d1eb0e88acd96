using UnityEngine;

/// <summary>
/// Opens the store's rate page, the ranking and the maker's other games.
/// </summary>
public class HWManager : SingletonMonoBehavior<HWManager>
{
    public string rateUrl = "https://example.com/rate";
    public string rankUrl = "https://example.com/rank";
    public string moreUrl = "https://example.com/more";

    public void OpenRateUrl()
    {
        Application.OpenURL(rateUrl);
    }

    public void OpenRankUrl()
    {
        Application.OpenURL(rankUrl);
    }

    public void OpenMoreUrl()
    {
        Application.OpenURL(moreUrl);
    }
}
