/// <summary>
/// A role's numbers, read from character.txt.
/// </summary>
public class Attribute
{
	public int hp;//血量
	public int attack;//攻击
	public int volume;//体积
	public int speed;//速度
	public int property;//属性 (Property)
	public int normalSkill;//普通攻击技能
	public int skill;//特殊技能
	public int skill_range;//特殊技能范围
	public int combo_skill;//连携技能
	public int[] combo_skill_condition;//连携步数条件
	public int[] combo_skill_range;//连携范围
	/// <summary>
	/// Multiplies damage; the default of 1 leaves damage unchanged.
	/// </summary>
	public float addition = 1f;//伤害倍数
}
