/*
 * Shows a horizontally dragged list of guide entries read from the settings config and filtered by
 * the player's level. getInstance creates one hosting GameObject on first use. showWindow records
 * the page and shows the window. On first start, OnStart loads the config, builds the list and
 * styles the window. On later calls, showWindow reloads the list directly because dragList already
 * exists.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// 开服七日系统-指南界面
/// </summary>
public class SAGuideWindow : Window
{
    /// <summary>
    /// Page key into the settings config; setListData reads "&lt;page&gt;.list". showWindow sets it
    /// before show(), so a first OnStart builds the list from the requested page.
    /// </summary>
    private int currentPage = 1;
    /// <summary>
    /// Created once in CreateChildren; while it is null, showWindow leaves loading to OnStart.
    /// </summary>
    private DragList dragList;
    public static int initIndex = -1;
    /// <summary>
    /// Whole settings config, loaded in OnStart; setListData reads its pages from here.
    /// </summary>
    private Dictionary<string, object> objArr;
    public static SAGuideWindow instance = null;

    protected override void OnStart()
    {
        // Must come before CreateChildren, because CreateChildren calls setListData, which reads
        // objArr.
        objArr = SettingUtil.getConfig();
        CreateChildren();
        setSize(832, 432);
        setBGStyle("cellbg1");
        updateReaderQ(3420);
        this.transform.localPosition = new Vector3(0, 15, 0);
    }

    public void showWindow(int type)
    {
        currentPage = type;
        show();
        // Before the first OnStart the list does not exist yet; OnStart then loads currentPage
        // itself.
        if (dragList != null)
            setListData(currentPage);
    }

    public void CreateChildren()
    {
        // The guard stops repeated calls from building a second list, but the data below is
        // reloaded every time.
        if (dragList == null)
        {
            dragList = new DragList(base.gameObject, new Vector4(372, -186, 772, 374), DragList.Horizontal, "dragList");
            dragList.setCell<HelpItem>(92, 566, 1, 1, 283, -40);
            dragList.setLocation(34, -43, 0);
            dragList.depth = PopupUtil.getNewDepth();
            dragList.setBarVisible(false);
        }
        setListData(currentPage);
    }

    /// <summary>
    /// 设置选中与未选中的按钮状态
    /// </summary>
    public void SetImgSelected(UISprite item, bool selected)
    {
        // A selected button uses the pressed sprite and grows from 80 to 90 pixels square.
        if (selected)
        {
            item.spriteName = "hangBtnClick";
            item.SetDimensions(90, 90);
        }
        else
        {
            item.spriteName = "hangBtnNormal";
            item.SetDimensions(80, 80);
        }
    }

    public static SAGuideWindow getInstance()
    {
        // The first call creates a new GameObject and attaches the component; later calls return
        // the same instance.
        if (instance == null)
        {
            GameObject gameObj = new GameObject();
            instance = gameObj.AddComponent<SAGuideWindow>();
            gameObj.name = "SAGuideWindow";
        }
        return instance;
    }

    public void setListData(int cur)
    {
        List<object> datalist = new List<object>();
        // Looks up the page's entries by a dotted path; page 2 reads "2.list".
        List<object> curList = JsonUtil.getMiniObject(objArr, cur + ".list") as List<object>;
        int len = curList.Count;
        int playerLv = PlayerData.getInstance().data.lvl;

        for (int i = 0; i < len; i++)
        {
            Dictionary<string, object> vars = curList[i] as Dictionary<string, object>;
            HelpVo helpVo = new HelpVo();
            helpVo.name = vars["name"].ToString();
            helpVo.Source = vars["source"].ToString();
            helpVo.starNum = Convert.ToInt32(vars["star"]);
            helpVo.level_limit = Convert.ToInt32(vars["level_limit"]);
            // An entry is kept when its level_limit is at or below the player's level; a limit of
            // 30 shows at level 30 but not at level 29.
            if (helpVo.level_limit <= playerLv)
                datalist.Add(helpVo);
        }
        dragList.setListData(datalist);
    }

    public override void destroy()
    {
        base.destroy();
    }
}
