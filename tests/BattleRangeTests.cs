/*
 * Checks the board's range markers and the range helpers against fixed tiles. Board states are
 * read as strings from BattleScene.Board. Sign picks one tile's character, and Count tallies a
 * character over the attack-sign layer. Shape tests turn the returned point lists into sorted
 * text, so only the set of tiles matters, not its order.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Xunit;

public class BattleRangeTests : SceneTests
{
	char Sign (SpriteRenderer[,] signs, int x, int y)
	{
		// Rows run from y = 8 downward, eight characters apart, so (4,4) reads index 4 x 8 + 4 =
		// 36.
		return BattleScene.Board (signs) [(8 - y) * 8 + x];
	}

	int Count (char sign)
	{
		// Counts over attSignObjects rather than rangeSignObjects; the preview tests use this
		// layer.
		return BattleScene.Board (scene.battleRange.attSignObjects).Count (c => c == sign);
	}

	[Fact]
	public void ShowMarksMoveAndAttackTilesWithLineAttacksStoppedByRocks ()
	{
		BattleRange battleRange = scene.battleRange;
		battleRange.Show (3, 4, scene.hero.attribute);
		Assert.Equal ('m', Sign (battleRange.rangeSignObjects, 4, 4));
		Assert.Equal ('u', Sign (battleRange.rangeSignObjects, 5, 4));
		Assert.Equal ('u', Sign (battleRange.rangeSignObjects, 6, 4));
		Assert.Equal ('a', Sign (battleRange.rangeSignObjects, 6, 5));
		battleRange.Hide ();
		battleRange.Show (4, 2, scene.enemy.attribute);
		Assert.Equal ('a', Sign (battleRange.rangeSignObjects, 6, 2));
		Assert.Equal ('u', Sign (battleRange.rangeSignObjects, 6, 3));
		battleRange.Hide ();
		Assert.DoesNotContain ('u', BattleScene.Board (battleRange.rangeSignObjects));
	}

	[Fact]
	public void ShowSkillRangeMarksTheSkillTilesAndTheRestUnable ()
	{
		scene.battleRange.ShowSkillRange (scene.first.specSkill, scene.hero.currentPoint);
		string board = BattleScene.Board (scene.battleRange.rangeSignObjects);
		Assert.Equal (13, board.Count (c => c == 'a'));
		Assert.Equal (50, board.Count (c => c == 'u'));
	}

	[Fact]
	public void PreviewShowsTheRangesInTurnInTheirColourUntilHidden ()
	{
		Block block = new Block ();
		block.x = 3;
		block.y = 4;
		block.property = Property.blue;
		scene.battleRange.ShowGamerAttrange (block, 5, scene.hero, scene.hero.baobaos);
		// The timings show the preview cycling: 5 tiles at 0.8 s with green and alpha at 0.5, 25
		// tiles in blue at 2.8 s, 5 again at 4.8 s, and none once Hide has had 2 s.
		Engine.Run (0.8f);
		Assert.Equal (5, Count ('a'));
		Color color = scene.battleRange.attSignObjects [3, 4].renderer.material.GetColor ("_Color");
		Assert.Equal (0.5f, color.g);
		// A precision of 1 compares the values to one decimal place.
		Assert.Equal (0.5f, color.a, 1);
		Engine.Run (2f);
		Assert.Equal (25, Count ('a'));
		Assert.Equal (1f, scene.battleRange.attSignObjects [3, 4].renderer.material.GetColor ("_Color").b);
		Engine.Run (2f);
		Assert.Equal (5, Count ('a'));
		scene.battleRange.Hide ();
		Engine.Run (2f);
		Assert.Equal (0, Count ('a'));
	}

	[Fact]
	public void PreviewTakesNoCompanionOfAnotherPropertyOrWithoutCombo ()
	{
		Block block = new Block ();
		block.property = Property.green;
		scene.battleRange.ShowGamerAttrange (block, 5, scene.hero, scene.hero.baobaos);
		Engine.Run (2.3f);
		// Only 3 tiles are marked after 2.3 s, fewer than the 5 of the blue case.
		Assert.Equal (3, Count ('a'));
	}

	static string Tiles (ArrayList points)
	{
		// Ordering is by string, so "10,0" would sort before "2,0"; the expected texts are written
		// in that order.
		return string.Join (" ", points.Cast<Point> ().Select (p => p.x + "," + p.y).OrderBy (s => s));
	}

	[Theory]
	[InlineData (AttRangeType.Row, 2, 1, 0, 0, MoveDirection.UP, "0,0 1,0 2,0")]
	[InlineData (AttRangeType.Col, 2, 1, 6, 8, MoveDirection.UP, "6,6 6,7 6,8")]
	[InlineData (AttRangeType.FlyObject, 2, 1, 0, 0, MoveDirection.UP, "0,1 0,2")]
	[InlineData (AttRangeType.FlyObject, 2, 1, 0, 0, MoveDirection.LEFT, "")]
	[InlineData (AttRangeType.Heal, 1, 1, 6, 0, MoveDirection.UP, "5,0 6,0 6,1")]
	[InlineData (AttRangeType.Around, 1, 2, 0, 0, MoveDirection.UP, "0,0 0,1 1,0 1,1 2,0")]
	public void AttackRangeShapesStayOnTheBoard (AttRangeType type, int range, int volume, int x, int y, MoveDirection direction, string tiles)
	{
		Assert.Equal (tiles, Tiles (AttRange.GetRangeByAttType (type, range, volume, new Point (x, y), direction)));
	}

	[Fact]
	public void MoveRangeNeverEntersARock ()
	{
		Assert.Equal ("5,3 5,5 6,2 6,3 6,4 6,5 6,6", Tiles (BattleUtils.GetMoveRange (6, 4, 1, 2)));
		Assert.Equal ("2,4 3,3 3,4 3,5", Tiles (BattleUtils.GetMoveRange (3, 4, 2, 1)));
	}

	[Fact]
	public void ConfigGivesANewSkillConfigOnEachCall ()
	{
		Assert.False (scene.first.normalAttackSkill.isSkill);
		Assert.True (Config.GetInstance ().GetSkillConfig (1001).isSkill);
	}
}
