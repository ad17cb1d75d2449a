/// <summary>
/// Holds buff entries for Role.buffs; Clone returns a shallow MemberwiseClone copy.
/// </summary>
public class BuffConfig
{
	public BuffConfig Clone ()
	{
		return (BuffConfig)MemberwiseClone ();
	}
}
