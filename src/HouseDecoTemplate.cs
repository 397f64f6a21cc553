/*
 * Holds a fixed table of integer values for three item kinds (phone, monitor, desk), each at
 * levels 1 to 7, keyed as "kind:level". Dic fills the shared static dictionary on its first call,
 * and Lis and Tem both call it first, so the table is ready whichever one is used first. Tem joins
 * its arguments into one exact key and returns that entry. Lis joins them into a prefix and
 * returns every entry under it.
 */
using System.Collections.Generic;
using System.Text;

public class HouseDecoTemplate
{
	/// <summary>
	/// Composite lookup key of the form "kind:level", for example "monitor:3", which is also this
	/// entry's key in msData.
	/// </summary>
	public string key;

	public int value;

	/// <summary>
	/// Shared by every caller; it is filled only by Dic and is also returned by Dic itself, so a
	/// change made through that reference is seen by Lis and Tem.
	/// </summary>
	protected static Dictionary<string, HouseDecoTemplate> msData = new Dictionary<string, HouseDecoTemplate>();

	/// <summary>
	/// Set once and never cleared, so the table is built only one time per process.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// Returns every entry whose key starts with the given parts, in the dictionary's enumeration
	/// order; with no arguments the prefix is empty and all 21 entries are returned.
	/// </summary>
	public static List<HouseDecoTemplate> Lis(params object[] keys)
	{
		Dic();
		string prefix = string.Empty;
		foreach (object part in keys)
		{
			// Each part is followed by a colon, so Lis("phone", 2) builds the prefix "phone:2:".
			prefix = prefix + part + ":";
		}
		List<HouseDecoTemplate> list = new List<HouseDecoTemplate>();
		foreach (KeyValuePair<string, HouseDecoTemplate> item in HouseDecoTemplate.msData)
		{
			// Adding a colon to the stored key makes the match stop at whole segments: "phone:2"
			// becomes "phone:2:" and matches the prefix "phone:2:", while a key such as
			// "phone:20:" would not match "phone:2:" by accident.
			if ((item.Key + ":").StartsWith(prefix))
			{
				list.Add(item.Value);
			}
		}
		return list;
	}

	/// <summary>
	/// Builds the table on the first call and returns the live shared dictionary; every level has
	/// the same value across the three kinds: 0, 3, 5, 7, 11, 15, 23.
	/// </summary>
	public static Dictionary<string, HouseDecoTemplate> Dic()
	{
		if (!HouseDecoTemplate.msIsInit)
		{
			// The flag is set before the entries are added, so a later call never runs Add again
			// with keys already present.
			HouseDecoTemplate.msIsInit = true;
			HouseDecoTemplate houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:1";
			houseDecoTemplate.value = 0;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:2";
			houseDecoTemplate.value = 3;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:3";
			houseDecoTemplate.value = 5;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:4";
			houseDecoTemplate.value = 7;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:5";
			houseDecoTemplate.value = 11;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:6";
			houseDecoTemplate.value = 15;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "phone:7";
			houseDecoTemplate.value = 23;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:1";
			houseDecoTemplate.value = 0;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:2";
			houseDecoTemplate.value = 3;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:3";
			houseDecoTemplate.value = 5;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:4";
			houseDecoTemplate.value = 7;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:5";
			houseDecoTemplate.value = 11;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:6";
			houseDecoTemplate.value = 15;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "monitor:7";
			houseDecoTemplate.value = 23;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:1";
			houseDecoTemplate.value = 0;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:2";
			houseDecoTemplate.value = 3;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:3";
			houseDecoTemplate.value = 5;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:4";
			houseDecoTemplate.value = 7;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:5";
			houseDecoTemplate.value = 11;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:6";
			houseDecoTemplate.value = 15;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
			houseDecoTemplate = new HouseDecoTemplate();
			houseDecoTemplate.key = "desk:7";
			houseDecoTemplate.value = 23;
			HouseDecoTemplate.msData.Add(houseDecoTemplate.key, houseDecoTemplate);
		}
		return HouseDecoTemplate.msData;
	}

	public static HouseDecoTemplate Tem(params object[] keys)
	{
		Dic();
		// Needs at least one argument, because keys[0] is read before any length check;
		// Tem("desk", 4) builds "desk:4".
		StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				stringBuilder.Append(":").Append(keys[i]);
			}
		}
		// Gives null for an unknown key rather than throwing, so Tem("desk", 4) returns the entry
		// with value 7 and Tem("desk", 8) returns null.
		if (HouseDecoTemplate.msData.TryGetValue(stringBuilder.ToString(), out var value))
		{
			return value;
		}
		return null;
	}
}
