/// <summary>
/// The on-foot weapons, saved as ints under Preferences:EquippedWeapon and Preferences:Weapon.
/// </summary>
public enum EWeapon
{
	NONE,
	ASSAULT1,
	ASSAULT2,
	SMG,
	PISTOL
}
