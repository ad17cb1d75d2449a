/// <summary>
/// A tile the path reaches.
/// </summary>
public class Block
{
	public int x;
	public int y;
	public Property property;
}
