/// <summary>
/// These are the event keys for EventDispather; BattleScene listens to both and casts their data to
/// BaoBao.
/// </summary>
public class EventName
{
	public const string BAOBAO_ACTIVE = "BAOBAO_ACTIVE";//宝宝出场
	public const string BAOBAO_DISACTIVE = "BAOBAO_DISACTIVE";//宝宝退场
}
