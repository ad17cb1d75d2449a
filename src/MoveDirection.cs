/// <summary>
/// In turning order, so + 2 turns round. UP is +y, RIGHT is +x.
/// </summary>
public enum MoveDirection
{
	UP,
	RIGHT,
	DOWN,
	LEFT
}
