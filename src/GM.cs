/// <summary>
/// The state the scripts share: level, score, the coins won in the level (mscore), money and how the level ended.
/// </summary>
public class GM {
	public static int level;
	public static int score;
	public static int mscore;
	public static int money;
	public static bool isWinLevel;
	public static bool isGameOver;
}
