/*
 * Draws cell markers over a 7 by 9 grid using two pooled layers of sprite renderers, one for move
 * and skill previews and one for cycling combo previews. Show marks movable cells, then the attack
 * cells reached from them, then greys every other cell, and ShowSkillRange does the same for a
 * skill area. ShowGamerAttrange collects combo ranges for the hero and for units whose property
 * matches the block, and RollShowAttRange shows them one by one as tinted, pulsing cells. Hide
 * clears both layers and stops the cycling. Start must run first.
 */
using UnityEngine;
using System.Collections;

public class BattleRange : MonoBehaviour
{
	public GameObject rangeSprite_pre;
	/// <summary>
	/// Indexed [x, y] with x from 0 to 6 and y from 0 to 8, placed by BattleUtils.ToVector3(i, j).
	/// </summary>
	public SpriteRenderer[,] rangeSignObjects;
	public SpriteRenderer[,] attSignObjects;

	public Sprite moveRangeSprite;
	public Sprite attRangeSprite;
	public Sprite unableSprite;

	// Use this for initialization
	void Start ()
	{
		Color normalColor = new Color (1, 1, 1, 0.7f);

		// Markers are created once; later calls only toggle them and swap their sprites.
		rangeSignObjects = new SpriteRenderer[7, 9];
		for (int i = 0; i < 7; i++)
			for (int j = 0; j < 9; j++) {
				rangeSignObjects [i, j] = ((GameObject)Instantiate (rangeSprite_pre)).GetComponent<SpriteRenderer> ();
				rangeSignObjects [i, j].transform.parent = transform;
				rangeSignObjects [i, j].transform.position = (BattleUtils.ToVector3 (i, j));
				rangeSignObjects [i, j].gameObject.SetActive (false);
			}

		attSignObjects = new SpriteRenderer[7, 9];
		for (int i = 0; i < 7; i++)
			for (int j = 0; j < 9; j++) {
				attSignObjects [i, j] = ((GameObject)Instantiate (rangeSprite_pre)).GetComponent<SpriteRenderer> ();
				attSignObjects [i, j].sprite = attRangeSprite;
				attSignObjects [i, j].transform.parent = transform;
				attSignObjects [i, j].transform.position = (BattleUtils.ToVector3 (i, j));
				attSignObjects [i, j].gameObject.SetActive (false);
			}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// 展现攻击范围
	/// </summary>
	/// <param name="skill">Skill.</param>
	/// <param name="zeroPoint">Zero point.</param>
	public void ShowSkillRange (SkillConfig skill, Point zeroPoint)
	{
		// Direction is fixed to UP, and every returned point must lie on the grid or indexing
		// throws.
		ArrayList attackRange = AttRange.GetRangeByAttType (skill.attack_type, skill.range, 1, zeroPoint, MoveDirection.UP);
		foreach (Point point in attackRange) {
			SpriteRenderer r = rangeSignObjects [point.x, point.y];
			r.sprite = attRangeSprite;
			r.gameObject.SetActive (true);
		}
		// Because the test is activeSelf, cells still active from an earlier call keep their
		// sprite, so Hide between calls restores a clean grid.
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 9; j++) {
				SpriteRenderer r = rangeSignObjects [i, j];
				if (!r.gameObject.activeSelf) {
					r.gameObject.SetActive (true);
					r.sprite = unableSprite;
				}
			}
		}
	}

	/// <summary>
	/// 展现可移动范围和攻击范围
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void Show (int x, int y, Attribute attribute)
	{
		ArrayList moveRange = BattleUtils.GetMoveRange (x, y, attribute.volume, attribute.speed);
		ArrayList attackRange;
		SkillConfig normalSkillConfig = Config.GetInstance ().GetSkillConfig (attribute.normalSkill);
		// Column, row and fly-object skills use straight rays blocked by rocks; others use the
		// adjacent cells.
		if (normalSkillConfig.attack_type == AttRangeType.Col || normalSkillConfig.attack_type == AttRangeType.Row || normalSkillConfig.attack_type == AttRangeType.FlyObject) {
			attackRange = GetAttackLineRange (moveRange, normalSkillConfig.range);
		} else {
			attackRange = GetAttackRange (moveRange);
		}

		foreach (Point point in attackRange) {
			SpriteRenderer r = rangeSignObjects [point.x, point.y];
			r.sprite = attRangeSprite;
			r.gameObject.SetActive (true);
		}

		// Move cells are drawn after attack cells, so the move sprite wins if a cell is in both.
		foreach (Point point in moveRange) {
			SpriteRenderer r = rangeSignObjects [point.x, point.y];
			r.sprite = moveRangeSprite;
			r.gameObject.SetActive (true);
		}

		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 9; j++) {
				SpriteRenderer r = rangeSignObjects [i, j];
				if (!r.gameObject.activeSelf) {
					r.gameObject.SetActive (true);
					r.sprite = unableSprite;
				}
			}
		}
	}

	/// <summary>
	/// 隐藏展现
	/// </summary>
	public void Hide ()
	{
		for (int i = 0; i < 7; i++)
			for (int j = 0; j < 9; j++) {
				rangeSignObjects [i, j].gameObject.SetActive (false);
			}
		for (int i = 0; i < 7; i++)
			for (int j = 0; j < 9; j++) {
				attSignObjects [i, j].gameObject.SetActive (false);
			}
		
		// Also stops the RollShowAttRange cycle.
		CancelInvoke ();
	}

	/// <summary>
	/// 获取攻击范围
	/// </summary>
	/// <returns>The attack range.</returns>
	/// <param name="moveRange">Move range.</param>
	ArrayList GetAttackRange (ArrayList moveRange)
	{
		ArrayList attackRange = new ArrayList ();
		foreach (Point p in moveRange) {
			// Adds only the four orthogonal neighbours (equal |i| and |j| skips the centre and
			// diagonals), clipped to the grid and excluding move cells and duplicates. A move
			// range of {(0,0)} gives (1,0) and (0,1).
			for (int i = -1; i <= 1; i++) {
				if (p.x + i < 0 || p.x + i >= 7) {
					continue;
				}
				for (int j = -1; j <= 1; j++) {
					if (p.y + j < 0 || p.y + j >= 9) {
						continue;
					}
					if (Mathf.Abs (i) == Mathf.Abs (j)) {
						continue;
					}
					Point newPoint = new Point (p.x + i, p.y + j);
					if (!moveRange.Contains (newPoint) && !attackRange.Contains (newPoint)) {
						attackRange.Add (newPoint);
					}
				}
			}
		}

		return attackRange;
	}

	/// <summary>
	/// 获取一直线的攻击范围
	/// </summary>
	/// <returns>The attack line range.</returns>
	/// <param name="moveRange">Move range.</param>
	ArrayList GetAttackLineRange (ArrayList moveRange, int distance)
	{
		ArrayList rockPoints = new ArrayList ();
		foreach (Rock r in Rock.rocks) {
			rockPoints.Add (r.currentPoint);
		}
		ArrayList attackRange = new ArrayList ();
		foreach (Point p in moveRange) {

			// Each ray counts its start cell as step 0, so it covers distance cells beyond p. With
			// distance 2 from x 3 it checks x 3, 4 and 5, then stops. A rock cell ends the ray and
			// is not added.
			int step = 0;
			for (int i = p.x; i < 7; i++) {
				if (step++ > distance)
					break;
				Point newPoint = new Point (i, p.y);
				if (rockPoints.Contains (newPoint)) {
					break;
				}
				if (!moveRange.Contains (newPoint) && !attackRange.Contains (newPoint)) {
					attackRange.Add (newPoint);
				}
			}

			step = 0;
			for (int i = p.x; i >= 0; i--) {
				if (step++ > distance)
					break;
				Point newPoint = new Point (i, p.y);
				if (rockPoints.Contains (newPoint)) {
					break;
				}
				if (!moveRange.Contains (newPoint) && !attackRange.Contains (newPoint)) {
					attackRange.Add (newPoint);
				}
			}

			step = 0;
			for (int j = p.y; j < 9; j++) {
				if (step++ > distance)
					break;
				Point newPoint = new Point (p.x, j);
				if (rockPoints.Contains (newPoint)) {
					break;
				}
				if (!moveRange.Contains (newPoint) && !attackRange.Contains (newPoint)) {
					attackRange.Add (newPoint);
				}
			}

			step = 0;
			for (int j = p.y; j >= 0; j--) {
				if (step++ > distance)
					break;
				Point newPoint = new Point (p.x, j);
				if (rockPoints.Contains (newPoint)) {
					break;
				}
				if (!moveRange.Contains (newPoint) && !attackRange.Contains (newPoint)) {
					attackRange.Add (newPoint);
				}
			}


		}
		
		return attackRange;
	}

	ArrayList ranges = new ArrayList ();
	int index = 0;

	public void ShowGamerAttrange (Block block, int step, Role hero, ArrayList baobaos)
	{

		// Stops running tweens and hides the previous combo preview.
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 9; j++) {
				iTween.Stop (attSignObjects [i, j].gameObject);
				attSignObjects [i, j].gameObject.SetActive (false);
			}
		}
		
		ranges = new ArrayList ();
		Attribute attribute = hero.GetAttribute ();
		// Uses the same last-to-first threshold scan as BaoBao.ComboSkill, compared against step -
		// 1.
		if (attribute.combo_skill_condition [attribute.combo_skill_condition.Length - 1] > 0) {
			for (int i = attribute.combo_skill_condition.Length - 1; i >= 0; i--) {
				if (step - 1 >= attribute.combo_skill_condition [i]) {
					int range = attribute.combo_skill_range [i];
					SkillConfig skillConfig = Config.GetInstance ().GetSkillConfig (attribute.combo_skill);
					ArrayList pointsInAttackRange = AttRange.GetRangeByAttType (skillConfig.attack_type, range, 1, new Point (block.x, block.y), hero.GetDirection());
					// Each entry pairs the cells with a property that RollShowAttRange uses to
					// pick the tint.
					ranges.Add (new object[]{ pointsInAttackRange, attribute.property });
					break;
				}
			}
		}
		foreach (BaoBao baobao in baobaos) {

			// Only units whose property equals the block's property add a preview.
			if (baobao.property == block.property) {
				Attribute bbattribute = baobao.GetAttribute ();
				if (bbattribute.combo_skill_condition [bbattribute.combo_skill_condition.Length - 1] > 0) {
					for (int i = bbattribute.combo_skill_condition.Length - 1; i >= 0; i--) {
						if (step - 1 >= bbattribute.combo_skill_condition [i]) {
							int range = bbattribute.combo_skill_range [i];
							SkillConfig bbSkillConfig = Config.GetInstance ().GetSkillConfig (bbattribute.combo_skill);
							ArrayList pointsInAttackRange = AttRange.GetRangeByAttType (bbSkillConfig.attack_type, range, 1, new Point (block.x, block.y), baobao.GetDirection());
							ranges.Add (new object[]{ pointsInAttackRange, bbattribute.property });
							break;
						}
					}
				}
			}
		}

		index = 0;

		// Cancels any earlier cycle; a new one shows the first entry after 0.3 s and then changes
		// every 2 s.
		CancelInvoke ();

		if (ranges.Count > 0)
			InvokeRepeating ("RollShowAttRange", 0.3f, 2);
	}

	/// <summary>
	/// 轮流展示可攻击范围
	/// </summary>
	void RollShowAttRange ()
	{
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 9; j++) {
				attSignObjects [i, j].gameObject.SetActive (false);
			}
		}

			

		// Advances index and wraps it to 0, so the entries repeat in order.
		object[] objs = ranges [index++] as object[];
		ArrayList range = objs [0] as ArrayList;
		Property property = (Property)(int)objs [1];

		if (index >= ranges.Count) {
			index = 0;
		}


		foreach (Point point in range) {
			SpriteRenderer r = attSignObjects [point.x, point.y];
			r.sprite = attRangeSprite;
			r.gameObject.SetActive (true);

			switch (property) {
			case Property.blue:
				// Colour starts at alpha 0, and the ping-pong iTween below fades it up to 1 and
				// back, making the cell pulse.
				r.renderer.material.SetColor ("_Color", new Color (0.5f, 0.5f, 1f, 0));
				break;
			case Property.red:
				r.renderer.material.SetColor ("_Color", new Color (1f, 0.5f, 0.5f, 0));
				break;
			case Property.yellow:
				r.renderer.material.SetColor ("_Color", new Color (1f, 1f, 0.5f, 0));
				break;
			case Property.green:
				r.renderer.material.SetColor ("_Color", new Color (0.5f, 1f, 0.5f, 0));
				break;
			}

			iTween.ColorTo (r.gameObject, iTween.Hash ("a", 1, "looptype", iTween.LoopType.pingPong));
		}
	}
}
