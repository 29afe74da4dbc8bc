/*
 * Keeps the career best score and hands it to the Play Games leaderboard. postLeaderboardScore
 * stores a higher score under CareerHighestInGame, the key PlayServicesManager posts from, and asks
 * PlayServicesManager to post when one is in the scene; otherwise it posts the saved best when it
 * next starts. ShowLeaderBoardScore opens the career leaderboard, signing in first when needed. The object outlives scene loads,
 * so the gameplay scene reaches the one the menu made.
 */
using UnityEngine;

public class LeaderBoard : MonoBehaviour {

	static LeaderBoard instance;

	public static LeaderBoard Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<LeaderBoard> ();
			}
			if (instance == null) {
				instance = new GameObject ("LeaderBoard").AddComponent<LeaderBoard> ();
			}
			return instance;
		}
	}

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (this);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void postLeaderboardScore (int score) {
		if (score > PlayerPrefs.GetInt ("CareerHighestInGame", 0)) {
			PlayerPrefs.SetInt ("CareerHighestInGame", score);
			PlayerPrefs.Save ();
		}
		if (PlayServicesManager.Instance != null) {
			PlayServicesManager.Instance.PostToCareerLeaderboard ();
		}
	}

	public void ShowLeaderBoardScore () {
		PlayServicesManager playServices = PlayServicesManager.Instance;
		if (playServices == null) {
			Debug.Log ("Leaderboard unavailable: no Play Games manager in this scene");
			return;
		}
		if (Social.localUser.authenticated) {
			playServices.ShowLeaderboardUICareer ();
			return;
		}
		// Sign-in answers later; the board opens once it has succeeded.
		playServices.SignIn ();
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				playServices.ShowLeaderboardUICareer ();
			}
		});
	}
}
