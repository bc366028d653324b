/// <summary>
/// One leaderboard entry: a player's name and score.
/// </summary>
public class Scores {
	public string name;
	public int score;

	public Scores (string name, int score) {
		this.name = name;
		this.score = score;
	}
}
