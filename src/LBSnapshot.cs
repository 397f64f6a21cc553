/*
 * Keeps one cached snapshot popup. Current finds the object named Snapshot under UI Root, or
 * creates it from the prefab, and adds an LBSnapshot if the object lacks one. ShowSnapshot puts
 * the texture into the SnapshotTexture child, hooks the Snapshot buttons' close event to Close,
 * and opens the popup. Close hides and deactivates the popup, then raises OnSnapshotClose.
 */
using UnityEngine;

// The snapshot popup of a page ("Snapshot" under UI Root): shows the picture just taken with its buttons (Snapshot) and tells when it closes.
public class LBSnapshot : PopupBoxBase
{
    private const string PREFAB_PATH = "UI/GeneralUI/Prefabs/Snapshot";

    public static event ED_Void OnSnapshotClose;

    private static LBSnapshot sCurrent;

    public static LBSnapshot Current
    {
        get
        {
            // Unity's bool check also treats a destroyed popup as missing, for example after a
            // scene load, so the popup is then found or made again.
            if (!sCurrent)
            {
                GameObject uiRoot = GameObject.Find("UI Root");
                GameObject go = uiRoot ? uiRoot.FindGameObjectByNameInAllChildren("Snapshot") : null;
                if (!go)
                {
                    go = Common.InstantiateDump(PREFAB_PATH, uiRoot, true);
                    go.name = "Snapshot";
                }
                sCurrent = go.GetComponent<LBSnapshot>();
                if (!sCurrent)
                {
                    sCurrent = go.AddComponent<LBSnapshot>();
                }
            }
            return sCurrent;
        }
    }

    public void ShowSnapshot(Texture2D texture)
    {
        GameObject textureGo = gameObject.FindGameObjectByNameInAllChildren("SnapshotTexture");
        if (textureGo)
        {
            textureGo.GetComponent<UITexture>().mainTexture = texture;
        }
        Snapshot buttons = GetComponentInChildren<Snapshot>(true);
        if (buttons)
        {
            // Removing the handler before adding it keeps Close subscribed only once, however
            // often the popup is shown.
            buttons.OnClickClose -= Close;
            buttons.OnClickClose += Close;
        }
        Show(null, PopupMode.ScaleOutback);
    }

    private void Close()
    {
        Hide(delegate()
        {
            gameObject.SetActive(false);
            if (OnSnapshotClose != null)
            {
                OnSnapshotClose();
            }
        }, false);
    }
}
