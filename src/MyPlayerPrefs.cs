/// <summary>
/// The PlayerPrefs keys.
/// </summary>
public static class MyPlayerPrefs {
	public const string coins = "coins";
	/// <summary>
	/// LevelSelectionScript opens a level only at or below this stored int; with no key it reads 0,
	/// so only level 0 opens.
	/// </summary>
	public const string LevelsUnlocked = "LevelsUnlocked";
	public const string healthPacks = "healthPacks";
	public const string shotGunPurchased = "shotGunPurchased";
	public const string m4Purchased = "m4Purchased";
	public const string unlimitedGrenades = "unlimitedGrenades";
	public const string musicValue = "musicValue";
	public const string fxValue = "fxValue";
}
