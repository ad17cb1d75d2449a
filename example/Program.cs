/*
 * Main fills the team, builds one BattleScene and drives it through a fixed script, printing what
 * each step leaves behind. Range boards are printed from BattleRange sign grids by
 * BattleScene.Board, and the combo preview is sampled as Engine.Run advances time. The static
 * scene is shared with PrintPreview, and PrintEvents empties BattleScene.events after each action.
 */
using UnityEngine;
using System;

/// <summary>
/// The start: builds the battle scene and plays a player's turns on it, printing what the screen
/// would show.
/// </summary>
public class Program
{
	static BattleScene scene;

	public static void Main ()
	{
		// This must run before the constructor, which makes one companion for each non-null
		// BattleInfo.baobaoInfos entry; three are filled, giving BaoBao0 to BaoBao2.
		BattleScene.ChooseTeam ();
		scene = new BattleScene ();
		BattleRange battleRange = scene.battleRange;

		Console.WriteLine ("== Move and attack range of the hero at (3,4): Row attack, rock at (5,4) (m move, a attack, u unable)");
		battleRange.Show (3, 4, scene.hero.attribute);
		Console.Write (BattleScene.Board (battleRange.rangeSignObjects));
		battleRange.Hide ();
		Console.WriteLine ("== Hide, then the enemy's at (4,2): Around attack");
		battleRange.Show (4, 2, scene.enemy.attribute);
		Console.Write (BattleScene.Board (battleRange.rangeSignObjects));
		battleRange.Hide ();

		Console.WriteLine ("== Skill range of BaoBao0's special skill at the hero's tile");
		battleRange.ShowSkillRange (scene.first.specSkill, scene.hero.currentPoint);
		Console.Write (BattleScene.Board (battleRange.rangeSignObjects));
		battleRange.Hide ();

		Block block = new Block ();
		block.x = 3;
		block.y = 4;
		block.property = Property.blue;
		Console.WriteLine ("== Combo range preview: block (3,4) blue, step 5");
		battleRange.ShowGamerAttrange (block, 5, scene.hero, scene.hero.baobaos);
		// At a Time.deltaTime of 0.02, Run (0.3f) is 15 frames and Run (2f) is 100, so the signs
		// are sampled at two different times.
		Engine.Run (0.3f);
		PrintPreview ("after 0.3 s");
		Engine.Run (2f);
		PrintPreview ("after 2 s more");
		battleRange.Hide ();
		Engine.Run (2f);
		PrintPreview ("after Hide and 2 s more");

		Console.WriteLine ("== Walk: the companions follow the path (3,0) to the hero at (3,4), MaxStep (4, false)");
		scene.Walk (BattleScene.Path (3, 0, 3, 1, 3, 2, 3, 3, 3, 4), 4, false, false);
		PrintEvents ();
		Console.WriteLine ("idle: " + scene.Tiles ());
		Console.WriteLine ("enemy hp " + scene.enemy.attribute.hp);

		Console.WriteLine ("== Combo: Ready, ComboSkill");
		int heroHp = scene.hero.attribute.hp;
		scene.Combo ();
		PrintEvents ();
		Console.WriteLine ("poses: " + scene.Tiles ());
		Console.WriteLine ("enemy hp " + scene.enemy.attribute.hp + ", hero hp " + heroHp + " -> " + scene.hero.attribute.hp + ", rocks left " + Rock.rocks.Length);

		Console.WriteLine ("== Special skill of BaoBao1 (Heal)");
		// hero.baobaos is filled in team order and null entries are skipped, so index 1 is BaoBao1
		// here.
		BaoBao baobao = (BaoBao)scene.hero.baobaos [1];
		heroHp = scene.hero.attribute.hp;
		baobao.PlaySpecSkill ();
		// Nothing advances between calls unless Engine.Run steps the frames, so RunTurn comes
		// before the results are printed.
		scene.RunTurn ();
		PrintEvents ();
		Console.WriteLine ("BaoBao1 at (" + baobao.currentPoint.x + "," + baobao.currentPoint.y + "), hero hp " + heroHp + " -> " + scene.hero.attribute.hp + ", pose " + baobao.model.animation);

		Console.WriteLine ("== Walk with StopHere: the hero walked on from (3,4) to (1,6), MaxStep (4, false)");
		// Walk takes the path's last tile to be the hero's tile, so the hero is placed at (1,6)
		// first.
		scene.hero.SetPoint (new Point (1, 6));
		scene.Walk (BattleScene.Path (3, 4, 2, 4, 1, 4, 1, 5, 1, 6), 4, false, true);
		PrintEvents ();
		Console.WriteLine ("stopped: " + scene.Tiles ());
	}

	static void PrintPreview (string when)
	{
		// Only the first active sign's colour is printed, because the return ends the loop; a
		// colour that was never set reads as (1,1,1,1) from the material.
		Console.Write (when + "\n" + BattleScene.Board (scene.battleRange.attSignObjects));
		foreach (SpriteRenderer sign in scene.battleRange.attSignObjects) {
			if (sign.gameObject.activeSelf) {
				Color c = sign.renderer.material.GetColor ("_Color");
				Console.WriteLine ("sign colour (" + c.r + ", " + c.g + ", " + c.b + "), alpha " + c.a.ToString ("0.00"));
				return;
			}
		}
	}

	static void PrintEvents ()
	{
		foreach (string e in BattleScene.events) {
			Console.WriteLine (e);
		}
		// Clearing the list here means the next block lists only the events raised after this one.
		BattleScene.events.Clear ();
	}
}
