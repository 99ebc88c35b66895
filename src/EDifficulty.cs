/// <summary>
/// The difficulty of a level.
/// </summary>
public enum EDifficulty
{
	EASY
}
