/// <summary>
/// An on-foot weapon. Each table is indexed by the upgrade level saved for the stat; prices is
/// indexed by the level an upgrade starts from. shootingRate holds seconds between shots.
/// </summary>
public class PlayerStats
{
	public float[] shootingRate;
	public int[] numClips;
	public int[] shootingDamage;
	public int[] prices;
	public int unlockPrice;
	public string description;
}
