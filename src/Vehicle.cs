/// <summary>
/// What every vehicle of the garage has: the name shown in the garage and the text shown while
/// it is locked.
/// </summary>
public class Vehicle
{
	public string name;
	public string info;
}
