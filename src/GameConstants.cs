/// <summary>
/// The state that the scripts share across scene loads. currentLevel is 0-based and currentGun
/// 1-based; TotalLevels is the index of the last level.
/// </summary>
public static class GameConstants {
	public static bool PlayLevel, takeToMm, gameJustStarted, isDrivingMode, isJoystick, isWatchVideoLevel;
	public static int currentLevel = 0;
	public static int currentGun = 1;
	public const int TotalLevels = 14;
}
