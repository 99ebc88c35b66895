/// <summary>
/// The special items, saved as ints under Preferences:Special.
/// </summary>
public enum ESpecial
{
	AMMO,
	BOMB,
	GAS,
	MEDKIT,
	MISSILE1,
	MISSILE2,
	O2
}
