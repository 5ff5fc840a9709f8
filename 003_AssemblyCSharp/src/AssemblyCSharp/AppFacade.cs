/*
 * Wires the game's PureMVC application core: a single facade whose controller maps each
 * notification name to one command type. The first getInstance call builds the facade, and the
 * base Facade's initialization runs the overridden InitializeController, which fills the whole
 * command table. startUp then fires the "startUp" notification to begin the flow. The register
 * overrides turn PureMVC's register calls into replace-or-add operations, so the latest
 * registration under a name wins. reset drops the shared instance and its model, view and
 * controller references so that the next getInstance rebuilds everything from scratch.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
namespace AssemblyCSharp
{
    /// <summary>
    /// Application-wide facade reached through getInstance; it keeps the base Facade's model, view
    /// and controller fields and changes how registrations under an existing name are handled.
    /// </summary>
    public class AppFacade : Facade
    {
        /// <summary>
        /// Lazily created shared instance returned by getInstance; reset sets it back to null so
        /// the next access constructs and registers again.
        /// </summary>
        private static AppFacade _instance;

        /// <summary>
        /// The base constructor's initialization calls the overridden InitializeController, so
        /// every instance built here, including one made with a direct new, gets the full command
        /// table before the constructor returns.
        /// </summary>
        public AppFacade()
            : base()
        {
        }

        /// <summary>
        /// Creates the facade on first use and returns the same object afterwards until reset is
        /// called; every caller that goes through here shares one command, proxy and mediator
        /// registry.
        /// </summary>
        public static AppFacade getInstance()
        {
            // Only the first call after startup or after reset reaches the constructor; later
            // calls skip straight to the return.
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }

        /// <summary>
        /// Tears down the shared facade so a later getInstance starts with a new one; calling it
        /// when nothing has been created does nothing.
        /// </summary>
        public static void reset()
        {
            if (_instance != null)
            {
                // The core references are cleared on the old object as well. Code that still holds
                // the old facade and calls one of the register overrides would then dereference a
                // null core and throw.
                _instance.m_controller = null;
                _instance.m_model = null;
                _instance.m_view = null;
                // Clearing the static field last means the next getInstance builds a new facade,
                // and that rebuild re-runs InitializeController.
                _instance = null;
            }
        }

        /// <summary>
        /// Entry point of the notification flow: InitializeController maps "startUp" to
        /// StartUpCommand, so this call runs that command through the controller.
        /// </summary>
        public void startUp()
        {
            // The name must match the "startUp" key registered in InitializeController exactly, or
            // no command is bound to it.
            SendNotification("startUp");
        }

        /// <summary>
        /// Register-with-replace for mediators: when a mediator with the same MediatorName already
        /// exists, it is removed through the view first. After the call, the name refers to the
        /// newly passed instance and not the earlier one.
        /// </summary>
        public override void RegisterMediator(PureMVC.Interfaces.IMediator mediator)
        {
            // Reads mediator.MediatorName before anything else, so a null mediator fails here with
            // a NullReferenceException before the view changes.
            if (m_view.HasMediator(mediator.MediatorName))
            {
                m_view.RemoveMediator(mediator.MediatorName);
            }
            // By this point the name is known to be free, so the base registration always stores
            // this mediator.
            base.RegisterMediator(mediator);
        }

        /// <summary>
        /// Register-with-replace for commands: an existing binding for notificationName is removed
        /// before the new type is bound, so each name maps to at most one command type and the last
        /// call decides it. This also holds for the registrations made during InitializeController.
        /// </summary>
        public override void RegisterCommand(string notificationName, System.Type commandType)
        {
            // Dereferences m_controller, so this override only works once
            // base.InitializeController has set it; InitializeController calls the base first for
            // that reason.
            if (m_controller.HasCommand(notificationName))
            {
                m_controller.RemoveCommand(notificationName);
            }
            base.RegisterCommand(notificationName, commandType);
        }


        /// <summary>
        /// Register-with-replace for proxies, keyed by ProxyName. A second proxy with the same name
        /// removes the first from the model, so later lookups by that name return the new proxy.
        /// </summary>
        public override void RegisterProxy(PureMVC.Interfaces.IProxy proxy)
        {
            if (m_model.HasProxy(proxy.ProxyName))
            {
                m_model.RemoveProxy(proxy.ProxyName);
            }
            base.RegisterProxy(proxy);
        }

        /// <summary>
        /// Binds one command class to many notification names. Only commandClassRef.GetType() is
        /// used, so the passed instance just supplies its runtime type and is not kept. Each name
        /// goes through the overriding RegisterCommand, so a name already bound elsewhere is
        /// rebound to this type. A call with no names leaves the loop empty and registers nothing.
        /// </summary>
        public void registerMultiCommand(SimpleCommand commandClassRef, params string[] notificationName)
        {
            // The array length is read once into j; names are registered in the order given.
            for (int i = 0, j = notificationName.Length; i < j; i++)
            {
                // Goes through the virtual RegisterCommand, so the replace-on-duplicate rule above
                // applies to each name in turn.
                RegisterCommand(notificationName[i], commandClassRef.GetType());
            }
        }
        /// <summary>
        /// Reverse of registerMultiCommand: unbinds each given name from whatever command type it
        /// currently has, in the order given.
        /// </summary>
        public void removeMultiCommand(params string[] notificationName)
        {
            for (int i = 0, j = notificationName.Length; i < j; i++)
            {
                RemoveCommand(notificationName[i]);
            }
        }

        /// <summary>
        /// Fills the command table during facade construction. Because each registration replaces
        /// the previous binding for the same name, the order of the calls below decides which
        /// command handles a name that appears under more than one command.
        /// </summary>
        protected override void InitializeController()
        {
            // Must run first: the base call sets m_controller, which the overridden
            // RegisterCommand dereferences on its first line.
            base.InitializeController();
            // Binds the "startUp" name that startUp() sends, so the initial notification always
            // finds StartUpCommand once construction finishes.
            RegisterCommand("startUp", typeof(StartUpCommand));
            RegisterCommand("menuOpen", typeof(MenuOpenCommand));
            // In the multi-command blocks that follow, a few names are listed under two commands,
            // and the later call wins. "S_PANEL_MONEY" goes to CutePetcommand and then to
            // MountCommand, so MountCommand handles it. "sGetActivityAward" goes to WelfareCommand
            // and then to ServingActivityCommand, which keeps it. "sChangeTalisman" goes to
            // TalismanUpgradeCommand and then to TalismanSoulCommand, which keeps it. Reordering
            // these blocks changes which command receives those notifications. The WelcomeCommand
            // call passes no names, so it binds nothing.
            RegisterCommand("sceneEnter", typeof(SceneEnterCommand));
            //multi command block 1
            //ChatCommand
            registerMultiCommand(new ChatCommand(), "sSendMsgPublic", "sSendMsgPrivate", "sUnifHsitoryMsg",
                "sPrivHsitoryMsg", "sSendFlaunt", "sGetFlauntInfo", "sSendHorn",
                "sBuyHorn", "sVoiceMsg");
            //TaskCommand
            registerMultiCommand(new TaskCommand(), "updateTask", "sTaskList", "sNpcTaskList",
                "sAcceptTask", "sAbandonTask", "sDeliverTask", "dramaTaskFinish",
                "sFastFinish", "sLoopTaskState", "sLoopTaskInfo", "sTrialTaskInfo",
                "sRefreshStar", "sTaskFinishAll", "sTrialFinishAll"
                , "S_CouplePKInfo", "S_CoupleIsPK", "sChatTask");
            //MailCommand
            registerMultiCommand(new MailCommand(), "sMailList", "sMailDetailInfo", "sSubmitAttachment",
                "sSubmitAllAttachment", "sDeleteMail", "sSendMail");
            //SkillCommand
            registerMultiCommand(new SkillCommand(), "sSkillList", "changeSkillPos"
                , "sSkillUpgrade", "sChangeSkillScheme");
            //VipCommand
            registerMultiCommand(new VipCommand(), "sVipInfo", "sGetGifts", "sBuyVipCard"
                , "sGetFashion", "sUseFashion", "sGetVipPrice");
            //Cutepet
            registerMultiCommand(new CutePetcommand(), "sGetPetInfo", "sGetPetLIst", "sChangePetName"
                , "sFreePetLife", "sFightOrSitePet", "sPromotoPetGrowUp", "sGetPetSoul"
                , "sUpdatePetSoul", "sGetPetGrowUp", "sGetPetSkillList", "sRealizePetSkill"
                , "sGetPetSkillPackList", "sLockPetSkill", "sFuseAllSkill", "sAddPetSkillList"
                , "sEatPetSkillList", "sAddPetSkillPack", "sEatPetSkillPack"
                , "sListEatList", "sMovePetSkillPack", "sMovePetSkillList", "sFusePet", "sPetMove"
                , "sPetSkillEat", "sEatPetSkill", "S_PANEL_MONEY", "sFuseAdd"
                , "sFuseBuy", "sSendProtect", "sDeleteSkill", "sAddSkill"
                , "sCreateSkill", "sGetLuck", "sChoosePetSkill", "sMixBook");
            //PlayerInfoCommand
            registerMultiCommand(new PlayerInfoCommand(), "sGetPlayerPropertyInfo", "sGetonEquip"
                , "sGetoffEquip", "sEquipDetail", "UpdateBodyEquipList", "UpdateBodyEquip"
                , "sBattleMode", "sGetPlayerRandomName", "sSlaughter");
            //MountCommand
            registerMultiCommand(new MountCommand(), "sGetMountInfo", "sMountEvolution", "sSitonMount"
                , "sGetOffMount", "sChooseMount", "S_PANEL_MONEY", "sGetMounIllusion"
                , "sUnlockMountAppearance", "sSelectMountIllusion", "sRelieveMountIllusion");
            //IntensifyCommand
            registerMultiCommand(new IntensifyCommand(), "sGetIntensifyEquipInfo", "sIntensifyEquip");
            //UpgradeEquipCommand
            registerMultiCommand(new UpgradeEquipCommand(), "sGetUpgradeEquipInfo", "sUpgradeEquip", "sExUpgradeEquip"
                , "S_REFINE_EQUIP");
            //ToOrangeCommand
            registerMultiCommand(new ToOrangeCommand(), "s_ToOrange");
            //EquipResolveCommand
            registerMultiCommand(new EquipResolveCommand(), "s_ResolveEquip");
            //QuenchingCommand
            registerMultiCommand(new QuenchingCommand(), "sQuenchingItem");
            //InlayCommand
            registerMultiCommand(new InlayCommand(), "sAddJewel", "sReplaceJewel", "sRemoveJewel");
            //EquipWashCommand
            registerMultiCommand(new EquipWashCommand(), "sEquipWashInfo", "sEquipWash", "sEquipWashSave");
            //EquipInheritCommand
            registerMultiCommand(new EquipInheritCommand(), "sEquipInherit");
            //ShopCommand
            registerMultiCommand(new ShopCommand(), "sGetShopInfo", "sShopBuy", "sBuyback"
                , "sBuybackList", "sGetNpcShopInfo", "sBuyNpcShopItem", "sFactionSiegeBuy", "sShopItemPrice");
            //MallCommand
            registerMultiCommand(new MallCommand(), "sGetMallInfo", "sMallPresent", "sMallBuy"
                , "sBuyFashionDirectly");
            //AchievementCommand
            registerMultiCommand(new AchievementCommand(), "sGetAchievementInfo", "sGetAchievementAward");
            //OnlineAwardCommand
            registerMultiCommand(new OnlineAwardCommand(), "sGetOnlineAwardInfo", "sGetOnlineAward");
            //ActivityCommand
            registerMultiCommand(new ActivityCommand(), "sGetActivityListInfo", "sGetActivityInfo",
                "sClickActivity", "s_GetTowardsWelikinQulify");
            //FactionFightingCommand
            registerMultiCommand(new FactionFightingCommand(), "sRegisterFactionFighting", "sEnterFactionFighting", "sGetFactionFightingAward", "sGetFactionFightingPlayerList", "sGetFactionFightingFactionList", "sOpenFactionFightingWindow", "sCloseFactionFightingWindow", "sGetFactionFightingState");
            //AuctionCommand
            registerMultiCommand(new AuctionCommand(), "sAuctionSearchInfo", "sAuctionOnSale", "sAuctionOnBuy"
                , "sMyAuctionInfo", "sGetBackAuctionItem", "sContinueAuctionItem", "sGetLastAuctionPrice"
                ,"sGetBackAllAuctionItem");
            //PackCommand
            registerMultiCommand(new PackCommand(), "sGetPackInfo", "sGetPackCellOpenInfo", "sOpenPackCell"
                , "sPackSort", "sUsePackItem", "sSellItem", "sDropPackItem", "UpdatePackList"
                ,"sSaleAllItem","UpdatePackItem", "sGetDailInfo", "sUseDail", "sChangeRoleNameByCard"
                ,"sOpenPackItemTips");
            //FriendCommand
            registerMultiCommand(new FriendCommand(), "sFindFriend", "sLookFriendInfo", "sDelBlack", "sDelFriend"
                , "sAddFriendToList","sGoodFriendInfo","sNearInfo","sBlackInfo","sFoesInfo"
                ,"sFubenApplyToTeam", "sFubenInviteToTeam", "sFriendPushInfo", "sGoToFoe");
            //otherPlayerInfoCommand
            registerMultiCommand(new otherPlayerInfoCommand(), "sGetOtherInfo", "sOtherPetMountInfo");
            //FashionCommand
            registerMultiCommand(new FashionCommand(), "rFashionInfo", "sSaveFashion", "updateSingleItem"
            , "sChangeFashionToForever", "sGetTitleInfo", "sChooseTitle", "sDropTitle", "sGetOneTitle"
            , "sDressOffFashion", "sGetFashionPrice");
            //LoginGiftCommand
            registerMultiCommand(new LoginGiftCommand(), "sIsHaveLoginGift", "sObtainLoginGift", "sGetLoginGift");
            //ShuShanCommand
            registerMultiCommand(new ShuShanCommand(), "sEnterShushan", "sGetShushanBossInfo", "sGetVendettaRecordInfo");
            //FactionCommand
            registerMultiCommand(new FactionCommand()
                , "sFactionList", "sJoinInFaction", "sCancelJoinInFaction", "sCreateFaction", "sExitFaction"
                , "sEditFactionIntro", "sFactionDonate", "sGetFactionShopInfo", "sExchangeFactionShop"
                , "sFactionSkill", "sLearnFactionSkill", "sMemberManager", "sMyFactionInfo", "sfactionPostMan"
                , "sfactionChangeToLeager", "sLeaveFaction", "sFactionLog", "sFactionAudit", "sAcceptFactionAudit"
                , "sRejectFactionAudit", "sHasFaction", "sEnterFactionBorFire", "sJoinFightFaction", "sAddFightFactionHit"
                , "sExitFactionFight", "sUseTreasureMapGood", "sFinishTreasureMap", "sSelectedTreasure", "sServerTime"
                , "sEnterFactionGuard", "sSalaryFaction", "sDonateLeft", "sFactionAccept", "sJoinFightFactionQuan"
                , "sFactionProtectWinInfo", "sOpenFactionProtect", "sEnterFactionProtect", "sFactionProtectRank", "s_FERankInfo"
                , "sRecruitFaction", "sRenameFaction", "sCrystal_FactionList", "sEnterOtherFaction", "sIsSameFaction"
                , "s_FECarPosition");
            //DivineCommand
            registerMultiCommand(new DivineCommand() , "sDivineInfo","sDivineDetailInfo","sDivineOnce", "sDivineAll"
        , "sDivineAndRefresh", "sDivineOpenPanel", "sDivineClosePanel", "sGetAwardRecord", "sGetPkInfo"
        , "sOpenPk", "sGetDivineMode", "sGetUnusualInfo");
            //MapWorldCommand
            registerMultiCommand(new MapWorldCommand(), "sSceneChange", "sGetScene", "sTransferToSpecialPosition"
            ,"sTransferNewBie" ,"sLeaveMainCity", "sEnterMainCity");
            //RankingCommand
            registerMultiCommand(new RankingCommand(), "sGetRankList", "sSetRankingModel");
            //TeamCommand
            registerMultiCommand(new TeamCommand(), "sTeamInfo", "sCreateTeam", "sChangeToLeager", "sTeamOut"
                , "sExitTeam", "sInviteToTeam", "sApplyToTeam", "sJoinTeam", "S_TEAM_APPLYIN", "sMiniMapClose", "sMiniMapOpen");
            //WelfareCommand
            registerMultiCommand(new WelfareCommand(), "sGetWelfareItems", "sGetWelfare", "sGetWelfareIndex"
            ,"sGetActivityData", "sGetActivityAward", "sGetAllExpRestoreInfo", "sGetOneExpRestore", "sGetAllExpRestore"
            ,"sGetGiftPackList", "sGetGiftByCode");
            //FuBenCommand
            registerMultiCommand(new FuBenCommand(), "sFubenNewbie", "sExchallengeFuben", "sMopupFuben"
                , "sFubenInfo", "sFubenStart", "sFubenPause", "sFubenExit", "sExitNewbie",
                "sFubenRankData", "sPlayerJump", "sPlayerSlide", "sFubenZhanyao", "sTurnCard",
                "sFubenChapter", "sFubenMopupInfo", "sFubenMopupAward", "sFubenMopup",
                "sFubenFastMopup", "sFubenOverMopup", "sFubenTeamInfo", "sFubenResponseTeam",
                "sFubenPrepare", "sFubenAvatarList", "sFubenRecruit", "sFubenDissolve", "sFubenTeamFriend",
                "sFubenMopupStop", "sFubenTime", "sFubenFastTime", "sFubenMopupMoney", "sFubenMoneyMopup", "sFubenRecruitAll"
                ,"sFubenSwitch", "sFubenInto", "sFubenTeamInfo2", "sMopupLeftTimes", "sFubenLeftTimes", "sFubenZhenFa"
                ,"sTeamerCloseWindow", "sPlayerJumpOver", "sStartFuben", "sFubenBuyUse","sFubenReveiveInfo",
                "sFubenList", "sRecruitNewbie", "sFubenAddTimes" ,"sDramaFubenStart","sDramaFubenStep",
                "sZhayaoAwardInfo","sGetZhanyaoAward", "sEnterFieldFuben","sNewBieFubenFight" ,"sBossLastHit",
                "sBuyFubenTime", "sKillPeople","sSendMaterial");
            //CornucopiaCommand
            registerMultiCommand(new CornucopiaCommand(), "sChooseCor", "sBeginGameCor", "sCorResult", "sEnterGameCor", "sRewardCor","sCorRank");
            //DragonRoadCommand
            registerMultiCommand(new DragonRoadCommand(), "sBeginDragonRoad", "sEnterDragonRoad", "sDragonBoatDice", "sGetWardDragonroad", "sClearCoolTimeRoad");
            //HegemontCommand
            registerMultiCommand(new HegemontCommand(), "sRankHegemont", "sEnterHegemont", "sHegemontAllRank");
            //WorldBossCommand
            registerMultiCommand(new WorldBossCommand(), "sEnterWorldBoss");
            //FactionWarCommand
            registerMultiCommand(new FactionWarCommand(),
                "sJoinFactionWar", "sExitFactionWar", 
                "sGetFactionWarRank", "sGetInstanceRankingData", "sRequestInfoFirstTime");
            //MainWinCommand
            registerMultiCommand(new MainWinCommand(), "sTipIconinfo", "sClickTipIcon", "ignoreTipsItem"
                , "sResourceRewardState", "sResourceRewardGet","s_buff", "DRLIconHandle", "sGetOpenedModules");
            //SettingCommand
            registerMultiCommand(new SettingCommand(), "sSettingInfo", "sEditSetting", "sGetAnnouncement", 
                "S_GET_ANNOUNCE_REWARD", "sHookingInfo", "sEditHookingInfo", "sStartHooking", "sStopHooking");
            //CustomServiceCommand
            registerMultiCommand(new CustomServiceCommand(), "sOpenFeedBack", "sOpenReply", "sSubmitFb", "sReadReply", "sDelReply", "sAssess");
            //AreaCommand
            registerMultiCommand(new AreaCommand(), "sGetAreaInfo", "sGetAreaTimeMoney", "sGetAreaTime",
                                  "sFightArea", "sAreaReward", "sCloseArea", "sGetAreaCoolTime");
            //ServingActivityCommand
            registerMultiCommand(new ServingActivityCommand(), "sPanicInfo", "sPanicBuy", "sGetServerFlag"
                , "sOpenActivity", "sGetActivityAward","sGetActivityPanelInfo", "askFlower");
            //FirstChargeCommand
            registerMultiCommand(new FirstChargeCommand(), "sGetChargeInfo", "sGetChargeAward");
            //DayRechargeCommand
            registerMultiCommand(new DayRechargeCommand(), "DRSGetRewardInfo", "DRSGetReward", "DRRGetReward", "sAccrualRecharge");
            //LevelAwardCommand
            registerMultiCommand(new LevelAwardCommand(), "s_GetLvAwardInfo", "s_GetLvAward");
            //DailyTaskCommand
            registerMultiCommand(new DailyTaskCommand(), "SGetDailyTaskInfo", "SGetDailyTaskReward");
            //SacrificeCommand
            registerMultiCommand(new SacrificeCommand(), "sSacrificeBallInfoReq", "sSacrificeResultInfoReq");
            //WealthyFromSkyCommand
            registerMultiCommand(new WealthyFromSkyCommand(), "s_GetWealthyInfo", "s_CloseWealthy");
            //AIFuBenCommand
            registerMultiCommand(new AIFuBenCommand(), "S_AIFUBEN_INFO", "S_AIFUBEN_SINGLE");
            //AIFuBenRankCommand
            registerMultiCommand(new AIFuBenRankCommand(), "S_AIFUBEN_RANKDATA", "S_AIFUBEN_REWARD");
            //TowardsWelkinCommand
            registerMultiCommand(new TowardsWelkinCommand(), "s_GetVotePanelInfo", "s_EnterTowardsWelkin", "s_Vote", "s_GetWelkinRankInfo","s_AskWatch");
            //FECarCommand
            registerMultiCommand(new FECarCommand(), "s_FECarInfo", "s_FEChooseCar", "s_FECarPositionInfo", "s_FactionExpressEnter");
            //WingCommand
            registerMultiCommand(new WingCommand(), "S_GetWingInfo", "S_LvlUpWing", "S_ChangeWing");
            //FundCommand
            registerMultiCommand(new FundCommand() , "S_FundBuy" ,"S_FundGetAward" , "S_FundInformation");
            //OpenBoxCommond
            registerMultiCommand(new OpenBoxCommond() , "S_OPENBOX_INFO" ,"S_OPENBOX_REWARD" ,"S_OPENBOX_REWARD2","S_OPENBOX_RANK_S", "S_OPENBOX_RANK_C","S_OPENBOX_MULTIREWARD");
            //WonderActivityCommand
            registerMultiCommand(new WonderActivityCommand(), "S_GetWonderActivityInfo", "S_GetWonderAcitvityAward");
            //TopWarCommand
            registerMultiCommand(new TopWarCommand(), "sEnterTopWar", "sGetTopWarInfo", "sGetTopWarRank", "sExitTopWar");
            //DeliveryCommand
            registerMultiCommand(new DeliveryCommand(), "sEnterSelfDelivery", "s_StartDelivery", "s_OpenCarChooseWin");
            //CompoundCommand
            registerMultiCommand(new CompoundCommand(), "sGetCompoundInfo", "sCompoundItem");
            //ChangeLifeCommand
            registerMultiCommand(new ChangeLifeCommand(), "sEnterChangeLife", "sDoChangeLife", "sEnterExchange", "sDoExchange", "sQuickBuy");
            //BossCommand
            registerMultiCommand(new BossCommand(), "sBossData", "sEnterBossPage", "sRefreshPage", "sEnterScene","sCreatePanel", "sOwnerPanel");
            //WarehouseCommand
            registerMultiCommand(new WarehouseCommand(), "sWarehouseInfo", "sPutInWarehouse","sSortWarehouse","sEnableWarehouse","sTakeOutWarehouse");
            //TreasureCommand
            registerMultiCommand(new TreasureCommand(), "sTreasureRecord", "sTreasurePanelInfo", "sDrawOnce", "sDrawTenTimes", "sOpenTreasure", "sCloseTreasure", "sFreeDraw", "sTreasureStockInfo","sDrawFiftyTimes", "sTakeOutTreasureStock");
            //FlyUpCommand
            registerMultiCommand(new FlyUpCommand(), "sFlyUpInfo", "sFlyUp");
            //MarryCommand
            registerMultiCommand(new MarryCommand(), "sGiveFlower", "sRequestMarry", "sRequestPrayer",
                "sResponseMarry", "sMemoryInfo", "sWishInfo", "sEditWish",
                "sRequestMarryType", "sCoupleMenu");
            //WelcomeCommand
            registerMultiCommand(new WelcomeCommand());
            //TrainingCommand
            registerMultiCommand(new TrainingCommand(), "sDirect", "sYungong", "sShougong","sXianqiExchange", "sTrainingInfo");
            //FactionSiegeStoreCommand
            registerMultiCommand(new FactionSiegeStoreCommand(), "sGetFactionSiegeStoreInfo");
            //FactionSiegeActionCommand
            registerMultiCommand(new FactionSiegeActionCommand(), "sEnterFactionSiege", "sGetFactionSiegeActiveInfo"
                , "sGetFactionSiegeApply", "sProclaimSiege", "rRespectStatu");
            //MarriageKeepsakeCommand
            registerMultiCommand(new MarriageKeepsakeCommand(), "sJieYuanInfo", "sDivorce", "sUpgradeKeepsake", "sMendMarry");
            //FactionWarehouseCommand
            registerMultiCommand(new FactionWarehouseCommand(), "sGetFactionWarehouseInfo", "sGetAskForGoodsList",
                "sSortFactionWarehouse", "sPutInFactionWarehouse", "sTakeOutFactionWarehouse", "sApplyGoods", "sGetFactionWarehouseRecords", "sOpenFactionWarehouse", "sCloseFactionWarehouse");
            //TradeCommand
            registerMultiCommand(new TradeCommand(), "sRequestTrade", "sRespondTradeRequest", "sPutInTrade", "sTakeOutTrade", "sLockTrade", "sApplyTrade",
                "sCancelTrade");
            //SwornCommand
            registerMultiCommand(new SwornCommand(), "sSworn", "sOpenSwornPanel", "sChangeOath", "sGiveWine",
                "sPartCompany", "sEasyFormTeam","sOpenSwornMissionPanel", "sDrawSwornMissionAward");
            //MagicTowerCommand
            registerMultiCommand(new MagicTowerCommand(), "sGetWindowInfo", "sFuBenTeam", "sSavePeople");
            //TalismanUpgradeCommand
            registerMultiCommand(new TalismanUpgradeCommand(), "sGetTalismanUpgradeInfo", "sActivityTalismanUpgrade", "sUpgradeTalisman", "sChangeTalisman");
            //TalismanSoulCommand
            registerMultiCommand(new TalismanSoulCommand(), "sGetTalismanSoulInfo", "sActivityTalismanSoul", "sSoulTalisman", "sChangeTalisman");
            //PeakVSCommand
            registerMultiCommand(new PeakVSCommand(), "sPeakEnroll", "sPeakEnter", "sPeakCreateTeam", "sPeakTeamInfo", "sPeakMyTeamInfo",
                "sPeakTeamList", "sPeakJoinTeam", "sPeakRequestList", "rPeakResponseRequest", "sPeakAssignTeamer", "sPeakKickedTeam",
                "sPeakDivisionInfo", "sPeakInvite", "sPeakResponseInvite", "sPeakDissolutionTeam", "sPeakExitTeam", "sPeakBid",
                "sPeakMyBidInfo", "sPeakCombatResult", "sPeakMyRecord", "sPeakVsSchemeList", "sPeakWorthRank", "sPeakBidList",
                "sPeakWaitScene");
            //MountEquipCommand
            registerMultiCommand(new MountEquipCommand(), "sMountEquipPanelInfo", "sPutUpEquip", "sGetOffEquip", "sEquipCompound","updateMountEquipList");
            //LoveGiftCommand
            registerMultiCommand(new LoveGiftCommand(), "sLoveGiftInfo", "sDrawLoveGift");
        }
    }
}
