// Stand-in for the games service (achievements and leaderboard), written from the calls in
// src/GPSAdapter.cs. It keeps each achievement's steps, the unlocked ones and each leaderboard's
// best score in memory, and prints them when its lists are shown.
using System;
using System.Collections.Generic;
using System.Linq;

public static class GamesService
{
	public static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
	public static readonly HashSet<string> unlocked = new HashSet<string>();
	public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public static void IncrementAchievement(string id, int count)
	{
		steps[id] = (steps.TryGetValue(id, out int s) ? s : 0) + count;
	}

	public static void UnlockAchievement(string id)
	{
		unlocked.Add(id);
	}

	public static void ReportScore(string leaderboardId, long score)
	{
		if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best)
			bestScores[leaderboardId] = score;
	}

	public static void ShowAchievements()
	{
		Console.WriteLine("Achievements: unlocked [" + string.Join(", ", unlocked.OrderBy(i => i)) + "] steps ["
			+ string.Join(", ", steps.OrderBy(p => p.Key).Select(p => p.Key + " " + p.Value)) + "]");
	}

	public static void ShowLeaderboards()
	{
		Console.WriteLine("Leaderboards: [" + string.Join(", ", bestScores.OrderBy(p => p.Key).Select(p => p.Key + " " + p.Value)) + "]");
	}
}
