using UnityEngine;
using System.Collections;

/// <summary>
/// A unit on the board. A plain role, such as an enemy, has no turn of its own.
/// </summary>
public class Role : MonoBehaviour
{
	public RoleModel model;//模型
	public Attribute attribute;//属性
	public Point currentPoint;//当前位置
	public ArrayList buffs = new ArrayList ();

	public virtual void SetMovePath (ArrayList movePath)
	{
	}

	public virtual void Action ()
	{
	}

	public virtual void ComboSkill ()
	{
	}

	public virtual void PlaySpecSkill ()
	{
	}

	public virtual void SetPoint (Point point)
	{
		currentPoint = point;
		transform.localPosition = point.ToVector3 ();
	}

	public virtual bool IsAction ()
	{
		return false;
	}

	/// <summary>
	/// Role type 0 marks any role that is not a companion.
	/// </summary>
	public new virtual int GetType ()
	{
		return 0;
	}

	public virtual void PlaySkillAttack ()
	{
		model.PlaySkillAttack (false);
	}

	public void CleanBuff ()
	{
		buffs.Clear ();
	}

	public void AddBuff (BuffConfig buff)
	{
		buffs.Add (buff);
	}

	public Attribute GetAttribute ()
	{
		return attribute;
	}

	public MoveDirection GetDirection ()
	{
		return model.direction;
	}
}
