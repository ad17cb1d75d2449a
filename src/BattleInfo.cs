using System.Collections;

/// <summary>
/// 战斗信息
/// </summary>
public class BattleInfo
{
	/// <summary>
	/// 保存所有宝宝信息
	/// </summary>
	public static BaoBaoInfo[] baobaoInfos = new BaoBaoInfo[5];

	/// <summary>
	/// 副本信息
	/// </summary>
	public static CopyInfo copyInfo;

	public static ArrayList mapInfos = new ArrayList ();

	public static BattleReward battleReward = new BattleReward ();

}
