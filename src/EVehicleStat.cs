/// <summary>
/// The upgradeable stats of a vehicle.
/// </summary>
public enum EVehicleStat
{
	NONE,
	WEAPONS,
	ARMOR,
	FUEL
}
