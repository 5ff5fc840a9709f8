/*
 * Shows the player's own team for the peak contest in one of two states. container1 offers create
 * and join buttons when there is no team. container2 shows the icon, name, force, three member
 * cells and the action buttons when there is one. setTeamInfo picks the state, fills it and starts
 * a one-second countdown that rewrites the signup label until time runs out. setModelInfo later
 * routes model data to the member cell whose role_id matches.
 */
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 我的战队
/// </summary>
public class MyTeamPanel : MonoBehaviour
{
    private GameObject container1, container2;
    private UILabel lblTeamName, lblTeamBattle, lblLeftTimes, lblTime;
    private UIAtlasSimpleBg teamIcon;
    private PeakTeamCell cell1, cell2, cell3;
    private Button btnEntry, btnDissolve, btnQuit;

    /// <summary>
    /// Seconds left for signup, copied from left_signup_tick and decremented once per second by
    /// countDown.
    /// </summary>
    private int count;

    void Start()
    {
        initUI();
    }

    void initUI()
    {
        container1 = UICreate.createGameObject(gameObject, 0, 0, 0);
        container2 = UICreate.createGameObject(gameObject, 0, 0, 0);
        container1.name = "container1";
        container2.name = "container2";
        container1.SetActive(false);
        container2.SetActive(false);
        UICreate.createUIAtlasSimpleBg(container1, UrlManager.ModuleAtlasPath("peakVS", "title_Tips", "uiatlas"), 0, 85);
        UICreate.createButton(container1, "创建战队", -92, 0, 125, 60).onClick = onCreate;
        UICreate.createButton(container1, "加入战队", 92, 0, 125, 60).onClick = onJoin;

        UICreate.createAtlasBtn(gameObject, UrlManager.ModuleAtlasPath("peakVS", "desc", "uiatlas"), "", -465, -180, 84, 91).onClick = openDesc;

        //-----------战队信息
        UICreate.createUIAtlasSimpleBg(container2, UrlManager.ModuleAtlasPath("peakVS", "bg3", "uiatlas"), 61, 202).SetDimensions(247, 60);
        UICreate.createUIAtlasSimpleBg(container2, UrlManager.ModuleAtlasPath("peakVS", "fg1", "uiatlas"), -9, 202).depth = 1;
        UISprite line_bg = UICreate.createUISprite(container2, "black_bg", 0, 200);
        line_bg.alpha = 0.5f;
        line_bg.SetDimensions(1055, 75);
        UICreate.createUISprite(container2, "single_grid", -99, 204).SetDimensions(76, 76);
        teamIcon = UICreate.createUIAtlasSimpleBg(container2, UrlManager.ModuleAtlasPath("peakVS", "team_1", "uiatlas"), -99, 204);
        teamIcon.depth = 1;
        lblTeamName = UICreate.createNormalLabel(container2, "战队名称", 39, 223, 150, 30);
        lblTeamBattle = UICreate.createNormalLabel(container2, "战力", 39, 197, 150, 30);
        lblLeftTimes = UICreate.createNormalLabel(container2, "", -302, -203, 300, 30);
        cell1 = UICreate.create<PeakTeamCell>(container2, -332, -225);
        cell1.isLeader = true;
        cell2 = UICreate.create<PeakTeamCell>(container2, 0, -225);
        cell3 = UICreate.create<PeakTeamCell>(container2, 326, -225);

        btnEntry = UICreate.createButton(container2, "报 名", 0, -198, 125, 58);
        btnEntry.setDepth(1);
        btnEntry.onClick = onEntry;
        btnDissolve = UICreate.createButton(container2, "战队解散", 281, -198, 125, 58);
        btnDissolve.setDepth(1);
        btnDissolve.onClick = onDissolve;
        btnQuit = UICreate.createButton(container2, "退出队伍", 431, -198, 125, 58);
        btnQuit.setDepth(1);
        btnQuit.onClick = onQuit;

        lblTime = UICreate.createNormalLabel(gameObject, "", -511, 226, 300, 100);
        lblTime.depth = 3;
        lblTime.spacingY = 10;
    }

