// Stand-in for the Game Center / GameKit plug-in (GameCenterBinding, GameCenterMultiplayerBinding, GameCenterManager,
// GameCenterMultiplayerManager, GameKitBinding): Game Center is a sign-in, leaderboard and matchmaking service and
// is not rebuilt. It is unavailable unless the host makes it available; then it authenticates the local player
// and its matchmaker finds the one other player that the host set. What is sent to peers, reported or shown is
// printed and kept in GameCenterBinding.sent; the other device's messages come from the host.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope
{
	AllTime
}

public static class GameCenterBinding
{
	// Set by the host: whether Game Center is there, and who plays on this device and on the other one.
	public static bool available;

	public static string localPlayerId = string.Empty;

	public static string localPlayerAlias = string.Empty;

	public static string otherPlayerId = string.Empty;

	public static string otherPlayerAlias = string.Empty;

	// What was sent to peers, reported or shown, in order.
	public static List<string> sent = new List<string>();

	private static bool authenticated;

	public static bool isGameCenterAvailable()
	{
		return available;
	}

	public static void authenticateLocalPlayer()
	{
		authenticated = available;
		if (authenticated)
		{
			GameCenterManager.onPlayerAuthenticated();
		}
	}

	public static bool isPlayerAuthenticated()
	{
		return authenticated;
	}

	public static string playerID()
	{
		return localPlayerId;
	}

	public static string playerAlias()
	{
		return localPlayerAlias;
	}

	/// <summary>
	/// The body is empty in this stub, so no friends are ever fetched, unlike Game Center's
	/// plug-in.
	/// </summary>
	public static void retrieveFriends()
	{
	}

	public static void reportAchievement(string identifier, float percentComplete)
	{
		keep("achievement " + identifier + " " + percentComplete);
	}

	public static void reportScore(long score, string leaderboardId)
	{
		keep("score " + score + " on leaderboard " + leaderboardId);
	}

	public static void showAchievements()
	{
		keep("achievements view");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		keep("leaderboard view " + timeScope);
	}

	public static void DismissModalView()
	{
		keep("view dismissed");
	}

	// Flurry is an analytics service: nothing is sent.
	public static void LogToFlurry(string eventName)
	{
	}

	internal static void keep(string line)
	{
		Debug.Log("GameCenter: " + line);
		sent.Add(line);
	}
}

public static class GameCenterMultiplayerBinding
{
	private static string theirPlayerId = string.Empty;

	/// <summary>
	/// The argument is ignored in this stub.
	/// </summary>
	public static void sendDataReliably(bool reliably)
	{
	}

	/// <summary>
	/// In this stub minPlayers and maxPlayers are ignored and no matchmaker waits. The match with
	/// the host-set player is found at once, and only when authenticated.
	/// </summary>
	public static void showMatchmakerWithMinMaxPlayers(int minPlayers, int maxPlayers)
	{
		GameCenterBinding.keep("matchmaker view");
		if (GameCenterBinding.isPlayerAuthenticated() && GameCenterBinding.otherPlayerId != string.Empty)
		{
			theirPlayerId = GameCenterBinding.otherPlayerId;
			GameCenterMultiplayerManager.onMatchFound();
		}
	}

	public static string getTheirPlayerID()
	{
		return theirPlayerId;
	}

	// The line kept reads as the host's "peer" command that delivers it on the other device.
	public static void sendMessageToAllPeers(string gameObjectName, string methodName, string parameter)
	{
		GameCenterBinding.keep("peer " + gameObjectName + " " + methodName + " " + parameter);
	}
}

public static class GameKitBinding
{
	public static void showPeerPicker(bool showPicker)
	{
		GameCenterBinding.keep("peer picker view");
	}
}

#pragma warning disable 67 // the events that this stand-in never raises
public static class GameCenterManager
{
	public static event Action playerAuthenticated;

	public static event Action<string> playerFailedToAuthenticate;

	public static event Action<string> reportScoreFailed;

	public static event Action reportScoreFinished;

	public static event Action<string> reportAchievementFailed;

	public static event Action reportAchievementFinished;

	public static string aliasOfPlayerID(string playerId)
	{
		return playerId == GameCenterBinding.otherPlayerId ? GameCenterBinding.otherPlayerAlias : GameCenterBinding.localPlayerAlias;
	}

	internal static void onPlayerAuthenticated()
	{
		if (playerAuthenticated != null)
		{
			playerAuthenticated();
		}
	}
}

public static class GameCenterMultiplayerManager
{
	public static event Action matchmakerCancelled;

	public static event Action matchmakerFoundMatch;

	public static event Action<string> playerConnected;

	public static event Action<string> playerDisconnected;

	public static event Action<string> playerConnectionFailed;

	public static event Action<string> findMatchFailed;

	public static event Action findMatchFinished;

	public static event Action<string> retrieveMatchesBestScoresFailed;

	public static event Action retrieveMathesBestScoresFinished;

	internal static void onMatchFound()
	{
		if (matchmakerFoundMatch != null)
		{
			matchmakerFoundMatch();
		}
	}
}
