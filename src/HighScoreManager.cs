/*
 * Keeps a leaderboard of at most ten named scores in PlayerPrefs, under the keys HighScore{i}name
 * and HighScore{i}score for i from 0 to 9. SaveHighScore reads the current list through
 * GetHighScore, inserts the new entry and writes back the first ten. The first instance is kept
 * across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreManager : MonoBehaviour {
	public static HighScoreManager instance;
	private const int LeaderboardLength = 10;

	void Awake () {
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);
		DontDestroyOnLoad (gameObject);
	}
	// Keeps the ten best, highest first; a new score goes below those equal to it.
	public void SaveHighScore (string name, int score) {
		List<Scores> highScores = GetHighScore ();
		int i = 0;
		// With saved scores 6, 5, 5 and a new 5, i stops at 3, so the new entry goes below both
		// fives.
		while (i < highScores.Count && highScores[i].score >= score) {
			i++;
		}
		highScores.Insert (i, new Scores (name, score));
		// An eleventh entry is never written, so it drops off the board.
		for (i = 0; i < highScores.Count && i < LeaderboardLength; i++) {
			PlayerPrefs.SetString ("HighScore" + i + "name", highScores[i].name);
			PlayerPrefs.SetInt ("HighScore" + i + "score", highScores[i].score);
		}
	}
	public List<Scores> GetHighScore () {
		List<Scores> highScores = new List<Scores> ();
		// Reading stops at the first missing name key, so an empty store gives an empty list.
		for (int i = 0; i < LeaderboardLength && PlayerPrefs.HasKey ("HighScore" + i + "name"); i++) {
			highScores.Add (new Scores (PlayerPrefs.GetString ("HighScore" + i + "name"), PlayerPrefs.GetInt ("HighScore" + i + "score")));
		}
		return highScores;
	}
}
