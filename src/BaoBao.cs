/*
 * Drives one companion unit in a chain that follows the hero's path on the grid. The unit tweens
 * step by step along the shared movePath, plays a normal attack after each step, and triggers the
 * next unit in the nextBaoBao chain. SetMovePath, MaxStep, StopHere, SetPoint and Ready each act
 * on this unit and then recurse down the chain. In the combo phase the unit walks the rest of the
 * path and fires its combo skill when a step threshold is met; in the special phase it jumps to
 * the hero and plays another skill. Disactive resets the step counters, hides the unit and
 * dispatches a deactivation event.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Bao bao.
/// </summary>
public class BaoBao : Role
{
	/// <summary>
	/// IsAction reports idle for state_begin and the three *_end states, and busy for every other
	/// value.
	/// </summary>
	private int action_state = state_begin;//移动状态
	private const int state_begin = 1;
	private const int state_normal_attacking = 2;
	private const int state_normal_move_end = 3;
	private const int state_normal_attack_end = 4;

	private const int state_comboskilling = 10;
	private const int state_comboskill_end = 11;

	private const int state_specskilling = 20;
	private const int state_specskill_end = 21;

	public Property property;//属性
	private ArrayList movePath;//移动路径
	private int skillStep = 6;// 跳帧

	private float speed = 4f;//速度

	private TweenPosition tp;
	private EventDelegate ed;

	public SkillConfig normalAttackSkill;//普通攻击技能
	public SkillConfig comboSkill;//连携技能
	public SkillConfig specSkill;//特殊技能

	public GameObject enterExitEffect;//出入场特效

	public BaoBao nextBaoBao;//下一个宝宝
	public int index;//宝宝的顺序id

	/// <summary>
	/// Shifts this unit's reach along the shared path: MaxStep subtracts moveIndex + 1 from the
	/// hero's step, and ComboSkill adds it back when checking thresholds.
	/// </summary>
	public int moveIndex;
	/// <summary>
	/// Index into movePath of the next waypoint; after each Move it equals the number of waypoints
	/// reached.
	/// </summary>
	private int currentStep;//走到第几步
	private int maxStep;//最大能走到第几步
	private MainRole hero;
	/// <summary>
	/// Set through StopHere so that reaching exactly maxStep ends and deactivates the unit instead
	/// of leaving it idle.
	/// </summary>
	public bool stopAtMaxStep = false;


	public GameObject skillAttackEffect_pre;

	// Use this for initialization
	void Start ()
	{
		// Needs a scene object named "Hero" with a MainRole component, and at least one
		// TweenPosition on this object.
		hero = GameObject.Find ("Hero").GetComponent<MainRole> ();
		model.direction = MoveDirection.UP;
		tp = gameObject.GetComponents<TweenPosition> ()[0];
		// Cached so every Move registers the same MoveEnd callback after clearing the tween's
		// listeners.
		ed = new EventDelegate (MoveEnd);

		// Flags are set on the configs returned by Config here; later code such as ComboSkill
		// changes range and IsDestoryRock on them again.
		normalAttackSkill = Config.GetInstance ().GetSkillConfig (1001);
		normalAttackSkill.playInTarget = true;
		normalAttackSkill.IsDestoryRock = false;
		normalAttackSkill.isSkill = false;

		comboSkill = Config.GetInstance ().GetSkillConfig (attribute.combo_skill);
		comboSkill.playInTarget = true;
		comboSkill.IsDestoryRock = true;

		specSkill = Config.GetInstance ().GetSkillConfig (attribute.skill);
		specSkill.playInTarget = false;
		specSkill.IsDestoryRock = true;
		specSkill.range = attribute.skill_range;
		specSkill.spec = true;

		// Starts hidden; Move and _PlaySpecSkill activate it when it acts.
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		SortY ();

	}

	/// <summary>
	/// 根据在地图的位置排序
	/// </summary>
	private void SortY ()
	{
		// Larger z draws further back, e.g. z 2.35 gives order -23 and z 1.0 gives -10.
		model.GetComponent<Renderer> ().sortingOrder = -(int)(transform.localPosition.z * 10);
	}

	public override void SetMovePath (ArrayList movePath)
	{
		this.movePath = movePath;
		if (nextBaoBao != null) {
			nextBaoBao.SetMovePath (movePath);
		}
	}

	/// <summary>
	/// 对当前宝宝设置最大移动距离
	/// </summary>
	/// <param name="step">Step.</param>
	public void MaxStep (int step, bool b)
	{
		// With b true the step is taken as is; otherwise it is reduced by moveIndex + 1 and only
		// ever raised, e.g. step 8 with moveIndex 2 gives 5, but an existing maxStep of 6 stays 6.
		if (b)
			maxStep = step;
		else if (step - moveIndex - 1 >= maxStep)
			maxStep = step - moveIndex - 1;
		if (nextBaoBao != null) {
			nextBaoBao.MaxStep (step, b);
		}
	}

	/// <summary>
	/// 在当前宝宝时停止
	/// </summary>
	public void StopHere ()
	{
		stopAtMaxStep = true;
		if (nextBaoBao != null) {
			nextBaoBao.StopHere ();
		}
	}

	/// <summary>
	/// 出入场特效
	/// </summary>
	private void EnterExitEffect ()
	{
		GameObject go = (GameObject)Instantiate (enterExitEffect);
		go.transform.position = transform.position;
	}

	public override void Action ()
	{
		// An empty path leaves the unit inactive and in its current state.
		if (movePath.Count == 0) {
			return;
		}

		action_state = state_normal_attacking;

		// Replaces own buffs with clones of the hero's, so each unit holds separate buff objects.
		CleanBuff ();
		foreach (BuffConfig buff in hero.buffs) {
			AddBuff (buff.Clone ());
		}

		EventDispather.DispatchEvent (new GameEvent (EventName.BAOBAO_ACTIVE, this));

		// The entry effect plays at 0.1 s and the first step starts at 0.3 s.
		Invoke ("EnterExitEffect", 0.1f);

		Invoke ("Move", 0.3f);
	}

	void Move ()
	{
		model.Move ();

		gameObject.SetActive (true);

		// Reads the waypoint, then advances currentStep, so MoveEnd finds the reached waypoint at
		// currentStep - 1.
		Point p = movePath [currentStep] as Point;
		currentStep++;
		tp.from = transform.localPosition;
		tp.to = p.ToVector3 ();
		// Constant speed: a distance of 2 at speed 4 gives a 0.5 s tween.
		tp.duration = Vector3.Distance (tp.from, tp.to) / speed;
		tp.onFinished.Clear ();
		tp.onFinished.Add (ed);
		tp.ResetToBeginning ();
		tp.PlayForward ();

		// Equal x means vertical movement, and z decides between up and down.
		if (tp.to.x == tp.from.x) {
			if (tp.to.z < tp.from.z) {
				model.direction = MoveDirection.DOWN;	
			} else {
				model.direction = MoveDirection.UP;	
			}
		} else {
			if (tp.to.x > tp.from.x) {
				model.direction = MoveDirection.RIGHT;
			} else {
				model.direction = MoveDirection.LEFT;
			}
		}
	}

	/// <summary>
	/// 每步移动完成的回掉
	/// </summary>
	public void MoveEnd ()
	{
		// Grid position is only updated once the step tween has finished.
		currentPoint.x = (movePath [currentStep - 1] as Point).x;
		currentPoint.y = (movePath [currentStep - 1] as Point).y;
		TryAttack ();
	}

	/// <summary>
	/// 发动一次试探性的普通攻击
	/// </summary>
	private void TryAttack ()
	{
		PlayNormalAttack ();
	}

	private void PlayNormalAttack ()
	{
		// Damage bonus grows 0.1 per step after the first: currentStep 3 gives addition 1.2.
		attribute.addition = 1f + (currentStep - 1) / 10f;
		Skill skill = SkillManager.PlaySkill (this, normalAttackSkill, null);
		skill.SetOnFinishListener (onActionFinish);
	}

	/// <summary>
	/// 动作结束
	/// </summary>
	void onActionFinish ()
	{
		// After the first step the next unit is started with Action; on later steps it is only
		// nudged through DoNextAction.
		if (nextBaoBao != null) {
			if (currentStep == 1)
				nextBaoBao.Action ();
			else if (currentStep > 1)
				nextBaoBao.DoNextAction ();
		}

		// Stops exactly at maxStep when StopHere was requested, then resets the flag.
		if (stopAtMaxStep && currentStep - 1 == maxStep) {
			stopAtMaxStep = false;
			action_state = state_normal_attack_end;
			model.Idle ();
			Invoke ("Disactive", 0.3f);
		} else {
			if (currentStep <= maxStep) {
				Move ();
			} else if (currentStep > maxStep) {
				// If the unit ends on the hero's position it steps back one; if it is then at or
				// past Count - moveIndex - 1, it walks back through MoveBack.
				if (hero.transform.position == transform.position) {
					currentStep--;
					if (currentStep >= movePath.Count - moveIndex - 1) {
						MoveBack ();
						return;
					}
				}
				action_state = state_normal_attack_end;
				model.Idle ();
			}
		}
	}

	public void DoNextAction ()
	{
		if (action_state == state_normal_move_end) {
			if (currentStep <= maxStep)
				Move ();
		}
	}

	/// <summary>
	/// 移动回出生点
	/// </summary>
	private void MoveBack ()
	{
		// Runs again on each tween finish, one waypoint back at a time. With Count 10, moveIndex 1
		// and currentStep 9 it tweens to waypoints 8 and then 7, then stops with maxStep 7.
		if (currentStep < movePath.Count - moveIndex - 1) {
			action_state = state_normal_attack_end;
			maxStep = currentStep;
			//转身移动回来
			model.direction = (MoveDirection)(((int)model.direction + 2) % 4);
			return;
		}
		currentStep--;
		Point p = movePath [currentStep] as Point;
		tp.from = transform.localPosition;
		tp.to = p.ToVector3 ();
		tp.duration = Vector3.Distance (tp.from, tp.to) / speed;
		tp.onFinished.Clear ();
		tp.AddOnFinished (MoveBack);
		tp.ResetToBeginning ();
		tp.PlayForward ();

		if (tp.to.x == tp.from.x) {
			if (tp.to.z > tp.from.z) {
				model.direction = MoveDirection.UP;	
			} else {
				model.direction = MoveDirection.DOWN;	
			}
		} else {
			if (tp.to.x > tp.from.x) {
				model.direction = MoveDirection.RIGHT;
			} else {
				model.direction = MoveDirection.LEFT;
			}
		}
	}

	public override void ComboSkill ()
	{
		action_state = state_comboskilling;

		// A last condition of 0 means no combo; the unit still goes through ActionEnd so the next
		// unit gets its turn.
		if (attribute.combo_skill_condition [attribute.combo_skill_condition.Length - 1] == 0) {
			ActionEnd ();
			return;
		} else {
			// Scans thresholds from last to first; the first one met by currentStep + moveIndex +
			// 1 picks the range at the same index. With conditions {3,6}, ranges {1,2},
			// currentStep 4 and moveIndex 1, the value is 6, so range 2.
			for (int i = attribute.combo_skill_condition.Length - 1; i >= 0; i--) {
				if (currentStep + moveIndex + 1 >= attribute.combo_skill_condition [i]) {
					// Unless target is 1, the skill only plays if something besides the hero
					// stands in range; otherwise the turn passes on.
					if (comboSkill.target != 1) {
						int range = attribute.combo_skill_range [i];
						comboSkill.range = range;
						ArrayList gos = new ArrayList ();
						ArrayList pointsInAttackRange = AttRange.GetRangeByAttType (comboSkill.attack_type, range, 1, hero.currentPoint, hero.model.direction);
						// When the range comes back with exactly 63 points, rocks are not
						// destroyed.
						if (pointsInAttackRange.Count == 63)
							comboSkill.IsDestoryRock = false;
						else
							comboSkill.IsDestoryRock = true;
						foreach (Point tmpPoint in pointsInAttackRange) {
							gos.AddRange (Game.GetGameObjectsByPosition (tmpPoint.x, tmpPoint.y));
						}
						gos.Remove (hero);
						if (gos.Count > 0) {
							GotoAndPlaySkill ();
						} else {
							ActionEnd ();
						}
					} else {
						GotoAndPlaySkill ();
					}

					return;
				}
			}
			// No threshold met, so the turn passes on without a skill.
			ActionEnd ();
		}
	}

	/// <summary>
	/// 移动至攻击点
	/// </summary>
	private void GotoAndPlaySkill ()
	{
		// Recurses through tween finishes, walking the remaining waypoints, and plays the combo
		// once currentStep reaches the path's end.
		model.Move ();

		// Heal skills leave the rest of the team visible.
		if (comboSkill.attack_type != AttRangeType.Heal && comboSkill.attack_type != AttRangeType.Heal2) {
			hero.HideTeamWithout (gameObject);
		}

		if (currentStep >= movePath.Count) {
			attribute.addition = 1f + (currentStep - 1) / 10f;
			Skill s = SkillManager.PlaySkill (this, comboSkill, null);
			s.SetOnFinishListener (ActionEnd);
		} else {
			Point p = movePath [currentStep] as Point;
			// Unlike Move, currentPoint is updated when the step starts.
			currentPoint.x = p.x;
			currentPoint.y = p.y;
			currentStep++;
			tp.from = transform.localPosition;
			tp.to = p.ToVector3 ();
			tp.duration = Vector3.Distance (tp.from, tp.to) / speed;
			tp.onFinished.Clear ();
			tp.AddOnFinished (GotoAndPlaySkill);
			tp.ResetToBeginning ();
			tp.PlayForward ();

			if (tp.to.x == tp.from.x) {
				if (tp.to.z > tp.from.z) {
					model.direction = MoveDirection.UP;	
				} else {
					model.direction = MoveDirection.DOWN;	
				}
			} else {
				if (tp.to.x > tp.from.x) {
					model.direction = MoveDirection.RIGHT;
				} else {
					model.direction = MoveDirection.LEFT;
				}
			}
		}
	}

	/// <summary>
	/// 动作结束
	/// </summary>
	private void ActionEnd ()
	{
		// Each unit schedules the next unit's ComboSkill at 0.2 s and its own deactivation at 0.3
		// s, so the combo moves down the chain.
		hero.ShowTeam ();

		if (nextBaoBao != null) {
			nextBaoBao.Invoke ("ComboSkill", 0.2f);
		}

		Invoke ("Disactive", 0.3f);
	}

	public void Ready ()
	{
		// Marks the whole chain as busy before combo skills begin.
		action_state = state_comboskilling;
		if (nextBaoBao != null) {
			nextBaoBao.Ready ();
		}
	}

	/// <summary>
	/// 播放特殊技能
	/// </summary>
	public override void PlaySpecSkill ()
	{
		if (specSkill.attack_type != AttRangeType.Heal && specSkill.attack_type != AttRangeType.Heal2)
			hero.HideTeamWithout (gameObject);

		action_state = state_specskilling;

		// Places the unit on the hero in both world and grid position.
		transform.position = hero.transform.position;
		currentPoint.x = hero.currentPoint.x;
		currentPoint.y = hero.currentPoint.y;

		EventDispather.DispatchEvent (new GameEvent (EventName.BAOBAO_ACTIVE, this));

		Invoke ("_PlaySpecSkill", 0.5f);
	}

	void _PlaySpecSkill ()
	{
		gameObject.SetActive (true);
		// No step bonus applies to the special skill.
		attribute.addition = 1f;
		Skill s = SkillManager.PlaySkill (this, specSkill, null);
		s.SetOnFinishListener (onSpecSkillFinish);
	}

	private void onSpecSkillFinish ()
	{
		Invoke ("Disactive", 0.3f);
	}

	/// <summary>
	/// 停用宝宝
	/// </summary>
	private void Disactive ()
	{

		hero.ShowTeam ();

		// Always ends in state_specskill_end, whatever the phase, which makes IsAction false.
		action_state = state_specskill_end;

		// Resetting the counters makes the next Action start again from movePath[0].
		currentStep = 0;
		maxStep = 0;
		
		gameObject.SetActive (false);

		EventDispather.DispatchEvent (new GameEvent (EventName.BAOBAO_DISACTIVE, this));

		// The exit effect plays at the spot the unit leaves.
		EnterExitEffect ();
	}

	public override void SetPoint (Point point)
	{
		base.SetPoint (point);
		if (nextBaoBao != null) {
			// Each unit receives its own clone of the point.
			nextBaoBao.SetPoint (point.Clone ());
		}
	}

	/// <summary>
	/// 正在动作中
	/// </summary>
	/// <returns><c>true</c>, if action was ised, <c>false</c> otherwise.</returns>
	public override bool IsAction ()
	{
		if (action_state == state_begin || action_state == state_normal_attack_end || action_state == state_comboskill_end || action_state == state_specskill_end) {
			return false;
		}
		return true;
	}

	public override int GetType ()
	{
		return 1;
	}

	/// <summary>
	/// 播放技能攻击
	/// </summary>
	public override void PlaySkillAttack ()
	{
		GameObject go = (GameObject)Instantiate (skillAttackEffect_pre);
		// Spawns the effect 0.5 ahead in z; when its animation finishes, the model plays its skill
		// attack.
		go.transform.position = transform.position + new Vector3 (0, 0, 0.5f);
		go.GetComponent<SpriteAnimation> ().OnFinished = new EventDelegate (_PlaySkillAttack);
	}

	void _PlaySkillAttack ()
	{
		model.PlaySkillAttack (true);

	}

}
