/*
 * Wraps Google Play Games for the whole scene through one instance held in a static field. Start
 * activates the platform, starts authentication and then stores itself. The static helpers use
 * that instance for sign-in, showing the leaderboard and posting scores. IsAuthorized reports only
 * what the last authentication callback returned.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : MonoBehaviour
{
    static GooglePlayManager instance = null;

    private bool authorized;

    public static bool IsAuthorized
    {
        get
        {
            return instance.authorized;
        }
    }

    public void Start()
    {
        // A second manager throws here before it registers, so the first one stays the stored
        // instance.
        if (instance != null)
        {
            throw new System.Exception("Two GooglePlayManager on stage!");
        }

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(OnAuthenticate);
        // IsAuthorized, Authorize and PostScore read this field, so they need this Start to have
        // run first.
        instance = this;
    }

    public static void Authorize()
    {
        Social.localUser.Authenticate(instance.OnAuthenticate);
    }

    public static void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void PostScore(int value)
    {
        Social.ReportScore(value, GooglePlayAssets.leaderboard_highscores, instance.OnReportScore);
    }

    void OnReportScore(bool success)
    {

    }

    void OnAuthenticate(bool success)
    {
        this.authorized = success;
    }
}
