/*
 * Client-side PureMVC proxy for guild ("faction") features that pairs outgoing requests with the
 * server replies to them. The constructor takes the "default" connection and registers one handler
 * per reply id through MsgUtil. Public s-methods fill a Proto object, or a bare BaseCmd holding
 * only a numeric id, from their arguments or from static FactionUtil fields, then send it over
 * that connection. Most r-handlers cast the payload to ByteCode, act only when its error code is
 * 0, and unserialize the body into the matching Proto class. They then send facade notifications
 * carrying Hashtables or view-object lists, write shared static state (FactionUtil, PlayerData,
 * FECarData, WorldMapUtil), or drive UI singletons directly. Some flows rely on state kept from an
 * earlier call: the treasure-map item index stored by sUsetreasureMapGood, and the chat container
 * kept by sIsSameFaction.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
	class FactionProxy:PureMVC.Patterns.Proxy
	{
		/// <summary>
		/// Proxy name handed to the PureMVC base constructor. It is a public static field and can
		/// be reassigned, so it is not a compile-time constant.
		/// </summary>
		public static string NAME = "FactionProxy";
        /// <summary>
        /// Connection taken once in the constructor. Every send method in this class writes its
        /// request through it.
        /// </summary>
        private IConnection con;
        /// <summary>
        /// Chat container from the latest sIsSameFaction call. rIsSameFaction delivers its answer
        /// here, so only the most recent requester is remembered.
        /// </summary>
        UnifChatContainer _ucc;
		public FactionProxy():base(NAME)
		{

			// Assigned before any listener is registered. Handlers that send follow-up requests,
			// such as rEnterFactionProtect and rFactionChangeToLeager, therefore always find a
			// connection.
			con = ConnectionManager.getConnection("default");
			// Each string id is bound to a handler that receives the raw ByteCode as an object.
			// Requests and replies pair by id in this file: sHasFaction sends 10100622, and the
			// answer arrives on 50100622.
			MsgUtil.addEventListener ("50100622",new MsgUtil.funcDelegate(rHasFaction));//规则:是否有公会信息
			MsgUtil.addEventListener ("50100601",new MsgUtil.funcDelegate(rFactionList));//公会列表信息
			MsgUtil.addEventListener ("50100604",new MsgUtil.funcDelegate(rJoinInFaction));//请求加入公会
			MsgUtil.addEventListener ("50100605",new MsgUtil.funcDelegate(rCancelJoinInFaction));//撤消请求
			MsgUtil.addEventListener ("50100602",new MsgUtil.funcDelegate(rCreateFaction));//创建公会
			MsgUtil.addEventListener ("50100608",new MsgUtil.funcDelegate(rExitFaction));//退出公会
			MsgUtil.addEventListener ("50100624",new MsgUtil.funcDelegate(rGetFactionShopInfo));//获取商店信息
			MsgUtil.addEventListener ("50100625",new MsgUtil.funcDelegate(rExchange));//兑换
			MsgUtil.addEventListener ("50100627",new MsgUtil.funcDelegate(rSkill));//获取技能信息
            MsgUtil.addEventListener("50100614", new MsgUtil.funcDelegate(rMemberManager));//打开成员管理界面
			MsgUtil.addEventListener ("50100606",new MsgUtil.funcDelegate(rMyFaciton));//打开公会信息界面
			MsgUtil.addEventListener ("50100616",new MsgUtil.funcDelegate(rFactionPostManager));//职位管理
			MsgUtil.addEventListener ("50100617",new MsgUtil.funcDelegate(rLeaveFaction));//离开公会 开除指定成员
			MsgUtil.addEventListener ("50100618",new MsgUtil.funcDelegate(rFactionChangeToLeager));//会长授权
			MsgUtil.addEventListener ("50100621",new MsgUtil.funcDelegate(rFactionLog));//公会日志
			MsgUtil.addEventListener ("50100615",new MsgUtil.funcDelegate(rFactionAudit));//打开公会审核信息界面
			MsgUtil.addEventListener ("50100619",new MsgUtil.funcDelegate(rAcceptFactionAudit));//通过审核
			MsgUtil.addEventListener ("50100620",new MsgUtil.funcDelegate(rRejectFactionAudit));//拒绝审核
			MsgUtil.addEventListener ("50100628",new MsgUtil.funcDelegate(rUpgradeSkill));//升级技能
			MsgUtil.addEventListener ("50100613",new MsgUtil.funcDelegate(rDonate));//捐献
			MsgUtil.addEventListener ("50400301",new MsgUtil.funcDelegate(rFactionBonfire));//打开公会篝火广播

			MsgUtil.addEventListener ("50100633",new MsgUtil.funcDelegate(rCrystalFactionLIst));//公会水晶列表信息
			MsgUtil.addEventListener ("50400324",new MsgUtil.funcDelegate(rEnterOtherFaction));//进入其他公会返回
			//帮派争霸
			MsgUtil.addEventListener("80400331",new MsgUtil.funcDelegate(rFightResult));//战斗结果
			MsgUtil.addEventListener("80400332",new MsgUtil.funcDelegate(rAddFactionExp));//帮贡
			MsgUtil.addEventListener("80400333",new MsgUtil.funcDelegate(rAddFactionFightPlayerInfo));//队员列表
			MsgUtil.addEventListener("80400334",new MsgUtil.funcDelegate(rFactionFightState));//战斗状态
		    // Reply to sExitFactionFight, which sends id 10400304.
		    MsgUtil.addEventListener("50400304", new MsgUtil.funcDelegate(rExitFactionFight));
            MsgUtil.addEventListener("80400335", new MsgUtil.funcDelegate(rFactionActivity));
            MsgUtil.addEventListener("80400344", new MsgUtil.funcDelegate(rFactionState));
            MsgUtil.addEventListener("51400113", new MsgUtil.funcDelegate(rUsetreasureMapGood));
            MsgUtil.addEventListener("50400305", new MsgUtil.funcDelegate(rSelectedMapGood));
            MsgUtil.addEventListener("80400345", new MsgUtil.funcDelegate(rDonateTip));
            // Reply to sServerTime, which sends id 10400004.
            MsgUtil.addEventListener("50400004", new MsgUtil.funcDelegate(rServerTime));
            // Reply to sRename, which sends Proto11400121.
            MsgUtil.addEventListener("51400121", new MsgUtil.funcDelegate(rRename));
            // Reply to sFECarPosition, which sends id 10400325. rFECarPosition acts on both
            // success and failure codes.
            MsgUtil.addEventListener("50400325", new MsgUtil.funcDelegate(rFECarPosition));
            MsgUtil.addEventListener("50100631", new MsgUtil.funcDelegate(rSalary));
            MsgUtil.addEventListener("50100626", new MsgUtil.funcDelegate(rFacitonDonation));
            //接收开始战斗
            MsgUtil.addEventListener("80400353", new MsgUtil.funcDelegate(rFactionFightAlert));
            // Registered next to the alert id above. Both handlers check only the error code and
            // ignore the body.
            MsgUtil.addEventListener("80400354",new MsgUtil.funcDelegate(rFactionFight));
            //帮派活动倒计时
            MsgUtil.addEventListener("80400366", new MsgUtil.funcDelegate(rFactionCountDown));
            //帮派宝河
            MsgUtil.addEventListener("50100641",new MsgUtil.funcDelegate(rFactionProtectWinInfo));
            MsgUtil.addEventListener("80400356",new MsgUtil.funcDelegate(rFactionProtectFightInfo));
            MsgUtil.addEventListener("80400355",new MsgUtil.funcDelegate(rFactionProtectRank));
            MsgUtil.addEventListener("50100644",new MsgUtil.funcDelegate(rFactionProtectWinRank));
            MsgUtil.addEventListener("50100643", new MsgUtil.funcDelegate(rEnterFactionProtect));
            //接收技能buff
            MsgUtil.addEventListener("80400357", new MsgUtil.funcDelegate(rBuffEvent));
            MsgUtil.addEventListener("80400358", new MsgUtil.funcDelegate(rEffectDisper));

            MsgUtil.addEventListener("50400322", new MsgUtil.funcDelegate(rFactionExpressInformation));
            //圣焰
            MsgUtil.addEventListener("80400369", rFactionHolyFlame);

            MsgUtil.addEventListener("50100648", rIsSameFaction);
		}

        /// <summary>
        /// Error code 0 triggers the effect. The message body is never read.
        /// </summary>
        private void rEffectDisper(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                FactionUtil.playProtectUpEffect();
            }

        }
        private void rBuffEvent(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400357 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400357)) as Proto80400357;
                // The buff id is converted to a string because the boss-skill tip looks up its
                // text by string key.
                WorldBossUtil.showBossSkillTip(pt.buff_id.ToString() );
            }
        }
        /// <summary>
        /// 进入帮派活动宝河
        /// </summary>
        /// <param name="bc"></param>
        private void rEnterFactionProtect(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Opens the activity module, then immediately asks whether the protect event is
                // open. rFactionProtectWinInfo handles that answer.
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", -1, 2, null));//类型 选中页数 几级菜单
           sFactionProtectWinInfo();
            }
        }

        /// <summary>
        /// Converts the ranking into RankInfoVO objects: rank, name and resource value. It
        /// publishes them under "rFactionProtectRank", a name different from this handler's own. An
        /// empty role_set still sends an empty list.
        /// </summary>
        private void rFactionProtectWinRank(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100644 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100644)) as Proto50100644;
                List<object> _list = new List<object>();

                RankInfoVO vo;
                ProtoLWarItem temp;
                int len = pt.role_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.role_set[i];
                    vo = new RankInfoVO();
                    vo.lastRankHang = temp.item_rank;
                    vo.rankName=temp.item_name;
                    vo.rankFighting=temp.item_resource;
                    _list.Add(vo);
                }                
                AppFacade.getInstance().SendNotification("rFactionProtectRank", _list);

            }
        }

        private void rFactionProtectRank(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400355 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400355)) as Proto80400355;
                // The body is unserialized first. When the rank panel is not open, the reply is
                // discarded and nothing else happens.
                if (FubenRankPanel.instance == null) return;
                FubenRankPanel.instance.setRankType("all_data");
                FubenRankPanel.instance.setTitle(LanUtil.getValue(104828), LanUtil.getValue(104836), LanUtil.getValue(105520));
                // Unity colors use 0–1 fractions. 24/255 is about 0.094, and 0 / 255 is integer
                // division giving 0, so the title color is (0.094, 1, 0).
                FubenRankPanel.instance.setTitleText(LanUtil.getValue(100690), new Color(24.0f / 255, 255.0f / 255, 0 / 255));

                List<object> _list = new List<object>();

                FubenRankVo vo;
                ProtoLWarItem temp;
                int len = pt.role_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.role_set[i];
                    vo = new FubenRankVo();
                    vo.index = temp.item_rank;
                    vo.name = temp.item_name;
                    vo.value = temp.item_resource.ToString() ;
                    vo.px = temp.pixel_x;
                    vo.py = temp.pixel_y;
                    // The player's own row is found by comparing the name with the local nickname.
                    // That row is drawn green and copied into the bottom line using color markup
                    // tags. If the player is not listed, the bottom text is not set here.
                    if (vo.name == PlayerData.getInstance().data.nickname)
                    {
                        vo.indexColor = Color.green;
                        vo.valueColor = Color.green;
                        vo.nameColor = Color.green;
                        FubenRankPanel.instance.setBottomText("[00ff00]"+vo.index.ToString()+"[-]", "[00ff00]" + vo.name + "[-]", "[00ff00]" + vo.value.ToString() + "[-]");//自己排名
                    }
                    else
                    {
                        vo.indexColor = Color.white;
                        vo.valueColor = Color.white;
                        vo.nameColor = Color.white;
                    }
                    // The league id of each row is kept so the panel can act on a specific
                    // faction.
                    vo.factionId = temp.league_id;
                    _list.Add(vo);
                }
                FubenRankPanel.instance.setData(_list);

            }
        }
        //帮派宝河派别
        private void rFactionProtectFightInfo(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400356 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400356)) as Proto80400356;
               
                // A stage_state of 1 shows the start countdown image for left_time. Any other
                // value shows the tip panel with a wave string: cur_wave 3 and total_wave 10 give
                // "3/10".
                if (pt.stage_state == 1)
                {
                    ImageOperaAlert.getInstance().setData(pt.left_time, UrlManager.GetImagesPath("activity/wordBossBegin.png"), 150, 44, true);
                   
                }
                else {
                    FactionProtectTipPanel.getInstance().setData(pt.left_time, pt.cur_wave + "/" + pt.total_wave, pt.pass_count.ToString() ,pt.open_mode);
                }
               
                
            }
        }
        /// <summary>
        /// Requests one page of the crystal faction list. rCrystalFactionLIst forwards the raw
        /// reply object without converting it.
        /// </summary>
        public void sCrystalFactionList(int page)
        {
            Proto10100633 pt = new Proto10100633();
            pt.page_index = page;
            con.sendMsg(pt);
        }
        /// <summary>
        /// 申请水晶狩猎 外部场景英雄榜
        /// </summary>
        public void sFactionProtectOutSideRank()
        {
            // Bare command with no fields. Its id pairs with the rFactionProtectWinRank
            // registration (50100644).
            BaseCmd pt = new BaseCmd(10100644);   
            con.sendMsg(pt);
        }
        /// <summary>
        /// 请求开启水晶狩猎
        /// </summary>
        /// <param name="mode">水晶狩猎模式</param>
        public void sOpenFactionProtect(int mode)
        {
            // Its reply id is not registered in this constructor.
            Proto10100642 pt = new Proto10100642();
            pt.open_mode = mode;
            con.sendMsg(pt);       
        }
        /// <summary>
        /// 报名进入水晶狩猎
        /// </summary>
        public void sEnterFactionProtect()
        {
            // rEnterFactionProtect handles the success reply.
            BaseCmd pt = new BaseCmd(10100643);
            con.sendMsg(pt);
             
        }
        private void rFactionProtectWinInfo(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100641 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100641)) as Proto50100641;
                // Notification payload keys are "state" (open_state) and "mode" (open_mode).
                // Values are boxed ints taken straight from the reply.
                Hashtable _ht = new Hashtable();
                _ht["state"] = pt.open_state;
                _ht["mode"] = pt.open_mode;
                AppFacade.getInstance().SendNotification("rFactionProtectWinInfo", _ht);
              
               
            }
        }
        /// <summary>
        /// 申请是否开启水晶狩猎
        /// </summary>
        public void sFactionProtectWinInfo()
        {
            // Also sent automatically by rEnterFactionProtect after a successful entry.
            BaseCmd pt = new BaseCmd(10100641);
            con.sendMsg(pt);
        }

        /// <summary>
        /// rFactionExpressInformation receives the paged answer.
        /// </summary>
        public void sFactionExpressRankInfo(int page){
            Proto10400322 pt = new Proto10400322();
            pt.page_index = page;
            con.sendMsg(pt);
        }
        
        private void rFactionExpressInformation(object obj)
        {
            if (((ByteCode)obj).getErrorCode() == 0)
            {
                Proto50400322 pt = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto50400322)) as Proto50400322;
                //发送总页数
                FactionExpressUtil.allPage = pt.total_page;
                FactionExpressUtil.currPage = pt.page_index;
                //发送车辆信息
                Hashtable _hashtable = new Hashtable();
                List<object> _list = new List<object>();
                FECarInfoListVO vo;

                // Each ranking item's fields are copied one-for-one into FECarInfoListVO.
                ProtoLWarItem temp;//和跨服战的协议一样
                int len = pt.rank_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.rank_set[i];
                    vo = new FECarInfoListVO();
                    vo.item_rank = temp.item_rank;
                    vo.item_name = temp.item_name;
                    vo.item_resource = temp.item_resource;
                    vo.pixel_x = temp.pixel_x;
                    vo.pixel_y = temp.pixel_y;
                    vo.league_id = temp.league_id;
                    _list.Add(vo);
                }
                _hashtable["rank_set"] = _list;
                // left_time travels beside the list in the same Hashtable.
                _hashtable["left_time"] = pt.left_time;
                AppFacade.getInstance().SendNotification("r_FERankInfo", _hashtable);
            }
        }

        private void rFactionFight(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Error code 0 is the only condition checked; the body is ignored.
                FactionUtil.showEnterFight();
            }
        }

        private void rFactionFightAlert(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                FactionUtil.showAlertFight();
            }
        }

        /// <summary>
        /// Asks for the remaining donation allowance. rFacitonDonation handles the reply.
        /// </summary>
        public void sDonateLeft() {
            BaseCmd pt = new BaseCmd( 10100626);
            con.sendMsg( pt);
        }

        private void rFacitonDonation(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100626 pt=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto50100626)) as Proto50100626;
                // Remaining amount = total allowed minus amount already given. For example,
                // total_copper 1000 and copper 300 give 700. The same is done for gold.
                FactionUtil.donateCopperLeft = pt.total_copper - pt.copper;
                FactionUtil.donateGlodLeft = pt.total_gold - pt.gold;
                FactionUtil.toalGlod = pt.total_gold;
                FactionUtil.toalCopper = pt.total_copper;
                // The notification carries no payload, so listeners read the values just stored in
                // FactionUtil.
                AppFacade.getInstance().SendNotification("rDonateLeft");
            }
        }

        private void rSalary(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100692));
                // After salary is collected, isGetSalary is true and the notification carries 0.
                // That matches rMyFaciton, where have_salary 0 also yields isGetSalary true.
                FactionUtil.isGetSalary = true;
                AppFacade.getInstance().SendNotification("rSalaryFaction", 0);
            }
        }

        public void sSalary() {
            BaseCmd pt = new BaseCmd(10100631);
            con.sendMsg( pt);
        }

        /// <summary>
        /// Bare command. No reply id for it is registered in this class.
        /// </summary>
        public void sEnterGuard() {
            BaseCmd pt = new BaseCmd(10400319);
            con.sendMsg( pt);
        }

        private void rServerTime(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
            }
        }

    	public void sServerTime(){
            BaseCmd pt = new BaseCmd(10400004);
            con.sendMsg( pt);
    	}

    	private void rDonateTip(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400345 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400345)) as Proto80400345;
                // The localized text is a format string; add_contri fills its first placeholder.
                OperateAlert.getInstance().show(string.Format(LanUtil.getValue(100693), pt.add_contri));
            }
        }

		private void rSelectedMapGood(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                FactionUtil.removeTreasureEffect();
            }
		}

        /// <summary>
        /// Must follow sUsetreasureMapGood, which stores treasureMapItemIndex, and requires
        /// FactionUtil.treasureEndPoint to be set. Coordinates are truncated by the int cast, so
        /// 120.7 becomes 120. The scene id is fixed at 10300.
        /// </summary>
        public void sSelectedtreasureMap() {
            Proto10400305 pt = new Proto10400305();
            pt.index = FactionUtil.treasureMapItemIndex;
            pt.scene_id = 10300;
            pt.coord_x = (int)FactionUtil.treasureEndPoint.x;
            pt.coord_y = (int)FactionUtil.treasureEndPoint.y;
            con.sendMsg( pt);
        }

        public void sFactionAccept() {
            Proto10100632 pt = new Proto10100632();
            // Sends the auto-accept settings held in FactionUtil, which rFactionAudit loads. The
            // bool goes out as 1 or 0.
            pt.accept_force = FactionUtil.autoAcceptFighting;
            pt.auto_accept = FactionUtil.isAutoAccept ? 1 : 0;
            con.sendMsg( pt);
        }

        public void sFinishtreasureMap() {
            Proto11400114 pt = new Proto11400114();
            // Reuses the item index remembered by sUsetreasureMapGood, so that call must come
            // first.
            pt.index = FactionUtil.treasureMapItemIndex;
            con.sendMsg( pt);
        }

        /// <summary>
        /// 使用宝图
        /// </summary>
        public void sUsetreasureMapGood(int index)
        {
            // Stored before sending so later select and finish requests refer to the same map
            // item.
            FactionUtil.treasureMapItemIndex = index;
            Proto11400113 pt = new Proto11400113();
            pt.index = index;
            con.sendMsg( pt);
        }

        private void rUsetreasureMapGood(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto51400113 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400113)) as Proto51400113;
                // Opens the pack module, then hands the map id, count, state and coordinates to
                // the treasure map window as Hashtable entries.
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", -1, 2, null));//类型 选中页数 几级菜单
                int id = pt.map_index;
                int counts = pt.map_count;
                int state = pt.state;
                int px = pt.coord_x;
                int py = pt.coord_y;
                Hashtable _ht = new Hashtable();
                _ht["id"] = id;
                _ht["counts"] = counts;
                _ht["state"] = state;
                _ht["px"] = px;
                _ht["py"] = py;
                TreasureMapWindow.callShow(_ht);
            }
        }

        private void rFactionState(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {

                Proto80400344 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400344)) as Proto80400344;
                int type = pt.league_state;
                // league_state 2 shows an alert and sends two menuOpen notifications. State 1
                // reacts only while the faction list window is open. Every other value is ignored.
                if (type == 2)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(100694));
                    //关闭界面
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", -1, 2, null));//类型 选中页数 几级菜单
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionListWindow", -1, 2, null));
                }
                if (type == 1 && FactionListWindow.is_open)
                {
                    // Unlike the state-2 branch, this one passes page 0 and menu level 1 for the
                    // faction module.
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", 0, 1, null));
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionListWindow", -1, 2, null));
                }
            }
        }

        private void rFactionActivity(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {

                Proto80400335 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400335)) as Proto80400335;
                int type = pt.activity_type;
                int state = pt.activity_state;
                // Type and state are passed through unchanged; FactionUtil decides what they mean.
                FactionUtil.activity(type, state);
            }
        }

        private void rFactionFightState(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {

                Proto80400334 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400334)) as Proto80400334;
                int state = pt.fighting_state;
                // State 1 starts a countdown with value 10, 2 begins the game and 3 ends it.
                // States 4–6 each show a different localized alert. Any other state does nothing.
                if (state == 1)
                {
					FactionFightWindow.beginCountDown(10);
                }
                else if (state == 2)
                {
					FactionFightWindow.beginGame();
                }
                else if (state == 3)
                {
                    FactionFightWindow.gameOver();
                }
                else if (state == 4) {
                    OperateAlert.getInstance().show(LanUtil.getValue( 104845));
                }
                else if (state == 5)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(104846));
                }
                else if (state == 6) {
                    OperateAlert.getInstance().show(LanUtil.getValue(104847));
                }
            }
        }

        private void rAddFactionFightPlayerInfo(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400333 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400333)) as Proto80400333;
                //现年在帮派争霸窗口对象没有，此时创建
                FactionFightWindow.callShow();
                // Only name, sex and level are copied into each MemberItemVO; its other fields
                // keep their defaults.
                List<ProtoLeagueFighter> src = pt.fighter_set;
                List<MemberItemVO> result = new List<MemberItemVO>();
                MemberItemVO vo = null;
                ProtoLeagueFighter temp;
                int len = src.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = src[i];
                    vo = new MemberItemVO();
                    vo.name = temp.role_name;
                    vo.gender = temp.role_sex;
                    vo.lv = temp.role_level;
                    result.Add(vo);
                }
                FactionFightWindow.updateMems(result);
            }
        }

        private void rAddFactionExp(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400332 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400332)) as Proto80400332;
                int add = pt.add_exp;
                int total = pt.total_exp;
            }
        }

        private void rFightResult(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400331 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400331)) as Proto80400331;
                int time = pt.left_time;
                int blue =pt.blue_score;
                int red = pt.red_score;
				// The score update is applied only while the fight window is showing. updateHit
				// takes red before blue, the opposite of the order read above.
				if(FactionFightWindow.isWinShow)FactionFightWindow.updateHit(time,red,blue);
            }
        }
        /// <summary>
        /// 获取击中怪物请求
        /// </summary>
        /// <param name="hits">次数</param>
        public void sAddHit(int hits)
        {
            Proto10400303 pt = new Proto10400303();
            // Sends the number of hits to add, not a running total.
            pt.add_hits = hits;
            con.sendMsg(pt);
        }

        private void rExitFactionFight(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                FactionFightWindow.dispose();
            }
        }

    	public void sFactionFight(){
            BaseCmd pt = new BaseCmd(10400320);
            con.sendMsg( pt);
    	}

        public void sEnterQuanFactionFight()
        {
            // Enters with team side and position both 0.
            Proto10400302 pt = new Proto10400302();
            pt.team_side = 0;
            pt.team_pos = 0;
            con.sendMsg(pt);
        }

    	public void sExitFactionFight(){
            BaseCmd pt = new BaseCmd(10400304);
            con.sendMsg( pt);
    	}

		private void rFactionBonfire(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // The facade notification opens the faction module at page 0, menu level 2.
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", 0, 2, null));//类型 选中页数 几级菜单
            }
		}

		public void sFactionBonfire(){
            BaseCmd pt = new BaseCmd( 10400301);
            con.sendMsg( pt);
		}

        public void sHasFaction(){
            BaseCmd pt = new BaseCmd(10100622);
            con.sendMsg( pt);
        }
        private void rHasFaction(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            { 
                Proto50100622 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100622)) as Proto50100622;
                // league_flag 0 means no faction. Any other value, not just 1, sets hasFaction
                // true.
                if(pt.league_flag==0)
                    PlayerData.getInstance().data.factionVo.hasFaction = false;
                else
                    PlayerData.getInstance().data.factionVo.hasFaction = true;
                // The flag is always updated. FactionUtil is called only when the request began
                // from clicking the icon.
                if (FactionUtil.isClickIcon)
                {
                    FactionUtil.rHasFaction();
                }
            }
        }

        public void sFactionList(List<int> param){
            Proto10100601 pt = new Proto10100601();
            // param needs at least two elements, page index then show_join, or indexing throws
            // ArgumentOutOfRangeException.
            pt.page_index = param[0];
            pt.show_join = param[1];
            con.sendMsg( pt);
        }

        public void enterOtherFaction(long id)
        {
            Proto10400324 pt = new Proto10400324();
            // Faction id to visit. The success reply opens "factionListPopup".
            pt.league_id = id;
            con.sendMsg(pt);
        }
        private void rEnterOtherFaction(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Uses the SendNotification inherited from the PureMVC base class instead of
                // calling AppFacade.getInstance().
                SendNotification("menuOpen", new ModuleParam("factionListPopup", -1, 2, null));//类型 选中页数 几级菜单
            }
        }
        private void rCrystalFactionLIst(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100633 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100633)) as Proto50100633;
                SendNotification("rCrystal_FactionList", pt);
            }
        }
        private void rFactionList(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100601 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100601)) as Proto50100601;
                Hashtable _hashtable = new Hashtable();
                _hashtable["pageNow"] = pt.page_index;
                _hashtable["totalPages"] = pt.total_page;
                List<object> _list = new List<object>();
                // indexShow is the 1-based position within this page, independent of the page
                // number: the first league gets 1, the second 2. rank comes from the server.
                int index = 1;
                ProtoLeagueItem temp;
                int len = pt.league_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.league_set[i];
                    FactionVo vo = new FactionVo();
                    vo.rank = temp.rank_index;
                    vo.index = temp.league_index;
                    vo.name = temp.league_name;
                    vo.lvl = temp.league_lvl;
                    vo.count = temp.current_count;
                    vo.fighting = temp.league_force;
                    vo.leaderName = temp.league_leader;
                    vo.isApply = temp.apply_flag;
                    vo.indexShow = index;
                    index++;
                    _list.Add(vo);
					// Each view object is also appended to a static list. This method never clears
					// that list, so it keeps growing across replies.
					FactionUtil.oldFactionListAllData.Add(vo);
                }
                _hashtable["list"] = _list;
                // FactionUtil receives the Hashtable directly instead of a facade notification.
                FactionUtil.rFactionList(_hashtable);
            }
        }

    	public void sJoinInFaction(List<object> data){
            Proto10100604 pt = new Proto10100604();
            for (int i = 0; i < data.Count; i++)
            {
                // Each element is unboxed to long, so it must be a boxed long. A boxed int throws
                // InvalidCastException.
                pt.apply_set.Add((long)(data[i]));
            }
            con.sendMsg( pt);
    	}

    	private void rJoinInFaction(object bc){
            // The notification is sent when the error code is nonzero. A successful reply causes
            // no action here.
            if (((ByteCode)bc).getErrorCode() != 0)
            {
                AppFacade.getInstance().SendNotification("rJoinInFaction");
            }
    	}

    	public void sCancelJoinInFaction(object id){
            Proto10100605 pt = new Proto10100605();
            // id is unboxed, so it must be a boxed long.
            pt.league_index = (long)id;
            con.sendMsg( pt);
    	}

    	private void rCancelJoinInFaction(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                AppFacade.getInstance().SendNotification("rCancelJoinInFaction");
            }
    	}

    	public void sCreateFaction(Hashtable ht){
            Proto10100602 pt = new Proto10100602();
            // Keys "name", "intro" and "type" are read. A missing "type" unboxes null and throws;
            // missing strings become null.
            pt.league_name = (string)(ht["name"]);
            pt.league_intro = (string)(ht["intro"]);
            pt.create_type = (int)(ht["type"]);
            con.sendMsg( pt);
    	}

        private void rCreateFaction(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // hasFaction is set before FactionUtil.rCreateFaction runs, so that code already
                // sees the player as a member.
                PlayerData.getInstance().data.factionVo.hasFaction = true;
                FactionUtil.rCreateFaction();
            }
        }
        /// <summary>
        /// 帮派重命名
        /// </summary>
        public void sRename(int index,string name) {
            // rRename shows a localized message and destroys the rename popup on success.
            Proto11400121 pt = new Proto11400121();
            pt.index = index;
            pt.name = name;
            con.sendMsg( pt);
        }

        private void rRename(object bc) {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(110252));
                ChangeNamePopUp.getInstance().destroy();
            }
        }

    	public void sExitFaction(){
            BaseCmd pt = new BaseCmd( 10100608);
            con.sendMsg( pt);
    	}

    	private void rExitFaction(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Listeners get "rExitFaction" first. A message is then shown and the faction
                // module is opened at page 0.
                AppFacade.getInstance().SendNotification("rExitFaction");
                OperateAlert.getInstance().show(LanUtil.getValue(100695));
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", 0, 2, null));//类型 选中页数 几级菜单
            }
    	}

    	public void sEditFactionIntro(string content){
            Proto10100611 pt = new Proto10100611();
            pt.league_intro = content;
            con.sendMsg( pt);
            // The confirmation is shown right after sending, without waiting for a server reply.
            OperateAlert.getInstance().show(LanUtil.getValue(100696));
    	}

    	private void rEditFactionIntro(object bc){
            // Notifies without reading the payload or its error code.
            AppFacade.getInstance().SendNotification("rEditFactionIntro");
    	}

    	public void sDonate(Hashtable ht){
            Proto10100613 pt = new Proto10100613();
            // "count", "isBroadcast" and "type" must all hold boxed ints, or the unboxing throws.
            pt.donate_number = (int)(ht["count"]);
            pt.send_flag = (int)(ht["isBroadcast"]);
            pt.donate_type = (int)ht["type"];
            con.sendMsg( pt);
    	}

    	private void rDonate(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100697));
                AppFacade.getInstance().SendNotification("rFactionDonate");
            }
    	}

    	public void sGetFactionShopInfo(int type){
            Proto10100624 pt = new Proto10100624();
            pt.shop_type = type;
            con.sendMsg( pt);
    	}

    	private void rGetFactionShopInfo(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100624 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100624)) as Proto50100624;

                int type = pt.shop_type;
                int currentDonate = pt.cur_contri;
                //当前帮贡
                List<ProtoLeagueShop> temp = pt.shop_set;
                // currentDonate is also written by rSkill and rUpgradeSkill, so the value from the
                // latest reply wins.
                FactionUtil.currentDonate = currentDonate;
                Hashtable _ht = new Hashtable();
                _ht["type"] = type;
                _ht["currentContri"] = currentDonate;
                // The shop item list is passed as the proto's own List object, not converted to
                // view objects.
                _ht["list"] = temp;
                AppFacade.getInstance().SendNotification("rGetFactionShopInfo", _ht);
            }
    	}

    	public void sExchange(Hashtable ht){
            Proto10100625 pt = new Proto10100625();
            // "type", "id" and "count" must hold boxed ints.
            pt.shop_type = (int)ht["type"];
            pt.buy_item = (int)ht["id"];
            pt.buy_number = (int)ht["count"];
            con.sendMsg( pt);
    	}

        private void rExchange(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100698));
                AppFacade.getInstance().SendNotification("rExchangeFactionShop");
            }
        }

    	public void sSkill(){
            BaseCmd pt = new BaseCmd(10100627);
            con.sendMsg( pt);
    	}

    	private void rSkill(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100627 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100627)) as Proto50100627;
                FactionUtil.currentDonate = pt.cur_contri;
                Hashtable _ht = new Hashtable();
                // The skill list is forwarded as received; only the contribution value is copied
                // into FactionUtil.
                _ht["list"] = pt.skill_set;
                AppFacade.getInstance().SendNotification("rFactionSkill", _ht);
            }
    	}

    	public void sUpgradeSkill(int id){
            Proto10100628 pt = new Proto10100628();
            pt.skill_id = id;
            con.sendMsg( pt);
    	}

    	private void rUpgradeSkill(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100628 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100628)) as Proto50100628;
                FactionUtil.currentDonate = pt.cur_contri;
                Hashtable _ht = new Hashtable();
                // Only the upgraded skill's id and new level are published. Listeners must merge
                // them into what they show.
                _ht["id"] = pt.skill_id;
                _ht["lv"] = pt.skill_level;
                AppFacade.getInstance().SendNotification("rLearnFactionSkill", _ht);
            }
    	}

        /// <summary>
        /// 成员管理
        /// </summary>
        /// <param name="pageNow">当前页</param>
        public void sMemberManager(int pageNow)
        {
            Proto10100614 pt = new Proto10100614();
            pt.page_index = pageNow;
            con.sendMsg(pt);
        }

        private void rMemberManager(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                // Converts one page of members into MemberItemVO objects, keeping the server's
                // paging values next to the list.
                Proto50100614 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100614)) as Proto50100614;
                Hashtable _ht = new Hashtable();
                _ht["pageNow"] = pt.page_index;
                _ht["totalPages"] = pt.total_page;
                List<object> _list = new List<object>();
                ProtoLeagueMember temp;
                int len = pt.member_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.member_set[i];
                    MemberItemVO vo = new MemberItemVO();
                    vo.id = temp.role_index;
                    vo.name = temp.role_name;
                    vo.post = temp.league_pos;
                    vo.lv = temp.role_lvl;
                    vo.fighting = temp.role_force;
                    vo.currentDonate = temp.cur_contri;
                    vo.totalDonate = temp.total_contri;
                    // left_time is copied as received; no conversion happens here.
                    vo.leftTime = temp.left_time;
                    _list.Add(vo);
                }
                _ht["list"] = _list;
                AppFacade.getInstance().SendNotification("rMemberManager", _ht);

            }
        }


    	public void sMyFaciton(){
            BaseCmd pt = new BaseCmd( 10100606);
            con.sendMsg( pt);
    	}

    	private void rMyFaciton(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100606 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100606)) as Proto50100606;
                // A fresh FactionVo replaces the player's stored one. Fields not set here return
                // to their defaults, and hasFaction is forced to true.
                FactionVo vo = new FactionVo();
                vo.index = pt.league_index;
                vo.name = pt.league_name;
                vo.count = pt.league_count;
                vo.rank = pt.league_rank;
                vo.leaderName = pt.leader_name;
                vo.lvl = pt.league_lvl;
                vo.currentExp = pt.league_resource;
                vo.totalExp = pt.total_resource;
                vo.intro = pt.league_intro;
                vo.position = pt.league_pos;
                vo.hasFaction = true;
                vo.leftRecruitTime = pt.left_recruit_time;
                PlayerData.getInstance().data.factionVo = vo;
                // Sent after the replacement, so listeners reading PlayerData see the new values.
                AppFacade.getInstance().SendNotification("rMyFactionInfo");
                bool temp;
                // isGetSalary becomes true when have_salary is 0, while the notification carries
                // the raw have_salary value.
                if (pt.have_salary == 0)
                    temp = true;
                else
                    temp = false;
                FactionUtil.isGetSalary = temp;
                // The warehouse counts as open only when is_lstore equals 1.
                FactionUtil.warehouseOpen = pt.is_lstore == 1;
                AppFacade.getInstance().SendNotification("rSalaryFaction", pt.have_salary);
            }
    	}

    	public void sFactionPostManager(long id){
            Proto10100616 pt = new Proto10100616();
            pt.role_index = id;
            con.sendMsg( pt);
    	}

    	private void rFactionPostManager(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100699));
                // Sends a notification named "sMemberManager" with page 1, so the member list can
                // reload from its first page.
                AppFacade.getInstance().SendNotification("sMemberManager", 1);
            }
    	}

    	public void sFactionChangeToLeager(long id){
            Proto10100618 pt = new Proto10100618();
            pt.role_index = id;
            con.sendMsg( pt);
    	}

    	private void rFactionChangeToLeager(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                if (((ByteCode)bc).getErrorCode() == 0)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(100700));
                    // After a leadership transfer, the proxy re-requests its own faction info,
                    // since the player's position has changed, then refreshes the member list.
                    sMyFaciton();
                    AppFacade.getInstance().SendNotification("sMemberManager", 1);
                }
            }
    	}

    	public void sLeaveFaction(long id){
            Proto10100617 pt = new Proto10100617();
            pt.role_index = id;
            con.sendMsg( pt);
    	}

    	private void rLeaveFaction(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100701));
                // Uses the same page-1 member refresh as rFactionPostManager.
                AppFacade.getInstance().SendNotification("sMemberManager", 1);
            }
    	}

    	public void sFactionLog(int pageNow){
            Proto10100621 pt = new Proto10100621();
            pt.page_index = pageNow;
            con.sendMsg( pt);
    	}

    	private void rFactionLog(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100621 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100621)) as Proto50100621;
                Hashtable _hashtable = new Hashtable();
                // This reply names its current page cur_page; the other paged replies use
                // page_index.
                _hashtable["pageNow"] = pt.cur_page;
                _hashtable["totalPages"] = pt.total_page;
                List<object> _list = new List<object>();
                ProtoLeagueLog temp;
                int len = pt.log_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.log_set[i];
                    Hashtable childht = new Hashtable();
                    childht["content"] = temp.log_content;
                    // The log time is stored in its raw form from the reply.
                    childht["time"] = temp.log_tick;
                    _list.Add(childht);
                }
                _hashtable["list"] = _list;
                AppFacade.getInstance().SendNotification("rFactionLog", _hashtable);
            }
    	}

    	public void sFactionAudit(int index){
            Proto10100615 pt = new Proto10100615();
            pt.page_index = index;
            con.sendMsg( pt);
    	}

        private void rFactionAudit(object bc)
        {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50100615 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100615)) as Proto50100615;
                Hashtable _ht = new Hashtable();
                List<object> _list = new List<object>();
                ProtoLeagueApply temp;
                int len = pt.apply_set.Count;
                for (int i = 0; i < len; i++)
                {
                    temp = pt.apply_set[i];
                    AuditItemVO vo = new AuditItemVO();
                    vo.id = temp.role_index;
                    vo.vip = temp.vip_type;
                    vo.gender = temp.role_sex;
                    vo.name = temp.role_name;
                    vo.lv = temp.role_lvl;
                    vo.career = temp.role_career;
                    vo.fighting = temp.role_force;
                    // isOnline is true only when online_flag equals 1.
                    vo.isOnline = (temp.online_flag == 1 ? 1 : 0) == 1;
                    _list.Add(vo);
                }
                _ht["list"] = _list;
                _ht["pageNow"] = pt.page_index;
                _ht["totalPages"] = pt.total_page;
                // Auto-accept settings are saved into FactionUtil, and sFactionAccept later sends
                // them back.
                FactionUtil.isAutoAccept = pt.auto_flag == 1;
                FactionUtil.autoAcceptFighting = pt.accept_force;
                AppFacade.getInstance().SendNotification("rFactionAudit", _ht);
            }
        }


    	public void sAcceptFactionAudit(List<long> list){
            Proto10100619 pt = new Proto10100619();
            // Copies the selected role ids one by one into the request's repeated field. An empty
            // list sends an empty set.
            for (int i = 0, len = list.Count; i < len; i++) {
                pt.role_set.Add(list[i]);
            }
            con.sendMsg( pt);
    	}

    	public void sRejectFactionAudit(List<long> list){
            Proto10100620 pt = new Proto10100620();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                pt.role_set.Add(list[i]);
            }
            con.sendMsg( pt);
    	}

    	private void rAcceptFactionAudit(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100702));
                // The argument tells listeners which action succeeded: 1 for accept, 2 for reject.
                AppFacade.getInstance().SendNotification("rOperationAudit", 1);
            }
    	}

    	private void rRejectFactionAudit(object bc){
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100703));
                AppFacade.getInstance().SendNotification("rOperationAudit", 2);
            }
    	}

    	public void sIsSameFaction(UnifChatContainer ucc){
    		// A null container or vo returns before _ucc is touched, so the previously stored
    		// container stays in place.
    		if (ucc == null || ucc.vo == null) return;
            _ucc = ucc;
            Proto10100648 pt = new Proto10100648();
            // roleID is converted with Convert.ToInt64 to match the proto's long field.
            pt.role_id = Convert.ToInt64(ucc.vo.roleID);
            con.sendMsg( pt);
    	}

        private void rIsSameFaction(object evt){
            // _ucc is never cleared, so later replies keep going to the last stored container.
            if (((ByteCode)evt).getErrorCode() == 0 && _ucc != null)
            {
                Proto50100648 pt = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50100648)) as Proto50100648;
                // same_flag 1 means same faction; every other value reports false.
                _ucc.rIsSameFaction(pt.same_flag == 1);
            }
        }

        public void sRecruiFaction()
        {
            BaseCmd pt = new BaseCmd( 10100647);
            con.sendMsg( pt);
        }

        private void rFactionCountDown(object bc) {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400366 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400366)) as Proto80400366;

                // A positive left_time wins and shows the start countdown. active_time is used
                // only when left_time is 0 or less. For example, left_time 0 with active_time 300
                // shows the activity timer; both 0 shows nothing.
                if (pt.left_time > 0) {
        			ImageOperaAlert.getInstance().setData(pt.left_time, UrlManager.GetImagesPath("activity/wordBossBegin.png"), 150, 44, true);
                
                }else if (pt.active_time > 0) {
                    FactionUtil.ShowActivityTime(pt.active_time, true);
                              
                }
                
            }
        }

        private void rFactionHolyFlame(object bc) {
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto80400369 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400369)) as Proto80400369;

                // The panel gets the whole proto first. fight_type is copied to FactionUtil.state
                // only when type is 1.
                HolyFlamePanel.Show(pt);
                //烈火类型
                if(pt.type==1)
                    FactionUtil.state = pt.fight_type;

                // The countdown image appears whenever left_open_time is nonzero. Its last
                // argument is false, unlike the other countdown calls in this class.
                if (pt.left_open_time != 0)
                    ImageOperaAlert.getInstance().setData(pt.left_open_time, UrlManager.GetImagesPath("activity/wordBossBegin.png"), 150, 44,false);
            }
        }

        public void sFECarPosition()
        {
            BaseCmd pt = new BaseCmd(10400325);
            con.sendMsg(pt);
        }

        private void rFECarPosition(object bc) {
            // Both branches share one route object. WorldMapUtil.endPoint is set before moveTo is
            // called.
            AutoRouteVO vo = new AutoRouteVO();
            if (((ByteCode)bc).getErrorCode() == 0)
            {
                Proto50400325 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50400325)) as Proto50400325;
                // On success, the escort car id is remembered and the player follows the car's
                // reported position in scene 10300.
                FECarData.FECar = pt.escort_info.id;
                vo.action = RolePlayer.FOLLOW;
                vo.sceneId = 10300;
                vo.absolute = new Vector2(pt.escort_info.x, pt.escort_info.y);
                WorldMapUtil.endPoint = vo;
                WorldMapUtil.moveTo(vo);

            }
            else
            {
                // Any nonzero error code routes the player instead to a fixed NPC in the same
                // scene at (2325, 1296).
                vo.action = RolePlayer.NPC_TALK;
                vo.thingId = 803040103;// 各等级第一个镖车
                vo.sceneId = 10300;
                vo.absolute = new Vector2(2325, 1296);
                WorldMapUtil.endPoint = vo;
                WorldMapUtil.moveTo(vo);
            }
        }
	}
}
