/*
 * Button handlers that forward to HWManager's URL methods and, for the reward button, register a
 * coin payout before requesting a rewarded ad.
 */
using UnityEngine;

public class ButtonGroup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Rate () {
		HWManager.Instance.OpenRateUrl();
	}

	public void Rank () {
		HWManager.Instance.OpenRankUrl();
	}

	public void More () {
		HWManager.Instance.OpenMoreUrl();
	}

	public void Reward () {
        // Assigned before GameReward, because an ad that is ready can finish and invoke it.
        AdManager.Instance.CompleteRewardedAd = CompleteRewardedAd;
        AdManager.Instance.GameReward();
	}
    public void CompleteRewardedAd() {
        // Adds 200 to the stored coin total.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
    }
}
