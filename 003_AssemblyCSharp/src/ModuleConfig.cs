/*
 * Maps short string keys to popup window types and builds each window lazily. The first getModule
 * call for a key creates a new GameObject, adds the registered component type to it and stores
 * that component in the same dictionary slot, so later calls return the same object. removeModule
 * turns a slot back into its type so that the next request builds a fresh window, and
 * theTotelOpenNumber counts built windows whose isShow is set. Callers reach the shared object
 * through getInstance, and reset drops it so the next call rebuilds the map from types;
 * construction also appends window names to a static list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class ModuleConfig 
{
    /// <summary>
    /// Shared object handed out by getInstance; the constructor also writes it, so any direct new
    /// ModuleConfig() replaces whatever was stored before.
    /// </summary>
    private static ModuleConfig instance;

    /// <summary>
    /// Static list of window names filled in init; neither the constructor nor reset clears it, and
    /// nothing in this class reads it. Its names need not be keys of moduleDic.
    /// </summary>
    static public List<string> otherOpenModule = new List<string>();
    /// <summary>
    /// Each value is either a System.Type, meaning the window is not built yet, or the Popup
    /// component built from that type. getModule and removeModule switch a slot between these two
    /// states. Lookups are case-sensitive, so "Mall" and "mall" would be different keys.
    /// </summary>
    Dictionary<string, object> moduleDic = new Dictionary<string, object>();

    /// <summary>
    /// Sets instance first and then fills the map, so getInstance returns this object from then on;
    /// the map holds only types until getModule builds a window.
    /// </summary>
    public ModuleConfig()
    {
        instance = this;
        init();
    }

    /// <summary>
    /// Registers each key with its window type, not an instance, so no GameObject exists until
    /// getModule asks for one. Dictionary.Add throws ArgumentException on a repeated key, so each
    /// new entry here needs a name not used above; the order of entries has no effect on lookups.
    /// </summary>
    void init()
    {
        moduleDic.Add("pack", typeof(PackWindow));
        moduleDic.Add("packView", typeof(PackViewWindow));
        moduleDic.Add("cutePet",typeof(CutePetWindow));
        moduleDic.Add("otherPlayerInfo",typeof(OtherPlayerInfoWinodw));
        moduleDic.Add("vip",typeof(VipWindow));
        moduleDic.Add("skill",typeof(SkillWindow));
        moduleDic.Add("itemDetail",typeof(ItemDetailWindow));
        moduleDic.Add("flaunt",typeof(FlauntWindow));
        moduleDic.Add("shop",typeof(ShopWindow));
        moduleDic.Add("Mall", typeof(MallWindow));
        moduleDic.Add("playerInfo",typeof(PlayerInfoWindow));
        moduleDic.Add("equipintensify",typeof(IntensifyWindow));//强化
        moduleDic.Add("equipupgrade",typeof(UpgradeEquipWindow));//升级
        moduleDic.Add("EquipInlay",typeof(InlayWindow));//镶嵌
        moduleDic.Add("equipwash",typeof(EquipWashWindow));//洗练
        moduleDic.Add("EquipInherit",typeof(EquipInheritWindow));//装备传承
        moduleDic.Add("auction",typeof(AuctionWindow));
        moduleDic.Add("OnSaleWindow",typeof(OnSaleWindow));
        moduleDic.Add("OnBuyWindow",typeof(OnBuyWindow));
        moduleDic.Add("achievement",typeof(AchievementWindow));
        moduleDic.Add("ranking",typeof(RankingWindow));
        moduleDic.Add("activity",typeof(ActivityWindow));
        moduleDic.Add("mail",typeof(MailWindow));
        moduleDic.Add("writeMail",typeof(WriteMailPane));
        moduleDic.Add("test",typeof(DebugWindow));
        moduleDic.Add("friend",typeof(FriendWindow));
        moduleDic.Add("mapWorld",typeof(MapWorldWindow));
        moduleDic.Add("fashion",typeof(FashionWindow));
		moduleDic.Add("faction",typeof(FactionWindow));
		moduleDic.Add("factionShop",typeof(FactionShopWindow));
		moduleDic.Add("tipsWindow",typeof(TipsWindow));
		moduleDic.Add("fashionauto",typeof(AutoWindow));
        moduleDic.Add("npcTalk", typeof(NpcTalkPopup));
        moduleDic.Add("fuBenList", typeof(FuBenListWindow));
        moduleDic.Add("titleauto", typeof(TitleWindow));
        moduleDic.Add("divine",typeof(DivineWindow));
        moduleDic.Add("fuBenTeam",typeof(FuBenTeamWindow));
        moduleDic.Add("fuBenRecruit",typeof(FuBenRecruitWindow));
        moduleDic.Add("fuBenRecruitAvatar",typeof(RecruitAvatarWindow));
        moduleDic.Add("fuBenMopup", typeof(FuBenMopupWindow));
        moduleDic.Add("fuBenZhanYao", typeof(FuBenZhanyaoWindow));
        moduleDic.Add("divinenotice",typeof(DivineNoticeWindow));
        moduleDic.Add("welfare",typeof(WelfareWindow));
        moduleDic.Add("DailyTaskWindow", typeof(DailyTaskWindow));
        moduleDic.Add("fubenCornucopia", typeof(CornucopiaWindow));
        moduleDic.Add("factionListWindow", typeof(FactionListWindow));
        moduleDic.Add("fubenDragonRoad",typeof(DragonRoadWindow));
        moduleDic.Add("fubenOver", typeof(FuBenOverPopup));
        moduleDic.Add("factionWarWindow", typeof(FactionWarWindow));
        moduleDic.Add("OnlineAwardWindow", typeof(OnlineAwardWindow));
        moduleDic.Add("factionDonate",typeof(FactionDonateWindow));
        moduleDic.Add("factionCreate",typeof(CreateFactionWindow));
        moduleDic.Add("introduceWindow", typeof(IntroduceWindow));
        moduleDic.Add("EatWindow",typeof(EatWindow));
        moduleDic.Add("SettingWindow",typeof(SettingWindow));
        moduleDic.Add("GiftBagDial",typeof(GiftBagDialWindow));
        moduleDic.Add("LoginGiftWindow",typeof(LoginGiftWindow));
        moduleDic.Add("WelcomeWindow",typeof(WelcomeWindow));
        moduleDic.Add("mount", typeof(MountWindow));
        moduleDic.Add("TipsPanel", typeof(TipsPanel));
        moduleDic.Add("updateResourceBg", typeof(UpdateReBgWindow));
        moduleDic.Add("customService", typeof(CustomServiceWin));
        moduleDic.Add("FactionAutoAcceptWindow", typeof(FactionAutoAcceptWindow));
        moduleDic.Add("area", typeof(AreaWindow));
        moduleDic.Add("aiFuBen", typeof(AIFuBenWindow));
        moduleDic.Add("aiFuBenRank", typeof(AIFuBenRankWindow));
        moduleDic.Add("openServerActivity",typeof(OpenSAWindow));
        moduleDic.Add("combineServerActivity", typeof(CombineSAWindow));
        moduleDic.Add("spanServerActivity", typeof(SpanSAWindow));
        moduleDic.Add("dailyServerActivity", typeof(DailySAWindow));
        moduleDic.Add("festivalServerActivity", typeof(FestivalSAWindow));
        moduleDic.Add("FirstCharge", typeof(FirstChargeWindow));
        moduleDic.Add("PayWindow", typeof(PayWindow));
        moduleDic.Add("DayRechargeWindow", typeof(DayRechargeWindow));
        // Types registered here include panels and input controls as well as windows; getModule
        // returns null for any key whose built component does not derive from Popup.
        moduleDic.Add("numberInput", typeof(NumberInput));
        moduleDic.Add("factionProtect", typeof(FactionProtectWindow));
        moduleDic.Add("factionProtectRank", typeof(FactionProtectRank));
        moduleDic.Add("shuShan", typeof(ShuShanWindow));
        moduleDic.Add("VendettaRecord",typeof(VendettaRecordWindow));
        moduleDic.Add("Training",typeof(TrainingWindow));
        moduleDic.Add("FECarInfoWindow", typeof(FECarInfoWindow));
        moduleDic.Add("EquipResolve", typeof(EquipResolveWindow));
        moduleDic.Add("EquipQuenching", typeof(QuenchingWindow));
        moduleDic.Add("LevelAward", typeof(LevelAwardWindow));
        moduleDic.Add("corFubenRank", typeof(FubenCorRankWindow));
        moduleDic.Add("friendPopUp", typeof(FriendPopup));
        moduleDic.Add("numberWheel", typeof(NumberWheel));
        moduleDic.Add("zhanYaoAward", typeof(ZhanyaoAwardWindow));
        moduleDic.Add("CompareWindow", typeof(CompareWindow));
        moduleDic.Add("fuBenFailWindow", typeof(FuBenFailWindow));
        moduleDic.Add("SacrificeWindow", typeof(SacrificeWindow));
        moduleDic.Add("SacrificeIntroPanel", typeof(SacrificeIntroPanel));
        moduleDic.Add("WealthyFromSkyWindow", typeof(WealthyFromSkyWindow));
        moduleDic.Add("TowardsWelkinWindow", typeof(TowardsWelkinWindow));
        moduleDic.Add("TowardsWelkinRankWin", typeof(TowardsWelkinRankWin));
        moduleDic.Add("greenFieldWindow", typeof(GreenFieldFubenWindow));
        moduleDic.Add("factionExpressCarWindow", typeof(FECarWindow));
        moduleDic.Add("factionExpressRankWindow", typeof(FERankWindow));
        moduleDic.Add("wingWindow", typeof(WingWindow));
        moduleDic.Add("FundWindow", typeof(FundWindow));
        moduleDic.Add("accrualRechareWindow", typeof(AccrualRechargeWindow));
        moduleDic.Add("panicBuying", typeof(PanicBuyingWindow));
        moduleDic.Add("OPENBOX", typeof(OpenBoxWindow));
        moduleDic.Add("OPEN_BOX_TIPS", typeof(OpenBoxTipsPanel));
        moduleDic.Add("VipAndFashionOutDateWindow", typeof(VipAndFashionOutDateWindow));
        moduleDic.Add("AllTaskDone", typeof(TaskDoneTip));
        moduleDic.Add("factionListPopup", typeof(FactionListPopup));
        moduleDic.Add("pointsshopwindow", typeof(PointsShopWindow));
        moduleDic.Add("WonderActivityWindow", typeof(WonderActivityWindow));
        moduleDic.Add("TopWarRankWindow", typeof(TopWarRankWindow));
        moduleDic.Add("SelfDeliveryWindow", typeof(DeliveryCarWindow));
        moduleDic.Add("DeliveryAwardWindow", typeof(DeliveryAward));
        moduleDic.Add("CompoundWindow", typeof(CompoundWindow));
        moduleDic.Add("chooseTaskWindow", typeof(ChooseTaskWindow));
        moduleDic.Add("loopTaskWindow", typeof(LoopTaskWindow));
        moduleDic.Add("ChangeLifeWindow", typeof(ChangeLifeWindow));
        moduleDic.Add("BossMainWindow",typeof(BossMainWindow));
        moduleDic.Add("Warehouse", typeof(WarehouseWindow));
        moduleDic.Add("Treasure", typeof(TreasureWindow));
        moduleDic.Add("TreasureStock",typeof(TreasureStock));
        moduleDic.Add("TreasurePreview", typeof(TreasurePreview));
        moduleDic.Add("ChestOpenWindow", typeof(ChestOpenWindow));
        moduleDic.Add("chooseFlowerWindow", typeof(ChooseFlowerWindow));
        moduleDic.Add("flyUpWindow", typeof(FlyUpWindow));
        moduleDic.Add("GodsentMarriageWindow", typeof(GodsentMarriageWindow));
        moduleDic.Add("WishInfoWindow", typeof(WishInfoWindow));
        moduleDic.Add("EditWishWindow", typeof(EditWishWindow));
        moduleDic.Add("tipsmedician", typeof(NewBieTips));
        moduleDic.Add("marriage", typeof(MarriageKeepsakeWindow));
        moduleDic.Add("factionsiegeaction", typeof(FactionSiegeActionWindow));
        moduleDic.Add("factionsiegestore", typeof(FactionSiegeStoreWindow));
        moduleDic.Add("EquipToOrange", typeof(ToOrangeWindow));
        moduleDic.Add("FactionWarehouse", typeof(FactionWarehouse));
        moduleDic.Add("Trade", typeof(TradeWindow));
        moduleDic.Add("peakVS", typeof(PeakVSWindow));
        moduleDic.Add("Sworn", typeof(SwornWindow));
        moduleDic.Add("fubenBuyWindow", typeof(FubenBuyWindow));
        moduleDic.Add("peakVsCreateTeam", typeof(PeakCreateTeamWindow));
        moduleDic.Add("peakVsJoinTeam", typeof(PeakJoinTeamWindow));
        moduleDic.Add("peakVsBid", typeof(PeakBidWindow));
        moduleDic.Add("peakVsState", typeof(PeakVsStateWindow));
        moduleDic.Add("peakVsRecord", typeof(PeakVsRecordWindow));
        moduleDic.Add("peakVsMyBid", typeof(PeakVsMyBidWindow));
        moduleDic.Add("peakVsRank", typeof(PeakVsRankWindow));
        moduleDic.Add("peakVsCombatInfo", typeof(PeakVsCombatWindow));
        moduleDic.Add("peakVsResult", typeof(PeakVsResultWindow));
        moduleDic.Add("peakVsRequest", typeof(PeakVsRequestWindow));
        moduleDic.Add("peakVsTeamInfo", typeof(PeakVsTeamInfoWindow));
        moduleDic.Add("MagicTower", typeof(MagicTowerWindow));
        moduleDic.Add("TalismanUpgrade", typeof(TalismanUpgradeWindow));
        moduleDic.Add("TalismanSoul",typeof(TalismanSoulWindow));
        moduleDic.Add("ExtremeVIP", typeof(ExtremeVIPWindow));
        moduleDic.Add("UpdateFuse", typeof(PetFuseAddWindow));
        moduleDic.Add("GetSkillWindow", typeof(GetSkillWindow));
        moduleDic.Add("MountIllusion", typeof(MountIllusionWindow));
        moduleDic.Add("MixSkillWindow", typeof(MixSkillWindow));
        moduleDic.Add("AllSkillPanel",typeof(AllSkillPanel));
        moduleDic.Add("MixSkillPanel", typeof(MixSkillPanel));
        moduleDic.Add("MountEquip", typeof(MountEquipWindow));
        moduleDic.Add("MECompound", typeof(MECompoundWindow));
        moduleDic.Add("LoveGift",typeof(LoveGiftWindow));

        //添加最多同时存在的界面
        otherOpenModule.Add("factionListWindow");
        // These names go into the static list on every construction. Unlike moduleDic keys they
        // may repeat, and they may name windows that have no entry in the map.
        otherOpenModule.Add("factionShop");
        otherOpenModule.Add("OtherFactionListWindow");
        otherOpenModule.Add("FactionSkillWindow");
		otherOpenModule.Add("FactionDonateWindow");
		otherOpenModule.Add("RewardCorWindow");
        otherOpenModule.Add("CreateFactionWindow");
        otherOpenModule.Add("MenuPopUpList");
        otherOpenModule.Add("TreasureMapWindow");
        otherOpenModule.Add("FactionFightWindow");
        otherOpenModule.Add("FactionHegemontRankWindow");
        otherOpenModule.Add("CreateFactionWindow");
        otherOpenModule.Add("factionDonate");
        otherOpenModule.Add("factionCreate");
        otherOpenModule.Add("introduceWindow");
        otherOpenModule.Add("ExchangeWindow");
        otherOpenModule.Add("PlayerDeadWindow");
        otherOpenModule.Add("fubenFail");
        otherOpenModule.Add("FactionFightingWindow");
        otherOpenModule.Add("ShopBuyWindow");
        otherOpenModule.Add("EquipVolumeWashWindow");
        otherOpenModule.Add("OnSaleWindow");
        otherOpenModule.Add("OnBuyWindow");
        otherOpenModule.Add("MyAuctionWindow");
        otherOpenModule.Add("OnContinueWindow");
        otherOpenModule.Add("MallBuyWindow");
        otherOpenModule.Add("MallPresentWindow");
        otherOpenModule.Add("myAlert");
        otherOpenModule.Add("itemDetail");
        otherOpenModule.Add("menuPopUpList");
        otherOpenModule.Add("writeMail");
        otherOpenModule.Add("packView");
        otherOpenModule.Add("friendPopUp");
        otherOpenModule.Add("readMail");
        otherOpenModule.Add("otherPlayerInfo");
        otherOpenModule.Add("numberWheel");
        otherOpenModule.Add("flaunt");
        otherOpenModule.Add("shop");
        otherOpenModule.Add("SacrificeIntroPanel");
        otherOpenModule.Add("NoMoreTipsWindow");
        otherOpenModule.Add("tipsWindow");
        otherOpenModule.Add("fashionauto");
    }
    
    /// <summary>
    /// Returns the cached window for name, building it first when b is true and the slot still
    /// holds a type. With b false it only reports an existing window and returns null if none has
    /// been built. An unknown name throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public Popup getModule(string name,bool b = true)
    {
        if(b)
        {
            // A slot that already holds a component skips creation, which keeps at most one object
            // per key until removeModule resets it.
            if( moduleDic[name] is System.Type )
            {
                // Each window gets its own new GameObject in the current scene; AddComponent takes
                // the stored type, and the returned component replaces that type in the slot.
                GameObject temp = new GameObject();
                moduleDic[name] = temp.AddComponent(moduleDic[name] as System.Type) ;
            }
        }
        // The as cast yields null when the slot still holds a type or when the built component
        // does not derive from Popup.
        return moduleDic[name] as Popup;
    }

    /// <summary>
    /// Lets the next getModule call build a fresh window for name by putting the component's
    /// runtime type back in the slot. Unknown names and slots that still hold a type are left
    /// unchanged, so a second call has no further effect.
    /// </summary>
    public void removeModule(string name)
    {
        if( moduleDic.ContainsKey(name))
        {
            if( moduleDic[name] is Popup)
            {
                // GetType gives the type the component was built from, so the slot returns to the
                // state init set. The old GameObject is not destroyed here and is no longer
                // reachable through this map.
                moduleDic[name] = moduleDic[name].GetType();
            }
        }
    }

    /// <summary>
    /// Counts windows that have been built and currently report isShow; slots still holding a type
    /// are never counted. Example: with pack and shop built, pack showing, shop hidden and every
    /// other slot untouched, the result is 1.
    /// </summary>
    public int theTotelOpenNumber()
    {
        ICollection keys = moduleDic.Keys;
        int theShowNumber = 0;
        // The loop only reads values, so iterating Keys while indexing the dictionary does not
        // modify the collection.
        foreach(string key in keys)
        {
            if(moduleDic[key] is Popup)
            {
                if((moduleDic[key] as Popup).isShow)
                {
                    theShowNumber++;
                }
            }
        }
        keys = null;
        return theShowNumber;
    }

    /**
     * 清空modulConfig 
     * 
     */ 
    public void reset()
    {
        // Only the stored reference is dropped. The next getInstance builds a new object whose
        // slots all hold types again, windows already built stay in the scene, and the static list
        // keeps its names and has them appended once more.
        instance = null;
    }

    /// <summary>
    /// Creates the shared object on first use or after reset; later calls return the same one, so
    /// built windows are shared by all callers.
    /// </summary>
    public static ModuleConfig getInstance()
    {
        if(instance == null)
            instance = new ModuleConfig();
        return instance;
    }

    
}
