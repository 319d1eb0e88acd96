using UnityEngine;

public class LeaderboardManager : Singleton<LeaderboardManager>
{
    public string leaderboardId = "Score";

    public void UploadScore(int score)
    {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("UploadScore " + score + ": " + success));
    }
}
