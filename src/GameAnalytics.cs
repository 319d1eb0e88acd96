/*
 * Starts Umeng analytics with the given app key on the App Store channel and turns its logging
 * off.
 */
using UnityEngine;

public class GameAnalytics : Singleton<GameAnalytics> {

	public void Init (string AppKey)
	{
			Umeng.Analytics.StartWithAppKeyAndChannelId (AppKey, "App Store");
			Umeng.Analytics.SetLogEnabled (false);
	}

    public void Clear (){

	}
}
