using UnityEngine;

// Lock state of one item (GetFreeTemplate key): open, opened by a video, sold in a store pack, or waiting for a house level.
// Its "lock" child shows while it is locked.
public class LockObject : MonoBehaviour
{
    public enum State
    {
        Unlock,
        GetFree,
        IapLock,
        LevelLock,
    }

    public State mCurState = State.Unlock;
    public string GetFreeKey = string.Empty;
    public string IapKey = "Items";

    public void SetState()
    {
        GetFreeTemplate tem = GetFreeTemplate.Tem(GetFreeKey);
        if (tem == null)
        {
            mCurState = State.Unlock;
        }
        else if (tem.unlockLevel > Singleton<GameManager>.Instance.GetHouseLevel())
        {
            mCurState = State.LevelLock;
        }
        else
        {
            switch (CandyUtils.GetLockType(GetFreeKey))
            {
                case CandyUtils.LockType.GETFREE:
                    mCurState = WJUtils.IsGetFreeUnlocked(GetFreeKey) ? State.Unlock : State.GetFree;
                    break;
                case CandyUtils.LockType.IAP:
                    mCurState = Common.IsPurchased(IapKey) ? State.Unlock : State.IapLock;
                    break;
                default:
                    mCurState = State.Unlock;
                    break;
            }
        }
        GameObject lockGo = gameObject.FindGameObjectByName("lock");
        if (lockGo)
        {
            lockGo.SetActive(mCurState != State.Unlock);
        }
    }

    // The item has been tried once: its "new" mark goes for good.
    public void SetItemOld()
    {
        PlayerPrefs.SetInt("ItemOld_" + GetFreeKey, 1);
        GameObject newGo = gameObject.FindGameObjectByName("new");
        if (newGo)
        {
            newGo.SetActive(false);
        }
    }
}
