/// <summary>
/// The kinds of mission a map node can hold.
/// </summary>
public enum MissionType
{
	NONE,
	REGULAR_SURFACE,
	REGULAR_HIVE,
	SURVIVE_SURFACE,
	SURVIVE_HIVE,
	BOSS
}
