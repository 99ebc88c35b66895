/// <summary>
/// The vehicles of the garage. The values are saved as ints under Preferences:EquippedVehicle and
/// Preferences:Vehicle, so new ones go at the end.
/// </summary>
public enum EVehicle
{
	NONE,
	GAV,
	HOVERCRAFT,
	BOSS_BREAKER,
	FRONTAL_ASSAULT,
	BUZZARD,
	GATOR,
	PULSAR_CARRIER,
	RAIDER,
	ROAD_WARRIOR,
	SPACER,
	SPACE_STINGER,
	TORTOISE,
	FLOATING_FORTRESS,
	LIGHT_SPEEDER,
	MERCURY,
	NEEDLE,
	OFFROAD,
	SEEKER,
	SPIKER,
	WARRIOR
}
