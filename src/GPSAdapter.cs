using UnityEngine;

/// <summary>
/// Hands achievements and leaderboard scores on to the games service. Kept across scene loads;
/// a later copy destroys itself in Awake.
/// </summary>
public class GPSAdapter : MonoBehaviour {

	public static GPSAdapter instance;

	void Awake () {
		MakeSingleton ();
	}

	void MakeSingleton () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void IncrementAchievement (string id, int steps) {
		GamesService.IncrementAchievement (id, steps);
	}

	public void UnlockAchievement (string id) {
		GamesService.UnlockAchievement (id);
	}

	public void AddScoreToLeaderboard (string id, long score) {
		GamesService.ReportScore (id, score);
	}

	public void ShowAchievementsUI () {
		GamesService.ShowAchievements ();
	}

	public void ShowLeaderboardsUI () {
		GamesService.ShowLeaderboards ();
	}
}
