// Plain stand-in for the Swarm SDK (Android sign-in and leaderboards), which can't be had here: the members
// that the game calls. Nobody is logged in unless a test's own call says so; the dashboard and the
// leaderboards are not shown, a line says that they would be.
using UnityEngine;

public static class Swarm
{
	static bool initialized;
	internal static bool loggedIn;

	public static bool isEnabled() { return Application.platform == RuntimePlatform.Android; }
	public static bool isInitialized() { return initialized; }
	public static bool isLoggedIn() { return loggedIn; }

	public static void init(int appId, string appKey)
	{
		initialized = true;
		Debug.Log("Swarm initialized (app " + appId + ")");
	}

	public static void showDashboard() { Debug.Log("Swarm dashboard shown"); }
	public static void showLeaderboards() { Debug.Log("Swarm leaderboards shown"); }
}

public static class SwarmLeaderboard
{
	public static void submitScore(int leaderboardId, float score)
	{
		if (Swarm.isLoggedIn()) Debug.Log("Swarm: " + score + " submitted to leaderboard " + leaderboardId);
	}
}
