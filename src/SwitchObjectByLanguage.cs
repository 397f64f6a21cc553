/*
 * Activates only the children whose names end in the suffix for the configured language, "@cn" for
 * Chinese and "@en" for anything else, and hides the rest.
 */
using UnityEngine;
using System;
using TORVILOR;

public class SwitchObjectByLanguage : MonoBehaviour
{
	public static string GetLanguage()
	{
		return SettingReader.ScriptableObject.Language.ToString().ToLower();
	}

	void Awake()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			var t = transform.GetChild(i);
			if (GetLanguage() == "chinese")
			{
				if (t.name.EndsWith("@cn"))
				{
					t.gameObject.SetActive(true);
				}
				else
				{
					t.gameObject.SetActive(false);
				}
			}
			else
			{ //default language is english
				if (t.name.EndsWith("@en"))
				{
					t.gameObject.SetActive(true);
				}
				else
				{
					t.gameObject.SetActive(false);
				}
			}

		}
	}

	/// <summary>
	/// Appends the same language suffix to name, so "Title" becomes "Title@en" unless the language
	/// is Chinese.
	/// </summary>
	public GameObject GetTargetLanguageObject(string name)
	{
		string target;
		if (GetLanguage() == "chinese")
		{
			target = "@cn";
		}
		else
		{
			target = "@en";
		}

		return transform.Find(name + target).gameObject;
	}
}
