/*
 * A popup dialog with any mix of Yes, No and OK buttons. The static Popup methods instantiate the
 * prefab under "UI Root", show it, and store the button flags, text and callback. SuperStart then
 * finds the widgets, hooks up clicks and shows only the buttons whose flag bits are set. Each
 * click hides the box and then reports which button was pressed.
 */
using UnityEngine;

public class MessageBox : PopupBoxBase
{
    public delegate void EventMessageBoxCallback(Result result);

    /// <summary>
    /// Bit flags, so combinations OR together: Yes|No is 3, which is Popup's default, and All (7)
    /// shows every button.
    /// </summary>
    public enum Result
    {
        Yes = 0x1,
        No = 0x2,
        OK = 0x4,
        All = 0x7
    }

    protected UILabel mLabelText;
    protected UISprite mButtonYes;
    protected UISprite mButtonNo;
    protected UISprite mButtonOK;

    public int MsgBoxFlag = 1;
    public string Text = string.Empty;
    public EventMessageBoxCallback OnCallback;

    public static MessageBox Popup(string text, int msgboxFlag = 3, EventMessageBoxCallback callback = null, string prefabPath = "UI/GeneralUI/Prefabs/MessageBox")
    {
        MessageBox msgBox = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root")).AddComponent<MessageBox>();
        msgBox.Show(null, PopupMode.ScaleOutbackWithAlpha);
        // Set after Show; SuperStart reads MsgBoxFlag and Text, so both must be set before it
        // runs.
        msgBox.MsgBoxFlag = msgboxFlag;
        msgBox.OnCallback = callback;
        msgBox.Text = text;
        return msgBox;
    }

    public static MessageBox PopopOk(string text, EventMessageBoxCallback callback = null, string prefabPath = "UI/GeneralUI/Prefabs/MessageBox")
    {
        MessageBox msgBox = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root")).AddComponent<MessageBox>();
        msgBox.Show(null, PopupMode.ScaleOutbackWithAlpha);
        // OK alone, value 4.
        msgBox.MsgBoxFlag = (int)Result.OK;
        msgBox.OnCallback = callback;
        msgBox.Text = text;
        return msgBox;
    }

    public static MessageBox PopopYesNo(string text, EventMessageBoxCallback callback = null, string prefabPath = "UI/GeneralUI/Prefabs/MessageBox")
    {
        MessageBox msgBox = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root")).AddComponent<MessageBox>();
        msgBox.Show(null, PopupMode.ScaleOutbackWithAlpha);
        msgBox.MsgBoxFlag = (int)Result.Yes | (int)Result.No;
        msgBox.OnCallback = callback;
        msgBox.Text = text;
        return msgBox;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        mLabelText = WJUtils.FindComponent<UILabel>(gameObject, "Description");
        mButtonYes = WJUtils.FindComponent<UISprite>(gameObject, "Yes");
        mButtonNo = WJUtils.FindComponent<UISprite>(gameObject, "No");
        mButtonOK = WJUtils.FindComponent<UISprite>(gameObject, "Ok");
        mButtonOK.gameObject.AddComponent<NGUIEventDelegate>().OnSingleClick += OnClickOk;
        mButtonNo.gameObject.AddComponent<NGUIEventDelegate>().OnSingleClick += OnClickNo;
        mButtonYes.gameObject.AddComponent<NGUIEventDelegate>().OnSingleClick += OnClickYes;

        // For example, flag 3 shows No and Yes and hides OK.
        mButtonNo.gameObject.SetActive(((MsgBoxFlag & (int)Result.No) == 0) ? false : true);
        mButtonOK.gameObject.SetActive(((MsgBoxFlag & (int)Result.OK) == 0) ? false : true);
        mButtonYes.gameObject.SetActive(((MsgBoxFlag & (int)Result.Yes) == 0) ? false : true);

        mLabelText.text = Text;
    }

    void OnClickOk(NGUIEventDelegate sender)
    {
        // The box starts hiding before the callback runs; with a null callback the click just
        // closes it.
        Hide(null, true);
        if (OnCallback != null)
        {
            OnCallback(Result.OK);
        }
    }

    void OnClickYes(NGUIEventDelegate sender)
    {
        Hide(null, true);
        if (OnCallback != null)
        {
            OnCallback(Result.Yes);
        }
    }

    void OnClickNo(NGUIEventDelegate sender)
    {
        Hide(null, true);
        if (OnCallback != null)
        {
            OnCallback(Result.No);
        }
    }
}
