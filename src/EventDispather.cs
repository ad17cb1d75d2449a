/*
 * Keeps a static table from event name to a list of handlers. AddEventListener appends without
 * checking for duplicates, so a handler added twice runs twice. A name with no listeners
 * dispatches nothing.
 */
using System.Collections;

public class EventDispather
{
	public delegate void EventHandler (GameEvent e);

	private static Hashtable listeners = new Hashtable ();

	public static void AddEventListener (string name, EventHandler handler)
	{
		if (!listeners.ContainsKey (name)) {
			listeners [name] = new ArrayList ();
		}
		((ArrayList)listeners [name]).Add (handler);
	}

	public static void DispatchEvent (GameEvent e)
	{
		ArrayList handlers = listeners [e.name] as ArrayList;
		if (handlers != null) {
			// Iterating over a copy lets a handler add listeners during the dispatch.
			foreach (EventHandler handler in handlers.ToArray ()) {
				handler (e);
			}
		}
	}
}
