/*
 * Holds a fixed table that maps each level, "1" to "5", to an integer value. The table is built
 * the first time Dic, Lis or Tem is called. Tem looks up one exact key, and Lis returns every
 * entry under a prefix.
 */
using System.Collections.Generic;
using System.Text;

public class LevelTemplate
{
	public string key;

	public int value;

	protected static Dictionary<string, LevelTemplate> msData = new Dictionary<string, LevelTemplate>();

	protected static bool msIsInit = false;

	public static List<LevelTemplate> Lis(params object[] keys)
	{
		Dic();
		string prefix = string.Empty;
		foreach (object part in keys)
		{
			prefix = prefix + part + ":";
		}
		List<LevelTemplate> list = new List<LevelTemplate>();
		foreach (KeyValuePair<string, LevelTemplate> item in LevelTemplate.msData)
		{
			// Keys here have a single segment, so Lis(2) builds the prefix "2:", which matches
			// only "2" and no longer key.
			if ((item.Key + ":").StartsWith(prefix))
			{
				list.Add(item.Value);
			}
		}
		return list;
	}

	/// <summary>
	/// Fills the table on the first call only; the values rise with the level: 0, 4, 12, 30, 60.
	/// </summary>
	public static Dictionary<string, LevelTemplate> Dic()
	{
		if (!LevelTemplate.msIsInit)
		{
			LevelTemplate.msIsInit = true;
			LevelTemplate levelTemplate = new LevelTemplate();
			levelTemplate.key = "1";
			levelTemplate.value = 0;
			LevelTemplate.msData.Add(levelTemplate.key, levelTemplate);
			levelTemplate = new LevelTemplate();
			levelTemplate.key = "2";
			levelTemplate.value = 4;
			LevelTemplate.msData.Add(levelTemplate.key, levelTemplate);
			levelTemplate = new LevelTemplate();
			levelTemplate.key = "3";
			levelTemplate.value = 12;
			LevelTemplate.msData.Add(levelTemplate.key, levelTemplate);
			levelTemplate = new LevelTemplate();
			levelTemplate.key = "4";
			levelTemplate.value = 30;
			LevelTemplate.msData.Add(levelTemplate.key, levelTemplate);
			levelTemplate = new LevelTemplate();
			levelTemplate.key = "5";
			levelTemplate.value = 60;
			LevelTemplate.msData.Add(levelTemplate.key, levelTemplate);
		}
		return LevelTemplate.msData;
	}

	public static LevelTemplate Tem(params object[] keys)
	{
		Dic();
		// An int argument such as 3 is turned into the text "3", so Tem(3) finds the entry with
		// value 12; a level outside 1 to 5 gives null.
		StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				stringBuilder.Append(":").Append(keys[i]);
			}
		}
		if (LevelTemplate.msData.TryGetValue(stringBuilder.ToString(), out var value))
		{
			return value;
		}
		return null;
	}
}
