/*
 * Models a grid of ball slots stored as one flat list in row order, with rows alternating between
 * m_MaxWidth and m_MaxWidth - 1 columns. Slots are laid out through AddOneStaticBallInfo.
 * InsertDynamicBallInfo then fills a slot and clears the matched group: a same-tag cluster of
 * three or more, or tagged non-top slots within two rings for "bomb". It next clears every tagged
 * slot no longer linked to a top slot and hands both lists of removed userData to the callback.
 * The six neighbour lookups map a flat index to a neighbour by fixed offsets; the flood fills and
 * ring search build on them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleBobble
{
    /// <summary>
    /// Receives the inserted values, the userData of each cleared matched slot and of each cleared
    /// unsupported slot; either list may be empty.
    /// </summary>
    public delegate void InsertDynamicBallInfoAction(PuzzleBobble pb, string insertedTag, object insertedUserData, List<object> matchedUserDataList, List<object> willFallUserDataList);

    /// <summary>
    /// One grid slot, where an empty tag marks a vacant slot. isTop slots anchor the fall check;
    /// the position fields are filled by AddOneStaticBallInfo.
    /// </summary>
    public class BallInfo
    {
        public string tag = string.Empty;
        public object userData = null;
        public bool isTop = false;
        public int rowIndex;
        public int columnIndex;
        public bool isWiderRow;
        public int indexInList;
    }

    /// <summary>
    /// Column count of wider rows; narrower rows hold one fewer, and every neighbour offset derives
    /// from it.
    /// </summary>
    int m_MaxWidth;
    bool m_StartWithWiderRow = true;
    List<BallInfo> m_BallInfosList = new List<BallInfo>();

    /// <summary>
    /// Returns the field itself, so changes made through it act on the grid directly.
    /// </summary>
    public List<BallInfo> ballInfosList
    {
        get { return m_BallInfosList; }
    }

    /// <summary>
    /// Sets the width and whether row 0 is a wider row; the list starts empty.
    /// </summary>
    public static PuzzleBobble Create(int maxWidth, bool startWithWiderRow = true)
    {
        return new PuzzleBobble() { m_MaxWidth = maxWidth, m_StartWithWiderRow = startWithWiderRow };
    }

    /// <summary>
    /// Appends after the last slot, filling its row left to right, and starts a row of the other
    /// width once that row is full. With maxWidth 8 and a wider start, indices 0-7 form row 0, 8-14
    /// form row 1 (columns 0-6) and 15-22 form row 2, so indexInList equals list position.
    /// </summary>
    public void AddOneStaticBallInfo(BallInfo info)
    {
        if (m_BallInfosList.Count == 0)
        {
            info.isWiderRow = m_StartWithWiderRow;
            info.columnIndex = 0;
            info.rowIndex = 0;
            info.indexInList = 0;
        }
        else
        {
            var lastInfo = m_BallInfosList[m_BallInfosList.Count - 1];
            // Column count of the last slot's row decides whether this slot continues that row or
            // opens the next.
            var columnNum = lastInfo.isWiderRow ? m_MaxWidth : m_MaxWidth - 1;

            if (lastInfo.columnIndex < columnNum - 1)
            {
                info.isWiderRow = lastInfo.isWiderRow;
                info.columnIndex = lastInfo.columnIndex + 1;
                info.rowIndex = lastInfo.rowIndex;
                info.indexInList = m_BallInfosList.Count;
            }
            else
            {
                info.isWiderRow = !lastInfo.isWiderRow;
                info.columnIndex = 0;
                info.rowIndex = lastInfo.rowIndex + 1;
                info.indexInList = m_BallInfosList.Count;
            }
        }

        m_BallInfosList.Add(info);
    }

    /// <summary>
    /// Writes tag and userData into an existing slot first; with a null callback nothing else
    /// happens. The matched group is cleared before the fall check, so that check already sees the
    /// gaps the match left.
    /// </summary>
    public void InsertDynamicBallInfo(string insertedTag, object insertedUserData, int insertedIndex, InsertDynamicBallInfoAction callback)
    {
        m_BallInfosList[insertedIndex].tag = insertedTag;
        m_BallInfosList[insertedIndex].userData = insertedUserData;

        if (callback != null)
        {
            var matchedIndexList = new List<int>();
            var willMatchedUserDataList = new List<object>();

            // A bomb clears its own slot and every tagged, non-top slot within two neighbour
            // steps, whatever their tags.
            if (insertedTag == "bomb")
            {
                MatchCondition2(insertedIndex, ref matchedIndexList);//条件2，匹配插入球待插入位置原来大环的球

                foreach (var index in matchedIndexList)
                {
                    willMatchedUserDataList.Add(m_BallInfosList[index].userData);
                    BlankBallInfo(index);
                }
            }
            else if (string.IsNullOrEmpty(insertedTag))
            {
                BlankBallInfo(insertedIndex);

            }
            else
            {
                MatchCondition1(insertedIndex, ref matchedIndexList);//条件1，匹配相同tag的球

                // The count includes the inserted slot, so the new ball plus two connected
                // same-tag neighbours is enough; smaller groups stay and the matched list passed
                // on is empty.
                if (matchedIndexList.Count >= 3)
                {
                    foreach (var index in matchedIndexList)
                    {
                        willMatchedUserDataList.Add(m_BallInfosList[index].userData);
                        BlankBallInfo(index);
                    }
                }
            }

            var willFallUserDataList = new List<object>();
            // Computed after the clears above; each returned slot is vacated here and its userData
            // reported as falling.
            var willFallBallsList = GetWillFallBallsInfoList();

            foreach (var ball in willFallBallsList)
            {
                willFallUserDataList.Add(ball.userData);
                BlankBallInfo(ball.indexInList);
            }

            callback(this, insertedTag, insertedUserData, willMatchedUserDataList, willFallUserDataList);
        }
    }

    /// <summary>
    /// Vacates a slot but keeps its position fields, so the grid shape never changes; clearing
    /// isTop means a vacated top slot no longer anchors anything.
    /// </summary>
    public void BlankBallInfo(int indexInList)
    {
        m_BallInfosList[indexInList].tag = string.Empty;
        m_BallInfosList[indexInList].userData = null;
        m_BallInfosList[indexInList].isTop = false;
    }

    /// <summary>
    /// Collects tagged slots unreachable from every isTop slot through chains of tagged or top
    /// neighbours. With no top slot the not-fall list stays empty and every tagged slot is
    /// returned.
    /// </summary>
    List<BallInfo> GetWillFallBallsInfoList()
    {
        var willFallBallInfoList = new List<BallInfo>();

        List<int> topBallInfoIndexList = new List<int>();

        foreach (var info in m_BallInfosList)
        {
            if (info.isTop)
            {
                topBallInfoIndexList.Add(info.indexInList);
            }
        }

        var notFallBallsInfoIndexList = new List<int>();

        foreach (var topIndex in topBallInfoIndexList)
        {
            GetNotFallBallsIndexList(topIndex, ref notFallBallsInfoIndexList);
        }

        for (int i = 0; i < m_BallInfosList.Count; i++)
        {
            if (!notFallBallsInfoIndexList.Contains(i) && !string.IsNullOrEmpty(m_BallInfosList[i].tag))
            {
                willFallBallInfoList.Add(m_BallInfosList[i]);
            }
        }

        return willFallBallInfoList;
    }

    /// <summary>
    /// Depth-first fill adding each unlisted neighbour that is tagged or top. The shared list both
    /// holds the result and prevents revisits across all starting top slots.
    /// </summary>
    void GetNotFallBallsIndexList(int topBallIndex, ref List<int> matchedIndexList)
    {
        if (!matchedIndexList.Contains(topBallIndex))
        {
            matchedIndexList.Add(topBallIndex);
        }

        var insertedIndex = topBallIndex;

        var index = GetLeftDownBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }

        index = GetLeftBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }

        index = GetLeftUpBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }

        index = GetRightUpBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }

        index = GetRightBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }

        index = GetRightDownBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (!string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                matchedIndexList.Add(index);
                GetNotFallBallsIndexList(index, ref matchedIndexList);
            }
        }
    }

    /// <summary>
    /// Returns the first slot holding the same object, compared by reference since both sides are
    /// typed object, or -1.
    /// </summary>
    public int GetBallInfoIndex(object userData)
    {
        for (int i = 0; i < m_BallInfosList.Count; i++)
        {
            if (m_BallInfosList[i].userData == userData)
            {
                return i;
            }
        }

        return -1;
    }

    #region GetNearBallInfoIndexInSameTag

    /// <summary>
    /// Row 0 is the lowest row, and down-left is target - maxWidth. With maxWidth 8, index 9 (row
    /// 1, column 1, narrower) gives 1, which is row 0 column 1. A wider-row slot in column 0 has no
    /// down-left neighbour.
    /// </summary>
    public int GetLeftDownBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex - m_MaxWidth;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].isWiderRow)
            {
                if ((m_BallInfosList[targetBallInfoIndex].columnIndex - 1 >= 0) && (m_BallInfosList[targetBallInfoIndex].rowIndex - 1 >= 0))
                {
                    return nearIndex;
                }
            }
            else
            {
                if (m_BallInfosList[targetBallInfoIndex].rowIndex - 1 >= 0)
                {
                    return nearIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Left is the previous slot unless the target is in column 0.
    /// </summary>
    public int GetLeftBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex - 1;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].columnIndex - 1 >= 0)
            {
                return nearIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// Up-left is target + maxWidth - 1, so index 9 gives 16, which is row 2 column 1. The check
    /// against the last slot's row stops lookups past the top row.
    /// </summary>
    public int GetLeftUpBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex + m_MaxWidth - 1;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].isWiderRow)
            {
                if ((m_BallInfosList[targetBallInfoIndex].columnIndex - 1 >= 0) && (m_BallInfosList[targetBallInfoIndex].rowIndex + 1 <= m_BallInfosList[m_BallInfosList.Count - 1].rowIndex))
                {
                    return nearIndex;
                }
            }
            else
            {
                if (m_BallInfosList[targetBallInfoIndex].rowIndex + 1 <= m_BallInfosList[m_BallInfosList.Count - 1].rowIndex)
                {
                    return nearIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Up-right is target + maxWidth, so index 9 gives 17, which is row 2 column 2. A wider-row
    /// slot in the last column has none, because the row above is one column shorter.
    /// </summary>
    public int GetRightUpBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex + m_MaxWidth;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].isWiderRow)
            {
                if ((m_BallInfosList[targetBallInfoIndex].columnIndex + 1 <= m_MaxWidth - 1) && (m_BallInfosList[targetBallInfoIndex].rowIndex + 1 <= m_BallInfosList[m_BallInfosList.Count - 1].rowIndex))
                {
                    return nearIndex;
                }
            }
            else
            {
                if (m_BallInfosList[targetBallInfoIndex].rowIndex + 1 <= m_BallInfosList[m_BallInfosList.Count - 1].rowIndex)
                {
                    return nearIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Right is the next slot unless the target ends its row, whose last column is maxWidth - 1
    /// when wider and maxWidth - 2 when narrower.
    /// </summary>
    public int GetRightBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex + 1;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].isWiderRow)
            {
                if (m_BallInfosList[targetBallInfoIndex].columnIndex + 1 <= m_MaxWidth - 1)
                {
                    return nearIndex;
                }
            }
            else
            {
                if (m_BallInfosList[targetBallInfoIndex].columnIndex + 1 <= m_MaxWidth - 2)
                {
                    return nearIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Down-right is target - maxWidth + 1, so index 9 gives 2, which is row 0 column 2.
    /// </summary>
    public int GetRightDownBallInfoIndex(int targetBallInfoIndex)
    {
        var nearIndex = targetBallInfoIndex - m_MaxWidth + 1;

        if (nearIndex >= 0 && nearIndex < m_BallInfosList.Count)
        {
            if (m_BallInfosList[targetBallInfoIndex].isWiderRow)
            {
                if ((m_BallInfosList[targetBallInfoIndex].columnIndex + 1 <= m_MaxWidth - 1) && (m_BallInfosList[targetBallInfoIndex].rowIndex - 1 >= 0))
                {
                    return nearIndex;
                }
            }
            else
            {
                if (m_BallInfosList[targetBallInfoIndex].rowIndex - 1 >= 0)
                {
                    return nearIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Adds one layer of neighbours per ringCount and recurses with one less. With ringCount 2 the
    /// result is the target, its neighbours and theirs, vacant and top slots included.
    /// </summary>
    public void GetBallInfoIndexListInTheRing(int targetBallInfoIndex, int ringCount, ref List<int> matchedIndexList)
    {
        if (!matchedIndexList.Contains(targetBallInfoIndex))
        {
            matchedIndexList.Add(targetBallInfoIndex);
        }

        if (ringCount > 0)
        {
            // Expanding from a snapshot keeps slots added in this pass for the next pass and
            // avoids modifying the list being enumerated.
            var matchedIndexListCopy = new List<int>(matchedIndexList);

            foreach (var index in matchedIndexListCopy)
            {
                var nearIndex = -1;

                nearIndex = GetLeftDownBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }

                nearIndex = GetLeftBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }

                nearIndex = GetLeftUpBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }

                nearIndex = GetRightUpBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }

                nearIndex = GetRightBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }

                nearIndex = GetRightDownBallInfoIndex(index);
                if (nearIndex != -1 && !matchedIndexList.Contains(nearIndex))
                {
                    matchedIndexList.Add(nearIndex);
                }
            }

            ringCount--;

            GetBallInfoIndexListInTheRing(targetBallInfoIndex, ringCount, ref matchedIndexList);
        }
    }

    #endregion GetNearBallInfoIndexInSameTag

    /// <summary>
    /// List order is row order, so the first tagged non-top slot has the smallest rowIndex; -1 if
    /// none exists.
    /// </summary>
    public int GetLowestBallRowIndex()
    {
        for (int i = 0; i < m_BallInfosList.Count; i++)
        {
            var info = m_BallInfosList[i];

            if (!string.IsNullOrEmpty(info.tag) && !info.isTop)
            {
                return info.rowIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same scan from the end, giving the largest rowIndex of a tagged non-top slot.
    /// </summary>
    public int GetHighestBallRowIndex()
    {
        for (int i = m_BallInfosList.Count - 1; i >= 0; i--)
        {
            var info = m_BallInfosList[i];

            if (!string.IsNullOrEmpty(info.tag) && !info.isTop)
            {
                return info.rowIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns indices of every slot in the row, vacant or not. The early break relies on the row
    /// order AddOneStaticBallInfo builds.
    /// </summary>
    public List<int> GetRowIndexBallInfosList(int rowIndex)
    {
        var rowIndexBallInfosList = new List<int>();

        for (int i = 0; i < ballInfosList.Count; i++)
        {
            var info = ballInfosList[i];

            if (info.rowIndex == rowIndex)
            {
                rowIndexBallInfosList.Add(info.indexInList);
            }
            else if (info.rowIndex > rowIndex)
            {
                break;
            }
        }

        return rowIndexBallInfosList;
    }

    /// <summary>
    /// Flood fill over neighbours whose tag equals the current slot's. Only equal tags are added,
    /// so every comparison is effectively against the inserted tag, and the inserted slot is always
    /// in the result.
    /// </summary>
    void MatchCondition1(int insertedIndex, ref List<int> matchedIndexList)
    {
        if (!matchedIndexList.Contains(insertedIndex))
        {
            matchedIndexList.Add(insertedIndex);
        }

        var index = GetLeftDownBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }

        index = GetLeftBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }

        index = GetLeftUpBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }

        index = GetRightUpBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }

        index = GetRightBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }

        index = GetRightDownBallInfoIndex(insertedIndex);

        if (index != -1 && !matchedIndexList.Contains(index))
        {
            if (m_BallInfosList[index].tag == m_BallInfosList[insertedIndex].tag)
            {
                matchedIndexList.Add(index);
                MatchCondition1(index, ref matchedIndexList);
            }
        }
    }

    /// <summary>
    /// Takes the two-ring area around the bomb and drops vacant and top slots, so the bomb's own
    /// tagged slot stays in the result.
    /// </summary>
    void MatchCondition2(int insertedIndex, ref List<int> matchedIndexList)
    {
        GetBallInfoIndexListInTheRing(insertedIndex, 2, ref matchedIndexList);

        var willRemovedIndexList = new List<int>();

        foreach (var index in matchedIndexList)
        {
            if (string.IsNullOrEmpty(m_BallInfosList[index].tag) || m_BallInfosList[index].isTop)
            {
                willRemovedIndexList.Add(index);
            }
        }

        // Removal happens in a second loop because the first one is enumerating matchedIndexList.
        foreach (var item in willRemovedIndexList)
        {
            matchedIndexList.Remove(item);
        }
    }
}
