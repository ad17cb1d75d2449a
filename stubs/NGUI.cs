// Stand-in for the NGUI classes the game's scripts call: EventDelegate and TweenPosition.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback ();

	private Callback callback;

	public EventDelegate (Callback callback)
	{
		this.callback = callback;
	}

	public void Execute ()
	{
		callback ();
	}
}

/// <summary>
/// Moves localPosition from from to to over duration once played, then runs a copy of onFinished,
/// so a callback may play it again.
/// </summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	private float time;
	private bool playing;

	public void AddOnFinished (EventDelegate.Callback callback)
	{
		onFinished.Add (new EventDelegate (callback));
	}

	public void ResetToBeginning ()
	{
		time = 0;
	}

	public void PlayForward ()
	{
		playing = true;
	}

	void Update ()
	{
		if (!playing)
			return;
		time += Time.deltaTime;
		if (time < duration) {
			float f = time / duration;
			transform.localPosition = new Vector3 (from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
			return;
		}
		transform.localPosition = to;
		playing = false;
		foreach (EventDelegate ed in onFinished.ToArray ())
			ed.Execute ();
	}
}
