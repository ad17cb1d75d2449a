/*
 * Drives a battle scene through walks, combos and skills, then checks tile states, the event log
 * and hit points. SceneTests chooses the team and builds a scene in its constructor. xUnit makes a
 * new test class instance for every test, so each test starts from that setup. Static state such
 * as BattleScene.events and Rock.rocks outlives an instance, so the assembly attribute runs the
 * tests one at a time. Tests move time forward with Engine.Run or finish a turn with RunTurn
 * before reading results.
 */
using UnityEngine;
using System.Collections;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test builds the start's scene anew.
/// </summary>
public class SceneTests
{
	/// <summary>
	/// Shared with the subclasses and replaced for every test by the constructor.
	/// </summary>
	protected BattleScene scene;

	public SceneTests ()
	{
		// ChooseTeam is static and runs before the scene is constructed.
		BattleScene.ChooseTeam ();
		scene = new BattleScene ();
	}

	protected static ArrayList PathToHero ()
	{
		// Five tiles given as x,y pairs, from (3,0) up to (3,4), all in column 3.
		return BattleScene.Path (3, 0, 3, 1, 3, 2, 3, 3, 3, 4);
	}

	protected BaoBao Companion (int index)
	{
		// hero.baobaos is an untyped ArrayList, so each entry is cast; the tests use indices 0 to
		// 2.
		return (BaoBao)scene.hero.baobaos [index];
	}
}

public class BaoBaoTests : SceneTests
{
	[Fact]
	public void CompanionsFollowThePathAttackingEachStep ()
	{
		scene.Walk (PathToHero (), 4, false, false);
		Assert.Equal ("BaoBao0 (3,3) idle; BaoBao1 (3,2) idle; BaoBao2 (3,1) idle; ", scene.Tiles ());
		// The log is compared as a whole, so after the walk it must hold exactly these three
		// entries.
		Assert.Equal (new ArrayList { "BAOBAO_ACTIVE BaoBao0", "BAOBAO_ACTIVE BaoBao1", "BAOBAO_ACTIVE BaoBao2" }, BattleScene.events);
		// At (3,2), the third tile: 10 x 1.2 from BaoBao0, 8 x 1.2 from BaoBao1.
		Assert.Equal (78, scene.enemy.attribute.hp);
	}

	[Fact]
	public void StopHereStopsEachCompanionAtItsMaxStepAndDeactivatesIt ()
	{
		scene.Walk (PathToHero (), 4, false, true);
		Assert.Equal ("BaoBao0 (3,3) idle inactive; BaoBao1 (3,2) idle inactive; BaoBao2 (3,1) idle inactive; ", scene.Tiles ());
		Assert.Equal ("BAOBAO_DISACTIVE BaoBao2", BattleScene.events [5]);
	}

	[Fact]
	public void SameMaxStepWalksEveryCompanionToTheHeroAndBackInLine ()
	{
		scene.Walk (PathToHero (), 4, true, false);
		Assert.Equal ("BaoBao0 (3,3) move; BaoBao1 (3,2) move; BaoBao2 (3,1) move; ", scene.Tiles ());
	}

	[Fact]
	public void ComboChainPlaysTheReachedCombosAtThePathEnd ()
	{
		scene.Walk (PathToHero (), 4, false, false);
		scene.Combo ();
		Assert.Equal ("BaoBao0 (3,4) skill inactive; BaoBao1 (3,4) skill inactive; BaoBao2 (3,1) idle inactive; ", scene.Tiles ());
		Assert.Equal (64, scene.enemy.attribute.hp);
		Assert.Empty (Rock.rocks);
	}

	[Fact]
	public void OnlyTheBoardWideComboSparesTheRock ()
	{
		scene.Walk (PathToHero (), 4, false, false);
		// A combo range of 14 leaves the rock standing; the value is set back to 3 before the same
		// scene walks and combos again, and then the rock is gone.
		Companion (0).attribute.combo_skill_range [1] = 14;
		scene.Combo ();
		Assert.Single (Rock.rocks);
		Companion (0).attribute.combo_skill_range [1] = 3;
		scene.Walk (PathToHero (), 4, false, false);
		scene.Combo ();
		Assert.Empty (Rock.rocks);
	}

