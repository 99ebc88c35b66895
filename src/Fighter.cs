/// <summary>
/// A vehicle that fights. Each table is indexed by the upgrade level saved for the stat, from 0
/// to the table's length less one; prices is indexed by the level an upgrade starts from.
/// </summary>
public class Fighter : Vehicle
{
	public int unlockPrice;
	public int[] prices;
	public int[] fuelLevel;
	public int[] weaponLevel;
	public int[] armorLevel;
}
