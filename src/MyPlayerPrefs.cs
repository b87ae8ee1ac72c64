/// <summary>
/// The PlayerPrefs keys of the game.
/// </summary>
public class MyPlayerPrefs {
	public const string coins = "coins";
	public const string levelsUnlocked = "levelsUnlocked";
	public const string stars = "stars";
}
