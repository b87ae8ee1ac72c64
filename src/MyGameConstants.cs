/// <summary>
/// Values kept across scene loads.
/// </summary>
public class MyGameConstants {
	// The level the GamePlay scene runs.
	public static int currentLevel;
}
