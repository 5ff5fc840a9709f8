/*
 * Shows a popup listing the attribute bonuses of the mount equipment suit set. setData reads the
 * equipped items in MountEquipUtil.mountEquipDic and takes the lowest colour among them as the
 * current suit tier. It then looks up per-tier bonus lists from the "mountEquipsuit" entry of the
 * mount evolution config. setCurrProperty writes the current tier's seven bonuses into one label,
 * and addNextProperty appends the next tier's. getInstance creates the panel lazily, and a
 * full-area click destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

class MESuitPropPanel : MonoBehaviour
{
    private int currColorSuitNum = 0;
    private int nextColorSuitNum = 0;
    /// <summary>
    /// Number of equipped items whose colour is above the lowest one, shown as the count toward the
    /// next tier.
    /// </summary>
    private int nextColorPlustSuitNum = 0;
    /// <summary>
    /// Starts at 6 so the minimum search can only lower it; it stays 6 when nothing is equipped or
    /// every item is colour 6.
    /// </summary>
    private int color = 6;

    private UISprite bg;
    private UILabel lblProperty;
    private UIPanel uiPanel;
    private static MESuitPropPanel instance;
    /// <summary>
    /// Config rows of bonuses, where the row for colour c sits at index c - 1.
    /// </summary>
    List<object> allList;
    List<object> currList;
    List<object> nextList;
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        this.gameObject.transform.localScale = Vector3.one;
        this.transform.localPosition = new Vector3(-242, 100, -800);

        uiPanel = this.gameObject.AddComponent<UIPanel>();
        // A fresh depth and a render queue starting at 3400 keep this popup drawn above the
        // existing windows.
        uiPanel.depth = PopupUtil.getNewDepth();
        uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        uiPanel.startingRenderQueue = 3400;

        BoxCollider box = this.gameObject.AddComponent<BoxCollider>();
        // The oversized collider catches clicks well beyond the background, so clicking almost
        // anywhere closes the panel.
        box.size = new Vector3(2000, 1000f, 0);
        box.center = new Vector3(200, -200, 0);
        //点击空白处关闭面板
        UIEventListener.Get(this.gameObject).onClick = dispose;
        InitUI();

        setData();
    }


    /// <summary>
    /// 初始化界面元素
    /// </summary>
    private void InitUI()
    {
        bg = UICreate.createUISprite(this.gameObject, "cellbg1", 0, 0);
        bg.name = "Bg";
        bg.pivot = UIWidget.Pivot.TopLeft;
        bg.depth = 0;
        bg.transform.localPosition = new Vector3(0f, 0f, 1f);
        bg.SetDimensions(250, 271);

        UILabel lblTitle = UICreate.createColorLabel(gameObject, LanUtil.getValue(110928), 54, -26, 100, 30, 20);
        lblTitle.name = "lblTitle";
        lblTitle.fontSize = 24;

        lblProperty = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblProperty.name = "lblProperty";
        lblProperty.effectStyle = UILabel.Effect.None;
        lblProperty.spacingY = 3;
        lblProperty.pivot = UIWidget.Pivot.TopLeft;
        lblProperty.transform.localPosition = new Vector3(23f, -45f);
    }

    public void setData()
    {
        //成套装备，套装占的某个颜色的件数
        //根据装备模型得到套装的当前颜色
        foreach (EquipVO item in MountEquipUtil.mountEquipDic.Values)
        {
            object value = item;
            // Keeps the smallest colour; for example, items of colours 3, 4 and 5 leave color at
            // 3.
            if (color > (value as EquipVO).color)
                color = (value as EquipVO).color;
        }

        foreach (EquipVO item in MountEquipUtil.mountEquipDic.Values)
        {
            object value = item;
            if ((value as EquipVO).color== color)
                currColorSuitNum++;
            if ((value as EquipVO).color == color+1)
                nextColorSuitNum++;
        }
        foreach (EquipVO item in MountEquipUtil.mountEquipDic.Values)
        {
            object value = item;
            // With colours 3, 4 and 5 and color 3, this counts 2.
            if ((value as EquipVO).color > color)
                nextColorPlustSuitNum++;
        }

        foreach (EquipVO item in MountEquipUtil.mountEquipDic.Values)
        {
            object value = item;
            if ((value as EquipVO).color == color)
                currColorSuitNum++;
            if ((value as EquipVO).color == color + 1)
                nextColorSuitNum++;
        }

        // Must load before setCurrProperty and the next-tier lookup, which both index into it.
        allList = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), "mountEquipsuit") as List<object>;
        setCurrProperty();

        // There is no next tier at colour 6, and an empty slot set also leaves color at 6, so only
        // the current block is shown.
        if (color == 6)
            return;
        // Index color is the row for colour color + 1; for example, color 3 reads allList[3], the
        // colour-4 bonuses.
        nextList = allList[color] as List<object>;
        // Enlarges the background and raises the panel to fit the appended second block.
        bg.SetDimensions(250, 450);
        this.transform.localPosition = new Vector3(-242, 200, -800);
        addNextProperty();

    }

    /// <summary>
    /// 获得当前的套装属性
    /// </summary>
    private void setCurrProperty()
    {
        int num = MountEquipUtil.mountEquipDic.Values.Count;
        // Green marks a full set of 8 items; any other count is red.
        string colorStr = num == 8 ? "00ff00" : "ff0000";
        // With nothing equipped, color is still 6, so the colour-1 row is shown instead.
        int showColor = num == 0 ? 1 : color;

        // Each row must hold at least seven values, read as indices 0 to 6.
        currList = allList[showColor - 1] as List<object>;
        lblProperty.text = LanUtil.StringProfile("[404040][b]", LanUtil.getValue(110712), LanUtil.getValue(107015 + showColor), string.Format(LanUtil.getValue(110929), colorStr, num), "[/b]\n  ",
           LanUtil.getValue(104902), "+", currList[0].ToString(), "\n  ", LanUtil.getValue(104903), "+", currList[1].ToString(), "\n  ", LanUtil.getValue(104904), "+", currList[2].ToString(), "\n  ",
           LanUtil.getValue(104907), "+", currList[3].ToString(), "\n  ", LanUtil.getValue(104908), "+", currList[4].ToString(), "\n  ", LanUtil.getValue(104905), "+", currList[5].ToString(), "\n  ",
           LanUtil.getValue(104906), "+", currList[6].ToString(), "\n\n");
    }
    /// <summary>
    /// 获得下一级的套装属性
    /// </summary>
    private void addNextProperty()
    {
        // Appends to the text from setCurrProperty, so setCurrProperty must run first.
        lblProperty.text += LanUtil.StringProfile(
               "[404040][b]", LanUtil.getValue(110713), LanUtil.getValue(107015 + color + 1), string.Format(LanUtil.getValue(110929), "ff0000", nextColorPlustSuitNum), "[/b]\n  ",
               LanUtil.getValue(104902), "+", nextList[0].ToString(), "\n  ", LanUtil.getValue(104903), "+", nextList[1].ToString(), "\n  ", LanUtil.getValue(104904), "+", nextList[2].ToString(), "\n  ",
               LanUtil.getValue(104907), "+", nextList[3].ToString(), "\n  ", LanUtil.getValue(104908), "+", nextList[4].ToString(), "\n  ", LanUtil.getValue(104905), "+", nextList[5].ToString(), "\n  ",
               LanUtil.getValue(104906), "+", nextList[6].ToString(), "\n");
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    /// <param name="go"></param>
    private void dispose(GameObject go)
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 获得实例
    /// </summary>
    /// <returns></returns>
    public static MESuitPropPanel getInstance()
    {
        // Unity's overloaded null check also treats a destroyed panel as null, so a new panel is
        // built after dispose.
        if (instance == null)
        {
            GameObject go = UICreate.createGameObject(DataUtils.getWindowUIGo, 0, 0);
            instance = go.AddComponent<MESuitPropPanel>();
            go.name = "MESuitPropPanel";
        }
        return instance;
    }
}
