/*
 * Builds the board for buying and choosing decoration levels. LoadDecoBoard creates it at the
 * button's position, and Init wires one item per level, named item1, item2 and so on. OnItemClick
 * spends hearts on a level that is not bought yet, saves the chosen level, then refreshes the
 * board and the room through P101Main.RefreshDeco. Keys: HouseDeco_<type> holds the chosen level
 * and HouseDecoBuy_<type>_<level> marks a bought one.
 */
using UnityEngine;
using DG.Tweening;

// The choice board of one decoration kind (the name of the button that opened it, less "btn_"): an item for each
// level of HouseDecoTemplate. A level is bought once with its hearts (value), then chosen freely; the choice and
// the bought levels are saved.
public class P101DecoBoard : MonoBehaviour
{
    public static readonly string[] DecoTypes = { "phone", "monitor", "desk" };

    private const string BOARD_PREFAB = "UI/P101_Main/Prefabs/DecoBoard";

    string mType;
    P101DecoUI mDecoUI;

    public static P101DecoBoard LoadDecoBoard(GameObject btnGo, GameObject decoUiGo)
    {
        GameObject go = Common.InstantiateDump(BOARD_PREFAB, decoUiGo, true);
        go.transform.position = btnGo.transform.position;
        P101DecoBoard board = go.GetComponent<P101DecoBoard>();
        // The prefab may lack the component, so one is added.
        if (board == null)
        {
            board = go.AddComponent<P101DecoBoard>();
        }
        // Example: a button named btn_desk gives the type "desk".
        board.Init(btnGo.name.Replace("btn_", ""), decoUiGo.GetComponent<P101DecoUI>());
        return board;
    }

    public static int GetDecoLevel(string type)
    {
        // Level 1 counts as chosen when nothing was saved.
        return PlayerPrefs.GetInt("HouseDeco_" + type, 1);
    }

    public static bool IsDecoBought(string type, int level)
    {
        HouseDecoTemplate tem = HouseDecoTemplate.Tem(type, level);
        // A level that costs 0 counts as bought; a level without a template never does.
        return tem != null && (tem.value == 0 || PlayerPrefs.GetInt("HouseDecoBuy_" + type + "_" + level, 0) == 1);
    }

    void Init(string type, P101DecoUI decoUI)
    {
        mType = type;
        mDecoUI = decoUI;
        // Runs until there is no child named item<level>; items without a template are hidden, but
        // the loop goes on.
        for (int level = 1; ; level++)
        {
            GameObject item = CandyUtils.FindGameObject(gameObject, "item" + level);
            if (item == null) break;
            HouseDecoTemplate tem = HouseDecoTemplate.Tem(mType, level);
            item.SetActive(tem != null);
            if (tem == null) continue;
            item.GetComponent<UISprite>().spriteName = mType + level;
            CandyUtils.FindGameObject(item, "price").GetComponent<UILabel>().text = tem.value.ToString();
            item.AddComponent<NGUIEventDelegate>().OnSingleClick += OnItemClick;
        }
        RefreshItems();
        // Starts at scale 0 and grows to full size in 0.2 seconds.
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.2f);
    }

    void RefreshItems()
    {
        int chosen = GetDecoLevel(mType);
        // Stops at the first level that lacks either a template or an item.
        for (int level = 1; HouseDecoTemplate.Tem(mType, level) != null; level++)
        {
            GameObject item = CandyUtils.FindGameObject(gameObject, "item" + level);
            if (item == null) break;
            CandyUtils.FindGameObject(item, "lock").SetActive(!IsDecoBought(mType, level));
            CandyUtils.FindGameObject(item, "select").SetActive(level == chosen);
        }
    }

    void OnItemClick(NGUIEventDelegate sender)
    {
        // The level comes from the item name: "item3" gives 3.
        int level = int.Parse(sender.name.Substring("item".Length));
        if (!IsDecoBought(mType, level))
        {
            int cost = HouseDecoTemplate.Tem(mType, level).value;
            int heartNum = Singleton<GameManager>.Instance.GetHeartNum();
            if (heartNum < cost)
            {
                // Not enough hearts: the item shakes and nothing changes.
                Common.PlaySoundEffect("Common:wrong");
                sender.transform.DOShakeRotation(0.3f, new Vector3(0, 0, 10));
                return;
            }
            Singleton<GameManager>.Instance.SetHeartNum(heartNum - cost);
            PlayerPrefs.SetInt("HouseDecoBuy_" + mType + "_" + level, 1);
            mDecoUI.SetHeartNum();
        }
        Common.PlaySoundEffect("P101:p101_changeDeco");
        // Both a purchase and a plain choice end here: the level is saved as chosen and
        // PlayerPrefs is written out.
        PlayerPrefs.SetInt("HouseDeco_" + mType, level);
        PlayerPrefs.Save();
        RefreshItems();
        GameObject.Find("PBase").GetComponent<P101Main>().RefreshDeco();
    }

    public void Close()
    {
        // Kills the opening tween so it cannot fight the shrink; the board is destroyed once it
        // reaches scale 0.
        transform.DOKill();
        transform.DOScale(0, 0.2f).OnComplete(() => Destroy(gameObject));
    }
}
