/// <summary>
/// A static score that keeps its value across the start's level loads.
/// </summary>
public class GameValue {
	public static int currentScore;
}
