/*
 * One slot in a team panel. A filled slot shows a member's name, combat power and 3D model; an
 * empty slot shows a plus button and a count bubble of apply_amount, both to the leader only.
 * setHasMember and setData store their state, and it is applied once Start has built the widgets,
 * so either may be called earlier. setData asks for the member's full info through "sGetOtherInfo"
 * when the role changes, and setModel turns a Proto50100156 into a rendered player model. Clicking
 * the name area opens a context menu and starts a poll that hides the panel's models while the
 * other-player info module is open.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class PeakTeamCell : MonoBehaviour 
{
    ModelPlayer playerModel;
    private UILabel lblTeamName;
    private UILabel lblTeamBattle;
    private UILabel lblTips;

    private UISprite teamIcon;
    private UISprite tipsIcon;
    private UISprite plusIcon;
    private GameObject model;
    /// <summary>
    /// Defaults to true, so a cell that never gets a setHasMember call shows the member widgets.
    /// </summary>
    private bool hasMember = true;
    public bool isLeader = false;
    /// <summary>
    /// Read by setHasMember, setData and initUI. It must be set before those run for the bubble to
    /// show the current count.
    /// </summary>
    public int apply_amount = 0;
    public ProtoRoleInfo data;

    void Start()
    {
        initUI();
    }

    void initUI()
    {
        name = "PeakTeamCell";
        UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "stone", "uiatlas"), 0, 85, 1, 1);
        teamIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "team", "uiatlas"), -58, 364, 1, 1);
        tipsIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "tips", "uiatlas"), 56, 325, 1, 1);
        plusIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "+", "uiatlas"), 0, 230, 1, 1);
        lblTips = UICreate.createNormalLabel(tipsIcon.gameObject, apply_amount.ToString(), -7, 10, 100, 30, 25, 1);
        plusIcon.gameObject.SetActive(false);
        lblTeamName = UICreate.createNormalLabel(gameObject, "", -37, 384, 150, 30, 20, 1);
        lblTeamBattle = UICreate.createNormalLabel(gameObject, "", -37, 360, 150, 30, 20, 1);

        UIEventListener evt = UIEventListener.Get(plusIcon.gameObject);
        evt.onClick = plus;
        // The colliders let the UIEventListener handlers receive clicks; the plus button's hit
        // area is 99 by 80.
        BoxCollider bc = plusIcon.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(99, 80, 0);

        evt = UIEventListener.Get(lblTeamBattle.gameObject);
        evt.onClick = onMenu;
        bc = lblTeamBattle.gameObject.AddComponent<BoxCollider>();
        // The collider sits 121 units below the power label and is 283 tall, so clicks across that
        // larger area under the label open the menu as well.
        bc.center = new Vector3(21, -121, 0);
        bc.size = new Vector3(143, 283, 0);

        // setHasMember and setData may be called before Start. Here the UI catches up with the state
        // they stored.
        setHasMember(hasMember);
        if (data != null)
        {
            setData(data);
        }
    }

    /// <summary>
    /// Before initUI has run, only the flag is stored, and initUI applies it later. Marking the
    /// slot empty clears data, so the next setData asks for info again, and it destroys the model.
    /// </summary>
    public void setHasMember(bool b)
    {
        hasMember = b;       
        if (lblTeamName == null)
            return;
        if (!b)
        {
            data = null;
        }
        lblTeamName.gameObject.SetActive(b);
        lblTeamBattle.gameObject.SetActive(b);
        teamIcon.gameObject.SetActive(b);
        // For a leader with an empty slot and apply_amount 2, both the bubble and the plus button
        // show. With apply_amount 0, only the plus button shows.
        tipsIcon.gameObject.SetActive(!b && PeakVSData.isLeader && apply_amount != 0);
        plusIcon.gameObject.SetActive(!b && PeakVSData.isLeader);
        lblTips.text = apply_amount.ToString();

        if (!b && model != null)
        {
            Destroy(model);
        }
    }

    public void setData(Proto.ProtoRoleInfo info)
    {
        // Info is requested only when the role differs from the stored one, so repeated updates
        // for the same member send nothing.
        if (data == null || data.role_id != info.role_id)
        {
            // PureMVC delivers SendNotification synchronously, so these static fields hold the
            // request only while it is being handled. Resetting them to 0 right after keeps them
            // from reaching later requests.
            OtherPlayerData.op_Type = 2;
            OtherPlayerData.currentWantLookRoleID = info.role_id;
            AppFacade.getInstance().SendNotification("sGetOtherInfo");
            OtherPlayerData.op_Type = 0;
            OtherPlayerData.currentWantLookRoleID = 0;

            // The old member's model is removed so it does not stay on screen while the new info
            // loads.
            if(model!=null)
                Destroy(model);
        }
        data = info;

        // Before Start has built the widgets, the call ends after storing info; initUI calls
        // setData again with it.
        if (teamIcon == null)
            return;
        teamIcon.gameObject.SetActive(isLeader);
        lblTips.text = apply_amount.ToString();
        lblTeamName.text = info.role_name;
        lblTeamBattle.text = "战力:" + info.role_force;
    }

    /// <summary>
    /// Equipment and fashion entries are added only for non-zero item IDs. talismanGrade is
    /// mw_rank_lvl / 10 + 1, so 37 gives 4 and 0 gives 1.
    /// </summary>
    public void setModel(Proto50100156 infoData)
    {
        UsData data = new UsData();
        data.career = infoData.career;
        data.IsUI = true;
        data.srcCid = AnUtil.getUserCId(infoData.career, infoData.sex);
        data.category = "roles";
        data.nickname = "";
        data.hp = 1;
        data.kind = AnKind.USER;
        data.wingId = infoData.top_wing_id;
        data.wingLvl = infoData.top_wing_level;
        data.talismanId = infoData.mw_id;
        data.talismanGrade = infoData.mw_rank_lvl / 10 + 1;
        data.allIntensifyLvl = infoData.equip_refine_view_index;
        if (infoData.clothes != 0)
        {
            EquipVO vo = new EquipVO();
            vo = vo.getInstanceEquipVo(vo, infoData.clothes.ToString());
            data.equipList.Add(ToolUtil.PART_CLOTH, vo);
        }
        if (infoData.weapon != 0)
        {
            EquipVO vo = new EquipVO();
            vo = vo.getInstanceEquipVo(vo, infoData.weapon.ToString());
            data.equipList.Add(ToolUtil.PART_WEAPON, vo);
        }
        if (infoData.fashion_clothes != 0)
        {
            EquipVO vo = new EquipVO();
            vo = vo.getInstanceEquipVo(vo, infoData.fashion_clothes.ToString());
            data.fashionList.Add(ToolUtil.PART_CLOTH, vo);
        }
        if (infoData.fashion_weapon != 0)
        {
            EquipVO vo = new EquipVO();
            vo = vo.getInstanceEquipVo(vo, infoData.fashion_weapon.ToString());
            data.fashionList.Add(ToolUtil.PART_WEAPON, vo);
        }

        // The model container object is reused across calls, but a new ModelPlayer is initialized
        // into it each time.
        if (model == null)
            model = UICreate.createGameObject(gameObject, 0, 0, 0);
        playerModel = new ModelPlayer();
        // Careers below 3 are placed at height 104, and all others at 90.
        if(data.career<3)
            playerModel.init(model, new Vector3(0, 104, -200), new Vector3(0, 180, 0), data, null, 1.2f);
        else
            playerModel.init(model, new Vector3(0, 90, -200), new Vector3(0, 180, 0), data, null, 1.2f);
        playerModel.updateBody(data);
    }

    private void onMenu(GameObject g)
    {
        // Clicking your own slot opens no menu.
        if (data.role_id == GlobalVar.player.data.roleId)
            return;
        MenuListVO vo = new MenuListVO();
        vo.roleID = data.role_id;
        vo.roleName = data.role_name;       
        vo.type = 1;
        vo.roleLevel = data.role_level;

        if (PeakVSData.isLeader)
            MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_PEAK_VS_LEAdER, vo);
        else
            MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_PEAK_VS_TEAMER, vo);

        // A cell at x 326 shifts the menu right by 120 instead of 141.
        if (transform.localPosition.x == 326)
            MenuPopUpList.getInstance().gameObject.transform.localPosition = transform.localPosition + new Vector3(120, 161, -300);
        else
            MenuPopUpList.getInstance().gameObject.transform.localPosition = transform.localPosition + new Vector3(141, 161, -300);

        // Polls check every 0.5 seconds, starting after 0.5 seconds, for as long as the cell stays
        // active.
        InvokeRepeating("check", 0.5f, 0.5f);
    }

    /// <summary>
    /// The cell's grandparent must carry a MyTeamPanel. Its models are hidden while the
    /// otherPlayerInfo module exists and shown again otherwise. The polling stops once the cell is
    /// inactive in the hierarchy.
    /// </summary>
    private void check()
    {
        if (!gameObject.activeInHierarchy)
        {
            CancelInvoke();
            return;
        }
        if ((ModuleConfig.getInstance().getModule("otherPlayerInfo", false) != null))
        {
            transform.parent.parent.GetComponent<MyTeamPanel>().showModel(false);
        }
        else
        {
            transform.parent.parent.GetComponent<MyTeamPanel>().showModel(true);
        }
    }

    public void showModel(bool b)
    {
        if (model != null)
            model.SetActive(b);
    }

    private void plus(GameObject g)
    {
        // Only the leader's click opens the request menu; for other players the plus button does
        // nothing.
        if (PeakVSData.isLeader)
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRequest", 0, 0));
    }
}
