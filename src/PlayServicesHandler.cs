/*
 * Connects the game to Google Play Games. It activates the platform, signs the player in, reports
 * scores and achievements, and opens the leaderboard and achievement screens. Start signs the
 * player in silently through Authenticate only when an earlier successful Login saved LogIntoPlay
 * as 1. Both sign-in paths unlock the social achievement once per install. PostHighScore unlocks
 * score-tier achievements only after a score report succeeds, and each tier is guarded by its own
 * PlayerPrefs flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class PlayServicesHandler : MonoBehaviour
{

    /// <summary>
    /// Set to true by both sign-in paths on success and never set back to false in this class.
    /// </summary>
    public bool LoggedIn;
    /// <summary>
    /// Taken from this GameObject in Start, so Authenticate's success callback can only write
    /// PlayerLoggedIn after Start has run.
    /// </summary>
    LoginScreenScript ourLoginScreenScript;
    private string leaderboard = "YOUR_LEADERBOARD_ID";
    private string achievement_SocialGamer = "YOUR_ACHIEVEMENT_SOCIAL_GAMER_ID";

    /// <summary>
    /// Together these stop Authenticate from running twice. mAuthenticating covers a request still
    /// in flight and authenticated covers one that already succeeded. A failed attempt leaves both
    /// false, so a later call can retry.
    /// </summary>
    bool authenticated;
    bool mAuthenticating;


    // Use this for initialization
    void Start()
    {
        ourLoginScreenScript = gameObject.GetComponent<LoginScreenScript>();

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();



        // GetInt returns 0 for a missing key, so a fresh install does not sign in automatically.
        // Only Login stores the 1.
        if (PlayerPrefs.GetInt("LogIntoPlay") == 1)
        {
            Authenticate();
        }
    }

    public void Authenticate()
    {
        if (authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(leaderboard);
        
        // Sign in to Google Play Games

        mAuthenticating = true;
        // mAuthenticating was set before this call and is cleared first in the callback, whatever
        // the outcome.
        Social.localUser.Authenticate((bool success) =>
        {
            mAuthenticating = false;
            if (success)
            {
                authenticated = true;
                Debug.Log("Login successful!");


                //test if first login since installing
                if(PlayerPrefs.GetInt("LoggedInBefore") != 1)
                {
                    // The flag is stored before the report is sent, so the achievement is
                    // requested once per install even if that report fails.
                    PlayerPrefs.SetInt("LoggedInBefore", 1);
                    AchievementUnlock(achievement_SocialGamer);
                }

                ourLoginScreenScript.PlayerLoggedIn = true;
                LoggedIn = true;

            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }

        });
    }

    /// <summary>
    /// Unlike Authenticate, this has no repeat guard. On success it stores LogIntoPlay so that
    /// later launches sign in from Start.
    /// </summary>
    public void Login()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {

                PlayerPrefs.SetInt("LogIntoPlay", 1);
                // The coroutine is started by its name as a string, so renaming ConfirmLogin
                // breaks this call without a compile error.
                StartCoroutine("ConfirmLogin");
                LoggedIn = true;

                // The token is only checked for presence and logged; it is not kept.
                string authCode = PlayGamesPlatform.Instance.GetToken();
                Debug.Log(string.IsNullOrEmpty(authCode) ? "No auth token received." : "Auth token received.");
                //test if first login since installing
                if (PlayerPrefs.GetInt("LoggedInBefore") != 1)
                {
                    PlayerPrefs.SetInt("LoggedInBefore", 1);
                    AchievementUnlock(achievement_SocialGamer);
                }

            }
            else
            {
                StartCoroutine("LoginFailed");
            }
        });

    }

    /// <summary>
    /// Waits 2.5 seconds and then ends; no work follows the wait.
    /// </summary>
    IEnumerator ConfirmLogin()
    {
        yield return new WaitForSeconds(2.5f);
    }

    IEnumerator LoginFailed()
    {
        // Uses the GUIText on this same GameObject, which must exist or this line throws.
        GetComponent<GUIText>().text = "Can't Log In! Check Network!";
        GetComponent<GUIText>().enabled = true;


        yield return new WaitForSeconds(2.5f);

        // fade out
        Color gTextColor = GetComponent<GUIText>().font.material.color;
        while (GetComponent<GUIText>().material.color.a > 0.0f)
        {
            // Each pass lowers alpha by 0.05 every 0.2 seconds. Starting from 1.0, that is about
            // 20 passes, or roughly 4 seconds, before the loop condition reads an alpha at or
            // below zero.
            gTextColor = new Color(gTextColor.r, gTextColor.g, gTextColor.b, (gTextColor.a -= 0.05f));
            GetComponent<GUIText>().material.color = gTextColor;
            yield return new WaitForSeconds(.2f);
        }
        GetComponent<GUIText>().enabled = false;
    }

    /// <summary>
    /// Does nothing when no user is signed in. A progress of 100.0 reports the achievement as
    /// complete, and the callback ignores the result.
    /// </summary>
    public void AchievementUnlock(string AchievementString)
    {
        if (Social.localUser.authenticated)
        {

            // report achievement
            Social.ReportProgress(AchievementString, 100.0, (bool success) =>
            {
            });
        }
    }

    public void PostHighScore(int ScoreToPost)
    {

        if (Social.localUser.authenticated)
        {

            Social.ReportScore(ScoreToPost, leaderboard, (bool success) =>
            {
                if (success)
                {
                    // PULL UP Leaderboard!
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);

                    // An unset key reads as 0, so the first successful report ever unlocks this
                    // achievement.
                    if (PlayerPrefs.GetInt("FirstHighScoreSet") == 0)
                    {
                        PlayerPrefs.SetInt("FirstHighScoreSet", 1);
                        AchievementUnlock("YOUR_ACHIEVEMENT_FIRST_HIGH_SCORE_ID");
                    }

                    // The tier checks are not exclusive. A score of 60000 passes the 20K and 50K
                    // checks but not 100K, so one call can unlock several tiers.
                    if(ScoreToPost >= 20000){

                        if (PlayerPrefs.GetInt("Reached20K") == 0)
                        {
                            PlayerPrefs.SetInt("Reached20K", 1);
                            AchievementUnlock("YOUR_ACHIEVEMENT_20K_ID");
                        }

                    }

                    if (ScoreToPost >= 50000)
                    {

                        if (PlayerPrefs.GetInt("Reached50K") == 0)
                        {
                            PlayerPrefs.SetInt("Reached50K", 1);
                            AchievementUnlock("YOUR_ACHIEVEMENT_50K_ID");
                        }

                    }

                    if (ScoreToPost >= 100000)
                    {

                        if (PlayerPrefs.GetInt("Reached100K") == 0)
                        {
                            PlayerPrefs.SetInt("Reached100K", 1);
                            AchievementUnlock("YOUR_ACHIEVEMENT_100K_ID");
                        }

                    }

                    if (ScoreToPost >= 250000)
                    {

                        if (PlayerPrefs.GetInt("Reached250K") == 0)
                        {
                            PlayerPrefs.SetInt("Reached250K", 1);
                            AchievementUnlock("YOUR_ACHIEVEMENT_250K_ID");
                        }

                    }

                } else
                {
                    Debug.LogWarning("Failed to send score to Leaderboard!");

                }
            });

        }

    }

    /// <summary>
    /// Opens the default leaderboard directly, without checking whether the player is signed in.
    /// </summary>
    public void ShowLeaderboard()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);

    }

    public void ShowAchievments()
    {

        Social.ShowAchievementsUI();

    }

}
