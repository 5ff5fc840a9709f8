/*
 * Bridges the dungeon screens and the game server: public methods build a request (a bare BaseCmd
 * with a command id, or a Proto message with fields) and send it on the "default" connection, and
 * the constructor registers a private handler for each reply or notice id. Most handlers check the
 * ByteCode error code, deserialize the body, and then either forward the payload as a PureMVC
 * notification or push it into whichever info panel's static instance is currently open. A few
 * flows span several calls and keep state in this proxy: buying extra attempts (getUseMoney,
 * onUseMoney, addTimes, onAddTimes via fubenId), the end-of-dungeon result (onFinish, delayShow,
 * ShowCountDown, FubenOver via msg, go, time and first), and some timer-driven follow-ups.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{

    /// <summary>
    /// Registered under NAME; the constructor must run once so that every listener below is
    /// attached before any reply arrives.
    /// </summary>
    public class FuBenProxy : Proxy
	{
		public static new string NAME="FuBenProxy";
		/// <summary>
		/// Connection fetched once in the constructor and used by every send method.
		/// </summary>
		private IConnection con;
        /// <summary>
        /// Dungeon id set only by onUseMoney from the server reply; addTimes sends it and
        /// onAddTimes and the private onMopup overload reuse it, so addTimes depends on onUseMoney
        /// having run first.
        /// </summary>
        private int fubenId;
        /// <summary>
        /// Id saved by onFubenSwitch and read later by DelayFubenTeam once the team window exists.
        /// </summary>
        private int fubenTeamId= 0;
        /// <summary>
        /// Finish message saved by onFinish on success and sent as the rFubenResult notification by
        /// FubenOver.
        /// </summary>
        private object msg;
		
       /// <summary>
       /// Root of the on-screen countdown label; created lazily by ShowCountDown and destroyed when
       /// the result screen opens.
       /// </summary>
       private GameObject go;
       private UILabel lbl_time;
        private float lastTime = 0;
       /// <summary>
       /// Set by delayShow on each tick, true while at least one DropItemThing remains in the
       /// scene.
       /// </summary>
       private bool haveItem = false;
       /// <summary>
       /// Makes delayShow skip its first call after being scheduled; FubenOver sets it back to true
       /// for the next dungeon.
       /// </summary>
       private bool first = true;
       /// <summary>
       /// Countdown value decremented once per delayShow tick while drops remain; FubenOver
       /// restores it to 30.
       /// </summary>
       private int time = 30;
		/// <summary>
		/// Subscribes handlers by string message id; many reply ids share their trailing digits
		/// with the request id sent below, for example getZhanyaoInfo sends Proto10400909 and
		/// onZhanyaoInfo listens on "50400909".
		/// </summary>
		public FuBenProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			
			MsgUtil.addEventListener("50400901",onIntoScene);
			MsgUtil.addEventListener("50400903",onGetInfo);
			MsgUtil.addEventListener("50400904",onPause);
			MsgUtil.addEventListener("50400905",onStart);
            MsgUtil.addEventListener("50400909", onZhanyaoInfo);
            MsgUtil.addEventListener("50400910", onCardList);
            MsgUtil.addEventListener("50400911", onGetChapter);
            MsgUtil.addEventListener("51401201", onMopupInfo);
            MsgUtil.addEventListener("51401202", onMopup);
            MsgUtil.addEventListener("51401204", onStopMopup);
            MsgUtil.addEventListener("50100416", onAvatarList);
            MsgUtil.addEventListener("51401203", onFastMopup);
            MsgUtil.addEventListener("50100403", onTeamFriend);
            MsgUtil.addEventListener("51401205", onMopupAward);
            MsgUtil.addEventListener("50400912", onMoupTime);
            MsgUtil.addEventListener("50400913", onMoupFastTime);
            MsgUtil.addEventListener("51401207", onMoupMoney);
            MsgUtil.addEventListener("50100410", onResonseTeam);
            MsgUtil.addEventListener("50100415", onDissolveTeam);
            MsgUtil.addEventListener("51401208",onMopupLeftTimes);
            MsgUtil.addEventListener("50400914", onFubenLeftTimes);
            MsgUtil.addEventListener("50400916", onGetReveiveInfo);
            MsgUtil.addEventListener("50400918", onFubenList);
            MsgUtil.addEventListener("50400919", onUseMoney);
            MsgUtil.addEventListener("50400920", onAddTimes);
            MsgUtil.addEventListener("50400931", onDramaFubenStep);
            MsgUtil.addEventListener("50400933", onZhanyaoAwardInfo);
            MsgUtil.addEventListener("50400934", onGetZhanyaoAward);
            MsgUtil.addEventListener("80100403", onFubenSwitch);
            MsgUtil.addEventListener("80100406", onTeamLeftTimes);
            MsgUtil.addEventListener("80100401", onInvite);
            MsgUtil.addEventListener("80400901", onLianZhanBuf);
            MsgUtil.addEventListener("80100404", onPrepareInfo);
            MsgUtil.addEventListener("80100405", onTeamPompt);
            MsgUtil.addEventListener("80100407", onCloseTeamWindow);
            MsgUtil.addEventListener("80400902", onMonsterInfo);
            MsgUtil.addEventListener("80400903", onReveiveInfo);
            MsgUtil.addEventListener("80400904", onBoUpdate);
            MsgUtil.addEventListener("80400906", onFinish);
            MsgUtil.addEventListener("50400112", rJump);

            MsgUtil.addEventListener("80400908", onNext);
            MsgUtil.addEventListener("80400909", onBloodUpdate);
            MsgUtil.addEventListener("80400910", onMpUpdate);
            MsgUtil.addEventListener("80400913", onBossAppear);
            MsgUtil.addEventListener("80400916", onContractUpdate);
            MsgUtil.addEventListener("80400370", onXianzhongUpdate);
            MsgUtil.addEventListener("80400371", onShowMissionAwardsPanel);
            MsgUtil.addEventListener("80400364", onXianzhongEffectUpdate);
            MsgUtil.addEventListener("80400917", onUpdatePuppet);
            MsgUtil.addEventListener("80400918", onMarkText);
            MsgUtil.addEventListener("80400919", onDramaFubenWaveUpdate);
            MsgUtil.addEventListener("80400920", onRobotUpdate);
            MsgUtil.addEventListener("80400921", onBossWalk);
            MsgUtil.addEventListener("80400922", onMonsterEachKilled);
            MsgUtil.addEventListener("80400923", onBeastCount);
            
            MsgUtil.addEventListener("80401401", onFactionSiegeActionPanelInfo);
            MsgUtil.addEventListener("80401501", onShengShenShow);
            MsgUtil.addEventListener("80401502", onShengShenDis);


            MsgUtil.addEventListener("80400924", onChangeStone);
            MsgUtil.addEventListener("80400925", onChangeStoneTime);
            MsgUtil.addEventListener("80401411", KillPeople);
            MsgUtil.addEventListener("80401412", onGetBall);

		}
        /*
        新手副本退出
        */
        public void exitNewbie()
        {
            // Bare command with no payload fields.
            BaseCmd s = new BaseCmd(10400907);
            con.sendMsg<BaseCmd>(s);
        }
 
		/// <summary>
		/// Records id in FuBenUtil.fuBenId before anything else, so onAddTimes can later tell that
		/// a dungeon entry was in progress. When chapter is 100 no entry request is sent; instead a
		/// purchase query for one extra attempt is sent with the player's current gold, and
		/// onUseMoney handles the reply.
		/// </summary>
		public void intoScene(int id,int piece, int chapter)
		{
			FuBenUtil.fuBenId = id;
            Hashtable hash = new Hashtable();
            hash.Add("id", id);
            hash.Add("num", 1);
            hash.Add("gold", PlayerData.getInstance().data.moneyData.gold);
            // Purchase branch; for example intoScene(20601, 1, 100) only calls getUseMoney with id
            // 20601, num 1 and the current gold.
            if (chapter == 100)
            {
                getUseMoney(hash);
                return;
            }
			Proto10400901 s = new Proto10400901();
			s.script_sort = id;
			s.piece = piece;
            s.chapter = chapter;
			con.sendMsg<Proto10400901> (s);
		}
		
		public void exitScene()
		{
			BaseCmd s = new BaseCmd (10400902);
			con.sendMsg<BaseCmd> (s);
		}

		public void getInfo()
		{
			BaseCmd s = new BaseCmd (10400903);
			con.sendMsg<BaseCmd> (s);
		}

        public void getZhanyaoInfo(int id)
        {
            Proto10400909 s = new Proto10400909();
            s.piece = id;
            con.sendMsg<Proto10400909> (s);
        }

        public void getMopupInfo()
        {
            BaseCmd s = new BaseCmd(11401201);
            con.sendMsg<BaseCmd>(s);
        }

        public void getMopupAward()
        {
            BaseCmd s = new BaseCmd(11401205);
            con.sendMsg<BaseCmd>(s);
        }

        public void mopup(int id)
        {
            Proto11401202 s = new Proto11401202();
            s.script_sort = id;
            con.sendMsg<Proto11401202>(s);
        }

        public void fastMopup()
        {
            BaseCmd s = new BaseCmd(11401203);
            con.sendMsg<BaseCmd>(s);
        }

        public void moneyPopup()
        {
            BaseCmd s = new BaseCmd(11401206);
            con.sendMsg<BaseCmd>(s);
        }

        public void overMopup()
        {
            BaseCmd s = new BaseCmd(11401204);
            con.sendMsg<BaseCmd>(s);
        }

        /// <summary>
        /// Overload taking a dungeon id; the parameterless getTeamInfo below sends a different
        /// command.
        /// </summary>
        public void getTeamInfo(int id)
        {
            Proto10100401 s = new Proto10100401();
            s.fb_id = id;
            con.sendMsg<Proto10100401>(s);
        }

        /// <summary>
        /// The oper_type value is passed through unchanged; the reply goes to onResonseTeam.
        /// </summary>
        public void responseTeam(int type)
        {
            Proto10100410 s = new Proto10100410();
            s.oper_type = type;
            con.sendMsg<Proto10100410>(s); 
        }

        public void recruitAll()
        {
            BaseCmd s = new BaseCmd(10100402);
            con.sendMsg<BaseCmd>(s);
        }
        /// <summary>
        /// Prepare the specified b.
        /// </summary>
        /// <param name="b">是否已经准备</param>
        public void prepare(bool b)
        {
            Proto10100409 s = new Proto10100409();
            s.ready_state = b;
            con.sendMsg<Proto10100409>(s);
        }

        public void getAvatarList()
        {
        }

        public void recruit(long id)
        {
            Proto10100417 s = new Proto10100417();
            s.role_id = id;
            con.sendMsg<Proto10100417>(s);
        }

        public void dissolveTeam()
        {
            BaseCmd s = new BaseCmd(10100415);
            con.sendMsg<BaseCmd>(s);
        }

        public void getTeamInfo()
        {
            BaseCmd s = new BaseCmd(10100301);
            con.sendMsg<BaseCmd>(s);
        }

        public void getFubenTeamFriend()
        {
            BaseCmd s = new BaseCmd(10100403);
            con.sendMsg<BaseCmd>(s);
        }

        public void getFubenMopupTime(int id)
        {
            Proto10400912 s = new Proto10400912();
            s.script_sort = id;
            con.sendMsg<Proto10400912>(s);
        }

        public void getFubenMopupTime2()
        {
            BaseCmd s = new BaseCmd(10400913);
            con.sendMsg<BaseCmd>(s);
        }

        public void getFubenMopupMoney()
        {
            BaseCmd s = new BaseCmd(11401207);
            con.sendMsg<BaseCmd>(s);
        }

        /// <summary>
        /// Only the team leader may switch; for anyone else the call returns without sending.
        /// </summary>
        public void switchFuben(int id)
        {
            if (!PlayerData.getInstance().data.teamVo.isLeager) return;
            Proto10100413 s = new Proto10100413();
            s.fb_id = id;
            con.sendMsg<Proto10100413>(s);
        }

        public void mopupLeftTimes()
        {

            BaseCmd s = new BaseCmd(11401208);
            con.sendMsg<BaseCmd>(s);
        }

        public void fubenLeftTimes(int id)
        {
            Proto10400914 s = new Proto10400914();
            s.script_sort = id;
            con.sendMsg<Proto10400914>(s); 
        }

        /// <summary>
        /// Same shape as intoScene, but a flag of -1 selects the purchase branch and the entry
        /// request is Proto10100414 instead of Proto10400901.
        /// </summary>
        public void intoFuben2(int id,int flag)
        {
            FuBenUtil.fuBenId = id;
            Hashtable hash = new Hashtable();
            hash.Add("id", id);
            hash.Add("num", 1);
            hash.Add("gold", PlayerData.getInstance().data.moneyData.gold);
            if (flag == -1)
            {
                getUseMoney(hash);
                return;
            }
            Proto10100414 s = new Proto10100414();
            s.script_sort = id;
            con.sendMsg<Proto10100414>(s);
        }

        /// <summary>
        /// Sends the same command id as overMopup.
        /// </summary>
        public void stopMopup()
        {
            BaseCmd s = new BaseCmd(11401204);
            con.sendMsg<BaseCmd>(s);
        }

		/// <summary>
		/// Its acknowledgement "50400905" reaches onStart, which sets the pause button state to 2.
		/// </summary>
		public void start()
		{
			Proto10400905 s = new Proto10400905 ();
			con.sendMsg<Proto10400905> (s);
		}

		/// <summary>
		/// Its acknowledgement "50400904" reaches onPause, which sets the pause button state to 1.
		/// </summary>
		public void stop()
		{
			BaseCmd s = new BaseCmd (10400904);
			con.sendMsg<BaseCmd> (s);
		}

        public void start0()
        {
            BaseCmd s = new BaseCmd(10400915);
            con.sendMsg<BaseCmd>(s);
        }

        public void getReveiveInfo(int type)
        {
            Proto10400916 s = new Proto10400916();
            s.relive_mode = type;
            con.sendMsg<Proto10400916>(s); 
        }

        public void buyAndUse(int type)
        {
            Proto10400917 s = new Proto10400917();
            s.relive_mode = type;
            con.sendMsg<Proto10400917 >(s); 
        }

        public void teamerCloseWindow()
        {
            BaseCmd s = new BaseCmd(10100418);
            con.sendMsg<BaseCmd>(s);
        }

        public void getFubenList()
        {
            BaseCmd s = new BaseCmd(10400918);
            con.sendMsg<BaseCmd>(s);
        }

        public void bossLastHit()
        {
            BaseCmd s = new BaseCmd(10400935);
            con.sendMsg<BaseCmd>(s);
        }

        public void sRecruitNewbie(int type)
        {
            Proto10100416 s = new Proto10100416();
            s.is_introduction = type;
            con.sendMsg<Proto10100416>(s);
        }

        /// <summary>
        /// Casting to int truncates toward zero, so a position of (12.9, -3.7) is sent as pixel
        /// (12, -3); the reply is handled by rJump.
        /// </summary>
        public void sJump(Vector2 pos)
        {
            Proto10400112 s = new Proto10400112();
            s.pixel_x = (int)pos.x;
            s.pixel_y = (int)pos.y;
            con.sendMsg<Proto10400112>(s);            
        }

        /// <summary>
        /// Takes a Vector3 but only x and y are sent; z is dropped.
        /// </summary>
        public void sJumpOver(Vector3 pos)
        {
            Proto10400114 s = new Proto10400114();
            s.pixel_x = (int)pos.x;
            s.pixel_y = (int)pos.y;
            con.sendMsg<Proto10400114>(s);
        }

        public void sSlide(Vector2 pos)
        {
            Proto10400113 s = new Proto10400113();
            s.pixel_x = (int)pos.x;
            s.pixel_y = (int)pos.y;
            con.sendMsg<Proto10400113>(s);
        }

        public void turnCard(int index)
        {
            Proto10400910 s = new Proto10400910();
            s.index = index;
            con.sendMsg<Proto10400910>(s);
        }

        public void getChater()
        {
            BaseCmd s = new BaseCmd(10400911);
            con.sendMsg<BaseCmd>(s);
        }

        public void newBieFubenFight()
        {
            BaseCmd s = new BaseCmd(10400936);
            con.sendMsg<BaseCmd>(s);
        }

        /// <summary>
        /// Each entry is unboxed with an (int) cast, so every value stored under "id", "num" and
        /// "gold" must be a boxed int or the cast throws InvalidCastException.
        /// </summary>
        public void getUseMoney(Hashtable hash)
        {
            Proto10400919 s = new Proto10400919();
            s.script_sort = (int)hash["id"];
            s.inc_times = (int)hash["num"];
            s.cur_gold = (int)hash["gold"];
            con.sendMsg<Proto10400919>(s);
        }

        /// <summary>
        /// Uses the fubenId stored by onUseMoney rather than taking an id, so it must follow a
        /// purchase query; if none arrived yet it sends 0.
        /// </summary>
        public void addTimes(int time)
        {
            Proto10400920 s = new Proto10400920();
            s.script_sort = fubenId;
            s.inc_times = time;
            con.sendMsg < Proto10400920>(s);
        }

        public void GoToKillPeople()
        {
            BaseCmd s = new BaseCmd(10401401);
            con.sendMsg<BaseCmd>(s);
        }

        public void zhenFaLvlUp(int id)
        {
            Proto10400908 s = new Proto10400908();
            s.puppet = id;
            con.sendMsg<Proto10400908>(s);
        }

        public void sEnterDramaFuben(int sceneId)
        {
            Proto10400930 s = new Proto10400930();
            s.scene_id = sceneId;
            con.sendMsg<Proto10400930>(s);
        }

        public void sDramaFubenStep(int step)
        {
            Proto10400906 s = new Proto10400906();
            s.novice_step = step;
            con.sendMsg<Proto10400906>(s);
        }

        public void sZhanyaoAwardInfo(int piece)
        {
            Proto10400933 s = new Proto10400933();
            s.piece = piece;
            con.sendMsg<Proto10400933>(s);
        }

        public void sGetZhanyaoAward(int piece,int lvl)
        {
            Proto10400934 s = new Proto10400934();
            s.piece = piece;
            s.award_star = lvl;
            con.sendMsg<Proto10400934>(s);
        }

        public void sEnterFieldFuben()
        {
            BaseCmd s = new BaseCmd(10401511);
            con.sendMsg<BaseCmd>(s);
        }

        #region call
        /// <summary>
        /// When the server reports no attempts left, an alert is shown and the sweep window stays
        /// closed; otherwise the sweep and dungeon modules are opened.
        /// </summary>
        private void onMoupTime(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50400912 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400912)) as Proto50400912;
                if (s.left_times == 0)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue("102323"));
                    return;
                }
                mopup();
            }
        }

        /// <summary>
        /// Opens two menu modules in a fixed order after preselecting id 20300 for the sweep
        /// window.
        /// </summary>
        private void mopup()
        {
            FuBenMopupWindow.selectedId = 20300;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenMopup", 0,0));
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenZhanYao", 0,0));
        }

        /// <summary>
        /// Parameterless overload that resends a sweep request for the stored fubenId.
        /// </summary>
        private void onMopup()
        {
            mopup(fubenId);
        }

        /// <summary>
        /// Shows a confirmation whose text contains the reply's use_tick formatted by
        /// transSeconds6; confirming calls fastMopup to send the fast-sweep request.
        /// </summary>
        private void onMoupFastTime(object evt)
        {

            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50400913 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400913)) as Proto50400913;
                MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("102329"), TimeTransform.getInstance().transSeconds6(s.use_tick)), fastMopup,
                    LanUtil.getValue(107508), null, 0,false,24,400,250);
            }
        }

        /// <summary>
        /// Shows the gold cost from the reply in a confirmation; confirming calls moneyPopup.
        /// </summary>
        private void onMoupMoney(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto51401207 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51401207)) as Proto51401207;
                MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("102330"), s.gold), moneyPopup, LanUtil.getValue(107509), null, 0, false, 24,400,250);
            }
        }

        /// <summary>
        /// Fills the static fields of the buy window before it may be open, so a window opened
        /// later still has the data; if the window already exists it is refreshed immediately.
        /// </summary>
        private void onUseMoney(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50400919 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400919)) as Proto50400919;
                // Title is the dungeon name looked up by script_sort in the "fuben" config,
                // wrapped in a colour tag, followed by the literal purchase label.
                FubenBuyWindow.MyTitle = string.Format("[279A38]{0}[-]{1}", JsonUtil.getString(ConfigManager.getInstance().getMiniJson("fuben"), s.script_sort + ".name"), "次数购买");
                // Stores the dungeon id for addTimes and onAddTimes.
                fubenId = s.script_sort;
                FubenBuyWindow.BuyCost = 5;
                FubenBuyWindow.ServerCost = s.gold;
                FubenBuyWindow.MaxCanBuyNum = s.left_times;
                if (FubenBuyWindow.instance != null)
                    FubenBuyWindow.instance.FreshData();
            }
        }

        /// <summary>
        /// After a successful purchase, re-enters the dungeon if an entry was pending
        /// (FuBenUtil.fuBenId not 0); otherwise only shows an alert and notifies rFubenAddTimes
        /// with the id.
        /// </summary>
        private void onAddTimes(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                if (FuBenUtil.fuBenId != 0)
                {
                    // Integer division picks the entry route: 20601 / 100 = 206 and 20805 / 100 =
                    // 208 go through intoFuben2, while 20301 / 100 = 203 goes through intoScene.
                    // Passing 0 as flag or chapter means neither call takes its purchase branch
                    // again.
                    if(fubenId/100==206||fubenId/100==208)
                        intoFuben2(fubenId, 0);
                    else
                        intoScene(fubenId, 0, 0);
                }
                else
                {
                    OperateAlert.getInstance().show(LanUtil.getValue("102332"));
                    SendNotification("rFubenAddTimes", fubenId);
                }
               
                // Only when a marriage module is registered is the sJieYuanInfo notification sent.
                if (ModuleConfig.getInstance().getModule("marriage", false) != null)
                {
                    SendNotification("sJieYuanInfo");
                }
            }
        }

        private void onMopupAward(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {

            }
        }

        private void onFubenList(object evt)
        {
            Proto50400918 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400918)) as Proto50400918;
            SendNotification("rFubenList", s);
        }

        private void onGetReveiveInfo(object evt)
        {
            Proto50400916 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400916)) as Proto50400916;
            if (PlayerDeadWindow3.instance != null)
                PlayerDeadWindow3.instance.setData(s);
        }

        /// <summary>
        /// Records the new dungeon id in AIFuBenData when it is an AI dungeon, and clears it to an
        /// empty string otherwise.
        /// </summary>
        private void onFubenSwitch(object evt)
        {
            Proto80100403 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80100403)) as Proto80100403;
            if (AIFuBenUtil.isAiFuBen(s.fb_id))
            {
                AIFuBenData.getInstance().fubenID = s.fb_id.ToString();
            }
            else
            {
                AIFuBenData.getInstance().fubenID = "";
            }

            // Only a team member who is not the leader follows the leader's switch in the team
            // window.
            if (PlayerData.getInstance().data.teamVo != null && PlayerData.getInstance().data.teamVo.hasTeam && !PlayerData.getInstance().data.teamVo.isLeager)
            {
                FuBenTeamWindow.selectedId = int.Parse(s.fb_id.ToString());
                // Grade is the fourth digit of the id: 20612 becomes "20612", Substring(3, 1) is
                // "1", so grade is 1. An id with fewer than four digits makes Substring throw.
                FuBenTeamWindow.grade = int.Parse(s.fb_id.ToString().Substring(3,1));
                fubenTeamId = s.fb_id;
                // The team window may not exist yet, so the change is applied from a frame-timer
                // callback instead of directly.
                FrameTimerManager.getTimer("default").add(1, 1, DelayFubenTeam);
            }
        }

        /// <summary>
        /// Polled by the frame timer; it does nothing until the team window exists, then
        /// unregisters itself and applies the stored id once.
        /// </summary>
        private void DelayFubenTeam()
        {
           if(FuBenTeamWindow.instance!=null)
           {
            FrameTimerManager.getTimer("default").remove(DelayFubenTeam);
            FuBenTeamWindow.instance.changeFuben2(fubenTeamId);
           }
        }

        /// <summary>
        /// Opens the team menu only when the player's last choice in the team confirmation was 1.
        /// </summary>
        private void onResonseTeam(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
                if (FubenTeamConfirm.choose == 1)
                    SendNotification("menuOpen", new ModuleParam("fuBenTeam", 0, 1));
        }

        private void onDissolveTeam(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                 OperateAlert.getInstance().show(LanUtil.getValue("102333"));
                SendNotification("menuOpen", new ModuleParam("fuBenTeam", -1, 0));
            }
        }

        private void onMopupLeftTimes(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto51401208 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51401208)) as Proto51401208;
                SendNotification("rMopupLeftTimes", s.script_info);
            }
        }

        private void onFubenLeftTimes(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50400914 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400914)) as Proto50400914;
                SendNotification("rFubenLeftTimes", s);
            }
        }

        private void onTeamLeftTimes(object evt)
        {
            Proto80100406 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80100406)) as Proto80100406;
            SendNotification("rTeamLeftTimes", s.use_times_set);
        }

        /// <summary>
        /// The server's base_speed is divided by 100, so 250 becomes a speed of 2.5.
        /// </summary>
        private void rJump(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50400112 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400112)) as Proto50400112;
               GlobalVar.player.jumpTo(s.pixel_x, s.pixel_y, 0f, s.base_speed / 100d);
            }
        }

        /// <summary>
        /// Adds the inviting role to the team list using the invitor's id, name, level and force.
        /// </summary>
        private void onInvite(object evt)
        {
            Proto80100401 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80100401)) as Proto80100401;
            TeamUtil.addToTeam(0, s.invitor.role_id, s.invitor.role_name, s.invitor.role_level, s.invitor.role_force);
        }

        private void onTeamFriend(object evt)
        {
            Proto50100403 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50100403)) as Proto50100403;
            SendNotification("rFubenTeamFriend", s.role_list);
        }

        private void onAvatarList(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto50100416 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50100416)) as Proto50100416;
                SendNotification("rFubenAvatarList", s.replacement_role_list);
            }
        }

        private void onTeamPompt(object evt)
        {
            FubenTeamConfirm.getInstance().show();
        }

        private void onPrepareInfo(object evt)
        {
            Proto80100404 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80100404)) as Proto80100404;
            SendNotification("rFubenPrepareUpdate", s);
        }

        private void onMopupInfo(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto51401201 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51401201)) as Proto51401201;
                SendNotification("rFubenMopupInfo", s);
            }

        }

        private void onMopup(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto51401202 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51401202)) as Proto51401202;
                SendNotification("rFubenMopup", s.left_tick);
            }
        }

        private void onStopMopup(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            { }
        }

        private void onFastMopup(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                Proto51401203 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51401203)) as Proto51401203;
                SendNotification("rFubenMopup", s.left_tick);
            }
        }

        /// <summary>
        /// Sends the same blood update to each panel that is currently open; closed panels are
        /// skipped.
        /// </summary>
        private void onBloodUpdate(object evt)
        {
            Proto80400909 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400909)) as Proto80400909;
            if (TaiXuInfoPanel.instance!=null)
                TaiXuInfoPanel.instance.updateBlood(s);
            if (AIFubenInfoPanel.instance != null)
                AIFubenInfoPanel.instance.updateBlood(s);
        }

        private void onZhanyaoInfo(object evt)
        {
            Proto50400909 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400909)) as Proto50400909;
            SendNotification("rFubenZhanyao", s);
        }

        private void onGetChapter(object evt)
        {
            Proto50400911 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400911)) as Proto50400911;
            SendNotification("rFubenChapter",s.max_piece);
        }

        private void onCardList(object evt)
        {
            Proto50400910 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400910)) as Proto50400910;
            SendNotification("rTurnCard", s);
        }

        private void onZhanyaoAwardInfo(object evt)
        {
            Proto50400933 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400933)) as Proto50400933;
            SendNotification("rZhayaoAwardInfo", s);
        }

        private void onGetZhanyaoAward(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                SendNotification("rGetZhanyaoAward");
            }
        }

        /// <summary>
        /// Ignores the finish message in a base scene or when the result popup is already the
        /// registered fubenOver module, so a repeated message does not open a second result screen.
        /// </summary>
        private void onFinish(object evt)
        {

            if (MapUtil.isBaseScene(PlayerData.getInstance().data.sceneId) || (ModuleConfig.getInstance().getModule("fubenOver", false) is FuBenOverPopup))
                    return;
            Proto80400906 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400906)) as Proto80400906;

            // flag 1 is the success path. In a ZhenMo dungeon that is not the last one, success
            // shows the countdown window with used time and score instead of the result screen.
            if (FuBenUtil.isZhenMoFuben(0) && !FuBenUtil.isZhenMoLastFuben(0) && s.flag == 1)
            {

                MagicCountDownWindow.Instance.SetData((int)s.used_tick , s.ai_score, 3);
                MagicCountDownWindow.Instance.InitUI();

            }
            else
            {

                // The result popup shows cards only when no_card is 0.
                FuBenOverPopup.isShowCard = s.no_card == 0;
                // On success the pause button's click skips the drop-wait countdown through
                // Confirm; on failure its handler is cleared.
                if (s.flag == 1)
                    PauseAndExit.instance.onclick = Confirm;
                else
                    PauseAndExit.instance.onclick = null;
			   // Success stores the message and starts delayShow on TimeManager; failure queues
			   // delayShow2 on the default frame timer, which shows the fail popup.
			   if(s.flag==1)
			   {
				msg=s;
				TimeManager.add(delayShow);
			   }
		       else
		       {
		       FrameTimerManager.getInstance ("default").add (30, 1, delayShow2);
		       }
                if (FubenStarPanel.instance != null)
                    FubenStarPanel.instance.stop();

                if (TaiXuInfoPanel.instance != null)
                    TaiXuInfoPanel.instance.DestroyGuideEffect();
			
                // On a first clear of chapter 1 piece 1 of a ZhanYao dungeon, the skill-upgrade
                // guide is queued to run after the dungeon.
                if (s.is_first_pass == 1)
                {
                    // 任务指引
                    if (FuBenUtil.isZhanYaoFuBen(0))
                    {
                            if(FuBenUtil.chapter ==1 && FuBenUtil.piece == 1)
                                NewBieUtil.callBackAfterFuben = NewBieUtil.GuideUpgradeSkill;
                    }
                }
            }
        }

        private void delayShow2()
        {
            FubenFailPopup.getInstance().show();
        }

        /// <summary>
        /// Starts the same delayShow cycle used after a successful finish; the first tick is
        /// skipped because of the first flag.
        /// </summary>
        public void Delay()
        {
            TimeManager.add(delayShow);
        }

        /// <summary>
        /// Called repeatedly by TimeManager. The first call only clears first, so waiting starts
        /// one tick later. Each later tick scans the scene for drops: with none left it closes the
        /// wait and opens the result screen at once; otherwise it advances the countdown.
        /// </summary>
        private void delayShow()
        {
            if (first)
            {
                first = false;
                return;
            }
            haveItem = false;

            // Stops at the first DropItemThing found; any one drop is enough to keep waiting.
            Dictionary<string, ThingPlayer> thing = ThingUtil.things();
            foreach (KeyValuePair<string, ThingPlayer> tt in thing)
            {
                if (tt.Value as DropItemThing != null)
                {
                    haveItem = true;
                    break;
                }

            }
            if (!haveItem)
            {
                TimeManager.remove(delayShow);
                GameObject.Destroy(go);
                FubenOver();
            }

            if (haveItem)
            {
                ShowCountDown(); 
            }
        }

        /// <summary>
        /// The first call only builds the label with empty text, without counting. Each later call
        /// decrements time and shows it; starting from 30, the label reads 29, 28 and so on, and
        /// the result screen opens on the tick where time reaches 0.
        /// </summary>
        private void ShowCountDown()
        {

            if (go == null)
            {
                go = UICreate.createGameObject(DataUtils.getMainPanelGo, -100f, 208f, 0f);
                lbl_time = UICreate.createLabel(go, "", 0, 0, 100, 30, 20);
                lbl_time.text = ""; 
                lbl_time.gameObject.name = "CountDown";

            }
            else
            {
                time--;
                lbl_time.text = string.Format(LanUtil.getValue(110303), time.ToString());
                
                if (time <= 0)
                {
                    TimeManager.remove(delayShow);
                    GameObject.Destroy(go);
                    FubenOver();
                }
            }
        }

        /// <summary>
        /// Single exit from the wait: stops the timer, removes the label, closes guide windows,
        /// restores the pause button with no handler, opens the result module, and sends the stored
        /// finish message. Resetting time and first lets the next dungeon start a fresh countdown.
        /// </summary>
        private void FubenOver()
        {
            TimeManager.remove(delayShow);
            if (go != null)
                GameObject.Destroy(go);
            NewBieUtil.closeAllWin();
            PauseAndExit.instance.gameObject.SetActive(true);
            PauseAndExit.instance.onclick = null;
            SendNotification("menuOpen", new ModuleParam("fubenOver", 0, 1));
            SendNotification("rFubenResult", msg);
            time = 30;
            first = true;
            
           
        }

        /// <summary>
        /// Lets the player skip the drop wait; calls FubenOver directly, which also stops the
        /// TimeManager callback.
        /// </summary>
        private void Confirm()
        {
            FubenOver();
            PauseAndExit.instance.onclick = null;
        }

        /// <summary>
        /// Stops the ZhuXian panel timer, then shows the exit control later through the default
        /// frame timer.
        /// </summary>
        private void onNext(object evt)
        {
            if (ZhuXianInfoPanel.instance != null)
            ZhuXianInfoPanel.instance.stopTimer();

            FrameTimerManager.getInstance("default").add(30, 1, showExit);
        }

        private void showExit()
        {
            FuBenUtil.getInstance().showExit(true);
        }

        /// <summary>
        /// When the finished wave is 5, the BeiJi panel's lastBo is set to -1 after its update.
        /// </summary>
        private void onBoUpdate(object evt)
        {
            Proto80400904 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400904)) as Proto80400904;
            if (BeiJiInfoPanel.instance != null)
            {
                BeiJiInfoPanel.instance.updateBo(s);
                if (s.finish_wave == 5)
                    BeiJiInfoPanel.instance.lastBo = -1;
            }
            if (TaiXuInfoPanel.instance != null)
                TaiXuInfoPanel.instance.updateBo(s);
            // The spirit beast panel gets only the current wave number, not the whole message.
            if (SpiritBeastInfoPanel.instance != null)
                SpiritBeastInfoPanel.instance.updateBo(s.current_wave);
            if (AIFubenInfoPanel.instance != null)
                AIFubenInfoPanel.instance.updateBo(s);
        }

        private void onCloseTeamWindow(object evt)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("102334"));
            SendNotification("menuOpen", new ModuleParam("fuBenTeam", -1, 2));
        }

        /// <summary>
        /// On success, creates the countdown panel if none exists and the dungeon is not a ZhuXian
        /// one.
        /// </summary>
        private void onIntoScene(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
            {
                if (FubenCountDownPanel2.instance == null && !FuBenUtil.isZhuXianFuBen(0))
                {
                    UICreate.create<FubenCountDownPanel2>(DataUtils.getMainUIGo, 0f, 0f, 0f);
                }
            }
            Proto50400901 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400901)) as Proto50400901;
        }

        private void onPause(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
                PauseAndExit.instance.setState(1);
        }

        private void onStart(object evt)
        {
            if ((evt as ByteCode).getErrorCode() == 0)
                PauseAndExit.instance.setState(2);
        }

        private void onMpUpdate(object evt)
        {
            Proto80400910 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400910)) as Proto80400910;
            if (TaiXuInfoPanel.instance != null)
                TaiXuInfoPanel.instance.updateMp(s);
        }

        private void onBossAppear(object evt)
        {
            Proto80400913 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400913)) as Proto80400913;
            if (ZhuXianInfoPanel.instance != null)
                ZhuXianInfoPanel.instance.updateThing(s.floor);
        }

        private void onContractUpdate(object evt)
        {
            Proto80400916 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400916)) as Proto80400916;
            SendNotification("contractUpdate", s.date_tick);
        }

        /// <summary>
        /// ZhuXianInfoPanel.Num is set even when that panel is closed, so a panel opened later can
        /// read the day pass count. Then each open panel gets the info.
        /// </summary>
        private void onGetInfo(object evt)
        {
            Proto50400903 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400903)) as Proto50400903;
            ZhuXianInfoPanel.Num = (int)s.day_pass_time;
            if (ZhuXianInfoPanel.instance != null)
            {
                ZhuXianInfoPanel.instance.setData(s);
                ZhuXianInfoPanel.instance.SetAward((int)s.day_pass_time);
            }

            if (BeiJiInfoPanel.instance != null)
                BeiJiInfoPanel.instance.setData(s);
            if (ExpInfoPanel.instance != null)
                ExpInfoPanel.instance.setData(s);
            if (TaiXuInfoPanel.instance != null)
                TaiXuInfoPanel.instance.setData(s);
            if (PauseAndExit.instance != null)
                PauseAndExit.instance.setState((int)s.script_status);
            if (FubenStarPanel.instance != null)
                FubenStarPanel.instance.usedTime((int)s.used_sec);
            if (AIFubenInfoPanel.instance != null)
                AIFubenInfoPanel.instance.setData(s);
            if (FourXiangInfoPanel.instance != null)
                FourXiangInfoPanel.instance.setData(s);
            if (CoupleInfoPanel.instance != null)
                CoupleInfoPanel.instance.setData(s);
            if (PoemInfoPanel.instance != null)
                PoemInfoPanel.instance.setPoem(s.poem_appear_index, s.poem_text);
            if (SpiritBeastInfoPanel.instance != null)
                SpiritBeastInfoPanel.instance.setData(s);
            // Also creates the countdown panel here when no dungeon id is recorded, the script
            // status is 3, no countdown panel exists and the dungeon is not ZhuXian.
            if(FuBenUtil.fuBenId == 0 && s.script_status == 3 && FubenCountDownPanel2.instance == null && !FuBenUtil.isZhuXianFuBen(0))
                UICreate.create<FubenCountDownPanel2>(DataUtils.getMainUIGo, 0f, 0f, 0f);
             
        }

        //觉醒时间到 更新法阵
        private void onUpdatePuppet(object evt)
        {
            Proto80400917 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400917)) as Proto80400917;
            // The tip id is shifted down by one, so tip_id 1 becomes 0.
            if (FourXiangInfoPanel.instance != null)
                FourXiangInfoPanel.instance.UpdatePuppet(s.tip_id - 1);
        }

        /// <summary>
        /// Forwards the wave id to whichever drama panels are open. Only in scene "60200", it also
        /// starts the checkPick polling on the default frame timer, with checkOver passed as a
        /// further callback.
        /// </summary>
        private void onDramaFubenWaveUpdate(object evt)
        {
            Proto80400919 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400919)) as Proto80400919;
            if (DramaExeFuben0.instance != null)
                DramaExeFuben0.instance.updateWave((int)s.wave_id);
            if (DramaExeFuben2.instance != null)
                DramaExeFuben2.instance.updateState((int)s.wave_id);
            if (DramaExeFuben3.instance != null)
                DramaExeFuben3.instance.fubenOver();
            if (MapConfig.currSceneId == "60200")
                FrameTimerManager.getInstance("default").add(30, 30, checkPick, checkOver);
        }

        /// <summary>
        /// Uses a local haveItem, so the field used by delayShow is not changed. Once no drop
        /// remains, polling stops and checkExit is scheduled.
        /// </summary>
        private void checkPick()
        {
            bool haveItem = false;
            Dictionary<string, ThingPlayer> thing = ThingUtil.things();
            DropItemThing dt;
            foreach (KeyValuePair<string, ThingPlayer> tt in thing)
            {
                dt = tt.Value as DropItemThing;
                if (dt != null)
                {
                    haveItem = true;
                    break;
                }

            }
            if (!haveItem)
            {
                FrameTimerManager.getInstance("default").remove(checkPick);
                FrameTimerManager.getInstance("default").add(150, 1, checkExit);
            }
        }

        /// <summary>
        /// Does nothing outside scene "60200". Otherwise it stops checkPick, schedules checkExit,
        /// and picks up every DropItemThing still in the scene.
        /// </summary>
        private void checkOver()
        {
            if (MapConfig.currSceneId != "60200")
                return;
            FrameTimerManager.getInstance("default").remove(checkPick);
            FrameTimerManager.getInstance("default").add(150, 1, checkExit);

            Dictionary<string, ThingPlayer> thing = ThingUtil.things();
            DropItemThing dt;
            foreach (KeyValuePair<string, ThingPlayer> tt in thing)
            {
                dt = tt.Value as DropItemThing;
                if (dt != null)
                {
                    dt.pickup();
                }

            }
        }

        /// <summary>
        /// Acts only in scene "60200" with no alert window open. If no "NewBieEquip" child exists
        /// under the window UI, it shows the newbie exit and unregisters itself; otherwise it
        /// re-adds itself to try again later.
        /// </summary>
        private void checkExit()
        {
            if (MapConfig.currSceneId == "60200" && !MyAlert.isWinShow)
            {
                if (DataUtils.getWindowUIGo.transform.Find("NewBieEquip") == null)
                {
                    PauseAndExit.instance.ShowNewbie();
                    FrameTimerManager.getInstance("default").remove(checkExit);
                }
                else
                FrameTimerManager.getInstance("default").add(30, 0, checkExit);
            }
        }

        private void onRobotUpdate(object evt)
        {
            Proto80400920 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400920)) as Proto80400920;
            // Alert text is the localized template filled with the killer's and the killed name.
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110304), s.killer_name, s.bekill_name));
        }

        private void onMonsterEachKilled(object evt)
        {
            Proto80400922 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400922)) as Proto80400922;
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110305), s.red_name, s.bekill_name));
        }



        /// <summary>
        /// Forwards rescue id, sort and remaining count to the spirit beast panel when it is open.
        /// </summary>
        private void onBeastCount(object evt)
        {
            Proto80400923 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400923)) as Proto80400923;
            if(SpiritBeastInfoPanel.instance!=null)
            SpiritBeastInfoPanel.instance.beastCount(s.rescue_id,s.rescue_sort,s.rescue_left);
        }

        private void onBossWalk(object evt)
        {
            DramaExeFuben0.instance.updateState();
        }

        private void onLianZhanBuf(object evt)
        {
            Proto80400901 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400901)) as Proto80400901;
            // The property rate is capped at 100 before it reaches LianZhanPanel, so 130 is shown
            // as 100; ExpInfoPanel gets the message unchanged.
            LianZhanPanel.update(Mathf.Min(s.prop_rate, 100), s.even_cut);
            if (ExpInfoPanel.instance != null)
                ExpInfoPanel.instance.updateLianZhan(s);
        }

        private void onMarkText(object evt)
        {
            Proto80400918 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400918)) as Proto80400918;
            if (PoemInfoPanel.instance != null)
                PoemInfoPanel.instance.markIndex(s.poem_text_index,s.ai_id);
        }

        private void onShowMissionAwardsPanel(object evt)
        {
            Proto80400371 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400371)) as Proto80400371;
            // Shows the awards panel only when the XianZhong panel is open and deserialization
            // returned a message.
            if (XianZhongInfoPanel.instance != null && s != null)
            {
                XianZhongInfoPanel.instance.ShowMissionAwardsPanel(s);
            }
        }

        private void onXianzhongUpdate(object evt)
        {
            Proto80400370 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400370)) as Proto80400370;
            // Data is kept in a static field so a XianZhong panel opened later can use it.
            XianZhongInfoPanel.data = s;
            if (XianZhongInfoPanel.instance != null)
                XianZhongInfoPanel.instance.setData(s);
        }

        private void onXianzhongEffectUpdate(object evt)
        {
        }

        private void onMonsterInfo(object evt)
        {
            Proto80400902 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400902)) as Proto80400902;
            if (BeiJiInfoPanel.instance != null)
                BeiJiInfoPanel.instance.updateMonster(s);
            if (ExpInfoPanel.instance != null)
                ExpInfoPanel.instance.updateMonster(s);
            if (ZhuXianInfoPanel.instance != null)
                ZhuXianInfoPanel.instance.updateMonster(s);
            if (FourXiangInfoPanel.instance != null)
                FourXiangInfoPanel.instance.updateMonster(s);
            if (AIFubenInfoPanel.instance != null)
            {
                AIFubenInfoPanel.instance.updateMonster(s);
            }
                
        }

        private void onReveiveInfo(object evt)
        {
            Proto80400903 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80400903)) as Proto80400903;
            // The remaining relive count is stored in FuBenUtil before the open panels are
            // updated.
            FuBenUtil.left_relive = s.left_relive;
            if (BeiJiInfoPanel.instance != null)
                BeiJiInfoPanel.instance.updateReveive(s);
            if (FourXiangInfoPanel.instance != null)
                FourXiangInfoPanel.instance.updateReveive(s);
            if (ZhuXianInfoPanel.instance != null)
                ZhuXianInfoPanel.instance.updateReveive(s);
        }

        /// <summary>
        /// Maps stage 0 to step1, 4 to step4 and 2 to step2; any other stage is ignored.
        /// </summary>
        private void onDramaFubenStep(object evt)
        {
            Proto50400931 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto50400931)) as Proto50400931;
            if(s.stage == 0)
            DramaFubenControl.getInstance().step1();
            if (s.stage == 4)
            DramaFubenControl.getInstance().step4();
            if (s.stage == 2)
                DramaFubenControl.getInstance().step2();
        }

        /// <summary>
        /// 十三道云魄前线战场详情
        /// </summary>
        private void onFactionSiegeActionPanelInfo(object obj)
        { 
            if((obj as ByteCode).getErrorCode() == 0)
            {
                Proto80401401 proto = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80401401)) as Proto80401401;
                if(FactionSiegeActionScenePanel.Instance != null)
                {
                    FactionSiegeActionScenePanel.Instance.setData(proto);
                }
                // The exit control is shown when show_transfer is 1 and hidden for any other
                // value, even when the scene panel is closed.
                FuBenUtil.getInstance().showExit(proto.show_transfer == 1 ? true : false);
            }
        }

        /// <summary>
        /// Turns on the ShengShen state on the dungeon panel and fills the crystal panel. The two
        /// scene effects use fixed ids 666 and 777 and are added only when neither exists, so a
        /// repeated message does not create duplicates.
        /// </summary>
        public void onShengShenShow(object evt)
        {
            Proto80401501 s = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto80401501)) as Proto80401501;

            FubenPanel.instance.ShenSheng(true);

            if (ShengShenJingShi.instance != null)
                ShengShenJingShi.instance.setData(s);
            if (ThingUtil.getAllOtherThingPlayer().get("666") == null && ThingUtil.getAllOtherThingPlayer().get("777") == null)
            {
                ThingUtil.addEffect(new ScData()
                {
                    roleId = 666,
                    kind = AnKind.EFFECT,
                    category = "sceneEffect",
                    srcCid = "safeCylinderPurple",
                    px = 5361,
                    py = 6510,
                    dir = 180
                });

                ThingUtil.addEffect(new ScData()
                {
                    roleId = 777,
                    kind = AnKind.EFFECT,
                    category = "sceneEffect",
                    srcCid = "safeCylinderBlue",
                    px = 5336,
                    py = 6510,
                    dir = 180
                });
            }
        }

        /// <summary>
        /// Removes the two effects by the same ids that onShengShenShow used.
        /// </summary>
        public void onShengShenDis(object evt)
        {
            FubenPanel.instance.ShenSheng(false);
            ThingUtil.removeThing(666);
            ThingUtil.removeThing(777);
        }

        /// <summary>
        /// 石化状态
        /// </summary>
        /// <param name="obj"></param>
        public void onChangeStone(object obj)
        {
            // state 1 turns the role to stone and 0 reverts it. A stoned role that is not the
            // local player gets a TeachControl panel keyed by its id.
            if ((obj as ByteCode).getErrorCode() == 0)
            {
                Proto80400924 msg = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80400924)) as Proto80400924;
                ThingPlayer tempPlayer = ThingUtil.getThingById(msg.role_id);
                if (tempPlayer != null)
                {
                    (tempPlayer as UserPlayer).SetStone(msg.state == 1);

                    if (msg.state == 1)
                    {
                        if (msg.role_id != PlayerData.getInstance().data.roleId)
                        {
                            TeachVO vo = new TeachVO();
                            vo.ID = msg.role_id;
                            TeachControl.Instance.AddPanel(vo);
                        }
                    }
                }
                // The alert is shown only for a stoning with a non-empty name, even when the role
                // is not found in the scene.
                if (msg.role_name != "" && msg.state == 1)
                    OperateAlert.getInstance().show(string.Format("{0}已被石化", msg.role_name));

                // 清除倒计时
                if (msg.state == 0)
                    CountDownControl.Instance.ClearPanel(msg.role_id);
            }
        }

        /// <summary>
        /// 石化倒计时
        /// </summary>
        /// <param name="obj"></param>
        public void onChangeStoneTime(object obj)
        {
            // A last_sec of 1 removes the countdown panel; any other value is shown, so 5 displays
            // 5.
            if ((obj as ByteCode).getErrorCode() == 0)
            {
                Proto80400925 msg = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80400925)) as Proto80400925;

                if (msg.last_sec != 1)
                    CountDownControl.Instance.GetPanel(msg.role_id).SetData(msg.last_sec);
                else
                    CountDownControl.Instance.ClearPanel(msg.role_id);
            }
        }

        /// <summary>
        /// 杀敌数量
        /// </summary>
        /// <param name="obj"></param>
        public void KillPeople(object obj)
        {
            // Data is stored statically for a panel opened later and pushed to the panel if it is
            // open.
            if ((obj as ByteCode).getErrorCode() == 0)
            {
                Proto80401411 msg = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80401411)) as Proto80401411;
                GetMonyKillSoldie.data = msg;
                if (GetMonyKillSoldie.instance != null)
                    GetMonyKillSoldie.instance.SetData(msg);
            }
        }

        /// <summary>
        /// 发送材料
        /// </summary>
        /// <param name="msg"></param>
        public void SendMaterial(Proto.Proto10401402 msg)
        {
            // Builds a new request and copies only the sort field from the argument.
            Proto.Proto10401402 proto = new Proto.Proto10401402();
            proto.sort = msg.sort;
            con.sendMsg<Proto.Proto10401402>(proto);
        }

        /// <summary>
        /// 标记触发
        /// </summary>
        /// <param name="obj"></param>
        public void onGetBall(object obj)
        {
            if ((obj as ByteCode).getErrorCode() == 0)
            {
                Proto80401412 msg = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto80401412)) as Proto80401412;
                // Only the sort value is kept, in KillPeopleTalk.buff.
                KillPeopleTalk.buff = msg.sort;
            }
        }
        #endregion
    }
}
