using UnityEngine;
using System;

/// <summary>
/// The game's tables in Resources: skill.txt and character.txt, comma separated after a header
/// line, lists written as 2|4.
/// </summary>
public class Config
{
	private static Config instance;
	private string[] skills;
	private string[] characters;

	private Config ()
	{
		skills = Resources.Load<TextAsset> ("skill").text.Split ('\n');
		characters = Resources.Load<TextAsset> ("character").text.Split ('\n');
	}

	public static Config GetInstance ()
	{
		if (instance == null) {
			instance = new Config ();
		}
		return instance;
	}

	/// <summary>
	/// A new object on each call, so a caller may change its copy; null for an unknown id.
	/// </summary>
	public SkillConfig GetSkillConfig (int id)
	{
		string[] row = FindRow (skills, id + ",");
		if (row == null) {
			return null;
		}
		SkillConfig config = new SkillConfig ();
		config.attack_type = (AttRangeType)Enum.Parse (typeof(AttRangeType), row [1]);
		config.range = int.Parse (row [2]);
		config.target = int.Parse (row [3]);
		return config;
	}

	/// <summary>
	/// A new object on each call; null when the table has no row for that id and level.
	/// </summary>
	public Attribute GetCharacterConfig (int charId, int level)
	{
		string[] row = FindRow (characters, charId + "," + level + ",");
		if (row == null) {
			return null;
		}
		Attribute attribute = new Attribute ();
		attribute.hp = int.Parse (row [2]);
		attribute.attack = int.Parse (row [3]);
		attribute.volume = int.Parse (row [4]);
		attribute.speed = int.Parse (row [5]);
		attribute.property = (int)Enum.Parse (typeof(Property), row [6]);
		attribute.normalSkill = int.Parse (row [7]);
		attribute.skill = int.Parse (row [8]);
		attribute.skill_range = int.Parse (row [9]);
		attribute.combo_skill = int.Parse (row [10]);
		attribute.combo_skill_condition = Array.ConvertAll (row [11].Split ('|'), int.Parse);
		attribute.combo_skill_range = Array.ConvertAll (row [12].Split ('|'), int.Parse);
		return attribute;
	}

	private static string[] FindRow (string[] lines, string key)
	{
		foreach (string line in lines) {
			if (line.StartsWith (key)) {
				return line.Trim ().Split (',');
			}
		}
		return null;
	}
}
