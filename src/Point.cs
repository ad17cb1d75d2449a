using UnityEngine;

/// <summary>
/// A tile of the board; equal by value, so ArrayList.Contains finds a tile.
/// </summary>
public class Point
{
	public int x;
	public int y;

	public Point (int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public Point Clone ()
	{
		return new Point (x, y);
	}

	public Vector3 ToVector3 ()
	{
		return BattleUtils.ToVector3 (x, y);
	}

	public override bool Equals (object obj)
	{
		Point point = obj as Point;
		return point != null && point.x == x && point.y == y;
	}

	public override int GetHashCode ()
	{
		return x * 9 + y;
	}
}
