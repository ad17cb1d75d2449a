using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// The host's part: the battle scene as the scene file would lay it out (the hero, a companion for
/// each filled BattleInfo.baobaoInfos entry, effect prefabs, an enemy, a rock and a BattleRange), and
/// what the screen would show of it.
/// </summary>
public class BattleScene
{
	public static ArrayList events = new ArrayList ();//收到的宝宝事件

	public MainRole hero;
	public BaoBao first;
	public Role enemy;
	public Rock rock;
	public BattleRange battleRange;

	static BattleScene ()
	{
		EventDispather.AddEventListener (EventName.BAOBAO_ACTIVE, OnBaoBaoEvent);
		EventDispather.AddEventListener (EventName.BAOBAO_DISACTIVE, OnBaoBaoEvent);
	}

	static void OnBaoBaoEvent (GameEvent e)
	{
		events.Add (e.name + " " + ((BaoBao)e.data).gameObject.name);
	}

	/// <summary>
	/// The team a player picks before the battle: three companions by team index.
	/// </summary>
	public static void ChooseTeam ()
	{
		BattleInfo.baobaoInfos = new BaoBaoInfo[5];
		BattleInfo.baobaoInfos [0] = new BaoBaoInfo (0, 101, 1);
		BattleInfo.baobaoInfos [1] = new BaoBaoInfo (1, 102, 1);
		BattleInfo.baobaoInfos [2] = new BaoBaoInfo (2, 103, 1);
	}

	public BattleScene ()
	{
		Engine.Reset ();
		events.Clear ();
		Config config = Config.GetInstance ();
		hero = NewRole<MainRole> ("Hero", config.GetCharacterConfig (1, 1), new Point (3, 4));
		enemy = NewRole<Role> ("Enemy", config.GetCharacterConfig (201, 1), new Point (4, 2));
		rock = NewRole<Rock> ("Rock", null, new Point (5, 4));

		GameObject effect = new GameObject ("Effect");
		effect.AddComponent<SpriteRenderer> ();
		effect.AddComponent<SpriteAnimation> ().sprites = new Sprite[] { NewSprite ("effect1"), NewSprite ("effect2") };
		effect.SetActive (false);

		BaoBao last = null;
		foreach (BaoBaoInfo info in BattleInfo.baobaoInfos) {
			if (info == null) {
				continue;
			}
			BaoBao baobao = NewRole<BaoBao> ("BaoBao" + info.teamIndex, info.attribute, hero.currentPoint.Clone ());
			baobao.index = info.teamIndex;
			baobao.moveIndex = info.teamIndex;
			baobao.property = (Property)baobao.attribute.property;
			baobao.gameObject.AddComponent<TweenPosition> ();
			baobao.enterExitEffect = effect;
			baobao.skillAttackEffect_pre = effect;
			if (last == null) {
				first = baobao;
			} else {
				last.nextBaoBao = baobao;
			}
			hero.baobaos.Add (baobao);
			last = baobao;
		}

		GameObject sign = new GameObject ("Sign");
		sign.AddComponent<SpriteRenderer> ();
		sign.SetActive (false);
		battleRange = new GameObject ("BattleRange").AddComponent<BattleRange> ();
		battleRange.rangeSprite_pre = sign;
		battleRange.moveRangeSprite = NewSprite ("move");
		battleRange.attRangeSprite = NewSprite ("attack");
		battleRange.unableSprite = NewSprite ("unable");

		// The first frame: every Start runs.
		Engine.Run (Time.deltaTime);
	}

	T NewRole<T> (string name, Attribute attribute, Point point) where T : Role, new ()
	{
		T role = new GameObject (name).AddComponent<T> ();
		GameObject model = new GameObject (name + "Model");
		model.AddComponent<SpriteRenderer> ();
		role.model = model.AddComponent<RoleModel> ();
		role.attribute = attribute;
		role.SetPoint (point);
		return role;
	}

	static Sprite NewSprite (string name)
	{
		Sprite sprite = new Sprite ();
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// A player's move: the hero has walked path (its start first, the hero's tile last) and the
	/// companions follow it from its start.
	/// </summary>
	public void Walk (ArrayList path, int step, bool sameStep, bool stopHere)
	{
		first.SetMovePath (path);
		first.SetPoint (((Point)path [0]).Clone ());
		first.MaxStep (step, sameStep);
		if (stopHere) {
			first.StopHere ();
		}
		first.Action ();
		RunTurn ();
	}

	public void Combo ()
	{
		first.Ready ();
		first.ComboSkill ();
		RunTurn ();
	}

	/// <summary>
	/// Runs frames while a companion is busy, then a second more for the exits they left pending.
	/// </summary>
	public void RunTurn ()
	{
		for (int n = 0; n < 600 && IsAction (); n++) {
			Engine.Run (0.1f);
		}
		Engine.Run (1f);
	}

	bool IsAction ()
	{
		foreach (BaoBao baobao in hero.baobaos) {
			if (baobao.IsAction ()) {
				return true;
			}
		}
		return false;
	}

	public static ArrayList Path (params int[] xy)
	{
		ArrayList path = new ArrayList ();
		for (int i = 0; i + 1 < xy.Length; i += 2) {
			path.Add (new Point (xy [i], xy [i + 1]));
		}
		return path;
	}

	public string Tiles ()
	{
		StringBuilder s = new StringBuilder ();
		foreach (BaoBao baobao in hero.baobaos) {
			Vector3 position = baobao.transform.position;
			s.Append (baobao.gameObject.name + " (" + position.x + "," + position.z + ") " + baobao.model.animation + (baobao.gameObject.activeSelf ? "" : " inactive") + "; ");
		}
		return s.ToString ();
	}

	/// <summary>
	/// The board, top row first: a sign shows as the first letter of its sprite, '.' where hidden.
	/// </summary>
	public static string Board (SpriteRenderer[,] signs)
	{
		StringBuilder s = new StringBuilder ();
		for (int y = 8; y >= 0; y--) {
			for (int x = 0; x < 7; x++) {
				s.Append (signs [x, y].gameObject.activeSelf ? signs [x, y].sprite.name [0] : '.');
			}
			s.Append ('\n');
		}
		return s.ToString ();
	}
}
