/// <summary>
/// The menu the garage is showing.
/// </summary>
public enum EMenuState
{
	MAIN,
	GARAGE,
	VEHICLES,
	WEAPONS,
	SPECIALWEAPON,
	SPECIALVEHICLES,
	OPTIONS,
	CONFIRMLEVEL,
	CONFIRM_RESET,
	CONFIRM_EXIT
}
