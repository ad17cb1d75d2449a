// Stand-in for iTween: Hash, ColorTo on the alpha of a renderer's "_Color" over one second (back and
// forth for pingPong), and Stop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		pingPong
	}

	private float from;
	private float to;
	private bool pingPong;
	private float time;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	/// <summary>
	/// Replaces any tween running on target.
	/// </summary>
	public static void ColorTo (GameObject target, Hashtable args)
	{
		Stop (target);
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.GetComponent<Renderer> ().material.GetColor ("_Color").a;
		tween.to = Convert.ToSingle (args ["a"]);
		tween.pingPong = Equals (args ["looptype"], LoopType.pingPong);
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			Destroy (tween);
	}

	void Update ()
	{
		time += Time.deltaTime;
		float f = pingPong ? 1 - Math.Abs (time % 2 - 1) : Math.Min (time, 1);
		Material material = GetComponent<Renderer> ().material;
		Color color = material.GetColor ("_Color");
		color.a = from + (to - from) * f;
		material.SetColor ("_Color", color);
		if (f >= 1 && !pingPong)
			Destroy (this);
	}
}
