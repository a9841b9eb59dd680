// Stand-in for the online leaderboard server (dreamlo) and its scene object: it keeps and prints each entry.
using System.Collections.Generic;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour
{
	static dreamloLeaderBoard inScene;
	public List<string> entries = new List<string>();

	void Awake() { inScene = this; }
	public static dreamloLeaderBoard GetSceneDreamloLeaderboard() { return inScene; }
	public void AddScore(string playerName, int totalScore)
	{
		entries.Add(playerName + " " + totalScore);
		Debug.Log("Leaderboard: " + playerName + " " + totalScore);
	}
}
