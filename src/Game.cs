using UnityEngine;
using System.Collections;

public class Game
{
	/// <summary>
	/// The active roles standing at x, y; companions are left out.
	/// </summary>
	public static ArrayList GetGameObjectsByPosition (int x, int y)
	{
		ArrayList roles = new ArrayList ();
		foreach (Role role in Object.FindObjectsOfType<Role> ()) {
			if (role.GetType () != 1 && role.currentPoint.x == x && role.currentPoint.y == y) {
				roles.Add (role);
			}
		}
		return roles;
	}
}
