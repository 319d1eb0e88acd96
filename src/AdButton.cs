using UnityEngine;

public class AdButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Counts as a finished round, so an ad shows only every Interval presses.
	/// </summary>
	public void showAd () {

		AdManager.Instance.GameOver();
	}
}
