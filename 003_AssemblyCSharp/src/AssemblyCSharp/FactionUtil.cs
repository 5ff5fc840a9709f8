/*
 * Static holder for faction state and helpers shared across the faction screens. Role checks read
 * the player's factionVo position, and config loads the faction JSON once and caches it. Icon
 * clicks and server replies are routed by sending AppFacade notifications that open the faction
 * window or the faction list. Scene effects (fight exits, the treasure dig marker, the protector
 * glow) are added to and removed from the scene through ThingUtil by role id. FrameTimerManager
 * callbacks drive the treasure proximity check, the glow reset and the activity countdown label.
 */
using System.Collections.Generic;  
using System.Collections;
using System;
using UnityEngine;



namespace AssemblyCSharp
{
	public  class FactionUtil
	{
		/// <summary>
		/// Position codes compared against factionVo.position by the role checks below.
		/// </summary>
		public  static  int LEADER_TYPE = 40; //城主
		public  static  int ASSISTANT_LEADER_TYPE = 30; //副城主
		public  static  int CIVILIAN_TYPE = 0;  //庶民
		public const int ATTACK = 0;  //进攻
		public const int DEFENSE = 1; //防御

		public static int introMax = 88;
		public static Dictionary<string, object> skillConfig;
		private static Dictionary<string,object> _config;
		public static int currentDonate;
		public static bool isClickIcon = false;//是否点击了军团按钮
		public static int treasureMapItemIndex;
		public  static bool isGuard =false;
		public  static bool isGetSalary =false;
		public static bool isFinishTreasureShowEffect = false;
		public  static int state = -1; //-1 表示未参加，0 表示防守方，1 表示进攻方
		public  static Vector2 treasureEndPoint;
		public static int dragListDepth;
		public static bool warehouseOpen = false;			// 军团仓库
		public static List<object> oldFactionListAllData = new List<object>();
		public static MyVector targetPos; // 军团坐标
		public static int donateCopperLeft = 0;
		public static int donateGlodLeft  = 0;
		public static int toalCopper = 0;
		public static int toalGlod = 0;
		/// <summary>
		/// Fixed role id for the treasure dig effect, so removeTreasureEffect removes the same
		/// thing that showTreasureEffect adds.
		/// </summary>
		public static long TREASUREEFFECT_ID =13234659132;

		/// <summary>
		/// Holds the role ids given to each exit effect; while it is non-empty, addFightExits adds
		/// nothing.
		/// </summary>
		private static List<long> fightExitsList = new List<long>();//战斗出口特效列表
		public static bool isAutoAccept = false;    //是否自动接受军团入会申请
		public static int autoAcceptFighting = 0;   //战力低于该数值时自动接受入会申请

		/// <summary>
		/// One shared highlight sprite, created on first use by showLightBg and moved between
		/// parents afterwards.
		/// </summary>
		public static UIAtlasSimpleBg lightBg;

		public static List<ThingPlayer> guardList;//皇宫守卫列表
		private static ThingPlayer protectEffect;//当前护法光影效果
		private static UILabel activityText;
		/// <summary>
		/// Seconds left on the activity countdown, decremented once per OnLeftTimeCountDown call.
		/// </summary>
		private static int leftActivityTime;
		private static UIAtlasSimpleBg activityBG;
		//是否领导或副帮主
		public static bool isLeaderOrAssistant(){
			// True for position 40 or 30; any other value, including 0 for civilians, gives false.
			return PlayerData.getInstance().data.factionVo.position == FactionUtil.LEADER_TYPE||PlayerData.getInstance().data.factionVo.position==FactionUtil.ASSISTANT_LEADER_TYPE;
		}
		//是否领导
		public static bool isLeader(){
			return PlayerData.getInstance().data.factionVo.position == FactionUtil.LEADER_TYPE;
		}
		//是否副帮主
		public static bool isAssistant(){
			return PlayerData.getInstance().data.factionVo.position==FactionUtil.ASSISTANT_LEADER_TYPE;
		}
		public static Dictionary<string, object> config
		{
			get{
				// Loaded once and cached; if the config is missing or is not a dictionary, the as
				// cast leaves it null and the next access tries again.
				if(_config==null){
					_config = ConfigManager.getInstance().getMiniJson("faction") as Dictionary<string, object>;
				}
				return _config;
			}
		}
			
