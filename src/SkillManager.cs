using UnityEngine;

public class SkillManager
{
	/// <summary>
	/// Starts a skill of role aimed at target, or at the tile the role stands on when target is null.
	/// </summary>
	public static Skill PlaySkill (Role role, SkillConfig config, Point target)
	{
		Skill skill = new GameObject ("Skill").AddComponent<Skill> ();
		skill.role = role;
		skill.config = config;
		skill.target = target != null ? target : role.currentPoint.Clone ();
		if (config.isSkill) {
			role.PlaySkillAttack ();
		}
		skill.Invoke ("Hit", 0.5f);
		return skill;
	}
}
