using UnityEngine;

/// <summary>
/// Shows sprites one per interval on its SpriteRenderer; after the last it runs OnFinished and
/// destroys its object.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
	public Sprite[] sprites;
	public float interval = 0.1f;
	public EventDelegate OnFinished;
	private float time;

	void Update ()
	{
		int frame = (int)(time / interval);
		time += Time.deltaTime;
		if (frame < sprites.Length) {
			GetComponent<SpriteRenderer> ().sprite = sprites [frame];
			return;
		}
		if (OnFinished != null) {
			OnFinished.Execute ();
		}
		Destroy (gameObject);
	}
}
