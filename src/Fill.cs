using System.Collections.Generic;

// A one-stroke grid puzzle. Grids are laid out in rows of rowWidth; the path starts at the ACTIVE grid, grows into a
// neighbouring grid still to fill, and can be drawn back to any grid already on it. Finished when no grid is left to fill.
public class Fill
{
    public enum GridStatus
    {
        BLANK,          // not part of the puzzle
        NOT_FILLED,
        FILLED,
        ACTIVE,         // the end of the path
    }

    public class GridInfo
    {
        public GridStatus GridStatus = GridStatus.BLANK;
        public object userData;
        public int rowIndex;
        public int columnIndex;
    }

    public delegate void FillCallback(Fill fill, object active, object lastActive);
    public delegate void BackFlowCallback(Fill fill, object active, List<object> removed);

    public int rowWidth;
    public List<GridInfo> gridInfos = new List<GridInfo>();
    // The user data of the path's grids, from its start to the active grid.
    public List<object> filledGridUserDataList = new List<object>();

    private readonly List<int> mFilledIndexList = new List<int>();

    public static Fill Create(int rowWidth)
    {
        Fill fill = new Fill();
        fill.rowWidth = rowWidth;
        return fill;
    }

    public void AddOneGridInfo(GridInfo info)
    {
        int index = gridInfos.Count;
        info.rowIndex = index / rowWidth;
        info.columnIndex = index % rowWidth;
        gridInfos.Add(info);
    }

    // Rebuilds the path from the grid statuses: FILLED grids in index order, then the ACTIVE one.
    public void RefreshFilledGridIndexList()
    {
        mFilledIndexList.Clear();
        int active = -1;
        for (int i = 0; i < gridInfos.Count; i++)
        {
            if (gridInfos[i].GridStatus == GridStatus.FILLED) mFilledIndexList.Add(i);
            else if (gridInfos[i].GridStatus == GridStatus.ACTIVE) active = i;
        }
        if (active >= 0) mFilledIndexList.Add(active);
        RefreshUserDataList();
    }

    public int GetGridInfoIndex(object userData)
    {
        for (int i = 0; i < gridInfos.Count; i++)
        {
            if (userData != null && gridInfos[i].userData == userData) return i;
        }
        return -1;
    }

    public int GetLeftGridInfoIndex(int index)
    {
        return IsValid(index) && gridInfos[index].columnIndex > 0 ? index - 1 : -1;
    }

    public int GetRightGridInfoIndex(int index)
    {
        return IsValid(index) && gridInfos[index].columnIndex < rowWidth - 1 && IsValid(index + 1) ? index + 1 : -1;
    }

    public int GetUpGridInfoIndex(int index)
    {
        return IsValid(index) && IsValid(index - rowWidth) ? index - rowWidth : -1;
    }

    public int GetDownGridInfoIndex(int index)
    {
        return IsValid(index) && IsValid(index + rowWidth) ? index + rowWidth : -1;
    }

    public bool IsActive(object userData)
    {
        int index = GetGridInfoIndex(userData);
        return index >= 0 && gridInfos[index].GridStatus == GridStatus.ACTIVE;
    }

    public bool IsFinished()
    {
        foreach (GridInfo info in gridInfos)
        {
            if (info.GridStatus == GridStatus.NOT_FILLED) return false;
        }
        return true;
    }

    // Extends the path into this grid when it is still to fill and next to the active one.
    public void FillGrid(object userData, FillCallback callback)
    {
        int index = GetGridInfoIndex(userData);
        if (index < 0 || gridInfos[index].GridStatus != GridStatus.NOT_FILLED || mFilledIndexList.Count == 0)
        {
            return;
        }
        int last = mFilledIndexList[mFilledIndexList.Count - 1];
        if (index != GetLeftGridInfoIndex(last) && index != GetRightGridInfoIndex(last)
            && index != GetUpGridInfoIndex(last) && index != GetDownGridInfoIndex(last))
        {
            return;
        }
        gridInfos[last].GridStatus = GridStatus.FILLED;
        gridInfos[index].GridStatus = GridStatus.ACTIVE;
        mFilledIndexList.Add(index);
        RefreshUserDataList();
        if (callback != null) callback(this, gridInfos[index].userData, gridInfos[last].userData);
    }

    // Draws the path back to this grid when it is on the path before its end; the grids after it are to fill again.
    public void BackFlowGrid(object userData, BackFlowCallback callback)
    {
        int index = GetGridInfoIndex(userData);
        int position = mFilledIndexList.IndexOf(index);
        if (index < 0 || position < 0 || position == mFilledIndexList.Count - 1)
        {
            return;
        }
        List<object> removed = new List<object>();
        for (int i = mFilledIndexList.Count - 1; i > position; i--)
        {
            GridInfo info = gridInfos[mFilledIndexList[i]];
            info.GridStatus = GridStatus.NOT_FILLED;
            removed.Add(info.userData);
            mFilledIndexList.RemoveAt(i);
        }
        gridInfos[index].GridStatus = GridStatus.ACTIVE;
        RefreshUserDataList();
        if (callback != null) callback(this, gridInfos[index].userData, removed);
    }

    private bool IsValid(int index)
    {
        return index >= 0 && index < gridInfos.Count;
    }

    private void RefreshUserDataList()
    {
        filledGridUserDataList.Clear();
        foreach (int index in mFilledIndexList)
        {
            filledGridUserDataList.Add(gridInfos[index].userData);
        }
    }
}
