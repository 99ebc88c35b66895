/// <summary>
/// The currency a price is paid in.
/// </summary>
public enum CostType
{
	CREDITS,
	GEMS
}
