/*
 * A row of page-indicator dots placed 30 units apart around x = 0, with one dot shown as selected.
 * CreateSubviews must run first, because it allocates pointList, which every other method reads.
 * Setting count rebuilds the dots, setting index moves the highlight, and Dispose destroys the
 * dots and resets both values to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class XPagePointView : MonoBehaviour {

    private const int Space = 30;
    private List<UISprite> pointList;
    private int _count = -1;
    public int count
    {
        set
        {
            if (_count != value)
            {
                _count = value;
                CreatePointList();
            }
        }
        get
        {
            return _count;
        }
    }

    private int _index = -1;
    public int index
    {
        set
        {
            // An index of count or more is ignored, and negative values are not checked here.
            if (value >= count)
            {
            }
            else if (_index != value)
            {
                _index = value;
                UpdateSelectIndex();
            }
        }
        get
        {
            return _index;
        }
    }
    /// <summary>
    /// Assigns _count directly instead of through the setter, so the dots are rebuilt even when the
    /// count is unchanged.
    /// </summary>
    public void CreateSubviews(int pointCount, int selectedIndex =0)
    {
        pointList = new List<UISprite>();
        this._count = pointCount;
        CleanPointList();
        CreatePointList();
        this._index = selectedIndex;
        UpdateSelectIndex();
    }

    public void Dispose()
    {
        CleanPointList();
        _count = -1;
        _index = -1;
    }

    private void CleanPointList()
    {
        int listLength = pointList.Count;
        for (int i = 0; i < listLength; i++)
        {
            Destroy(pointList[i]);
        }
        pointList.Clear();
    }

    /// <summary>
    /// After a rebuild every dot shows the normal sprite. Setting index to its current value is
    /// skipped, so the highlight returns only when index changes.
    /// </summary>
    private void CreatePointList()
    {
        CleanPointList();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                UISprite point = UICreate.createUISprite(this.gameObject, "btnDotNormal", GetPosition(i), 0);
                point.gameObject.name = "Point_" + i;
                point.depth = NGUITools.CalculateNextDepth(this.gameObject);
                pointList.Add(point);
            }
        }
    }

    /// <summary>
    /// For an even count, the offset of 15 centres the row. Count 4 gives -45, -15, 15 and 45, and
    /// count 3 gives -30, 0 and 30.
    /// </summary>
    private float GetPosition(int itemIndex)
    {
        float pos = 0;
        if (count % 2 == 0)
        {
            pos = (itemIndex - count / 2) * Space + 15f;
            
        }
        else
        {
            pos = (itemIndex - count / 2) * Space;
        }
        return pos;
    }

    private void UpdateSelectIndex()
    {
        int listLength = pointList.Count;
        for (int i = 0; i < listLength; i++)
        {
            pointList[i].spriteName = "btnDotNormal";
        }
        // The index must lie inside the list. With _index at -1, as after Dispose, this indexer
        // throws.
        pointList[this.index].spriteName = "btnDotSelected";
    }
}