    public void setTeamInfo(Proto50101501 data)
    {
        // Knockout and promotion times arrive as timestamps in seconds and are formatted by
        // getDateStr.
        lblTime.text = string.Format("[00ff00]{0}进行淘汰赛\n{1}举行晋级赛[-]", getDateStr(data.knockout_tick), getDateStr(data.promot_tick));

        if (data.is_create == 0)
        {//当前没有战队
            container2.SetActive(false);
            container1.SetActive(true);
        }
        else
        {//当前已有战队
            container1.SetActive(false);
            container2.SetActive(true);
            count = data.left_signup_tick;
            // CancelInvoke clears any countdown from an earlier call, so repeated updates never
            // run two timers. A value of -1 starts no countdown at all.
            CancelInvoke();
            if (data.left_signup_tick != -1) InvokeRepeating("countDown", 1, 1);

            teamIcon.Url = UrlManager.ModuleAtlasPath("peakVS", "team_" + (data.team_icon + 1), "uiatlas");
            lblTeamName.text = data.team_name;
            lblTeamBattle.text = data.team_force.ToString();

            PeakVSData.isLeader = data.leader_id == PlayerData.getInstance().data.roleId;
            lblLeftTimes.gameObject.SetActive(PeakVSData.isLeader);
            lblLeftTimes.gameObject.SetActive(data.left_signup_tick != 0);
            PeakVSData.teamName = data.team_name;
            PeakVSData.isEnroll = data.is_signup == 1;

            // The button state is decided in order. The signup check sets enable and text first,
            // then a left_signup_tick of 0 overrides both with an enabled enter-scene button.
            // Example: is_signup 1 with left_signup_tick 0 ends enabled with the enter text, not
            // the signed-up text.
            if (data.is_signup == 0)
            {//去报名
                btnEntry.enable = count > 0;
                btnEntry.setText("报 名");
            }
            else
            {//已报名
                btnEntry.enable = false;
                btnEntry.setText("已报名");
            }

            if (data.left_signup_tick == 0)
            {//进入场景
                btnEntry.enable = true;
                btnEntry.setText("进入场景");
            }

            btnDissolve.gameObject.SetActive(PeakVSData.isLeader);

            cell1.apply_amount = cell2.apply_amount = cell3.apply_amount = data.apply_amount;
            // setHasMember receives true when the slot has a member, so with two members cell3 is the
            // only slot that gets false.
            cell1.setHasMember(data.teamer_info.Count > 0);
            cell2.setHasMember(data.teamer_info.Count > 1);
            cell3.setHasMember(data.teamer_info.Count > 2);
            // Members fill the slots in list order; entries past the third are not shown.
            if (data.teamer_info.Count > 0) cell1.setData(data.teamer_info[0]);
            if (data.teamer_info.Count > 1) cell2.setData(data.teamer_info[1]);
            if (data.teamer_info.Count > 2) cell3.setData(data.teamer_info[2]);
        }
    }

    public void showModel(bool b)
    {
        cell1.showModel(b);
        cell2.showModel(b);
        cell3.showModel(b);
    }

    /// <summary>
    /// 时间戳转换
    /// </summary>
    string getDateStr(int ticks)
    {
        // Builds the Unix epoch converted to local time; the tick span is then added to it.
        DateTime t3 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10,000,000, the number of 100-nanosecond
        // ticks in a second. For example, 60 becomes 600000000 ticks, which is one minute.
        long lTime = long.Parse(ticks + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        t3 = t3.Add(toNow);
        // The month is prepended without padding while day, hour and minute are zero-padded, e.g.
        // March 5 at 14:30 gives 3月05日14:30.
        return t3.Month + t3.ToString("月dd日HH:mm");
    }

    public void setModelInfo(Proto.Proto50100156 data)
    {
        // Each cell is matched by role_id. The null check skips slots that never got data, so
        // model data for a role not on the team is ignored.
        if (cell1.data != null && cell1.data.role_id == data.role_id) cell1.setModel(data);
        if (cell2.data != null && cell2.data.role_id == data.role_id) cell2.setModel(data);
        if (cell3.data != null && cell3.data.role_id == data.role_id) cell3.setModel(data);
    }

    void countDown()
    {
        // The label shows count before it is decremented. Starting from 2 it shows 2, 1, then 0;
        // at 0 the button text switches and the timer stops, leaving count at -1.
        lblLeftTimes.text = string.Format("报名剩余时间：{0}", TimeTransform.getInstance().transSeconds6(count));

        if (count < 1)
        {//进入场景
            btnEntry.setText("进入场景");
            CancelInvoke();
        }
        count--;
    }


    void onCreate(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsCreateTeam"));
    }

    void onJoin(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsJoinTeam"));
    }

    void onEntry(GameObject g)
    {
        // The button's displayed text picks the action: the enter-scene label sends sPeakEnter and
        // any other text sends sPeakEnroll. The text set in setTeamInfo and countDown must
        // therefore stay identical to this literal.
        if (btnEntry.getText() == "进入场景")
            AppFacade.getInstance().SendNotification("sPeakEnter");
        else AppFacade.getInstance().SendNotification("sPeakEnroll");
    }

    void onDissolve(GameObject g)
    {
        AppFacade.getInstance().SendNotification("sPeakDissolutionTeam");
    }

    void onQuit(GameObject g)
    {
        AppFacade.getInstance().SendNotification("sPeakExitTeam");
    }

    void openDesc(GameObject g)
    {
        IntroduceWindow.getInstance(LanUtil.getValue("101040"), -1).show();
    }
}
