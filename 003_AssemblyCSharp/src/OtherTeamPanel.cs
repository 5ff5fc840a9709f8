/*
 * Lists other teams in a paged drag list under a row of header labels. When the list needs more
 * rows it calls refreshCallBack, which marks the next setData as an append and requests more data.
 * setData then either replaces the rows or extends them.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using Proto;
/// <summary>
/// 其他战队
/// </summary>
public class OtherTeamPanel : MonoBehaviour
{
    private DragList lstTeam;
    private Button btnEntry;

    void Start()
    {
        initUI();
    }

    void initUI()
    {
        UILabel lblName = UICreate.createNormalLabel(gameObject, "战队名", -460, 228, 130, 30, 25);
        lblName.color = Color.white;
        UILabel lblLeader = UICreate.createNormalLabel(gameObject, "战队队长", -288, 228, 130, 30, 25);
        lblLeader.color = Color.white;
        UILabel lblBattle = UICreate.createNormalLabel(gameObject, "平均战力", -97, 228, 130, 30, 25);
        lblBattle.color = Color.white;
        UILabel lblServer = UICreate.createNormalLabel(gameObject, "服务器", 78, 228, 130, 30, 25);
        lblServer.color = Color.white;
        UILabel lblNumber = UICreate.createNormalLabel(gameObject, "战队人数", 225, 228, 130, 30, 25);
        lblNumber.color = Color.white;
        UILabel lblControl = UICreate.createNormalLabel(gameObject, "操作", 413, 228, 130, 30, 25);
        lblControl.color = Color.white;
        lstTeam = new DragList(gameObject, new Vector4(0, -196, 1040, 430), DragList.Horizontal, "dragList");
        // Rows are 43 high and 1023 wide in one column, matching the 1023x38 row background that
        // OtherTeamListCell draws.
        lstTeam.setCell<OtherTeamListCell>(43, 1023, 1, 1, 0, 0);
        lstTeam.setLocation(0, 181, 0);
        lstTeam.isNeedToLoadNextData = true;
        lstTeam.autoRefreshNextPageCallBack = refreshCallBack;
        lstTeam.setAutoRefreshPos(323, -435);
        lstTeam.depth = PopupUtil.z - 1;
    }

    void refreshCallBack()
    {
        isAdd = true;
        AppFacade.getInstance().SendNotification("sPeakDivisionInfo", 1);
    }

    bool isAdd = false;
    public void setData(Proto50101509 body)
    {
        List<object> list = new List<object>();
        for (int i = 0; i < body.team_list.Count; i++) list.Add(body.team_list[i]);
        // Replaces the rows when the list is empty or the reply was not triggered by paging;
        // otherwise it appends. isAdd is cleared afterwards, so only the reply to one page request
        // is appended.
        if (lstTeam.list.items.Count == 0 || !isAdd)
        {
            lstTeam.updateClipRange(new Vector4(0, -196, 1040, 430));
            lstTeam.setListData(list);
        }
        else lstTeam.addNewData(list);

        isAdd = false;
    }

    void onEntry(GameObject g)
    {
        AppFacade.getInstance().SendNotification("sPeakEnroll");
    }
}
