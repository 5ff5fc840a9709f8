/*
 * Runs the newbie guide as static shared state. InitNewBie reads the "newGuard" config into task
 * IDs, item IDs and lists. Task, item and combat-power events then call in to start guides that
 * highlight UI elements. Each step method switches on curGuideStep with a post-increment and
 * passes itself as the highlight's completion callback, so a click re-enters it at the next step.
 * GuideOver clears the guide state and takes the next queued function from funList, so newly
 * opened functions are guided one at a time. GetPackItem and UpdateTask read lists that only
 * InitNewBie assigns, so InitNewBie has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{   
	public class NewBieUtil
	{
        public const float MASK_Z = -10f;
        /// <summary>
        /// GuideOver sets this back to true.
        /// </summary>
        public static bool isCanOperationWin = true;  // 能否操作窗口
		
		/// <summary>
		/// IsGuiding treats null as "no guide running". Besides module names, it can hold a skill
		/// ID string (AcceptedTask) or a literal ID string (OpenPkTips).
		/// </summary>
		public static string curGuideFun;		  // 当前指导的功能
		public static string curGuideThingID;     // 当前指导点击物品或技能
		/// <summary>
		/// Step methods read this with a post-increment, so one call both picks the current case
		/// and moves to the next. GuideOver resets it to 0.
		/// </summary>
		public static int curGuideStep;           // 当前指导的步骤
        /// <summary>
        /// UpdateTask sets it to "flyShoes". GuideToTab stores a module name here and later uses it
        /// as the icon key in ExpPanel.GetIcon.
        /// </summary>
        public static string flag;                // 当前指导的关键字
        public static NewBieButton closeBtn;      // 如果是关闭按钮需要赋值进入
        /// <summary>
        /// Used as the completion callback for the close-button highlight in GuideCloseWindow.
        /// GuidePet sets it to itself at step 1 and to GuideOver at step 2.
        /// </summary>
        public static VoidCallback callBack;      // 引导全部结束时回调
        /// <summary>
        /// Set when a guide must wait until the player leaves a dungeon. CheckNewbieAfterFuben
        /// calls it once in a normal scene, then clears it.
        /// </summary>
        public static VoidCallback callBackAfterFuben; // 副本结束后回调
        /// <summary>
        /// Queue of functions still to be guided. GuideOpeningFunction(List) removes from the
        /// front, and GuideOver resumes it.
        /// </summary>
        public static List<string> funList;       // 等候开启

        /// <summary>
        /// showNewTools searches this list so that an item already on screen refreshes its window
        /// instead of opening a second one.
        /// </summary>
        public static List<NewBieEquip> instanceList = new List<NewBieEquip>(); // 存储NewBieEquip窗口的list
        /// <summary>
        /// GetPackItem fills it, getDirectThing removes duplicates, and showNewTools opens a window
        /// for each entry.
        /// </summary>
        public static List<string> newToolId = new List<string>();              // 存储需要显示的新手工具
        public static int openWarehouse = 30; // 开启仓库的等级
        /// <summary>
        /// GetPackItem ignores a pack item with this ID.
        /// </summary>
        public static string equipOffId = ""; // 装

        public static int fuben_zhanyao_index = -1;//显示副本战妖弹窗的指引

        #region 新手流程中各种任务ID
        public static int firstFightTaskID;     // 首战成功任务ID
        public static int useSkillTaskID;       // 使用技能任务ID
        public static int blessingOilTaskID;    // 使用祝福油任务ID
        /// <summary>
        /// Each entry is a pair read by keys "0" (task ID) and "1" (task state). UpdateTask matches
        /// both.
        /// </summary>
        public static List<object> flyShoesTaskIDs;     // 飞行鞋任务ID
        public static int newbieWingTaskID;     // 新手翅膀任务ID
        public static int normalWingTaskID;     // 进阶翅膀任务ID
        
        public static int firstWeapon;   // 初始武器ID
        public static string petEggID;   // 第一次获得宠物蛋ID
        public static string petFuseEggID;   // 第一次触发宠物融合ID
        #endregion

        /// <summary>
        /// transferByTaskId records task IDs here so the transfer window appears at most once per
        /// task.
        /// </summary>
        public static List<int> sceneChangeTaskIdList = new List<int>();//场景任务列表
        /// <summary>
        /// In scene "60100", items gained are collected here so they are not queued twice for
        /// auto-equip.
        /// </summary>
        public static List<string> putList;                     // 装备自动装上列表
        public static bool isGuideZhanyaoByFighting = false;
        /// <summary>
        /// Number of thresholds in openZhanYaoFight the player's fighting value has reached so far.
        /// checkFighting only ever raises it.
        /// </summary>
        public static int zhanyaoFightingIndex = 0;
        public static int openZhaoYaoLevel;//开启挑战战妖的等级
        public static int openQiyaoPiece;   // 开启奇遥的关数
        public static int openQiyaoChapter; // 开启奇遥的关卡数
        /// <summary>
        /// OpenNewZhanYaoByFighting combines this with passChapter, counting 16 chapters per piece.
        /// </summary>
        public static int passPiece = 1;        // 当前第几关
        public static int passChapter = 1;      //当前第几卡
        public static bool isIngoreName = false;  // 新手指引对话忽略对话框
        public static bool isZhanyaoFightInFuben = false;
        /// <summary>
        /// Cached lazily on the first transferByTaskId call.
        /// </summary>
        public static Dictionary<string, object> config=null;

        public static List<object> directUseThingID;    // 可以直接使用的物品id配置
        public static string curDirectUseThingID;       // 当前获得的可直接使用物品id
        /// <summary>
        /// Fighting thresholds, scanned in order by GetZhanyaoFightingIndex.
        /// </summary>
        public static List<object> openZhanYaoFight;

        public NewBieUtil()
		{
		}

        public static void InitNewBie()
        { 
            // 读取信息
            object json = ConfigManager.getInstance().getMiniJson("newGuard");
            // Career is stored 1-based, but config keys are 0-based. Career 2 reads
            // "newbieFirstWeapon.1".
            int career = PlayerData.getInstance().data.career-1;
            // Recreated on every call, so earlier auto-equip entries are dropped.
            putList = new List<string>();

            firstWeapon = JsonUtil.getInt(json, "newbieFirstWeapon." + career);

            // 技能
            useSkillTaskID = JsonUtil.getInt(json, "useSkillTaskID");
            firstFightTaskID = JsonUtil.getInt(json, "firstFightTaskID");
            blessingOilTaskID = JsonUtil.getInt(json, "blessingOilTaskID");

            // 任务
            flyShoesTaskIDs = JsonUtil.getMiniObject(json, "flyShoesTaskIDs") as List<object>;
            newbieWingTaskID = JsonUtil.getInt(json, "newbieWingTaskID");
            normalWingTaskID = JsonUtil.getInt(json, "normalWingTaskID");

            // 宠物能力
            petEggID = JsonUtil.getInt(json, "petEggID") + "";
            petFuseEggID = JsonUtil.getInt(json, "petFuseEggID") + "";

            // Read by GetPackItem to decide which gained items get a direct-use window.
            directUseThingID = JsonUtil.getMiniObject(json, "directUseThing.value") as List<object>;
        }

        /// <summary>
        /// Re-opens functions that were already unlocked, with no guide, then refreshes the icon
        /// bars. A null list returns before any refresh.
        /// </summary>
        public static void InitFunction(List<string> openedFunList)
        {
            if (openedFunList == null) return;
            for (int i = 0; i < openedFunList.Count; ++i)
                MainWinUtil.OpenFunction(openedFunList[i],true);
            ExpPanel.getInstance().updateOpenIconData();
            if(TopRightPanel.instance != null) TopRightPanel.instance.updateOpenIconData();
            FunctionNotice.CanShow = true;
			// Passes "newbieWing" only when the player already owns a wing (wingId not 0).
			FunctionNotice.Instance.OpenFunction(PlayerData.getInstance().data.wingId == 0 ? null : "newbieWing");
        }

        /// <summary>
        /// funList and the argument are the same list object, so RemoveAt shrinks the queue that
        /// GuideOver and skipped entries later resume. An empty list logs and stops, which ends the
        /// chain.
        /// </summary>
        public static void GuideOpeningFunction(List<string> newFunList)
        {
            funList = newFunList;
            if (newFunList == null || newFunList.Count < 1)
            {
                Debug.Log("GuideOpeningFunction: parameter is null!");
                return;
            }
            string fun = newFunList[0];
            newFunList.RemoveAt(0);
            GuideOpeningFunction(fun);
        }

        public static void GuideOpeningFunction(string newFun)
        {
            // The module config entry is a list. Its third element (index 2) is what GetIconName
            // treats as the icon.
            List<object> fun = JsonUtil.getMiniObject(MainWinUtil.GetModuleConfig(), newFun) as List<object>;
            if (fun == null)
            {
                DebugManager.LogError("在moduleName.json中未配置此功能模块:" + newFun);
                return;
            }
            MainWinUtil.OpenFunction(newFun,true);
            
            // Entries without a third element are opened silently, and the next queued function is
            // guided at once.
            if (fun.Count < 3 || fun[2] == null)
            {
                GuideOpeningFunction(funList);
                return;
            }
			// With sceneId 20000 or more, the function stays opened but no guide runs. The rest of
			// funList waits until GuideOver is called.
			if (PlayerData.getInstance ().data.sceneId >= 20000)
				return;
            // Windows are closed and movement stopped before highlighting, so nothing covers the
            // target or moves it.
            closeAllWin ();
			if (GlobalVar.player != null && GlobalVar.player.isMove ()) {
				GlobalVar.player.cancelAutoPath();
				GlobalVar.player.stopMove ();
			}
            curGuideFun = newFun;
            switch (newFun)
            {
                case "cutePet":
                    GuidePet();
                    break;
                case "PetFuse":
                    GuidePetFuse();
                    break;
                default:
                    NewBieOpenIconWindow.getInstance().show();
                    break;
            }

        }

        /// <summary>
        /// Highlight size is the collider size minus 2, times Popup.Scale. A 100x50 collider at
        /// scale 1.5 gives w = 147 and h = 72. Only this overload sets isBox.
        /// </summary>
        public static NewBieVo ShowGuiding(BoxCollider box,VoidCallback overCall=null,int shapeType=1,float delayTime=0.01f)
        {
            NewBieVo vo = new NewBieVo();
            vo.overCall = overCall;
            vo.w = (int)((box.size.x-2) * Popup.Scale);
            vo.h = (int)((box.size.y-2) * Popup.Scale);
            vo.shapeType = shapeType;
            vo.isBox = true;
            NewBieWindow.getInstance().show(vo, delayTime, box.gameObject);
            return vo;
        }

        /// <summary>
        /// A null button logs an error and returns null. Otherwise the button's owner and size go
        /// to the GameObject overload.
        /// </summary>
        public static NewBieVo ShowGuiding(INewBieButton btn, VoidCallback overCall = null, int shapeType = 1, float delayTime = 0.01f)
        {
            if (btn == null)
            {
                DebugManager.LogError("newbieButton is null!");
                return null;
            }
            return ShowGuiding(btn.owner, btn.width, btn.height, overCall, shapeType, delayTime);
        }

        public static NewBieVo ShowGuiding(UIWidget btn, VoidCallback overCall = null, int shapeType = 1, float delayTime = 0.01f)
        {
            if (btn == null)
            {
                DebugManager.LogError("newbieButton is null!");
                return null;
            }
            return ShowGuiding(btn.gameObject, btn.width, btn.height, overCall, shapeType, delayTime);
        }

        /// <summary>
        /// Uses the same size rule as the BoxCollider overload: a 60-wide widget at scale 1 gives w
        /// = 58.
        /// </summary>
        public static NewBieVo ShowGuiding(GameObject go, int width, int height, VoidCallback overCall = null, int shapeType = 1, float delayTime = 0.01f)
        {
            NewBieVo vo = new NewBieVo();
            vo.overCall = overCall;
            vo.w = (int)((width - 2) * Popup.Scale);
            vo.h = (int)((height - 2) * Popup.Scale);
            vo.shapeType = shapeType;
            NewBieWindow.getInstance().show(vo, delayTime, go);
            return vo;
        }

        /// <summary>
        /// Shows an already built vo with no target object. A null vo only logs.
        /// </summary>
        public static void ShowGuiding(NewBieVo vo, float delayTime = 0.01f)
        {
            if (vo == null)
            {
                DebugManager.LogError("NewBieUtil.ShowGuiding: newbievo is null!");
                return;
            }
            NewBieWindow.getInstance().show(vo, delayTime, null);
        }

        /// <summary>
        /// 当进入引导过程的第一步时
        /// </summary>
        public static void GuideUpgrade()
        {
            // Step 0 dims the background, hides the main panels and highlights the head icon, with
            // this method as callback. Clicking it runs step 1, which highlights the Equip icon
            // with no callback. Later calls fall through the switch.
            switch (curGuideStep++)
            { 
                case 0:
                    NewBieWindow.bgColor.a = 0.5882353f;
                    AppFacade.getInstance().SendNotification("hideAllMainPanel",1);//再下一步的时候隐藏其他菜单
                    ShowGuiding(GlobalVar.mainPanel.GetPlayerHeadImg(), GuideUpgrade,0, MainWinUtil.flashShowTime);
                    break;
                case 1:
                    curGuideFun = "equipupgrade";
                    ShowGuiding(ExpPanel.getInstance().GetIcon("Equip"), null, 0, MainWinUtil.flashShowTime);
                    break;
            }
        }

        /// <summary>
        /// 是否正在引导
        /// </summary>
        /// <returns></returns>
        public static bool IsGuiding()
        {
            return curGuideFun != null;
        }

        public static bool IsGuiding(string funName)
        {
            // Also true when both are null, so IsGuiding(null) means no guide is running.
            return curGuideFun==funName;
        }

        /// <summary>
        /// 当引导结束时要做的事
        /// </summary>
        public static void GuideOver()
        {
            // Clears all current-guide state, then continues with any functions still queued in
            // funList. closeBtn is not cleared.
            curGuideStep = 0;
            curGuideFun = null;
            curGuideThingID = null;
            isCanOperationWin = true;
            callBack = null;
            flag = null;
            GuideOpeningFunction(funList);
        }


        /// <summary>
        /// 获得了背包物品
        /// </summary>
        /// <param name="packId"></param>
        public static void GetPackItem(string packId)
        {
            // Items gained by unequipping or taking them out of the warehouse are not treated as
            // new.
            if (equipOffId == packId || packId == WarehouseUtil.takeOutItemId) return;

            // 战玲珑地图
            if (MapConfig.currSceneId == "60100")
            {
                // Each new ID is queued once, and each addition schedules putAll through the frame
                // timer. A duplicate ID schedules nothing.
                if (putList.IndexOf(packId) == -1)
                {
                    putList.Add(packId);
                    FrameTimerManager.getInstance().add(30, 1, putAll, null);
                }
            }
            // 初始武器
            else if (firstWeapon.ToString() == packId)
            {
                // The starting weapon gets its own equip guide window. Its ID becomes the guided
                // item.
                curGuideFun = "equip";
                curGuideThingID = packId;
                NewBieEquip.getInstance().showWindow(LanUtil.getValue(106000), packId, LanUtil.getValue(100217), null, false, false, true);
            }
            else if ((ToolUtil.getItemPackType(packId) == 1) && IsShowNewEquip(packId))
            {
                // Only pack-type-1 items that pass IsShowNewEquip are collected for a popup.
                newToolId.Add(packId);
            }
            else
            {
                // Direct-use items are collected only in a normal scene, and only when
                // NewBieEquip.IsNeedShow allows it.
                for (int j = 0; j < directUseThingID.Count; ++j)
                    if (directUseThingID[j].ToString() == packId && FuBenUtil.isNormalScene())
                    {
                        if (packId != null && NewBieEquip.IsNeedShow(packId))
                        {
                            newToolId.Add(packId);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns false when the ID is not an EquipVO or is for another career. If that slot is
        /// empty, the item counts as an upgrade; otherwise its force must be strictly greater than
        /// the equipped item's.
        /// </summary>
        public static bool IsShowNewEquip(string packId)
        {
            EquipVO equipVO = MoreUtil.getVoById(packId) as EquipVO;
            EquipVO old;
            bool require = true;
            if(equipVO != null && PlayerInfoUtil.equipList.TryGetValue(equipVO.part, out old))
            {
                require = IntensifyUtil.GetForce(equipVO) > IntensifyUtil.GetForce(old);
            }
            return equipVO != null && equipVO.career == PlayerData.getInstance().data.career && NewBieEquip.IsNeedShow(packId) && require;
        }

        /// <summary>
        /// 更新任务状态
        /// </summary>
        /// <param name="tid"></param>
        /// <param name="tState"></param>
        public static void UpdateTask(int tid, int tState)
        {
            // Only sets flag on the first matching pair. It starts no guide itself.
            for (int i = 0; i < flyShoesTaskIDs.Count; ++i)
            {
                object item = flyShoesTaskIDs[i];
                if (tid == JsonUtil.getInt(item, "0") && tState == JsonUtil.getInt(item, "1"))
                {
                    flag = "flyShoes";
                    return;
                }
            }
        }

        /// <summary>
        /// 接受了一个任务
        /// 在接受新手任务前就会执行的指导
        /// </summary>
        /// <param name="taskID"></param>
        public static void AcceptTask(int taskID)
        {
            // For the advanced-wing task, players with no wing or with 1001 (the wing FinishTask
            // grants) see wing window 1, but only once "FirstCharge" is open.
            if (taskID == normalWingTaskID)
            {
                int wid = PlayerData.getInstance().data.wingId;
                if (wid == 0 || wid == 1001)
                {
                    if (!MainWinUtil.IsOpenedFunction("FirstCharge", false))
                        return;
                    NewBieWingWindow.Show(1);
                }
            }
        }

        /// <summary>
        /// 已接受一个任务
        /// </summary>
        /// <param name="taskID"></param>
        public static void AcceptedTask(int taskID)
        {
            // Starts the skill guide for both skill tasks. The player walks to the task's fight
            // location, and the guided skill ID is stored both as the thing ID and as curGuideFun,
            // so IsGuiding becomes true.
            if (taskID == useSkillTaskID || taskID == firstFightTaskID)
            {
                if (GlobalVar.player == null) return;
                MoveToFight(taskID);
                // The use-skill task guides the career's first skill from config. The first-fight
                // task guides the base skill.
                curGuideThingID = (taskID == useSkillTaskID ? GetGuideSkillID() : PlayerData.getInstance().baseSkill).ToString();
                curGuideFun = curGuideThingID;
                FrameTimerManager.getInstance().add(20, 1, SkillIconPanel.getInstance().ShowNewbie, null);
            }
        }

        /// <summary>
        /// 完成了一个任务
        /// </summary>
        /// <param name="taskID"></param>
        public static void FinishTask(int taskID)
        {
            // Finishing either skill task ends the guide, resets the skill panel and closes the
            // highlight window if it is showing.
            if (taskID == blessingOilTaskID)
            {
                GuideUseBlessingOil();
            }
            else if (taskID == useSkillTaskID || taskID == firstFightTaskID)
            {
                GuideOver();
                SkillIconPanel.getInstance().NewbieOver();
                if(NewBieWindow.isShow)NewBieWindow.destory();
            }
            else if (taskID == newbieWingTaskID)
            {
                // Grants the newbie-wing window only when the player has no wing yet, and opens
                // the "newbieWing" function.
                if (PlayerData.getInstance().data.wingId == 0)
                {
                    NewBieWingWindow.Show(1001);
                    MainWinUtil.OpenFunction("newbieWing",true);
                }
            }
        }

        public static void CheckNewbieAfterFuben()
        {
            if (FuBenUtil.isNormalScene())
            {
                if (callBackAfterFuben != null)
                {
                    callBackAfterFuben();
                    callBackAfterFuben = null;
                }
            }
        }

        // ---------------------新手引导申请的入口在下面-------------//
        public static string GetGuideModuleName()
        {
            
            // Element 0 of the current function's module config entry is its module name.
            return JsonUtil.getString(MainWinUtil.GetModuleConfig(), curGuideFun+".0");
        }

        /// <summary>
        /// 获取当前功能模块的图标
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public static string GetIconName(string module)
        {
            // Reads the "moduleName" config directly. Returns null when the entry has fewer than
            // three elements.
            List<object> lst = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("moduleName"), module) as List<object>;
            if (lst != null && lst.Count > 2) return lst[2].ToString();
            Debug.Log("没找到当前功能所用的图标:" + module);
            return null;
        }

        public static int GetGuideSkillID()
        {
            object json = ConfigManager.getInstance().getMiniJson("newGuard");
            // Uses the same 0-based career key as InitNewBie: career 1 reads "newbieFirstSkill.0".
            return JsonUtil.getInt(json, "newbieFirstSkill." + (PlayerData.getInstance().data.career - 1));
        }

        public static void MoveToFight(int tid)
        {
            TaskVO vo = TaskControl.getInstance().getTaskVO(tid);
            TaskTrackVO track = vo.traceVO;
            // Changes the task's own route action to SCENE before using it as the world map
            // destination.
            track.routeVO.action = RolePlayer.SCENE;
            WorldMapUtil.endPoint = track.routeVO;
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        }

        /// <summary>
        /// 如果进入关闭按钮引导
        /// </summary>
        public static void GuideCloseWindow()
        {
            // Does nothing when no close button has been assigned.
            if (closeBtn != null)
            {
                ShowGuiding(closeBtn.gameObject.GetComponent<BoxCollider>(), callBack,0,0.01f);
            }
        }

        /// <summary>
        /// 引导主角宠物功能模块
        /// </summary>
        public static void GuidePet()
        {
            // Step 0 highlights the head icon, with this method as callback. Step 1 opens
            // "cutePet", makes the ExpPet button visible, re-lays out the bar and highlights the
            // Pack icon; callBack is set to GuidePet so the guide continues from there. Step 2
            // sets callBack to GuideOver and shows the open-icon window.
            switch (curGuideStep++)
            { 
                case 0:
                    NewBieWindow.bgColor.a = 0.5882353f;
                    AppFacade.getInstance().SendNotification("hideAllMainPanel",1);
                    ShowGuiding(GlobalVar.mainPanel.GetPlayerHeadImg(), GuidePet,0, MainWinUtil.flashShowTime);
                    break;
                case 1:
                    // 指向宠物按钮
                    callBack = GuidePet;
                    curGuideThingID = petEggID;
                    MainWinUtil.OpenFunction("cutePet",true);
                    CustomInlayButton btn = null;
                    btn = ExpPanel.getInstance().getBtnByName("ExpPet");
                    btn.gameObject.SetActive(true);
                    ExpPanel.getInstance().refreshPos();
                    ShowGuiding(ExpPanel.getInstance().GetIcon("Pack"), null, 0, MainWinUtil.flashShowTime);
                    break;
                case 2:
                    callBack = GuideOver;
                    NewBieOpenIconWindow.getInstance().show();
                    break;
            }

        }

        private static void GuidePetFuse()
        {
            switch (curGuideStep++)
            { 
                case 0:
                    // Without the fuse egg in the pack, it just shows the open-icon window.
                    // Otherwise the egg window's callback re-enters at step 1, which shows the
                    // same window.
                    if (PackListUtil.getInstance().getDragInfoVO(petFuseEggID).counts == 0)
                    { 
                        DebugManager.Log("背包中没有触发宠物融合的宠物蛋："+petFuseEggID);
                        NewBieOpenIconWindow.getInstance().show();    
                    }
                    else
                    {
                         NewBieEquip.getInstance().showWindow(LanUtil.getValue(106001), petFuseEggID, LanUtil.getValue(100218), GuidePetFuse, false, true, true);
                    }
                    break;
                case 1:
                    NewBieOpenIconWindow.getInstance().show();
                    break;
            }
        }

        /// <summary>
        /// 引导主角技能叠加符
        /// </summary>
        public static void GuideUpgradeSkill()
        {
            // Both steps pass this method as callback. The click after step 1 enters case 2, which
            // does nothing.
            switch (curGuideStep++)
            { 
                case 0:
                    curGuideFun = "skill";
                    NewBieWindow.bgColor.a = 0.5882353f;
                    AppFacade.getInstance().SendNotification("hideAllMainPanel",1);
                    ShowGuiding(GlobalVar.mainPanel.GetPlayerHeadImg(), GuideUpgradeSkill,0, MainWinUtil.flashShowTime);
                    break;
                case 1:
                    ShowGuiding(ExpPanel.getInstance().GetIcon("Role"), GuideUpgradeSkill, 0, MainWinUtil.flashShowTime);
                    break;
            }

        }

        /// <summary>
        /// 使用祝福油
        /// </summary>
        public static void GuideUseBlessingOil()
        {
            // In a dungeon, the PK tips are deferred until CheckNewbieAfterFuben runs in a normal
            // scene.
            if (FuBenUtil.isNormalScene()) OpenPkTips();
            else callBackAfterFuben = OpenPkTips;
        }

        private static void OpenPkTips()
        {
            curGuideFun = "201201016";
            PkTipsPopup.getInstance().show();
        }

        /// <summary>
        /// When isGuideClickHeadIcon is false, the head-icon step is skipped by starting at step 1.
        /// Otherwise it starts from whatever curGuideStep holds, which is 0 after GuideOver.
        /// </summary>
        public static void GuideToTab(string thingID, string module = "Pack", string guideName = null, bool isGuideClickHeadIcon = true)
        {
            curGuideThingID = thingID;
            curGuideFun = guideName;
            flag = module;
            if (!isGuideClickHeadIcon) curGuideStep = 1;
            GuideToTab();
        }
        /// <summary>
        /// 引导打开跳转模块窗口
        /// </summary>
        public static void GuideToTab()
        {
            switch (curGuideStep++)
            { 
                case 0:
                    NewBieWindow.bgColor.a = 0.5882353f;
                    AppFacade.getInstance().SendNotification("hideAllMainPanel",1);
                    ShowGuiding(GlobalVar.mainPanel.GetPlayerHeadImg(), GuideToTab,0, MainWinUtil.flashShowTime);
                    break;
                case 1:
                    // flag holds the module passed to GuideToTab(string...), used here as the icon
                    // name. This last step has no callback.
                    ShowGuiding(ExpPanel.getInstance().GetIcon(flag), null,0, MainWinUtil.flashShowTime);
                    break;
            }

        }

        // 关闭主界面内各种窗口
        public static void closeAllWin()
        {
            // Closes purchase, chat, NPC dialogue, map and ShuShan windows, plus popups and
            // alerts, and cancels auto-pathing.
            if (MallBuyWindow.instance != null) MallBuyWindow.getInstance().destroy();
            if (GlobalVar.player != null) GlobalVar.player.cancelAutoPath();
            if (chatMsgData.isOpenChatWindow) AppFacade.getInstance().SendNotification("chatOpenClose", 0); // 聊天
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", -1, 2)); // 对话
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("area", -1, 2)); // 地图
            if (ShuShanWindow.IsOpen) AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("shuShan", -1, 2)); // 蜀
            PopupUtil.closeAllWin();
            if (MyAlert.isWinShow) MyAlert.getInstance().destroy();
        }

        /// <summary>
        /// 转接引导判断
        /// </summary>
        public static void transferByTaskId(int taskId,int state)
        {
            // The "newGuard" config is cast to a dictionary once and kept in config.
            if (config == null) {
                config = ConfigManager.getInstance ().getMiniJson ("newGuard")
                    as Dictionary<string, object>;
            }
            Dictionary<string,object> dict = JsonUtil.getMiniObject (config,taskId.ToString ()) as Dictionary<string,object>;
            // Shows the window only if the task has an entry, has not been shown before, and its
            // configured "state" equals the given state. An entry with state 2 shows on the first
            // call with state 2; later calls are skipped.
            if (dict != null && sceneChangeTaskIdList.IndexOf(taskId) < 0 && Convert.ToInt32(dict["state"]) == state) {
                sceneChangeTaskIdList.Add(taskId);
                NewBieMapVo vo = new NewBieMapVo ();
                vo.x = Convert.ToInt32 (dict ["x"]);
                vo.y = Convert.ToInt32 (dict ["y"]);
                vo.mapId = Convert.ToInt32 (dict ["mapId"]);
                vo.mapName = WorldMapUtil.getCurrentMapName (vo.mapId);
                NewBieTransfer.getInstance().showWindow(vo);
            }
        }
        
        #region 自动装备
        /// <summary>
        /// Equips every EquipVO that PackListUtil reports as equippable from the pack. Other
        /// entries are ignored.
        /// </summary>
        private static void putAll()
        {
            List<object> l = PackListUtil.getInstance().GetEquipOnPack();
            foreach (var o in l)
            {
                if (o is EquipVO) PackUtil.getInstance().useThing(o as EquipVO);
            }
        }
        #endregion


        public static void getDirectThing()
        {
            // Removes later duplicates of each entry. Scanning j from the end keeps removals from
            // shifting unchecked items. ["a","b","a","a"] becomes ["a","b"].
            for (int i = 0; i < newToolId.Count;++i )
            {
                for (int j = newToolId.Count-1; j > i; --j)
                {
                    if( newToolId[i] == newToolId[j] )
                    {
                        newToolId.RemoveAt(j);
                    }
                }
            }
            if (newToolId.Count <= 0) return;
            FrameTimerManager.getInstance().add(20, 1, showNewTools, null);
        }

        private static void showNewTools()
        {
            // An item already shown in a NewBieEquip window refreshes that window. Otherwise a new
            // direct-use window opens.
            for (int i = 0; i < newToolId.Count; ++i)
            {
                curDirectUseThingID = newToolId[i];
                bool find = false;
                foreach(NewBieEquip equip in instanceList)
                {
                    if( equip != null && equip.curId == curDirectUseThingID )
                    {
                        find = true;
                        equip.UpdateData();
                        break;
                    }
                }
                if (!find)
                    NewBieEquip.getInstance().showWindow("", curDirectUseThingID, LanUtil.getValue("106003"), null, true, false, false);
            }
            // Removes itself from the frame timer after one pass over the list.
            FrameTimerManager.getInstance().remove(showNewTools);
        }

        // 检测战力
        public static void checkFighting()
        {
            // Returns early when player data or the thresholds are missing, or the level is below
            // openZhaoYaoLevel.
            if (PlayerData.getInstance().data == null || openZhanYaoFight == null || PlayerData.getInstance().data.lvl < openZhaoYaoLevel) return;
            int index = GetZhanyaoFightingIndex();
            if (index > zhanyaoFightingIndex)
            {
                zhanyaoFightingIndex = index;
                // In a dungeon (sceneId above 20000), only isZhanyaoFightInFuben is set. Elsewhere
                // the guide popup check runs at once.
                if (PlayerData.getInstance().data.sceneId > 20000)
                {
                    isZhanyaoFightInFuben = true;
                }
                else
                {
                    isGuideZhanyaoByFighting = true;
                    OpenNewZhanYaoByFighting();
                }
            }
        }

        private static void OpenNewZhanYaoByFighting()
        {
            // With passPiece 2 and passChapter 3, the first unpassed point is 1*16+3 = 19. A
            // fighting index of 16 gives 20 > 19, so the popup shows.
            if (zhanyaoFightingIndex + 4 > (passPiece - 1) * 16 + passChapter)//已提前pass的战妖多于首个无法pass的战妖4个
            {
                NewBieFuben.getInstance().showWindow(LanUtil.getValue("106005"), false);
            }
        }

        /// <summary>
        /// Counts consecutive thresholds from the current index that fighting has reached. With
        /// thresholds [100,200,300], index 0 and fighting 250, it returns 2.
        /// </summary>
        private static int GetZhanyaoFightingIndex()
        {
            int index = zhanyaoFightingIndex;
            int fight = PlayerData.getInstance().data.fighting;
            for (int i = zhanyaoFightingIndex; i < openZhanYaoFight.Count; ++i)
            {
                if (fight < Convert.ToInt32(openZhanYaoFight[i]))
                {
                    break;
                }
                ++index;
 
            }
            return index;
        }

        // 关闭窗口调用
        public static void closeOtherWin()
        {
            if (chatMsgData.isOpenChatWindow) AppFacade.getInstance().SendNotification("chatOpenClose", 0); // 聊天
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", -1, 2)); // 对话
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SettingWindow", -1, 2)); // 设置
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenMopup", -1, 2)); // 副本扫荡
          }

        /// <summary>
        /// Ends the current guide through GuideOver, which can continue funList, then marks the
        /// highlight and open-icon windows as not shown.
        /// </summary>
        public static void destory()
        {
            GuideOver();
            NewBieWindow.isShow = false;
            NewBieOpenIconWindow.isShow = false;
        }
	}
}