	[Fact]
	public void ComboWithNoTargetOrNoConditionEndsTheTurnWithoutASkill ()
	{
		scene.Walk (PathToHero (), 4, false, false);
		// The hero moves to (0,8) before the combo; the unchanged hp of 78 and the single
		// remaining rock show the combo hit nothing.
		scene.hero.SetPoint (new Point (0, 8));
		scene.Combo ();
		Assert.StartsWith ("BaoBao0 (3,3) idle inactive;", scene.Tiles ());
		Assert.EndsWith ("BaoBao2 (3,1) idle inactive; ", scene.Tiles ());
		Assert.Equal (78, scene.enemy.attribute.hp);
		Assert.Single (Rock.rocks);
	}

	[Theory]
	[InlineData (0, false)]
	[InlineData (1, true)]
	public void OnlyAHealComboLeavesTheTeamShownAndItRaisesTheHeroHp (int index, bool shown)
	{
		scene.Walk (PathToHero (), 4, false, false);
		// Ready and ComboSkill are called directly on one companion, and 0.3 seconds pass before
		// the renderer is read.
		Companion (index).Ready ();
		Companion (index).ComboSkill ();
		Engine.Run (0.3f);
		Assert.Equal (shown, scene.hero.model.GetComponent<Renderer> ().enabled);
		scene.RunTurn ();
		// BaoBao1's heal, 8 x 1.4, plays in both chains.
		Assert.Equal (111, scene.hero.attribute.hp);
	}

	[Fact]
	public void SpecialSkillPlaysFromTheHeroTileThenDeactivates ()
	{
		scene.hero.SetPoint (new Point (1, 1));
		Companion (1).PlaySpecSkill ();
		scene.RunTurn ();
		Assert.Contains ("BaoBao1 (1,1) skill inactive", scene.Tiles ());
		Assert.Equal (108, scene.hero.attribute.hp);
	}

	[Fact]
	public void SkillAttackEffectPlaysHalfATileAheadThenTheSkillPose ()
	{
		scene.first.PlaySkillAttack ();
		Assert.Equal (new Vector3 (3, 0, 4.5f), GameObject.Find ("Effect").transform.position);
		Engine.Run (0.1f);
		Assert.Equal ("idle", scene.first.model.animation);
		Engine.Run (0.3f);
		Assert.Equal ("skill", scene.first.model.animation);
		Assert.Null (GameObject.Find ("Effect"));
	}

	[Fact]
	public void IsActionWhileASkillPlaysAndCompanionsAreType1 ()
	{
		Assert.False (scene.first.IsAction ());
		scene.first.PlaySpecSkill ();
		Assert.True (scene.first.IsAction ());
		scene.RunTurn ();
		Assert.False (scene.first.IsAction ());
		// GetType here is the game's own int-returning method, which hides object.GetType: it
		// gives 1 for a companion and 0 for the hero.
		Assert.Equal (1, scene.first.GetType ());
		Assert.Equal (0, scene.hero.GetType ());
	}

	[Theory]
	[InlineData (true, 0)]
	[InlineData (false, 1)]
	public void SkillDestroysARockOnlyWhenIsDestoryRock (bool destroyRock, int rocksLeft)
	{
		SkillConfig config = Config.GetInstance ().GetSkillConfig (3001);
		// The fetched config is edited before it is passed to PlaySkill, so only its range and
		// rock flag differ between the two cases.
		config.range = 1;
		config.IsDestoryRock = destroyRock;
		SkillManager.PlaySkill (scene.first, config, new Point (5, 4));
		Engine.Run (1f);
		Assert.Equal (rocksLeft, Rock.rocks.Length);
	}

	[Fact]
	public void TeamInfoReadsTheAttributeByIdAndLevel ()
	{
		// With the same id 101, level 1 gives 50 hp and level 2 gives 60.
		Assert.Equal (50, new BaoBaoInfo (0, 101, 1).attribute.hp);
		Assert.Equal (60, new BaoBaoInfo (0, 101, 2).attribute.hp);
		Assert.Equal (Property.yellow, Companion (1).property);
		Assert.Equal (3, scene.hero.baobaos.Count);
	}
}
