using UnityEngine;
using System.Collections;

/// <summary>
/// The hero: the object named "Hero", followed by its companions.
/// </summary>
public class MainRole : Role
{
	public ArrayList baobaos = new ArrayList ();//跟随的宝宝

	/// <summary>
	/// Hides the models of the hero and its companions, all but the one of go.
	/// </summary>
	public void HideTeamWithout (GameObject go)
	{
		model.GetComponent<Renderer> ().enabled = gameObject == go;
		foreach (BaoBao baobao in baobaos) {
			baobao.model.GetComponent<Renderer> ().enabled = baobao.gameObject == go;
		}
	}

	public void ShowTeam ()
	{
		model.GetComponent<Renderer> ().enabled = true;
		foreach (BaoBao baobao in baobaos) {
			baobao.model.GetComponent<Renderer> ().enabled = true;
		}
	}
}