		public static int maxMember(int lv)
		{
			// The path uses lv-1, so level 3 reads "maxFaction.2", and the value found there is
			// converted to int.
			return Convert.ToInt32( JsonUtil.getMiniObject(config,"maxFaction."+(lv-1))); 
		}


		public static void clickFactionIcon (){
			// Does nothing in scene 60100; otherwise it marks the click and asks for the faction
			// status with sHasFaction.
			if(PlayerData.getInstance().data.sceneId == 60100)    //战斗地图不让点
				return;
			isClickIcon = true;
			AppFacade.getInstance ().SendNotification ("sHasFaction");
		}
		public static void rHasFaction(){
			// Members open the faction window and others the faction list, both passing targetPos;
			// the click flag set by clickFactionIcon is cleared either way.
			if (PlayerData.getInstance ().data.factionVo.hasFaction) {//有军团
				AppFacade.getInstance ().SendNotification("menuOpen",new ModuleParam("faction",0,1,targetPos));
			}else{
				AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("factionListWindow",0,1,targetPos));
			}
			FactionUtil.isClickIcon = false;
		}
		//创建军团成功时
		public static void rCreateFaction(){
			// Sends three menuOpen notifications in order: the creation panel, the faction list
			// window, then the faction window.
			AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("factionCreate",-1,2));
			AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("factionListWindow",0,2));
			AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("faction",0,0));
		}
		public static void rFactionList(Hashtable result)
		{
			if(result==null)
				return;
			// A player already in a faction gets the list put into OtherFactionListWindow
			// directly; otherwise the result is re-sent as an rFactionList notification.
			if (PlayerData.getInstance ().data.factionVo.hasFaction) {//有军团
				OtherFactionListWindow.getInstance().setData(result);
			}else{
				AppFacade.getInstance ().SendNotification ("rFactionList",result);
			}
		}

		public static void showLightBg(GameObject parent, bool isShow, int x = 0, int y = 0, int z = 0,int w = 200,int h = 200,int depth = 0)
		{
			// Created only once, at 0,0 with the first call's size; later calls reuse it.
			if(lightBg == null)
			{
				lightBg = UICreate.createUIAtlasSimpleBg(parent,"",0,0,w,h);
				lightBg.setUIAtlas(MyUISettings.atlas,"task_select");
				lightBg.type = UISprite.Type.Sliced;
				lightBg.setPivot(UIWidget.Pivot.Left);
			}
			// Every call re-parents the shared sprite under parent and reapplies visibility, size,
			// depth and position, so passing isShow false hides it under the new parent.
			lightBg.gameObject.transform.parent = null;
			lightBg.gameObject.transform.parent = parent.transform;
			lightBg.gameObject.SetActive(isShow);
			lightBg.setSize(w,h);
			lightBg.setDepth(depth);
			lightBg.setLocation(x,y,z);
		}

		/// <summary>
		/// 军团建筑战活动
		/// </summary>
		/// <param name="activity_type">1 表示军团战,2 表示军团金矿</param>
		/// <param name="activity_state">0 表示军团活动结束,1 表示军团活动开始</param>
		public static void activity(int activity_type, int activity_state)
		{
			// Only type 1 acts: state 1 adds the fight exit effects, and any other state removes
			// them.
			if(activity_type==1)
			{
				if(activity_state==1)
				{
					addFightExits();
				}else
				{
					removeFightExits();
				}
			}else if(activity_type==2)
			{

			}
		}
		/// <summary>
		/// 添加战斗出口特效
		/// </summary>
		public static void addFightExits()
		{
			// Keeps the exits from being added twice while they are already shown.
			if(fightExitsList.Count>0)
				return;
			Dictionary<string,object> jsonData = ConfigManager.getInstance().getMiniJson("factionActivity") as Dictionary<string,object>;
			// Each entry under "1.npcs" in the factionActivity config supplies cid, posX and posY.
			List<object> itemList = JsonUtil.getMiniObject(jsonData,"1.npcs") as List<object>;
			Dictionary<string,object> itemData;
			for(int i=0;i<itemList.Count;i++)
			{
				itemData = itemList[i] as Dictionary<string,object>;

				ActivityData data = new ActivityData ();
				// Ids are 10000 plus the entry index, so the third entry gets 10002; activityData
				// keeps the index as well.
				data.roleId = 10000 + i;
				data.kind = AnKind.ACTIVITY_THING;
				data.category = "effects";
				data.srcCid = itemData["cid"].ToString();
				data.px = Convert.ToInt32( itemData["posX"]);
				data.py = Convert.ToInt32( itemData["posY"]);
				data.activityData = i;
				ThingUtil.add (new FightEffect(){data=data});
				fightExitsList.Add(data.roleId);
			}
		}
		/// <summary>
		/// 移除战斗出口特效
		/// </summary>
		public static void removeFightExits()
		{
			int len = fightExitsList.Count;
			for(int i=0;i<len;i++)
			{
				ThingUtil.removeThing(fightExitsList[i]);
			}
			// Clearing the list lets a later addFightExits run again.
			fightExitsList.Clear();
		}

		public static void checkTreasure(int px,int py){
			treasureEndPoint = new Vector2(px,py);
			// The end point is stored either way, but the proximity check is only registered when
			// isFinishTreasureShowEffect is true.
			if(isFinishTreasureShowEffect){
				FrameTimerManager.getInstance("default").add(30, 0, onTreasureFrame);
			}
		}

		public static void onTreasureFrame(){
			// Outside scene 10300 the tick returns but stays registered, so checking resumes on
			// return to that scene.
			if(PlayerData.getInstance().data.sceneId!=10300) return;
			if(MathUtil.getDistanceByTwoPoint( GlobalVar.player._currentPoint, treasureEndPoint)<500){//离获取道具的点距离500像素内时
				// The callback removes itself before showing, so the effect is added once per
				// registration.
				FrameTimerManager.getInstance("default").remove(onTreasureFrame);
				showTreasureEffect();
			}
		}

		private static void showTreasureEffect(){//显示藏宝图挖宝特效
			ActivityData data = new ActivityData ();
			data.roleId = TREASUREEFFECT_ID;
			data.kind = AnKind.ACTIVITY_THING;
			data.category = "effects";
			data.srcCid = "System_Chanzi";
			data.px = (int)treasureEndPoint.x;
			data.py = (int)treasureEndPoint.y;
			data.activityData = "treasureMap";
			ThingUtil.add (new FightEffect(){data=data});
		}
		public static void removeTreasureEffect(){//移除藏宝图特效
			ThingUtil.removeThing(TREASUREEFFECT_ID);
		}


		public static void addGuardMonster(ThingPlayer monster)
		{
			if(guardList == null)
			{
				guardList = new List<ThingPlayer>();
			}
			// Duplicates are ignored, so each monster is refreshed once per
			// refreshGuardMonsterTime call.
			if(guardList.IndexOf(monster)<0)
			{
				guardList.Add(monster);
			}
		}

		public static void refreshGuardMonsterTime()
		{
			if(guardList == null)
				return;
			int len = guardList.Count;
			ThingPlayer thing;
			for(int i=0;i<len;i++)
			{
				thing = guardList[i];
				// Null entries are skipped rather than removed.
				if(thing!=null)
				{
					thing.refreshTime();
				}
			}
		}
		/// <summary>
		/// 提示加入的联盟大战
		/// </summary>
		public static void showAlertFight()
		{
			MyAlert.getInstance().showWindow(LanUtil.getValue(100706),onJoinFactionfight);
		}

		static void onJoinFactionfight()
		{
			AppFacade.getInstance().SendNotification("sJoinFightFaction");
		}
		/// <summary>
		/// 显示进入联盟战斗
		/// </summary>
		public static void showEnterFight()
		{
			// The OK and Cancel captions are set on MyAlert before the window is shown.
			MyAlert.OK_STR = LanUtil.getValue(100203);
			MyAlert.CANCEL_STR = LanUtil.getValue(101633);
			MyAlert.getInstance().showWindow(LanUtil.getValue(100707),onEnterQuanFactionfight);
		}

		static void onEnterQuanFactionfight()
		{
			AppFacade.getInstance().SendNotification("sJoinFightFactionQuan");
		}
		/// <summary>
		/// 护法上去的光影效果
		/// </summary>
		public static void playProtectUpEffect()
		{
			// Looks up the thing with id 100 and acts only when its avatar has a chuansongUP
			// child.
			protectEffect = ThingUtil.getThingById(100);
			if(protectEffect!=null&&protectEffect.avatar!=null&&protectEffect.avatar.transform.FindChild("chuansongUP")!=null)
			{
				// Turning the child off and then on restarts it even if it is already active;
				// changeScene hides it again when the timer fires.
				protectEffect.avatar.transform.FindChild("chuansongUP").gameObject.SetActive(false);
				protectEffect.avatar.transform.FindChild("chuansongUP").gameObject.SetActive(true);
				FrameTimerManager.getInstance("default").add(60,1,changeScene);
			}
		}

		private static void changeScene()
		{
			// Removes itself first so the timer does not call it again.
			FrameTimerManager.getInstance("default").remove(changeScene);
			if(protectEffect!=null&&protectEffect.avatar!=null&&protectEffect.avatar.transform.FindChild("chuansongUP")!=null)
			{
				protectEffect.avatar.transform.FindChild("chuansongUP").gameObject.SetActive(false);
			}
		}

		
		public static void ShowActivityTime(int leftTime, bool isShow = true)
		{
			// Hiding stops the countdown and destroys the background, and the label goes with it
			// because it is the background's child.
			if(!isShow)
			{
				FrameTimerManager.getTimer("default").remove(OnLeftTimeCountDown);
				if(activityBG != null)
				{
					GameObject.Destroy(activityBG.gameObject);
					activityBG = null;
				}
				return;
			}
			// Background and label are created once and reused while activityBG exists.
			if(activityBG == null)
			{
				activityBG = UICreate.createUIAtlasSimpleBg(MainPanel.topLeft, UrlManager.ModuleAtlasPath("BossSystem", "bossbg", "uiatlas"), 0, -200, 202, 26);
				activityBG.pivot = UIWidget.Pivot.Left;
				activityBG.setLocation(0,-200,0);
				activityBG.setDepth(1);
				
				activityText = UICreate.createLabel(activityBG.gameObject, "", 10, 0, 100, 30, 20);
				activityText.pivot = UIWidget.Pivot.Center;
				activityText.transform.localPosition = new Vector3(100, 0, 0);
				activityText.depth = 2;
			}
			string label = LanUtil.getValue(2);
			leftActivityTime = leftTime;
			// With no time left, the label falls back to the text from key 2 and no countdown
			// starts.
			if(leftActivityTime > 0)
			{
				// Called once per timer tick, a second apart, and each tick subtracts one second from
				// the countdown.
				FrameTimerManager.getTimer("default").add(1, 0, OnLeftTimeCountDown);
				label =string.Format(LanUtil.getValue(101414), TimeTransform.getInstance().transSeconds5(leftActivityTime));
			}
			
			activityText.text = string.Format("[4af441]{0}[-]", label);
		}
		
		static void OnLeftTimeCountDown()
		{
			activityText.text = string.Format("[4af441]"+LanUtil.getValue(101414)+"[-]", TimeTransform.getInstance().transSeconds5(leftActivityTime));
			// The label shows the value before decrementing. Starting from 3, ticks show 3, 2 and
			// 1; the third tick reaches 0, calls ShowActivityTime(0), which sets the fallback text
			// without hiding, and then removes the timer.
			if((--leftActivityTime) == 0)
			{
				ShowActivityTime(0);
				FrameTimerManager.getTimer("default").remove(OnLeftTimeCountDown);
			}
		}
	}
}
