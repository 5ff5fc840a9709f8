/*
 * Draws one kill record as a list cell: a background, the last kill time, the name, a stats line,
 * a head icon that opens a chat menu, and a button to go after the player. Start builds the
 * widgets and then calls SetData, which fills them from data. The text template depends on the
 * record window's selected tab.
 */
using UnityEngine;
using AssemblyCSharp;

public class VendettaRecordListCell:MonoBehaviour
{
    private UIAtlasSimpleBg cellBg;
    private UISprite playerHeadIcon;
    private Button btn;
    private UILabel lblKillInfo;
    private UILabel lblPlayerName;
    private UILabel lblLastDeadTime;
    public Proto.ProtoKiller data;
    private int flag;

    void Start()
    {
        cellBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shushan", "cellBg", "uiatlas"), 0, 0, 319, 112);
        cellBg.depth = 0;

        lblLastDeadTime = UICreate.createLabel(gameObject, "", -135, 40, 100, 30, 20);
        lblLastDeadTime.depth = 1;
        lblLastDeadTime.color = Color.red;

        lblPlayerName = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        lblPlayerName.depth = 1;
        lblPlayerName.pivot = UIWidget.Pivot.Center;
        lblPlayerName.transform.localPosition = new Vector3(2, 38);
        lblPlayerName.effectStyle = UILabel.Effect.None;

        lblKillInfo = UICreate.createLabel(gameObject, "", -75, -13, 100, 30, 20);
        lblKillInfo.spacingY = 2;
        lblKillInfo.depth = 1;
        lblKillInfo.effectStyle = UILabel.Effect.None;

        btn = UICreate.createButton(gameObject, LanUtil.getValue(106108), 105, -25, 125, 60, 24);
        btn.setDepth(1);
        SetData();
    }

    public void SetData()
    {
        if (data == null) return;
        // Tab 0 uses text id 106106 and tab 1 uses 106107, each formatted with fight force, level
        // and kill times.
        flag = VendettaRecordWindow.selectedTabIndex;
        lblLastDeadTime.text = data.kill_tick;
        lblPlayerName.text = "[044d83]"+data.role_name+"[-]";
        lblKillInfo.text = string.Format(LanUtil.getValue(106106 + flag), data.fight_force, data.role_level, data.kill_times);
        // A player who is not in the scene gets a disabled button with other text; otherwise the
        // button goes after the player.
        if (data.is_in_scene==0)
        {
            btn.enable = false;
            btn.setText(LanUtil.getValue(106109));
        }
        else
        btn.onClick = LeaveForKill;

        // The head sprite name is built from the role's sex.
        string url = string.Format("u{0}_f", data.role_sex);
        // The icon is created once; later calls only change its sprite.
        if (playerHeadIcon == null)
        {   
            playerHeadIcon = UICreate.createUISprite(gameObject, url, -110, -14, OnPlayerHeadIconClick, MyUISettings.atlas3);
            playerHeadIcon.depth = 1;
            playerHeadIcon.SetDimensions(60, 60);
        }
        else playerHeadIcon.spriteName = url;
    }

    public void OnPlayerHeadIconClick(GameObject go)
    {       
        AudioUtil.playClickBtnSound();
        MenuListVO vo = new MenuListVO();
        vo.roleID = data.role_id;
        vo.roleName = data.role_name;
        vo.roleLevel = data.role_level;        
        MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_CHAT, vo);
    }

    public void LeaveForKill(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        // The target has to be a thing loaded in the current scene; otherwise an alert is shown.
        ThingPlayer p = ThingUtil.getThingById(data.role_id);
        if (p == null)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(101812));
        }
        else
        {
            // Sends 'menuOpen' for the record window, then turns off auto-selection, targets the
            // player and moves toward them in fight mode.
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("VendettaRecord", 0, 2));
            GameWorld.isAutoSelectThing = false;
            GlobalVar.player.clickThing(p);
            RolePlayer.getInstance().moveToObject(p, RolePlayer.FIGHT);
        }
    }

    private void OnDestroy()
    {
        if (cellBg != null)
        {
            cellBg.Clean();
            cellBg = null;
        }
    }
}
