/// <summary>
/// The name selects the EventDispather listeners, and each listener casts data itself.
/// </summary>
public class GameEvent
{
	public string name;
	public object data;

	public GameEvent (string name, object data)
	{
		this.name = name;
		this.data = data;
	}
}
