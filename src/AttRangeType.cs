/// <summary>
/// These are the shapes tested by AttRange.InRange; Heal and Heal2 fall to its default diamond, and
/// Skill.Hit treats both as heals.
/// </summary>
public enum AttRangeType
{
	Around,
	Row,
	Col,
	FlyObject,
	Heal,
	Heal2
}
