using System.Collections.Generic;

/// <summary>
/// The vehicle data, keyed by the ids GUIControllerGarage.GetVehicleID returns.
/// </summary>
public static class BaseGlobals
{
	/// <summary>
	/// The number of levels of each vehicle stat.
	/// </summary>
	private const int Levels = 5;

	private static readonly Dictionary<string, Vehicle> vehicles = new Dictionary<string, Vehicle>();

	static BaseGlobals()
	{
		// id, unlock price (gems for Floating fortress, Gator, Space stinger, Tortoise and Offroad,
		// credits for the rest), base upgrade price, base fuel, base ammo and base armor.
		Add("GAV", "The ground assault vehicle: tough, slow and armed with missiles.", 600, 100, 100, 300, 200);
		Add("Hovercraft", "A light hovercraft, quick over any ground.", 0, 80, 120, 200, 120);
		Add("Boss Breaker", "Built to bring down the giant beetles. Reach day 7 to buy it.", 3000, 250, 150, 450, 260);
		Add("Frontal Assault", "Charges straight into the swarm. Reach player level 4 to buy it.", 1500, 160, 130, 350, 180);
		Add("Buzzard", "A hovercraft that skims the ground at speed. Reach day 2 to buy it.", 800, 120, 140, 300, 160);
		Add("Gator", "Heavy armor on tracks, paid for in gems.", 10, 200, 110, 400, 320);
		Add("Pulsar Carrier", "Carries a pulsar cannon and a rack of missiles.", 4000, 300, 140, 500, 320);
		Add("Raider", "A raider with thick plating.", 2000, 180, 110, 380, 360);
		Add("Road Warrior", "Fires heat seekers from both sides.", 2500, 200, 120, 400, 180);
		Add("Spacer", "The best of the fleet, given free at player level 12.", 0, 400, 200, 600, 400);
		Add("Space stinger", "Fast, armored and deadly, paid for in gems.", 30, 450, 200, 600, 400);
		Add("Tortoise", "Slow and nearly indestructible, paid for in gems.", 8, 150, 100, 350, 300);
		Add("Floating fortress", "A flying fortress, paid for in gems.", 25, 400, 180, 600, 380);
		Add("Light speeder", "The fastest hovercraft there is.", 6000, 350, 200, 550, 150);
		Add("Mercury", "A heavy hovercraft with seekers. Reach player level 8 to buy it.", 3500, 280, 130, 480, 320);
		Add("Needle", "A sharp and quick hovercraft. Reach day 10 to buy it.", 4500, 300, 160, 450, 250);
		Add("Offroad", "Goes where no other hovercraft can, paid for in gems. Reach day 8 to buy it.", 12, 250, 110, 420, 280);
		Add("Seeker", "A hunter armed with heat seekers.", 5000, 350, 180, 520, 200);
		Add("Spiker", "Given free for defeating your first giant beetle.", 0, 220, 140, 420, 150);
		Add("Warrior", "Given free for defeating your third giant beetle.", 0, 320, 160, 520, 320);
	}

	/// <summary>
	/// Adds a fighter whose prices and stats each grow by a quarter of their base per level.
	/// </summary>
	private static void Add(string id, string info, int unlockPrice, int price, int fuel, int ammo, int armor)
	{
		Fighter fighter = new Fighter();
		fighter.name = id;
		fighter.info = info;
		fighter.unlockPrice = unlockPrice;
		fighter.prices = Table(price);
		fighter.fuelLevel = Table(fuel);
		fighter.weaponLevel = Table(ammo);
		fighter.armorLevel = Table(armor);
		vehicles[id] = fighter;
	}

	private static int[] Table(int baseValue)
	{
		int[] table = new int[Levels];
		for (int i = 0; i < Levels; i++)
		{
			table[i] = baseValue + baseValue * i / 4;
		}
		return table;
	}

	/// <summary>
	/// Gets the vehicle with the given id, or null if there is none.
	/// </summary>
	public static Vehicle GetVehicleInfo(string id)
	{
		Vehicle vehicle;
		return vehicles.TryGetValue(id, out vehicle) ? vehicle : null;
	}
}
