/*
 * Handles using an item from the backpack and holds a few static helpers around it. useThing
 * stores the item in the data field and then branches. Equipment is sent as an equip notification.
 * The horn id opens the horn window, and treasure maps get their own notification. isJump maps a
 * ToolVO's winIndex to a panel opened through "menuOpen". Remaining items are either consumed
 * under the shared cooldown groups in coolDic or sent as "sUsePackItem". The static part handles
 * return-to-main-city confirmation, auto revive, the cached prop config, new-equipment popups and
 * building equipment wash data from a protocol message.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;
/// <summary>
/// PackView的管理器
/// </summary>
public class PackUtil
{
    //整理，全卖按钮有不同点击按钮   全卖暂不开
    public bool isAllSale = false; 
    /// <summary>
    /// Public and initialised empty; nothing in this class reads or fills it.
    /// </summary>
    public Dictionary<int, IToolVO> allSaleList = new Dictionary<int, IToolVO>();

    public   CoolDownImage equipCoolDownImage;
    public UnityEngine.GameObject equipEffect;
    public bool isEquipeffectShow = false;
    /// <summary>
    /// Created lazily by the first getInstance call and reused afterwards, so the instance fields
    /// below are shared by every caller.
    /// </summary>
    private static  PackUtil instance;
    /// <summary>
    /// Overwritten at the start of every useThing call and read later by useHorn and OpenFashion,
    /// so those act on the item most recently passed to useThing.
    /// </summary>
    private IToolVO data;//所操作的装备或者物品  
    /// <summary>
    /// Set only when a batch-usable ToolVO with more than one in the stack opens ToolUseWindow;
    /// setItemInPut sends it with the chosen quantity.
    /// </summary>
    private IToolVO batchVo;//批量使用物品Vo
    //自动使用物品
    public static int useGold = 0;
    public static object OperData = null;//当材料不足时，进入VIP提示界面，使用物品的索引和材料参数
    public static int packImageWidth = 70;
    public static int packImageHeight = 70;
    public static int packBgSize = 78;
    public static int packBgWidth = 70;
    public static int packBgHeight = 70;
    /// <summary>
    /// Set to true by isJump and OpenFashion right before a pet, fashion or shop panel is opened
    /// from an item; nothing in this class sets it back to false.
    /// </summary>
    public static bool isPackUse;//是否是从背包打开
    /// <summary>
    /// Written by EnterMainCity from the world map config and read later by CheckItemIsEnough,
    /// after the player confirms the alert.
    /// </summary>
    private static int useItem;//回主城道具ID
    /// <summary>
    /// OpenFashion sets this to 0, 1 or 2 for winIndex 1400, 1401 or 1402 just before opening the
    /// fashion panel.
    /// </summary>
    public static int fashionPanelIndex;   //时装界面标签索引
    /// <summary>
    /// Set to ShopConfig.DRUG for winIndex 8100 or ShopConfig.INTENSIFY for 8200 before the shop
    /// and pack windows are opened.
    /// </summary>
    public static string shopIndex;

    /// <summary>
    /// These four texts are looked up once, when the class is first initialised, not on each use.
    /// </summary>
    private static string pet_lvl_tips = LanUtil.getValue(110353);
    private static string pet_lvl_tips1 = LanUtil.getValue(110354);
    private static string pet_lvl_tips2 = LanUtil.getValue(110355);
    private static string pet_lvl_tips3 = LanUtil.getValue(110356);
    private static int pet_Lvl12 = 12;
    /// <summary>
    /// Minimum player level for the winIndex 3101 branch of isJump; at level 35 the alert 102108 is
    /// shown instead of the pet panel.
    /// </summary>
    private static int pet_lvl_grow = 36;
    /// <summary>
    /// Minimum player level for the winIndex 3102 branch of isJump; below 38 the alert 102109 is
    /// shown.
    /// </summary>
    private static int pet_lvl_lianhun = 38;
    private static int pet_lvl_skill = 37;
    public int packListIndex = 0;
    public int openPackPage = -1;//打开背包的页数
    public int initPageIndex = 1;//背包初始页数
	/// <summary>
	/// Pet panel tab chosen by isJump before opening "cutePet": 1 for 3101, 2 for 3102, 3 for 3104
	/// and 3106, and 5 for 3105.
	/// </summary>
	public static int PetPanelIndex;  //宠物界面标签索引
    /// <summary>
    /// Cache filled by getPropConfig on its first call.
    /// </summary>
    private static   Dictionary<string,object> prop;
    /// <summary>
    /// Groups item ids that share a cooldown. useThing looks up the group holding the used id. If
    /// any id in that group is still cooling, the use is refused. On a successful use, every id in
    /// the group starts cooling. The "HP" and "MP" keys also turn on the full-bar checks and the
    /// gain clamp. Items in the "transfer" group get only the cooldown and level checks.
    /// </summary>
    private  Dictionary<string, List<string>> coolDic = new Dictionary<string, List<string>>()
        { 
            {"HP",new List<string>(){"200000000","200000001","200000002","200000011"}},
            {"MP",new List<string>(){"200000006","200000007","200000008","200000009"}},
        {"transfer",new List<string>(){"204000011","204000014"}},//随机传送...获取回程卷
        };

    /// <summary>
    /// Must be assigned before useThing handles an item from coolDic, because its getCoolId list is
    /// read there.
    /// </summary>
    public PackListContainer packListContainer;

    public static PackUtil getInstance()
    {
        if (instance == null)
            instance = new PackUtil();
        // Returns the same object on every call after the first one.
        return instance;
    }

    public enum PackDepth
    {
        zero,
        one,
        two,
        three,
        four,
        five,
        six,
    }

    /// 使用物品
    public void useThing(IToolVO vo)
    {
        // Branch order matters. Equipment comes first, then the horn id, then treasure maps
        // (ToolVO type 2002), then isJump. Only when none of these matches is the item consumed
        // normally. A treasure map that also has a winIndex is therefore still sent as
        // "sUseTreasureMapGood".
        data = vo;
        if (data is EquipVO)//如果是装备
        {
            // Mount equipment goes out as "sPutUpEquip", and its payload is only the item's pack
            // index.
            if (ToolUtil.isMountEquip(data.id))
            {
                Hashtable _table = new Hashtable();
                _table.Add("index", data.index);
                _table.Add("id", int.Parse(data.id));
                AppFacade.getInstance().SendNotification("sPutUpEquip", data.index);
            }
            else
            {
                Hashtable hashTable = new Hashtable();
                hashTable.Add("packType", data.packType);
                hashTable.Add("index", data.index);
                hashTable.Add("id", data.id);
                // Records the id of whatever is worn in the target slot before the equip request
                // is sent, so it names the piece being replaced.
                checkNewBieEquip(data.id);
                AppFacade.getInstance().SendNotification("sGetonEquip", hashTable);
            }
        }
        else if (data.id == "204000010")//如果是（喇叭）
        {
            useHorn();
        }
        else if (isTreasureMap(data))
        {
            AppFacade.getInstance().SendNotification("sUseTreasureMapGood", data.index);
            return;
        }
        else if (isJump(data))
        {
            return;
        }
        else//否则是普通物品
        {
            // list stays null when the id belongs to no cooldown group; that sends the item down
            // the generic path below.
            List<string> list = null;
            string useKey = "";
            foreach (KeyValuePair<string, List<string>> kvp in coolDic)
            {
                // Find returns null on a string list when nothing matches, so a non-null result
                // means the id is in this group.
                if (kvp.Value.Find(i => i == data.id) != null)
                {
                    useKey = kvp.Key;
                    list = kvp.Value;
                }
            }
            if (list != null)
            {
                bool isCool = false;
                // Any cooling id from the same group blocks the use. For example, HP item
                // 200000000 is refused while 200000011 is still cooling.
                foreach (String str in packListContainer.getCoolId())
                {
                    if (list.Find(i => i == str) != null)
                    {
                        isCool = true;
                        break;
                    }
                }
                // The checks run in a fixed order: cooldown, then required level, then full HP,
                // then full MP. Only the first one that fails shows its alert, and none of them
                // sends a request.
                if (isCool)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(110347));
                }
                else if (PlayerData.getInstance().data.lvl < (data as PropsVO).use_lvl)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(110348));
                }
                else if (useKey == "HP" && PlayerData.getInstance().data.hp == PlayerData.getInstance().data.maxHp)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(110349));
                }
                else if (useKey == "MP" && PlayerData.getInstance().data.mp == PlayerData.getInstance().data.maxMp)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(110350));
                }
                else
                {
                    // Every id in the group starts its cooldown, not just the one used. That is
                    // what links the members of a group together.
                    foreach (string str in list)
                    {
                        GlobalVar.coolManager.startCoolDown(str, 5, (data as PropsVO).use_lvl, 5);
                    }
                    // The gain comes from the prop config under "<id>.effect.value". For example,
                    // with hp 900 of 1000 and a value of 250, the message below reports 100.
                    int _effectValue = JsonUtil.getInt(getPropConfig(), vo.id + ".effect.value");
                    if (useKey == "HP")
                    {
                        if (PlayerData.getInstance().data.hp + _effectValue > PlayerData.getInstance().data.maxHp)
                        {
                            _effectValue = PlayerData.getInstance().data.maxHp - PlayerData.getInstance().data.hp;
                        }
                        OperateAlert.getInstance().show(LanUtil.getValue(110351) + _effectValue);
                    }
                    else if (useKey == "MP")
                    {
                        if (PlayerData.getInstance().data.mp + _effectValue > PlayerData.getInstance().data.maxMp)
                        {
                            _effectValue = PlayerData.getInstance().data.maxMp - PlayerData.getInstance().data.mp;
                        }
                        OperateAlert.getInstance().show(LanUtil.getValue(110352) + _effectValue);
                    }

                    // The clamped value only changes the message text; the request itself carries
                    // only the fixed 3 and the pack index.
                    PlayerConnect.sUseMedicine(3, data.index);//直接使用
                }
            }
            else
            {
                // A ToolVO flagged batchUse with more than one in the stack opens ToolUseWindow to
                // pick a quantity. A stack of exactly 1, or an item without the flag, is used once
                // immediately.
                if ((data as  ToolVO).batchUse && data.counts > 1)
                {
                    batchVo = data;
                    ToolUseWindow.getInstance().showWindow(data as ToolVO);
                }
                else
                {
                    useThingSendServer(data, 1);
                }

            }

        }
    }

    // 使用喇叭
    private void useHorn()
    {
        // Relies on data having just been set by useThing.
        SendHornWindow.getInstance().showWindow(data as ToolVO);
    }
    /// 喇叭数量变化
    private void setItemInPut()
    {
        //需要使用物品的物品栏的窗口对象
        if (batchVo != null)
        {
            // Sends only when a batch item is pending and the wheel value is positive; 0 or a
            // negative value sends nothing.
            if (NumberWheel.selectValue > 0)
            {
                useThingSendServer(batchVo, NumberWheel.selectValue);
            }
        }
    }
    /// 发送服务器数据
    public void useThingSendServer(IToolVO data, int count)
    {
        // Builds the generic use request. A count of 0 is sent as 1, while any other value,
        // including a negative one, passes through unchanged.
        Hashtable hashTable = new Hashtable();
        hashTable.Add("packType", data.packType);
        hashTable.Add("index", data.index);
        hashTable.Add("id", data.id);
        hashTable.Add("counts", count == 0 ? 1 : count);
        AppFacade.getInstance().SendNotification("sUsePackItem", hashTable);
    }

    private void checkNewBieEquip(string id)
    {
        // Finds the slot for the new piece from its id. If nothing is worn there,
        // NewBieUtil.equipOffId keeps its previous value.
        int _pos = ToolUtil.getEquipsPart(id);
        EquipVO _equip;
        if (PlayerData.getInstance().data.equipList.TryGetValue(_pos, out _equip))
        {
            NewBieUtil.equipOffId = _equip.id;
        }

    }

    /// <summary>
    /// 判断是否有跳转窗口
    /// </summary>
    /// <returns><c>true</c>, if jump was ised, <c>false</c> otherwise.</returns>
    /// <param name="data">Data.</param>
    private bool isJump(IToolVO data)
    {
        // No item is used or opens its window while a trade is open; only the notice shows.
        if(TradeUtil.inTrade)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110115));
            return true;
        }
        // The level is read once and used by the 3101 and 3102 pet branches.
        int _lvl = PlayerData.getInstance().data.lvl;
        // Only ToolVO items are routed here. Any other type, and any unmatched winIndex, falls
        // through to return false, and useThing then consumes it normally. Every matched branch
        // returns true even when its gate fails, so those items are never consumed by useThing.
        if (data is ToolVO)//如果是道具
        {
            // The popup gets its item data before show is called.
            if ((data as ToolVO).winIndex == 998)//改名
            {
                ChangeNamePopUp _window = ChangeNamePopUp.getInstance();
                _window.data = data as ToolVO;
                _window.show();
                return true;
            }
            if ((data as ToolVO).winIndex == 1100)//玩家信息
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("playerInfo", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 1200)//技能
            {
                //进入技能界面

                if (MainWinUtil.IsOpenedFunction("skill", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("skill", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 1400)//时装
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 1600)//翅膀界面
            {
                if (MainWinUtil.IsOpenedFunction("wingWindow", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("wingWindow", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 2100)//背包界面
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 2200)//装备强化
            {
                if (MainWinUtil.IsOpenedFunction("equipintensify", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipintensify", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 2300)//装备升阶
            {
                if (MainWinUtil.IsOpenedFunction("equipupgrade", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipupgrade", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 2350)//装备升橙
            {
                if (MainWinUtil.IsOpenedFunction("EquipToOrange", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipToOrange", 0, 0));
                
                return true;
            }
            else if ((data as ToolVO).winIndex == 2500)//装备洗练
            {
                if (MainWinUtil.IsOpenedFunction("equipwash", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipwash", 0, 0)); 
                return true;
            }
            else if ((data as ToolVO).winIndex == 2600)//装备镶嵌
            {
                if (MainWinUtil.IsOpenedFunction("EquipInlay", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipInlay", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 2700)//装备传承
            {
                if (MainWinUtil.IsOpenedFunction("EquipInherit", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipInherit", 0, 0));

                return true;
            }
            else if ((data as ToolVO).winIndex == 3100)//宠物出生
            {
                if (MainWinUtil.IsOpenedFunction("cutePet", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                return true;
            }
			else if ((data as ToolVO).winIndex == 3101)//宠物成长
            {
                // All three conditions must hold: "cutePet" open, level at least 36, and
                // "PetGrowUp" open. The last check is evaluated only when the first two pass.
                if (MainWinUtil.IsOpenedFunction("cutePet", false) && _lvl >= pet_lvl_grow && MainWinUtil.IsOpenedFunction("PetGrowUp", true))
                {
                    isPackUse = true;
                    PetPanelIndex = 1;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102108));
                                 return true;
            }
			else if ((data as ToolVO).winIndex == 2802)
                          {
                              // CompoundWindow.defaultType is set to 2 before the open
                              // notification, so the value is already in place when the window is
                              // requested.
                              if (MainWinUtil.IsOpenedFunction("CompoundWindow", true))
                              {
                                  CompoundWindow.defaultType = 2;
                                  AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("CompoundWindow", 0, 0));
                              }
                              return true;
                          }
									  else if ((data as ToolVO).winIndex == 3102)//宠物炼魂
            {
                // Needs "PetForgeSoul" open and a level of at least 38; otherwise alert 102109 is
                // shown.
                if (MainWinUtil.IsOpenedFunction("PetForgeSoul", false) && _lvl >= pet_lvl_lianhun)
                {
                    isPackUse = true;
                    PetPanelIndex = 2;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102109));
                                 return true;
            }
            else if ((data as ToolVO).winIndex == 3104)//宠物融合
            {
                // Uses the same alert text, 102108, as the pet growth branch.
                if (MainWinUtil.IsOpenedFunction("PetFuse", false))
                {
                    isPackUse = true;
                    PetPanelIndex = 3;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102108));
                return true;
            }
            else if ((data as ToolVO).winIndex == 3105)//宠物技能觉醒
            {
                if (MainWinUtil.IsOpenedFunction("PetSkillPanel", false))
                {
                    isPackUse = true;
                    PetPanelIndex = 5;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102135));
                return true;
            }
            else if ((data as ToolVO).winIndex == 3106)//宠物技增幅
            {
                // Uses the same tab index 3 as 3104, but also clears PetsPanel.isSecond. When the
                // gate fails, no alert is shown.
                if (MainWinUtil.IsOpenedFunction("PetSkillPanel", false))
                {
                    isPackUse = true;
                    PetPanelIndex = 3;
                    PetsPanel.isSecond = false;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 0));
                }
                return true;
            }
            else if ((data as ToolVO).winIndex == 3200)//坐骑进化
            {
                if (MainWinUtil.IsOpenedFunction("mount", false))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mount", 0, 0));
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102111));
                return true;
            }
            else if ((data as ToolVO).winIndex == 4100)//邮件
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mail", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 4200)//社交
            {
                if (MainWinUtil.IsOpenedFunction("friend", false))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("friend", 0, 0));
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102113));
                return true;
            }
            else if ((data as ToolVO).winIndex == 4300)//拍卖
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("auction", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 5100)//排行榜
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("ranking", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 5200)//成就
            {
                // Gated by MainWinUtil.isOpenRank rather than IsOpenedFunction, and nothing is
                // shown when that flag is false.
                if (MainWinUtil.isOpenRank)
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("achievement", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 6100)//商城进入
            {
                // winIndex 6100 through 6500 all open "Mall" with identical parameters.
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 6200)//商城进入
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 6300)//商城进入
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 6400)//商城进入
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 6500)//商城进入
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 7300)//VIP
            {
                // Consumes one item directly through "sUsePackItem". Unlike useThingSendServer,
                // the payload has no id key. The pack is then opened with third parameter 2, and
                // OpenVIP is scheduled through FrameTimerManager.
                Hashtable _data = new Hashtable();
                _data.Add("packType", data.packType);
                _data.Add("index", data.index);
                _data.Add("counts",1);
                AppFacade.getInstance().SendNotification(
                      "sUsePackItem", _data);
                AppFacade.getInstance().SendNotification(
                      "menuOpen", new ModuleParam("pack", 0, 2));
                
				//开启背包后要延迟几帧才能开启
                FrameTimerManager.getInstance().add(10, 1, OpenVIP);
                return true;
            }
            else if ((data as ToolVO).winIndex == 7400)//改名
            {
                // The panel is shown first, and the item data is assigned to it afterwards.
                RenamePanel.getInstance().show();
                RenamePanel.getInstance().data = data;//记录使用的道具数据
                return true;
            }
            else if ((data as ToolVO).winIndex == 8100)//商店
            {
                // Level 20 or higher is required; at 19 the alert 102116 appears. shopIndex and
                // isPackUse are set before both windows are requested.
                if (PlayerData.getInstance().data.lvl >= 20)
                {
                    isPackUse = true;
                    shopIndex = ShopConfig.DRUG;
					//适用核心框架特性
					 ShowWin.getInstance().showCoexistWins("shop","packView", 5);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 2));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102116));
                return true;
            }
            else if ((data as ToolVO).winIndex == 8200)//商店
            {
                if (PlayerData.getInstance().data.lvl >= 20)
                {
                    isPackUse = true;
                    shopIndex = ShopConfig.INTENSIFY;
					ShowWin.getInstance().showCoexistWins("shop", "packView", 5);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 2));
                }
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102116));
                return true;
            }
            else if ((data as ToolVO).winIndex == 8300)//藏宝图
            {
                // Checks the isOpenTreasure flag first and only then IsOpenedFunction. When both
                // pass, the pack is opened before "Treasure".
                if (!MainWinUtil.isOpenTreasure)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(110494));
                }
                else
                {
                    if (MainWinUtil.IsOpenedFunction("Treasure", true))//开启藏宝图功能
                    {
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 2));
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Treasure", 0, 0));
                    }
                }

                return true;
            }
            else if ((data as ToolVO).winIndex == 8400)//攻城战
            {
                //攻城战界面
                if (PlayerData.getInstance().data.factionVo.hasFaction)
                {
                        
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionsiegeaction", 0, 1));
                }
                return true;
            }
            else if ((data as ToolVO).winIndex == 8500)//结义
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Sworn", 0, 1));
                return true;
            }
            else if ((data as ToolVO).winIndex == 1001)//升级天资
            {
				if (MainWinUtil.IsOpenedFunction("TalismanUpgrade", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TalismanUpgrade", 0, 0));

                return true;
            }
            else if ((data as ToolVO).winIndex == 1002)//升级天魂
            {
                if (MainWinUtil.IsOpenedFunction("TalismanSoul", true))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TalismanSoul", 0, 0));
                return true;
            }
            else if ((data as ToolVO).winIndex == 1003)//坐骑幻化
            {
                if (MainWinUtil.IsOpenedFunction("MountIllusion", true))
                {
                    // Works like the batch path in useThing but does not check batchUse. A stack
                    // over 1 opens ToolUseWindow, and a single item is sent once.
                    if (data.counts > 1)
                    {
                        ToolUseWindow.getInstance().showWindow(data as ToolVO);
                    }
                    else
                    {
                        useThingSendServer(data, 1);
                    }
                }
                return true;
            }
        }

        // Reached for non-ToolVO items and for ToolVO items whose winIndex matches no branch
        // above.
        return false;
    }

    public void OpenFashion()
    {
        // Reads data from the last useThing call. winIndex 1400, 1401 and 1402 map to fashion tabs
        // 0, 1 and 2, and any other value does nothing.
        if ((data as ToolVO).winIndex == 1400)//时装
        {
            isPackUse = true;
            fashionPanelIndex = 0;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion", 0, 0));
        }
        if ((data as ToolVO).winIndex == 1401)//时装
        {
            isPackUse = true;
            fashionPanelIndex = 1;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion", 0, 0));
        }
        if ((data as ToolVO).winIndex == 1402)//时装
        {
            isPackUse = true;
            fashionPanelIndex = 2;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion", 0, 0));
        }
    }
    public void OpenVIP()
    {
        // Runs as the FrameTimerManager callback scheduled by the 7300 branch, after the pack has
        // been opened.
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip", 0, 0));
    }
    private bool isTreasureMap(IToolVO data)
    {
        if (data is ToolVO)
        {
            // Only a ToolVO can count as a treasure map, and only when its type is exactly 2002.
            return (data as ToolVO).type == 2002;
        }
        return false;
    }


    /**
     * 回主城
     */
    public static void EnterMainCity()
    {

        // The item id is read from the world map config under "10400.main_town.use_item". When it
        // is zero or less, the method returns without sending anything.
        useItem = JsonUtil.getInt(WorldMapUtil.config, "" + 10400 + ".main_town.use_item");
        if (useItem > 0)
        {
            string _itemName = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("item"), "" + useItem + ".name");
            // cancelEnable is set before showWindow, and CheckItemIsEnough is passed as the
            // alert's callback.
            MyAlert.cancelEnable = true;
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(107570), _itemName), CheckItemIsEnough, "");
            return;
        }
    }

    private static void CheckItemIsEnough()
    {
        // With at least one of useItem in the pack, the request goes out at once. Otherwise
        // TipDialog is shown with GoMainCity as its callback, so the request can still be sent
        // without the item.
        if (ToolUtil.isMaterialEnough("" + useItem, 1) == true)
        {
            GoMainCity();
        }
        else
        {
            TipDialog.Show(LanUtil.getValue(107571), GoMainCity, null, LanUtil.getValue(101023), LanUtil.getValue(101024));
        }

    }

    private static void GoMainCity()
    {
        // Sent with no payload; this is where EnterMainCity's confirmation chain ends.
        AppFacade.getInstance().SendNotification("sEnterMainCity");
    }


    public static bool AutoRevive()
    {
        // Returns true only after the revive request (reliveType 2, with item 200000016) has been
        // sent. On false nothing was sent, and the caller must handle the revive itself.
        if (ToolUtil.isMaterialEnough("200000016", 1))
        {
            Hashtable _data = new Hashtable();
            _data.Add("reliveType", 2);
            _data.Add("itemId", 200000016);
            PlayerConnect.sPlayerRevive(_data);
            return true;
        }

        return false;
    }
    public static Dictionary<string,object> getPropConfig()
    {
        // Loaded on the first call and reused afterwards. If getMiniJson does not return a
        // Dictionary<string, object>, prop stays null and the lookup is repeated on the next call.
        if (prop == null)
        {
            prop = ConfigManager.getInstance().getMiniJson("prop") as Dictionary<string, object>;
        }
        return prop;
    }

    public static void popNewEquip()
    {
        // Only items from data provider 1 are examined, and each one is cast to EquipVO by the
        // foreach.
        if (PackListUtil.getInstance().getDataProvides(1) == null) return;
        foreach (EquipVO equip in PackListUtil.getInstance().getDataProvides(1).Values)
        {
            // The level must match exactly. For example, at player level 30 an item with use_lvl
            // 29 is skipped even if it is stronger.
            if (equip.career == PlayerData.getInstance().data.career && equip.use_lvl == PlayerData.getInstance().data.lvl)
            {
                int _pos = ToolUtil.getEquipsPart(equip.id);
                EquipVO _on_equip;
                PlayerData.getInstance().data.equipList.TryGetValue(_pos, out _on_equip);
                // Compares the GetForce of the item worn in the same slot with the new item. Every
                // qualifying stronger item triggers its own NewBieEquip window during the loop.
                if (IntensifyUtil.GetForce(_on_equip) < IntensifyUtil.GetForce(equip))
                    NewBieEquip.getInstance().showWindow(LanUtil.getValue(106000), equip.id, LanUtil.getValue(100217), null, false);
            }
        }
    }
    /// <summary>
    /// 初始化洗练数据
    /// </summary>
    /// <param name="equip"></param>
    /// <param name="data"></param>
    public static EquipVO SetEquipWashInfo(EquipVO equip, Proto.ProtoEquip data)
    {
        // Fills the passed equip in place and returns that same object. washInfo and superInfo are
        // replaced on every call, so calling again rebuilds them from the message rather than
        // appending to old data.
        equip.washInfo = new EquipWashInfo();
        equip.washInfo.processValue = data.base_polish.process_value;//初始化洗练进度
        // Each protocol entry maps to one EquipWashGroupVO: attr_type to attribute_type, color to
        // color, cur_value to currPro, lock_index to index, and max_value to maxPro.
        for (int i = 0; i < data.base_polish.cur_polish_info.equip_polish_info.Count; i++)//初始化单条洗练属性
        {
            EquipWashGroupVO _vo = new EquipWashGroupVO();
            _vo.attribute_type = data.base_polish.cur_polish_info.equip_polish_info[i].attr_type;
            _vo.color = data.base_polish.cur_polish_info.equip_polish_info[i].color;
            _vo.currPro = data.base_polish.cur_polish_info.equip_polish_info[i].cur_value;
            _vo.index = data.base_polish.cur_polish_info.equip_polish_info[i].lock_index;
            _vo.maxPro = data.base_polish.cur_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.currWashInfo.Add(_vo);
        }
        // Uses the same field mapping as the current wash entries above, but reads
        // single_polish_info and fills singleWashInfo.
        for (int i = 0; i < data.base_polish.single_polish_info.equip_polish_info.Count; i++)//初始化单条洗练属性
        {
            EquipWashGroupVO _vo = new EquipWashGroupVO();
            _vo.attribute_type = data.base_polish.single_polish_info.equip_polish_info[i].attr_type;
            _vo.color = data.base_polish.single_polish_info.equip_polish_info[i].color;
            _vo.currPro = data.base_polish.single_polish_info.equip_polish_info[i].cur_value;
            _vo.index = data.base_polish.single_polish_info.equip_polish_info[i].lock_index;
            _vo.maxPro = data.base_polish.single_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.singleWashInfo.Add(_vo);
        }
        // batch_polish_info holds several result sets. Each set becomes its own list inside
        // batchWashInfo, keeping both the set order and the entry order.
        for (int i = 0; i < data.base_polish.batch_polish_info.Count; i++)//初始化洗练属性
        {
            List<EquipWashGroupVO> _list = new List<EquipWashGroupVO>();
            for (int j = 0; j < data.base_polish.batch_polish_info[i].equip_polish_info.Count; j++)
            {
                EquipWashGroupVO _vo = new EquipWashGroupVO();
                _vo.attribute_type = data.base_polish.batch_polish_info[i].equip_polish_info[j].attr_type;
                _vo.color = data.base_polish.batch_polish_info[i].equip_polish_info[j].color;
                _vo.currPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].cur_value;
                _vo.index = data.base_polish.batch_polish_info[i].equip_polish_info[j].lock_index;
                _vo.maxPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].max_value;
                _list.Add(_vo);
            }
            equip.washInfo.batchWashInfo.Add(_list);
        }
        //初始化极品属性
        equip.superInfo = new List<EquipWashGroupVO>();
        // Extra attributes take no max_value from the message; their bounds come from
        // IntensifyConfig instead.
        for (int i = 0; i < data.extras_attr.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO _vo = new EquipWashGroupVO();
            _vo.attribute_type = data.extras_attr.equip_polish_info[i].attr_type;
            _vo.color = data.extras_attr.equip_polish_info[i].color;
            _vo.currPro = data.extras_attr.equip_polish_info[i].cur_value;
            _vo.index = data.extras_attr.equip_polish_info[i].lock_index;
            // Looks up "13.ex_proper_data.<attr_type>", so attr_type 5 reads
            // "13.ex_proper_data.5". Element 0 becomes minPro and element 1 becomes maxPro. When
            // the key is missing, both stay at their defaults.
            List<object> _list = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),
                 "13.ex_proper_data." + _vo.attribute_type) as List<object>;
            if (_list != null)
            {
                _vo.minPro = Convert.ToInt32(_list[0]);
                _vo.maxPro = Convert.ToInt32(_list[1]);
            }
            equip.superInfo.Add(_vo);
        }
        // The jewel lists, special jewel and refine level are assigned straight from the message
        // after all wash data is built.
        equip.jewel_list = data.jewel_lists;
        equip.specialJewel = data.special_jewel;
        equip.intensifyLevel = data.refine_level;
        return equip;
    }
}
