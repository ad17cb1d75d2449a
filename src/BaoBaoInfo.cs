/// <summary>
/// Holds a unit's bag slot, id, level, experience and team slot; attribute asks Config by charId
/// and level on every read.
/// </summary>
public class BaoBaoInfo
{
	public int bagIndex;//在背包的位置
	public int charId;//宝宝的id
	public int level;//宝宝的等级
	public int exp;//宝宝的经验

	public int teamIndex = -1;//在队伍中的位置

	public BaoBaoInfo (int teamIndex, int charId, int level)
	{
		this.teamIndex = teamIndex;
		this.charId = charId;
		this.level = level;
	}

	public Attribute attribute {
		get {
			return Config.GetInstance ().GetCharacterConfig (charId, level);
		}
	}
}
