// Stand-in for the platform's leaderboard service, with no sign-in: it logs and records that the
// leaderboard is ready. SplashControllerScript finds it by the tag "LeaderboardManager".
using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
	public bool ready;

	public void InitializeLeaderboardManager()
	{
		ready = true;
		Debug.Log("Leaderboard ready");
	}
}
