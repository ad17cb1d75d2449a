public class SkillConfig
{
	public AttRangeType attack_type;//攻击范围类型
	public int range;//范围
	public int target;//1: 对队伍释放, 不需要敌人
	public bool playInTarget;
	/// <summary>
	/// When false, a rock in the skill's range survives.
	/// </summary>
	public bool IsDestoryRock;//是否破坏石头
	public bool isSkill = true;//播放技能动作
	public bool spec;//特殊技能
}
