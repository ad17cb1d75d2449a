using UnityEngine;

/// <summary>
/// A rock on the board: it blocks moves and line attacks until a skill destroys it.
/// </summary>
public class Rock : Role
{
	public static Rock[] rocks {
		get { return FindObjectsOfType<Rock> (); }
	}
}
