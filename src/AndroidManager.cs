/*
 * Wraps Unity's Social API for sign-in, achievements and the leaderboard. Sign-in results go into
 * COMMONDATA.g_onGoogleLogin, and the report callbacks ignore their success flag.
 */
using UnityEngine;

// The game's bridge to Google Play Games, through Unity's Social API.
public class AndroidManager : MonoBehaviour
{
	private string[] m_achievementIDs = { "YOUR_WORLD_1_ACHIEVEMENT_ID", "YOUR_WORLD_2_ACHIEVEMENT_ID", "YOUR_WORLD_3_ACHIEVEMENT_ID" };
	private string m_leaderboardID = "YOUR_LEADERBOARD_ID";

	public void GPGS_SignIn ()
	{
		Social.localUser.Authenticate ((bool success) => {
			COMMONDATA.g_onGoogleLogin = success;
		});
	}

	public void GPGS_getSignedState ()
	{
		// Unlike GPGS_SignIn, this starts no sign-in; it only copies the current state into the
		// flag.
		COMMONDATA.g_onGoogleLogin = Social.localUser.authenticated;
	}

	public bool GPGS_isSignedIn ()
	{
		return Social.localUser.authenticated;
	}

	// one achievement per completed world (1 to 3)
	public void GPGS_unlockAchievement (int world)
	{
		// world counts from 1, so world 1 uses index 0; a world outside 1 to 3 indexes past the
		// array and throws IndexOutOfRangeException.
		Social.ReportProgress (m_achievementIDs [world - 1], 100.0, (bool success) => {});
	}

	public void GPGS_sendLeaderboardScore (long score)
	{
		Social.ReportScore (score, m_leaderboardID, (bool success) => {});
	}

	public void GPGS_loadAchievement ()
	{
		Social.ShowAchievementsUI ();
	}

	public void GPGS_loadLeaderboard ()
	{
		Social.ShowLeaderboardUI ();
	}
}
