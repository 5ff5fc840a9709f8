/*
 * Handles the boss feature's server traffic and the local data it feeds. The constructor takes the
 * default connection and registers two message listeners. On error code 0, each listener
 * deserializes the body, copies every boss entry into a ProtoBossVO, stores the list in InfoVO and
 * sends a notification so the view updates. The s-methods, called from BossCommand, send requests
 * or relay state. rEnterBossPage1 lets locally built lists follow the same notification path as
 * server data.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using Proto;
using AssemblyCSharp;

public class BossProxy : Proxy 
{
	public new static string NAME = "BossProxy";
    /// <summary>
    /// Used by every send method; fetched once in the constructor.
    /// </summary>
    private IConnection con;
    
    public BossProxy() : base(BossProxy.NAME)
    {
        con = ConnectionManager.getConnection("default");
        // Listeners are added in the constructor, so they are active from the moment the proxy is
        // created.
        MsgUtil.addEventListener("50401102", new MsgUtil.funcDelegate(rEnterBossPage));
        MsgUtil.addEventListener("80401101", new MsgUtil.funcDelegate(rMainPage));
    }

    /// <summary>
    /// A nonzero error code leaves everything untouched. Otherwise SpecialList is cleared and
    /// rebuilt from boss_info, an open BossInfoPanel redraws, and sOwnerPanel true goes through
    /// BossCommand to sScenePanel, which creates or updates the scene panel.
    /// </summary>
    public void rMainPage(object evt)
    {
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            InfoVO.Instance.SpecialList = null;
            Hashtable info = new Hashtable();
            info.Add("first", true);
            info.Add("floor", 0);
            Proto50401102 boss_fmt = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50401102)) as Proto50401102;
            List<ProtoBossVO> proto_list = new List<ProtoBossVO>();
            // One ProtoBossVO per boss_info entry, in the same order. born_point goes to vec2pos
            // and left_times to lefttime.
            for (int key = 0; key < boss_fmt.boss_info.Count; key++)
            {
                ProtoBossVO protoBossVO = new ProtoBossVO();
                protoBossVO.aim_role = boss_fmt.boss_info[key].aim_role;
                protoBossVO.born_time = boss_fmt.boss_info[key].born_time;
                protoBossVO.BossId = boss_fmt.boss_info[key].boss_id;
                protoBossVO.BossSort = boss_fmt.boss_info[key].boss_sort;
                protoBossVO.floor = boss_fmt.boss_info[key].floor;
                protoBossVO.last_role_id = boss_fmt.boss_info[key].last_role_id;
                protoBossVO.last_role_name = boss_fmt.boss_info[key].last_role_name;
                protoBossVO.scene_id = boss_fmt.boss_info[key].scene_id;
                protoBossVO.vec2pos = boss_fmt.boss_info[key].born_point;
                protoBossVO.lefttime = boss_fmt.boss_info[key].left_times;
                proto_list.Add(protoBossVO);
            }
            InfoVO.Instance.SetSpecialList(proto_list);
            // BossInfoPanel redraws only if it is currently open.
            if (BossInfoPanel.instance != null)
            {
                BossInfoPanel.instance.updateBossInfo();
            }

            AppFacade.getInstance().SendNotification("sOwnerPanel", true);
        }
    }

    /// <summary>
    /// On error code 0, the full list replaces AllList and rEnterBossPage is sent with floor set to
    /// BossMainWindow.currentSelect, so the window opens the tab it last saved. Any other error
    /// code keeps the old AllList.
    /// </summary>
    public void rEnterBossPage(object evt)
    {
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            InfoVO.Instance.AllList = null;
            Hashtable info = new Hashtable();
            info.Add("first", true);
            info.Add("floor",BossMainWindow.currentSelect);
            Proto80401101 boss_fmt = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80401101)) as Proto80401101;
            List<ProtoBossVO> proto_list = new List<ProtoBossVO>();
            for (int key = 0; key < boss_fmt.boss_info.Count; key++)
            {
                ProtoBossVO protoBossVO = new ProtoBossVO();
                protoBossVO.aim_role = boss_fmt.boss_info[key].aim_role;
                protoBossVO.born_time = boss_fmt.boss_info[key].born_time;
                protoBossVO.BossId = boss_fmt.boss_info[key].boss_id;
                protoBossVO.BossSort = boss_fmt.boss_info[key].boss_sort;
                protoBossVO.floor = boss_fmt.boss_info[key].floor;
                protoBossVO.last_role_id = boss_fmt.boss_info[key].last_role_id;
                protoBossVO.last_role_name = boss_fmt.boss_info[key].last_role_name;
                protoBossVO.scene_id = boss_fmt.boss_info[key].scene_id;
                protoBossVO.vec2pos = boss_fmt.boss_info[key].born_point;
                protoBossVO.lefttime = boss_fmt.boss_info[key].left_times;
                // Unlike rMainPage, this path also copies is_pack_full into packenough.
                protoBossVO.packenough = boss_fmt.boss_info[key].is_pack_full ;
                proto_list.Add(protoBossVO);
            }
            InfoVO.Instance.SetAllInfo(proto_list);
            // The window unboxes info["floor"] as an int to choose the tab, so it must stay an int
            // here.
            AppFacade.getInstance().SendNotification("rEnterBossPage", info);
        }
    }
    //进入世界BOSS界面
    public void sEnterBossPage()
    {
        // The request carries no fields besides its command id.
        BaseCmd info = new BaseCmd(10401102);
        con.sendMsg<BaseCmd>(info);
    }
    public void sCreatePanel(bool b)
    {
        // b goes straight to FubenPanel.GongBoss, while TopRightPanel.IsOpen and the hideTaskTeam
        // body get its inverse. So true sets IsOpen to false before OpenActivityPanel runs.
        FubenPanel.instance.GongBoss(b);
        TopRightPanel.instance.IsOpen = !b;
        TopRightPanel.instance.OpenActivityPanel();
        AppFacade.getInstance().SendNotification("hideTaskTeam", !b);
    }
    //主界面世界boss
    public void sScenePanel(bool b)
    {
        // True reuses the existing BossScenePanel or creates one under the main panel at (0, -18),
        // then points it at FightConfig.selectedId; an id of 0 clears the killer. False removes
        // the panel through Clean.
        if (b)
        {
            if (BossScenePanel.instance == null)
            {
                BossScenePanel.instance = UICreate.create<BossScenePanel>(DataUtils.getMainPanelGo, 0, -18, 0);
            }
            BossScenePanel.instance.updateBossKillerInfoByBossID(FightConfig.selectedId);
        }
        else
        {
            if (BossScenePanel.instance != null)
                BossScenePanel.instance.Clean();
        }
    }
    public void sEnterScene(Hashtable hs)
    {
        Proto10401101 floor_fmt = new Proto10401101();
        // hs must hold int values under "floor" and "boss_sort"; a missing key or another type
        // makes the unboxing cast throw.
        floor_fmt.floor = (int) hs["floor"];
        floor_fmt.boss_sort = (int)hs["boss_sort"];
        con.sendMsg<Proto10401101>(floor_fmt);
    }
    public void sBossData(int name)
    {
        // Nothing goes to the server: the int is sent back as rBossData, and the mediator hands it
        // to the window's selected tab.
        AppFacade.getInstance().SendNotification("rBossData", name);
    }
    public void sMemberManager(int pageNow)
    {
        Proto10100614 msg = new Proto10100614();
        // The page index is sent as given; no range check happens here.
        msg.page_index = pageNow;
        con.sendMsg<Proto10100614>(msg);
    }
    /// <summary>
    /// Builds two fixed floor-0 records without contacting the server and hands them to
    /// rEnterBossPage1, which publishes them the same way as server data.
    /// </summary>
    public void TestRefresh()
    {
        List<ProtoBossVO> proto_list = new List<ProtoBossVO>();
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch(i)
            {
                case 0:
                    vo.BossSort =502000002;
                    vo.floor = 0;
                    vo.BossName = "12";
                    vo.is_deleter = true;
                    vo.born_time = 90;
                    break;
                case 1:
                    vo.BossSort = 502000003;
                    vo.floor = 0;
                    vo.BossName = "34";
                    vo.is_deleter = true;
                    vo.born_time = 90;
                    break;
            }
            proto_list.Add(vo);
        }
        rEnterBossPage1(proto_list);
        
    }
    /// <summary>
    /// Always targets floor 0 with first set to true, whatever currentSelect holds. It stores the
    /// list with SetAllInfo and sends rEnterBossPage, so the window follows the same path as for a
    /// server reply.
    /// </summary>
    public void rEnterBossPage1(List<ProtoBossVO> proto_list)
    {
      
        Hashtable info = new Hashtable();
        info.Add("first", true);
        info.Add("floor", 0);
        InfoVO.Instance.SetAllInfo(proto_list);
        AppFacade.getInstance().SendNotification("rEnterBossPage", info);
    }
    /// <summary>
    /// Builds 19 local records and publishes them through rEnterBossPage1, so the window opens
    /// floor 0. Nine are on floor 0, named Name0 to Name8, then two per floor for floors 1 to 5,
    /// named Name0 and Name1. All have born_time 30 and BossId 123.
    /// </summary>
    public void sEnterBossPage1()
    {
        List<ProtoBossVO> proto_list = new List<ProtoBossVO>();
        for (int i = 0; i < 9; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506001001;
                    vo.born_time =30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 1:
                    vo.BossSort = 506001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
                case 2:
                    vo.BossSort = 506001003;
                    vo.born_time = 30;
                    vo.scene_id = 2;
                    vo.BossId = 123;
                    break;
                case 3:
                    vo.BossSort = 506002001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 4:
                    vo.BossSort = 506002002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
                case 5:
                    vo.BossSort = 506002003;
                    vo.born_time = 30;
                    vo.scene_id = 2;
                    vo.BossId = 123;
                    break;
                case 6:
                    vo.BossSort = 503001001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 7:
                    vo.BossSort = 503001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
                case 8:
                    vo.BossSort = 503001003;
                    vo.born_time = 30;
                    vo.scene_id = 2;
                    vo.BossId = 123;
                    break;
            }

            // The name comes from the loop index, so names repeat across floors.
            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 0;
            proto_list.Add(vo);
        }
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506001001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 1:
                    vo.BossSort = 506001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
            }

            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 1;
            proto_list.Add(vo);
        }
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506001001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 1:
                    vo.BossSort = 506001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
            }

            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 2;
            proto_list.Add(vo);
        }
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506001001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 1:
                    vo.BossSort = 506001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
            }

            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 3;
            proto_list.Add(vo);
        }
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506001001;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    break;
                case 1:
                    vo.BossSort = 506001002;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    break;
            }

            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 4;
            proto_list.Add(vo);
        }
        for (int i = 0; i < 2; i++)
        {
            ProtoBossVO vo = new ProtoBossVO();
            switch (i)
            {
                case 0:
                    vo.BossSort = 506004007;
                    vo.born_time = 30;
                    vo.scene_id = 0;
                    vo.BossId = 123;
                    // Only the floor-5 records set color, both to 4.
                    vo.color = 4;
                    vo.floor = 5;
                    break;
                case 1:
                    vo.BossSort = 506004006;
                    vo.born_time = 30;
                    vo.scene_id = 1;
                    vo.BossId = 123;
                    vo.color = 4;
                    vo.floor = 5;
                    break;
            }

            vo.BossName = string.Format("Name{0}", i);
            vo.floor = 5;
            proto_list.Add(vo);
        }
        rEnterBossPage1(proto_list);
    }
}
