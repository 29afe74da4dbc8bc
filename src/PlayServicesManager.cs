/*
 * Signs the player into Google Play Games, mirrors the sign-in state on the menu's buttons and
 * user panel, and posts locally saved career and endless best scores to their leaderboards. Start
 * activates the Play Games platform before anything else, because every later method goes through
 * Social or casts Social.Active and Social.localUser to Play Games types. Sign-in is asynchronous,
 * and its success callback runs the UI refresh, user fetch and leaderboard posts again. Each leaderboard post
 * compares the in-game best in PlayerPrefs against the last posted value, which is kept under its
 * own PlayerPrefs key.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayServicesManager : MonoBehaviour
{
    // Refrence 
    public static PlayServicesManager GlobalRefrence;
    /// <summary>
    /// User Text
    /// </summary>
    public RawImage UserImg;
    public Text UserName, StatsResult;

    /// <summary>
    /// UI Buttons and Panels
    /// </summary>
    public GameObject SignInButton, SignOutButton, UserInfo;

    /// <summary>
    /// Main Singlton Instance
    /// </summary>
    public static PlayServicesManager Instance
    {
        get
        {
            // check if the GlobalRefrence is not assigned
            if (GlobalRefrence == null)
            {
                // GlobalRefrence is assigned only here in this file. FindObjectOfType returns null
                // when no active instance exists, so Instance can be null and the search repeats
                // on the next access.
                GlobalRefrence = FindObjectOfType<PlayServicesManager>();
            }
            return GlobalRefrence;
        }
    }

    /// <summary>
    /// Reads through Social.Active, which is the Play Games platform once Start has run.
    /// </summary>
    public bool Authenticated
    { get { return Social.Active.localUser.authenticated; } }

    private void Start()
    {
        // create client configuration
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();

        // initialize and activate the platform
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes PlayGamesPlatform the Social.Active implementation, and the casts in
        // SignIn, FetchUserMeta, SignOut and ShowLeaderboardUI depend on this running first.
        PlayGamesPlatform.Activate();
        SignIn();
        // Authenticate returns before sign-in finishes, so these calls see the state at launch.
        // Unless the player is already signed in, they show the signed-out buttons and both posts
        // below skip; a successful sign-in runs the refresh and both posts again.
        DataShowHide();
        FetchUserMeta();
        
        // Check and Post To Leaderboards...
        PostToCareerLeaderboard();
        PostToEndlessLeaderboard();
    }

    public void DataShowHide()
    {
        if (Authenticated)
        {
            SignInButton.SetActive(false);
            SignOutButton.SetActive(true);
            UserInfo.SetActive(true);
            // The avatar arrives after authentication, so a coroutine polls for it instead of
            // reading it once.
            StartCoroutine(LoadImage());
        }
        else
        {
            SignInButton.SetActive(true);
            SignOutButton.SetActive(false);
            UserInfo.SetActive(false);
        }
        FetchUserMeta();
    }

    public void SignIn()
    {
        // check if already authenticated then return else authenticate...
        if (!Social.localUser.authenticated)
        {
            // On success the callback repeats the refresh and the posts done in Start; on failure
            // the UI keeps its signed-out state.
            Social.localUser.Authenticate((bool success) =>
            {
                // if authenticated
                if (success == true)
                {
                    // show popups centered horizontally....
                    ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.CENTER_HORIZONTAL);
                    // hide or show buttons
                    DataShowHide();
                    FetchUserMeta();
                    PostToCareerLeaderboard();
                    PostToEndlessLeaderboard();
                }
                else
                {
                }
            });
        }
    }
    /// <summary>
    /// User meta data
    /// </summary>
    public void FetchUserMeta()
    {
        // if user is authenticated
        if (Social.localUser.authenticated)
        {
            // The name is set only when signed in, but the GetStats request below runs either way
            // and needs the Play Games platform active for its cast. It accepts Success or any
            // lower status code; for example, a DaysSinceLastPlayed of 3 shows It has been 3 days.
            UserName.text = Social.localUser.userName;
        }
        ((PlayGamesLocalUser)Social.localUser).GetStats((rc, stats) =>
        {
            // Check result callback code
            if (rc <= GooglePlayGames.BasicApi.CommonStatusCodes.Success)
            {
                // Verify data returned from G++
                if (stats.HasDaysSinceLastPlayed())
                    StatsResult.text = "It has been " + stats.DaysSinceLastPlayed + " days";
            }
        });
    }

    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        UserInfo.SetActive(false);
        SignOutButton.SetActive(false);
        // Sets the panels directly instead of calling DataShowHide, with the same result as its
        // signed-out branch.
        SignInButton.SetActive(true);
    }

    System.Collections.IEnumerator LoadImage()
    {
        // Each pass yields one frame, and the loop ends only once an image exists.
        while (Social.localUser.image == null)
        {
            Debug.Log("IMAGE NOT FOUND");
            yield return null;
        }
        Debug.Log("Image Found");
        UserImg.texture = Social.localUser.image;
    }

    #region LEADERBOARDS_AND_ACHIEVEMENTS_METHODS

    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated)
            Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUICareer()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("YOUR_CAREER_LEADERBOARD_ID");
            // The default board decides which leaderboard ShowLeaderboardUI opens, so it is set
            // before every show.
            Social.ShowLeaderboardUI();
        }
    }
    public void ShowLeaderboardUIEndless()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("YOUR_ENDLESS_LEADERBOARD_ID");
            Social.ShowLeaderboardUI();
        }
    }
    /// <summary>
    /// Unlock Achievements..
    /// </summary>
    public void UnlockAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            // A progress of 100 reports the achievement as fully unlocked, and the callback
            // ignores the result.
            Social.ReportProgress(id, 100.0f, (bool success) =>
            {
            });
        }
    }

    public void FirstCar()
    {
        UnlockAchievement("YOUR_FIRST_CAR_ACHIEVEMENT_ID");
    }

    public void UnlockAchievementIncremental(string id, int step)
    {
        if (Social.localUser.authenticated)
        {
            // step is added to the achievement's current count rather than setting its progress.
            PlayGamesPlatform.Instance.IncrementAchievement(id, step, (bool success) =>
            {
            });
        }
    }

    public void PostToCareerLeaderboard()
    {
        if (PlayerPrefs.HasKey("CareerHighestInGame"))
        {
            int CurrentHighest = PlayerPrefs.GetInt("CareerHighestInGame");
            // HighestInCareerBoard holds the last posted career best and defaults to 0. Example:
            // CareerHighestInGame 1200 against a stored 900 posts 1200 and then stores 1200; a
            // later call posts nothing until the in-game best rises above 1200.
            int Highest = PlayerPrefs.GetInt("HighestInCareerBoard", 0);
            // If you are Authenticated and currentHigh is Graetter than loginHigh then post to leaderboard..
            // Update Previous Hightest...
            if (CurrentHighest > Highest && Social.localUser.authenticated)
            {
                Social.ReportScore(CurrentHighest, "YOUR_CAREER_LEADERBOARD_ID", (bool success) =>
                {
                    // The posted best is stored only when the board took it, so a failed post is retried.
                    if (success)
                        PlayerPrefs.SetInt("HighestInCareerBoard", CurrentHighest);
                });
            }
        }
    }

    public void PostToEndlessLeaderboard()
    {
        if (PlayerPrefs.HasKey("EndlessHighestInGame"))
        {
            int CurrentHighest = PlayerPrefs.GetInt("EndlessHighestInGame");
            // Same comparison as the career board, using the endless keys.
            int Highest = PlayerPrefs.GetInt("HighestInEndlessBoard", 0);
            // If you are Authenticated and currentHigh is Graetter than loginHigh then post to leaderboard..
            // Update Previous Hightest...
            if (CurrentHighest > Highest && Social.localUser.authenticated)
            {
                Social.ReportScore(CurrentHighest, "YOUR_ENDLESS_LEADERBOARD_ID", (bool success) =>
                {
                    if (success)
                        PlayerPrefs.SetInt("HighestInEndlessBoard", CurrentHighest);
                });
            }
        }
    }

    public void ResetAchievements()
    {
    }
    #endregion

}
