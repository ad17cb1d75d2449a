using UnityEngine;

/// <summary>
/// A skill in play, started by SkillManager.PlaySkill: it hits its range about half a second after
/// it starts, runs the finish listener and goes away.
/// </summary>
public class Skill : MonoBehaviour
{
	public Role role;//释放者
	public SkillConfig config;
	public Point target;//目标点
	private EventDelegate.Callback onFinish;

	public void SetOnFinishListener (EventDelegate.Callback listener)
	{
		onFinish = listener;
	}

	/// <summary>
	/// A heal adds the power to the hero's hp; any other skill takes it from every other role there
	/// but rocks, which only an IsDestoryRock skill destroys.
	/// </summary>
	void Hit ()
	{
		int power = Mathf.RoundToInt (role.attribute.attack * role.attribute.addition);
		bool heal = config.attack_type == AttRangeType.Heal || config.attack_type == AttRangeType.Heal2;
		foreach (Point point in AttRange.GetRangeByAttType (config.attack_type, config.range, 1, target, role.GetDirection ())) {
			foreach (Role r in Game.GetGameObjectsByPosition (point.x, point.y)) {
				if (r is Rock) {
					if (config.IsDestoryRock) {
						Destroy (r.gameObject);
					}
				} else if (r is MainRole) {
					if (heal) {
						r.attribute.hp += power;
					}
				} else if (!heal) {
					r.attribute.hp -= power;
					if (r.attribute.hp <= 0) {
						Destroy (r.gameObject);
					}
				}
			}
		}
		if (onFinish != null) {
			onFinish ();
		}
		Destroy (gameObject);
	}
}
