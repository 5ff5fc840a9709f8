/*
 * Builds the tab that lists players asking to join the peak match team, with accept and refuse
 * buttons on each row. RequestPanel draws a header and a scrolling DragList whose rows are
 * RequestListCell. Its setData feeds the list the teamer_list entries, and each cell's setData
 * reads its entry as a ProtoTeamer. The tab's init sends the "sPeakRequestList" notification, and
 * each row's buttons send "rPeakResponseRequest" with that row's role id and a choice code.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    // 巅峰赛请求列表
    public class RequestListCell : DragListCell
    {
        UILabel lblName;
        UILabel lblLvl;
        UILabel lblBattle;

        protected override void createChildren()
        {
            base.createChildren();

            UISprite sprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 0, -23);
            sprite.alpha = 0.5f;
            sprite.SetDimensions(615, 2);

            // These placeholder texts, and the ones below, are overwritten when setData receives a
            // row.
            lblName = UICreate.createNormalLabel(gameObject, "16强赛", 0, 0, 180, 30, 20);
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(-222, -3);

            lblLvl = UICreate.createNormalLabel(gameObject, "56", 0, 0, 150, 30, 20);
            lblLvl.pivot = UIWidget.Pivot.Center;
            lblLvl.transform.localPosition = new Vector3(-82, -3);

            lblBattle = UICreate.createNormalLabel(gameObject, "666661", 59, 8, 100, 30, 20);
            lblBattle.pivot = UIWidget.Pivot.Center;
            lblBattle.transform.localPosition = new Vector3(61, -3);

            UISprite btn = UICreate.createUISprite(gameObject, "chatInput", 178, 0, onAccept, null);
            btn.depth = 1;
            btn.SetDimensions(84, 34);
            UICreate.createNormalLabel(btn.gameObject, "同 意", -23, 9, 100, 30, 20).depth = 2;

            btn = UICreate.createUISprite(gameObject, "chatInput", 268, 0, onRefuse, null);
            btn.depth = 1;
            btn.SetDimensions(84, 34);
            UICreate.createNormalLabel(btn.gameObject, "拒 绝", -23, 9, 100, 30, 20).depth = 2;
        }

        protected override void setData(object data)
        {
            ProtoTeamer pt = data as ProtoTeamer;

            lblName.text = pt.role_name;
            lblLvl.text = transLvl(pt.role_level);
            lblBattle.text = pt.role_force.ToString();
        }

        /// <summary>
        /// Levels above 1000 are split into a high part and a remainder for a two-value format
        /// string, so 1005 gives 1 and 5. Lower levels print the remainder followed by a suffix
        /// text, so 56 gives "56" and the suffix.
        /// </summary>
        string transLvl(int lvl)
        {
            if (lvl > 1000)
                return string.Format(LanUtil.getValue("100362"), lvl / 1000, lvl % 1000);
            else
                return lvl % 1000 + LanUtil.getValue("100363");
        }

        void onAccept(GameObject g)
        {
            // The body is the role id as a string, the code "1" for accept ("2" for refuse), and
            // the whole ProtoTeamer record of the row.
            AppFacade.getInstance().SendNotification("rPeakResponseRequest", new List<object>() { (data as ProtoTeamer).role_id.ToString(), "1", data });
        }

        void onRefuse(GameObject g)
        {
            AppFacade.getInstance().SendNotification("rPeakResponseRequest", new List<object>() { (data as ProtoTeamer).role_id.ToString(), "2", data });
        }
    }
}

/// <summary>
/// Hosts the request list as a tab page. Start resets the scale to one and then builds the UI;
/// isCreated always reports true.
/// </summary>
public class RequestPanel : MonoBehaviour, ITabbed
{
    DragList lblRecord;

    private void Start()
    {
        transform.localScale = Vector3.one;
        InitUI();
    }

    private void InitUI()
    {
        UICreate.createUISprite(gameObject, "defaultBaseboard6", 318, -187, null, null).SetDimensions(635, 273);
        UICreate.createUISprite(gameObject, "titleBg2", 321, -29, null, null).SetDimensions(600, 33);

        UICreate.createNormalLabel(gameObject, "玩家名", 63, -21, 100, 30, 20);
        UICreate.createNormalLabel(gameObject, "等级", 214, -21, 100, 30, 20);
        UICreate.createNormalLabel(gameObject, "战斗力", 342, -21, 100, 30, 20);
        UICreate.createNormalLabel(gameObject, "操作", 516, -21, 100, 30, 20);

        // Every row is a RequestListCell, and the list draws one depth above PopupUtil.z.
        lblRecord = new DragList(gameObject, new Vector4(0, -120, 630, 272), DragList.Horizontal);
        lblRecord.setCell<RequestListCell>(46, 610, 1, 1, 0);
        lblRecord.setLocation(314, -72);
        lblRecord.depth = PopupUtil.z + 1;
    }

    public void setData(Proto50101505 data)
    {
        // DragList takes a list of plain objects, so the typed entries are copied into one in
        // order.
        List<object> lst = new List<object>();

        for (int i = 0; i < data.teamer_list.Count; i++)
            lst.Add(data.teamer_list[i]);

        lblRecord.setListData(lst);
    }

    #region ITabbed 接口
    /// <summary>
    /// Asks for the request list when the tab opens; dispose does nothing.
    /// </summary>
    public void init()
    {
        AppFacade.getInstance().SendNotification("sPeakRequestList");
    }

    public void dispose()
    {
        
    }

    public bool isCreated()
    {
        return true;
    }

    public string getTitle()
    {
        return "申请列表";
    }

    public string getEnglishTitle()
    {
        return "";
    }
    #endregion
}
