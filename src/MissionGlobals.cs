using System.Collections.Generic;

/// <summary>
/// The weapon data, keyed by the ids GUIControllerGarage.GetWeaponID returns, and the level the
/// next mission plays.
/// </summary>
public static class MissionGlobals
{
	/// <summary>
	/// The level set for the next mission.
	/// </summary>
	public static int CurrentLevel;

	private static readonly Dictionary<string, PlayerStats> weapons = new Dictionary<string, PlayerStats>();

	static MissionGlobals()
	{
		Add("Assault", "The T24 assault rifle every soldier starts with.", 0,
			new float[] { 0.2f, 0.18f, 0.16f, 0.14f, 0.12f }, new int[] { 4, 5, 6, 7, 8 }, new int[] { 10, 12, 14, 16, 18 }, new int[] { 100, 150, 200, 250, 300 });
		Add("Shotgun", "The M60 assault shotgun: few shots, each one a crowd killer.", 1500,
			new float[] { 0.8f, 0.7f, 0.6f, 0.5f, 0.4f }, new int[] { 3, 4, 5, 6, 7 }, new int[] { 40, 48, 56, 64, 72 }, new int[] { 200, 300, 400, 500, 600 });
		Add("SMG", "The SMG 2600 sprays bullets faster than any other gun.", 800,
			new float[] { 0.1f, 0.09f, 0.08f, 0.07f, 0.06f }, new int[] { 5, 6, 7, 8, 9 }, new int[] { 6, 7, 8, 9, 10 }, new int[] { 150, 220, 290, 360, 430 });
		Add("Pistol", "The MK 10 pistol: light, accurate and cheap.", 300,
			new float[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f }, new int[] { 6, 7, 8, 9, 10 }, new int[] { 15, 18, 21, 24, 27 }, new int[] { 50, 80, 110, 140, 170 });
	}

	private static void Add(string id, string description, int unlockPrice, float[] rate, int[] clips, int[] damage, int[] prices)
	{
		PlayerStats stats = new PlayerStats();
		stats.description = description;
		stats.unlockPrice = unlockPrice;
		stats.shootingRate = rate;
		stats.numClips = clips;
		stats.shootingDamage = damage;
		stats.prices = prices;
		weapons[id] = stats;
	}

	/// <summary>
	/// Gets the weapon with the given id, or null if there is none.
	/// </summary>
	public static PlayerStats GetPlayerInfo(string id)
	{
		PlayerStats stats;
		return weapons.TryGetValue(id, out stats) ? stats : null;
	}

	/// <summary>
	/// Sets the level the next mission plays.
	/// </summary>
	public static void SetCurrentLevel(int level)
	{
		CurrentLevel = level;
	}
}
