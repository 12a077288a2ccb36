using UnityEngine;

/// <summary>
/// Opens the platform's achievements and leaderboards.
/// </summary>
public class SocialManager : Singleton<SocialManager>
{
    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
