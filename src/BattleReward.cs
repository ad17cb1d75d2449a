/// <summary>
/// 战斗奖励
/// </summary>
public class BattleReward
{
}
