using UnityEngine;
using System.Collections;

public class AttRange
{
	/// <summary>
	/// The board tiles (0..6, 0..8) that an attack of type and range reaches from zero; a unit of
	/// volume v stands on v tiles along x, and its range is the union of theirs.
	/// </summary>
	public static ArrayList GetRangeByAttType (AttRangeType type, int range, int volume, Point zero, MoveDirection direction)
	{
		ArrayList points = new ArrayList ();
		for (int v = 0; v < volume; v++) {
			for (int i = 0; i < 7; i++) {
				for (int j = 0; j < 9; j++) {
					Point point = new Point (i, j);
					if (InRange (type, range, i - zero.x - v, j - zero.y, direction) && !points.Contains (point)) {
						points.Add (point);
					}
				}
			}
		}
		return points;
	}

	private static bool InRange (AttRangeType type, int range, int dx, int dy, MoveDirection direction)
	{
		switch (type) {
		case AttRangeType.Row:
			return dy == 0 && Mathf.Abs (dx) <= range;
		case AttRangeType.Col:
			return dx == 0 && Mathf.Abs (dy) <= range;
		case AttRangeType.FlyObject:
			// Flies 1 to range tiles straight ahead.
			if (direction == MoveDirection.UP || direction == MoveDirection.DOWN) {
				int ahead = direction == MoveDirection.UP ? dy : -dy;
				return dx == 0 && ahead >= 1 && ahead <= range;
			} else {
				int ahead = direction == MoveDirection.RIGHT ? dx : -dx;
				return dy == 0 && ahead >= 1 && ahead <= range;
			}
		default:
			return Mathf.Abs (dx) + Mathf.Abs (dy) <= range;
		}
	}
}
