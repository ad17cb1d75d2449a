using UnityEngine;
using System.Collections;

public class BattleUtils
{
	/// <summary>
	/// One unit a tile; board rows run along z.
	/// </summary>
	public static Vector3 ToVector3 (int x, int y)
	{
		return new Vector3 (x, 0, y);
	}

	/// <summary>
	/// The tiles reached from x, y in at most speed steps along rows and columns, the start
	/// included; a unit of volume v stands on v tiles along x, all on the board and free of rocks.
	/// </summary>
	public static ArrayList GetMoveRange (int x, int y, int volume, int speed)
	{
		ArrayList rockPoints = new ArrayList ();
		foreach (Rock r in Rock.rocks) {
			rockPoints.Add (r.currentPoint);
		}
		ArrayList moveRange = new ArrayList ();
		moveRange.Add (new Point (x, y));
		ArrayList front = moveRange;
		for (int step = 0; step < speed; step++) {
			ArrayList next = new ArrayList ();
			foreach (Point p in front) {
				Point[] neighbours = { new Point (p.x + 1, p.y), new Point (p.x - 1, p.y), new Point (p.x, p.y + 1), new Point (p.x, p.y - 1) };
				foreach (Point n in neighbours) {
					if (!moveRange.Contains (n) && !next.Contains (n) && CanStand (n, volume, rockPoints)) {
						next.Add (n);
					}
				}
			}
			moveRange.AddRange (next);
			front = next;
		}
		return moveRange;
	}

	private static bool CanStand (Point p, int volume, ArrayList rockPoints)
	{
		for (int v = 0; v < volume; v++) {
			if (p.x + v < 0 || p.x + v >= 7 || p.y < 0 || p.y >= 9 || rockPoints.Contains (new Point (p.x + v, p.y))) {
				return false;
			}
		}
		return true;
	}
}
