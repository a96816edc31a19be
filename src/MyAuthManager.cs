using UnityEngine;

/// <summary>
/// The player's platform sign-in (Google Play Games / Game Center) through Unity's Social API:
/// cloud save and platform achievements are reached only when signed in.
/// </summary>
public class MyAuthManager : Singleton<MyAuthManager>
{
    protected MyAuthManager() { }

    public bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Unlocks a platform achievement; skipped when not signed in.
    /// </summary>
    public void UpdateAchievement(string achievementId)
    {
        if (!IsAuthenticated())
        {
            return;
        }
        Social.ReportProgress(achievementId, 100.0, success => { });
    }
}
