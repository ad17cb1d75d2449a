using UnityEngine;

/// <summary>
/// The animated model of a role; the art is blank, so the animation playing is kept by name.
/// </summary>
public class RoleModel : MonoBehaviour
{
	public MoveDirection direction;//朝向
	public string animation = "idle";

	public void Move ()
	{
		animation = "move";
	}

	public void Idle ()
	{
		animation = "idle";
	}

	public void PlaySkillAttack (bool skill)
	{
		animation = skill ? "skill" : "attack";
	}
}
