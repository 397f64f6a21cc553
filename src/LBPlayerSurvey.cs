/*
 * Shows one-time player surveys for gender and for age as popups. Each static Show method checks
 * its PlayerPrefs flag first. If the flag is set, it calls the callback at once; otherwise it
 * builds the prefab, wires its buttons and stores the callback. An answer sends an analytics event
 * whose key depends on the language, sets the flag and closes the popup, and the stored callback
 * runs on hide. Age is typed on a digit keypad into a label.
 */
using UnityEngine;
using System;
using System.Runtime.Remoting.Messaging;
using TORVILOR;

public class LBPlayerSurvey : PopupBoxBase
{
	/// <summary>
	/// Passed to Hide by Close; it may be null.
	/// </summary>
	private ED_Void mOnclosed;
	private UILabel mInputLabel;
	private GameObject mDeleteGo;

	public static void ShowGender(ED_Void onclosed = null)
	{
		// GetInt returns 0 for a missing key, so the survey shows on first run.
		if (PlayerPrefs.GetInt("playerSurveyGender") == 1)
		{
			if (onclosed != null)
			{
				onclosed();
			}

			return;
		}

		GameObject survey = Common.InstantiateDump("UI/Survey/Perfabs/gender_survey",
			GameObject.Find("UI Root/Screen_Center"), true);
		survey.name = "genderDialog";
		LBPlayerSurvey lbSurvey = survey.GetComponent<LBPlayerSurvey>();
		lbSurvey.InitGender();
		// Set before Show so the Close path has the callback.
		lbSurvey.SetCloseEvent(onclosed);
		lbSurvey.Show(null, PopupMode.ScaleOutback);
	}

	public static void ShowAge(ED_Void onclosed = null)
	{
		if (PlayerPrefs.GetInt("playerSurveyAge") == 1)
		{
			if (onclosed != null)
			{
				onclosed();
			}

			return;
		}


		GameObject survey = Common.InstantiateDump("UI/Survey/Perfabs/age_survey_green",
			GameObject.Find("UI Root/Screen_Center"), true);
		survey.name = "ageDialog";
		LBPlayerSurvey lbSurvey = survey.GetComponent<LBPlayerSurvey>();
		lbSurvey.InitAge();
		lbSurvey.SetCloseEvent(onclosed);
		lbSurvey.Show(null, PopupMode.ScaleOutback);
	}

	void InitAge()
	{
		mInputLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "ageLabel").GetComponent<UILabel>();

		for (int i = 0; i <= 9; i++)
		{
			GameObject go = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "num" + i);
			go.AddComponent<NGUIEventDelegate>().OnSingleClick += OnAgeClick;
		}

		WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "ok")
		       .AddComponent<NGUIEventDelegate>().OnSingleClick += OnAgeClick;
		mDeleteGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "age_delete");
		mDeleteGo.AddComponent<NGUIEventDelegate>().OnSingleClick += OnAgeClick;
		// The delete button stays hidden until a digit has been entered.
		mDeleteGo.SetActive(false);
	}

	void InitGender()
	{
		GameObject girlGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "girl");
		GameObject boyGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "boy");
		girlGo.AddComponent<NGUIEventDelegate>().OnSingleClick += OnGenderClick;
		boyGo.AddComponent<NGUIEventDelegate>().OnSingleClick += OnGenderClick;
	}

	void OnGenderClick(NGUIEventDelegate sender)
	{
		string eventKey = string.Empty;
		// "chinese" selects the CN key and any other language the EN key; the value sent is the
		// clicked object's name.
		if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
		{
			eventKey = "genderCN";
		}
		else
		{
			eventKey = "genderEN";
		}

		WJUtils.UmengEvent(eventKey, sender.name);
		PlayerPrefs.SetInt("playerSurveyGender", 1);

		Close();
	}

	void OnAgeClick(NGUIEventDelegate sender)
	{
		string name = sender.name;
		if (name == "ok")
		{
			// Empty input shows a hint, leaves the flag unset and keeps the dialog open.
			if (mInputLabel.text.Length == 0)
			{
				WJUtils.ShowMessageBox(StringsTemplate.Tem("survey:ageHint").text);
				return;
			}

			string eventKey = string.Empty;
			if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
			{
				eventKey = "ageCN";
			}
			else
			{
				eventKey = "ageEN";
			}

			WJUtils.UmengEvent(eventKey, mInputLabel.text);
			PlayerPrefs.SetInt("playerSurveyAge", 1);
			Close();
		}
		else if (name == "age_delete")
		{
			// Delete clears the whole entry, not just the last digit.
			mInputLabel.text = String.Empty;
			mDeleteGo.SetActive(false);
		}
		else if (name.StartsWith("num"))
		{
			// These checks allow at most two digits and no leading zero, so only 1 to 99 can be
			// entered. For example, num0 first is ignored, num1 then num0 gives "10", and a third
			// digit is ignored.
			if (mInputLabel.text.Length >= 2)
			{
				return;
			}

			if (mInputLabel.text.Length == 0 && name == "num0")
			{
				return;
			}

			mDeleteGo.SetActive(true);
			// The digit is the last character of the button name, such as "num7" giving "7".
			mInputLabel.text = mInputLabel.text + name.Substring(name.Length - 1);
		}
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
	}

	private void Close()
	{
		Hide(mOnclosed, true);
	}

	public void SetCloseEvent(ED_Void onclosed)
	{
		mOnclosed = onclosed;
	}
}
