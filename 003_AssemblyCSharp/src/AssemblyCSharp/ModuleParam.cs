/*
 * Defines the string keys that name the game's windows and modules, the three action codes (0 for
 * no meaningful action, 1 to open, 2 to close), and one request object built from them. A
 * ModuleParam instance carries a key in type, a number in index, an action code in action, and a
 * target position. The constructor stores type, index and action as given and turns an optional
 * MyVector into a Unity Vector3. It does not check type against the keys declared here or action
 * against the three codes. The class keeps no shared or static state beyond its constants.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using Random = UnityEngine.Random;


namespace AssemblyCSharp
{
	public class ModuleParam
	{
		/// <summary>
		/// Every key here is a public const string, so its value is copied into each assembly that
		/// reads it at compile time; changing a value means rebuilding the code that uses it.
		/// </summary>
		public const string autoUpdate = "AutoUpdate";
		/// <summary>
		/// These three values use two naming styles ("myAlert", "changeNamePopUp",
		/// "PlayerDeadWindow"). C# string equality is ordinal and case-sensitive, so each value
		/// must be kept letter for letter.
		/// </summary>
		public const string MYALERT = "myAlert";
		public const string CHANGENAMEPOPUP = "changeNamePopUp";
		public const string PLAYERDEADWINDOW = "PlayerDeadWindow";
		/**
		 * 副本失败
		 */ 
		public const string FUBEN_FAIL = "fubenFail";
		/**
		 * 背包窗口
		 */ 
		public const string PACK = "pack";
		/// <summary>
		/// PACKVIEW has its own value, "packView", so it is a separate key from PACK even though
		/// both values start with "pack".
		/// </summary>
		public const string PACKVIEW = "packView";
		/**
		 * 快捷购买
		 */ 
		public const string SHOPBUYWINDOW = "ShopBuyWindow";
		/// <summary>
		/// ITEMDETAIL and FLAUNT have no doc comment. Their values are the lower-camel form of
		/// their names.
		/// </summary>
		public const string ITEMDETAIL = "itemDetail";
		public const string FLAUNT = "flaunt";
		/**
		 *	商店窗口
		 */
		public const string SHOP = "shop";
		/// <summary>
		/// MALL through DAY_RECHARGE_WINDOW have Pascal-case values ("Mall", "PayWindow"), while
		/// SHOP above is all lower case ("shop"). Matching code has to use the exact casing of each
		/// value.
		/// </summary>
		public const string MALL = "Mall";
		public const string MALLBUYWINDOW = "MallBuyWindow";
		public const string MALLPRESENTWINDOW = "MallPresentWindow";
		public const string PAY_WINDOW = "PayWindow";
		public const string DAY_RECHARGE_WINDOW = "DayRechargeWindow";
		/**
		 *	玩家信息
		 */
		public const string PLAYER_INFO = "playerInfo";
		/**
		 *	斗阵图
		 */
		public const string FACTIONFIGHTINGWINDOW = "FactionFightingWindow";
		/**
		 *	时装窗口
		 */
		public const string FASHION = "fashion";
		/**
		 *	强化窗口
		 */
		public const string EQUIP_INTENSIFY = "equipintensify";
		/**
		 *	升级窗口
		 */
		public const string EQUIP_UPGRADE = "equipupgrade";
		/**
		 *	普通装备升级橙装
		 */
		public const string EQUIP_TOORANGE = "EquipToOrange";
		/**
		 *	装备分解窗口
		 */
		public const string EQUIP_RESOLVE = "EquipResolve";
		/**
		 *	装备洗炼窗口
		 */
		public const string EQUIP_WASH = "equipwash";
		
		/**
		 * 圣器合成
		 */
		public const string COMPOUND = "CompoundWindow";
		/**
		 * 装备数值洗炼
		 */ 
		public const string EQUIP_VOLUME_WASH = "EquipVolumeWashWindow";
		/**
		 * 装备镶嵌
		 */ 
		public const string EQUIP_INLAY = "EquipInlay";
		/**
		 * 装备继承
		 */ 
		public const string EQUIP_INHERIT = "EquipInherit";
		/**
		 *	活动
		 */
		public const string ACTIVITY = "activity";
		/**
		 *	拍卖行
		 */
		public const string AUCTION = "auction";
		/// <summary>
		/// The four auction-related keys below AUCTION have Pascal-case values ending in "Window".
		/// AUCTION itself is the lower-case "auction".
		/// </summary>
		public const string ONSALEWINDOW = "OnSaleWindow";
		public const string ONBUYWINDOW = "OnBuyWindow";
		public const string MYAUCTIONWINDOW = "MyAuctionWindow";
		public const string ONCONTINUEWINDOW = "OnContinueWindow";
		/// <summary>
		/// ACHIEVEMENT has a plain lower-case value, like the single-word keys around it.
		/// </summary>
		public const string ACHIEVEMENT = "achievement";
		/**
		 * 排行版
		 */ 
		public const string RANKING = "ranking";
		/**
		 *	好友
		 */ 
		public const string FRIEND = "friend";
		/**
		 * 邮箱
		 */ 
		public const string MAIL = "mail";
		/**
		 * 砸金蛋
		 */ 
		public const string NUMBER_WHEEL = "numberWheel";
		/**
		 * 写邮件
		 */ 
		public const string WRITEMAIL = "writeMail";
		/**
		 * vip
		 */ 
		public const string VIP = "vip";
		/**
		 * 技能
		 */ 
		public const string SKILL = "skill";
		
		/**
		 *	查看其他玩家的信息
		 */
		public const string OTHERPLAYERINFO = "otherPlayerInfo";
		/**
		 * 菜单列表窗口
		 */ 
		public const string MENUPOPUP_LIST = "menuPopUpList";
		/**
		 * 聊天框
		 */ 
		public const string CHATINFOLIST = "ChatInfoList";
		
		
		/// <summary>
		/// TEST is an ordinary key with the value "test". Nothing in this class treats it
		/// differently from the other keys.
		/// </summary>
		public const string TEST = "test";

		/**读信件*/
		public const string READ_MAIL = "readMail";
		
		/**
		 * 世界地图
		 */ 
		public const string MAPWORLD = "mapWorld";
		/**
		 *	帮派
		 */
		public const string FACTION = "faction";
		/**
		 *	帮派商店
		 */
		public const string FACTION_SHOP = "factionShop";

		

		/// <summary>
		/// FACTION_WAR's value ends in "Window" ("factionWarWindow"), but the name does not, so
		/// search by value when tracing where it is used.
		/// </summary>
		public const string FACTION_WAR = "factionWarWindow";
		/**
		 * 物资押送界面
		 */ 
		public const string FACTION_EXPRESS_CAR_WINDOW = "factionExpressCarWindow";
		/// <summary>
		/// FACTION_EXPRESS_RANK_WINDOW shares the "factionExpress" prefix with the key above, and
		/// its value differs only in "Rank" versus "Car".
		/// </summary>
		public const string FACTION_EXPRESS_RANK_WINDOW = "factionExpressRankWindow";
		/**
		 * 萌宠
		 */ 
		public const string CUTEPET = "cutePet";
		/**
		 * 宠物成长
		 */ 
		public const string PET_GROW_UP = "PetGrowUp";
		/**
		 * 宠物融合
		 */ 
		public const string PET_FUSE = "PetFuse";
		/**
		 * 宠物铸魂
		 */ 
		public const string PET_FORGE_SOUL = "PetForgeSoul";
		/**
		 * 宠物技能面板
		 */ 
		public const string PET_SKILL_PANEL = "PetSkillPanel";
		/// <summary>
		/// MOUNT has the value "mount". The mount illusion and mount equipment keys further down
		/// use separate Pascal-case values.
		/// </summary>
		public const string MOUNT = "mount";

		/// <summary>
		/// The name CREATE_FACTION_SHOP and its value "CreateFactionWindow" do not share the word
		/// "Shop", so look up the value rather than the name.
		/// </summary>
		public const string CREATE_FACTION_SHOP = "CreateFactionWindow";
		/**
		 * 时装提示界面
		 */ 
		public const string FASHION_TIPS = "tipsWindow";
		/**
		* 时装自动
		*/
		public const string FASHION_AUTO = "fashionauto";
		
		/**
		 * 委托对话界面
		 */ 
		public const string NPC_TALK = "npcTalk";
		
		/**
		 * 窗口公告自动化
		 */
		public const string NOTICE_AUTO = "noticewindow";

		/**
		 * 称号自动
		 */ 
		public const string TITLE_AUTO = "titleauto";
		/**
		 * 副本队伍
		 */ 
		public const string FUBEN_LIST = "fuBenList";
		/// <summary>
		/// FUBEN_TEAM, FUBEN_RECRUIT, FUBEN_RECRUIT_AVATAR and FUBEN_MOPUP spell the prefix "fuBen"
		/// with a capital B, like FUBEN_LIST above. FUBEN_FAIL near the top uses "fuben" with a
		/// lower-case b.
		/// </summary>
		public const string FUBEN_TEAM = "fuBenTeam";
		public const string FUBEN_RECRUIT = "fuBenRecruit";
		public const string FUBEN_RECRUIT_AVATAR = "fuBenRecruitAvatar";
		public const string FUBEN_MOPUP = "fuBenMopup";
		//副本占验
		public const string FUBEN_ZHANYAO = "fuBenZhanYao";
		/**
		 * 副本失败窗口 
		 */
		public const string FUBEN_FAIL_WINDOW = "fuBenFailWindow";

		/**
		 *	本次动作没有意义时传入	
		 */
		public const int ACTION_AUTO = 0;
		/**
		 *	打开窗口用
		 */ 
		public const int ACTION_OPEN = 1;
		/**
		 *	关闭窗口用	
		 */
		public const int ACTION_CLOSE = 2;
		
		/// <summary>
		/// Key of the module being requested, stored exactly as passed to the constructor. It can
		/// be any string, not only a constant from this class.
		/// </summary>
		public string type;
		/// <summary>
		/// Set to 0 when the constructor call leaves it out. The class does not check its range.
		/// </summary>
		public int index;
		/// <summary>
		/// Holds one of ACTION_AUTO, ACTION_OPEN or ACTION_CLOSE by convention. The constructor's
		/// default of 0 equals ACTION_AUTO.
		/// </summary>
		public int action;
		
		/// <summary>
		/// Always set by the constructor: to a copy of the MyVector components, or to Vector3.zero
		/// when none is given.
		/// </summary>
		public Vector3 targetPos;

		/**天命*/
		public const string DIVINE = "divine";
		/**天命公告*/
		public const string DIVINE_NOTICE = "divinenotice";
		/**
		 * 在线好友列表(需要根据在线时间排序)
		 */
		public const string FRIEND_POPUP = "friendPopUp";
		/**
		 *	福利界面 
		 */
		public const string WELFARE = "welfare";
		/**
		* 副本聚宝盆
		*/
		public const string FUBEN_CORNUCOPIA = "fubenCornucopia";
		/**
		 * 查看其他帮派列表窗口
		 */ 
		public const string FACTION_LIST_WINDOW = "factionListWindow";
		/**
		 * 副本游龙界
		 */ 
		public const string FUBEN_DRAGON_ROAD = "fubenDragonRoad";
		/**
		 * 副本结算弹窗
		 */ 
		public const string FUBEN_OVER = "fubenOver";
		/**
		 * 副本快速购买提示
		 */ 
		public const string FUBEN_BUY_WINDOW = "fubenBuyWindow"; 
		/**
		* 不再提示窗口
		*/
		public const string NOMORETIPSWINDOW = "NoMoreTipsWindow";
		/**
		* 在线领取奖励
		*/
		public const string ONLINEAWARDWINDOW = "OnlineAwardWindow";
		/**
		 * 帮派捐献
		 */
		public const string FACTIONDONATE = "factionDonate";
		/**
		 *帮派创建
		 */
		public const string FACTIONCREATE = "factionCreate";
		/// <summary>
		/// INTRODUCEWINDOW's value is in lower camel case, while the SETTING and EATWINDOW values
		/// just below are Pascal case.
		/// </summary>
		public const string INTRODUCEWINDOW = "introduceWindow";
		/**
		* 设置界面
		*/
		public const string SETTING = "SettingWindow";
		/**
		* 吃药设置
		*/
		public const string EATWINDOW = "EatWindow";
		/**
		 * 登陆送礼界面
		 */ 
		public const string LOGINGIFT = "LoginGiftWindow";
		/**
		 * 欢迎界面
		 */ 
		public const string WELCOME = "WelcomeWindow";
		/**
		 *	提示 
		 */
		public const string TIPSPANEL = "TipsPanel";
		/**
		 *	资源更新背景 
		 */
		public const string UPDATE_RESOUTCE_BG = "updateResourceBg";


		/**
		 *	帮派自动同意
		 */
		public const string FACTION_AUTO_ACCEPT_WINDOW	=	"FactionAutoAcceptWindow";
		/**
		 *	区域
		 */
		public const string AREA = "area";
		
		
		/**
		 * 自动化副本
		 */ 
		public const string AIFUBEN = "aiFuBen";
		/**
		 * 自动化副本竞拍榜
		 */ 
		public const string AIFUBEN_RANK = "aiFuBenRank";
		/// <summary>
		/// AIFUBEN_TEAM follows the "aiFuBen" prefix used by AIFUBEN and AIFUBEN_RANK.
		/// </summary>
		public const string AIFUBEN_TEAM = "aiFuBenTeam";
		
		
		/**
		 *	在线客服 
		 */
		public const string CUSTOMSERVICE = "customService";
		
		/**
		 *	开服七日活动 
		 */
		public const string OPEN_SERVER_ACTIVITY = "openServerActivity";
		/**
		 *	合服七日活动 
		 */
		public const string COMBINE_SERVER_ACTIVITY = "combineServerActivity";
		/**
		 *	跨服七日活动 
		 */
		public const string SPAN_SERVER_ACTIVITY = "spanServerActivity";
		/**
		 *	日常活动 
		 */
		public const string DAILY_SERVER_ACTIVITY = "dailyServerActivity";
		/**
		 *	节日活动 
		 */
		public const string FESTIVAL_SERVER_ACTIVITY = "festivalServerActivity";
		
		/**
		 *	首充
		 */
		public const string FIRSTCHARGE = "FirstCharge";
		
		/**
		 * 物品数量输入框 
		 */ 
		public const string NUMBER_INPUT = "numberInput";
		
		/**
		 *	押送信物 
		 */
		public const string FACTION_PROTECT = "factionProtect";
		/**
		 *	押送信物排行 
		 */
		public const string FACTION_PROTECT_RANK = "factionProtectRank";
		
		

		/**
		 *	树山界面 
		 */
		public const string SHUSHAN = "shuShan";
		
		/**
		 *	仇人记录
		 */ 
		public const string VENDETTARECORD = "VendettaRecord";
		
		/**
		 *	洗元神 
		 */
		public const string MUDDLESOUL = "muddleSoul";
		
		/**
		 * 日常任务 
		 */ 
		public const string DAILY_TASK_WINDOW = "DailyTaskWindow";
		
		/**
		 * 等级奖励 
		 */ 
		public const string LEVELAWARD = "LevelAward";
		
		/**
		 * 果实副本排行
		 */ 
		public const string COR_FUBEN_RANK = "corFubenRank";

		
		/**
		 * 折扣购买 
		 */ 
		public const string DISCOUNTBUYWINDOW = "DiscountBuyWindow";

		
		/**
		 * 占卜奖励 
		 */ 
		public const string ZHANYAO_AWARD = "zhanYaoAward";
		
		/**
		 * 比较窗口 
		 */ 
		public const string COMPAREWIN = "CompareWindow";
		
		/**
		 * 祭天法界面
		 */
		public const string SACRIFICE_WINDOW = "SacrificeWindow";
		
		/**
		 * 祭天法介绍界面
		 */
		public const string SACRIFICE_INTRO_PANEL = "SacrificeIntroPanel";
		
		/**
		 * 横财就手
		 */
		public const string WEALTHYFROMSKYWINDOW = "WealthyFromSkyWindow";

		/**
		 * 万夫莫敌
		 */ 
		public const string TOWARDSWELKINWINDOW = "TowardsWelkinWindow";
		/// <summary>
		/// TowardsWelkinRankWin is named in Pascal case, unlike the all-capitals names around it.
		/// Its value is the same text as its name.
		/// </summary>
		public const string TowardsWelkinRankWin = "TowardsWelkinRankWin";
		
		/**
		 * 无定河边
		 */ 
		public const string GREEN_FIELD_WINDOW = "greenFieldWindow";
		
		/**
		 *	羽翼获得展示
		 */
		public const string WINGWINDOW	=	"wingWindow";
		
		/**
		 *	基金窗口
		 */
		public const string FUND_WINDOW	=	"FundWindow";
		
		/**
		 * 累计充值窗口
		 */
		public const string ACCRUAL_RECHARGE_WINDOW	=	"accrualRechareWindow";
		
		/*
		*限时抢购
		*/
		public const string PANIC_BUYING = "panicBuying";
		
		/*
		* 打开宝箱窗口
		*/
		public const string OPEN_BOX = "OPENBOX";
		
		/*
		* 打开宝箱提示窗口
		*/
		public const string OPEN_BOX_TIPS = "OPEN_BOX_TIPS";
		
		/// <summary>
		/// VIP和时装到期提示窗口
		/// </summary>
		public const string VIP_FASHION_OUTDATE_WINDOW	=	"VipAndFashionOutDateWindow";
		
		/// <summary>
		/// 七天任务全部完成飘
		/// </summary>
		public const string ALLTASKDONETIP	=	"AllTaskDone";
		
		/// <summary>
		/// 帮派列表弹窗
		/// </summary>
		public const string FACTION_LIST_POPUP	=	"factionListPopup";

		/*
		* 开服惊喜
		*/
		public const string WONDER_ACTIVITY_WINDOW = "WonderActivityWindow";

		/*
		* 积分商城
		*/
		public const string POINTS_SHOP_WINDOW = "pointsshopwindow";

		/*
		* 战神排行榜
		*/
		public const string TOPWARRANKWINDOW = "TopWarRankWindow";

		/*
		 * 自助押镖窗口
		 */ 
		public const string SELFDELIVERYWINDOW = "SelfDeliveryWindow";
		
		/*
		 * 押镖奖励窗口
		 */ 
		public const string DeliveryAwardWindow = "DeliveryAwardWindow";

		/*
		* 选择接受任务窗口
		*/
		public const string CHOOSE_TASK_WINDOW = "chooseTaskWindow";
		
		/*
		* 循环接义任务奖励选择窗口
		*/
		public const string LOOP_TASK_WINDOW = "loopTaskWindow";
		
		/*
		* 转生窗口
		*/
		public const string ChangeLifeWindow = "ChangeLifeWindow";

		/*
		 * BossMainWindow
		 */
		public const string BossMainWindow = "BossMainWindow";

		/**洗炼*/
		public const string EQUIPQUENCHING = "EquipQuenching";

		/*
		 * 仓库 
		 */
		public const string WAREHOUSE = "Warehouse";

		/**
		 * 宗族仓库
		 */
		public const string FACTION_WAREHOUSE = "FactionWarehouse";

		/* 
		 * 珍宝 
		 */
		public const string TREASURE = "Treasure";
		/*
		 * 珍宝预览
		 */
		public const string TREASURE_PREVIEW = "TreasurePreview";
		/*
		 * 珍宝仓库
		 */
		public const string TREASURE_STOCK = "TreasureStock";

		/*
		 * 开箱
		 */
		public const string CHEST_OPEN_WINDOW = "ChestOpenWindow";
		/// <summary>
		/// FactionSkill has no doc comment, and its value adds "Window" to the name
		/// ("FactionSkillWindow").
		/// </summary>
		public const string FactionSkill = "FactionSkillWindow";

		/*
		 * 飞升窗口 
		 */
		public const string FLY_UP_WINDOW = "flyUpWindow";

		/// <summary>
		/// 御兽训练
		/// </summary>
		public const string TRAINING = "Training";  

		/// <summary>
		/// 交易窗口 
		/// </summary>
		public const string EXCHANGE_WINDOW = "ExchangeWindow";

		/// <summary>
		/// 跨服战精彩回放窗口 
		/// </summary>
		public const string FECARINFO_WINDOW = "FECarInfoWindow";

		/// <summary>
		/// 献花选择窗口 .
		/// </summary>
		public const string CHOOSE_FLOWER_WINDOW = "chooseFlowerWindow";


		/**
		 * 奇缘
		 */
		public const string GodsentMarriageWindow = "GodsentMarriageWindow";
		/// <summary>
		/// WishInfoWindow and EditWishWindow follow GodsentMarriageWindow: in each of the three,
		/// the value is the same text as the name.
		/// </summary>
		public const string WishInfoWindow = "WishInfoWindow";
		public const string EditWishWindow = "EditWishWindow";
		/// <summary>
		/// 结婚界面
		/// </summary>
		public const string MARRIAGE = "marriage";
		
		/// <summary>
		/// 药水提示窗口 
		/// </summary>
		public const string TIPSMEDICIAN = "tipsmedician";

		/// <summary>
		/// 宗族主城战商城
		/// </summary>
		public const string FACTION_SIEGE_STORE = "factionsiegestore";

		/// <summary>
		/// 宗族主城战行动窗口
		/// </summary>
		public const string FACTION_SIEGE_ACTION_WINDOW = "factionsiegeaction";

        /**
         * 交易行（玩家间自由交易）
         */
        public const string TRADE = "Trade";

		/**
		 * 巅峰PVP 
		 **/
		public const string PEAK_VS = "peakVS";
		/// <summary>
		/// The PEAK_VS_* values start with "peakVs" (lower-case s), while PEAK_VS itself is
		/// "peakVS" (capital S). A prefix match written for one casing will miss the other.
		/// </summary>
		public const string PEAK_VS_CREATE_TEAM = "peakVsCreateTeam";
		public const string PEAK_VS_JOIN_TEAM = "peakVsJoinTeam";
		public const string PEAK_VS_BID = "peakVsBid";
		public const string PEAK_VS_REQUEST = "peakVsRequest";
		/// <summary>
		/// 状态
		/// </summary>
		public const string PEAK_VS_STATE = "peakVsState"; 
		/// <summary>
		/// PEAK_VS_RECORD, PEAK_VS_MY_BID, PEAK_VS_RANK and PEAK_VS_COMBAT_INFO continue the
		/// "peakVs" + Pascal-suffix pattern.
		/// </summary>
		public const string PEAK_VS_RECORD = "peakVsRecord";
		public const string PEAK_VS_MY_BID = "peakVsMyBid";
		public const string PEAK_VS_RANK = "peakVsRank";
		public const string PEAK_VS_COMBAT_INFO = "peakVsCombatInfo";
		
		/// <summary>
		/// 比赛结果
		/// </summary>
		public const string PEAK_VS_RESULT = "peakVsResult";
		/// <summary>
		/// 队伍信息
		/// </summary>
		public const string PEAK_VS_TEAM_INFO = "peakVsTeamInfo"; 

		//拜把子
		public const string SWORN = "Sworn";

		/*
		 *魔塔 
		 */
		public const string MAGICTOWER = "MagicTower";

		//杖类(过渡)
		public const string TALISMANUPGRADE	= "TalismanUpgrade";
		//杖类
		public const string TALISMANSOULE   = "TalismanSoul";
		//至尊Vip
		public const string EXTREME_VIP = "ExtremeVIP";

		// 坐骑幻化窗口
		public const string MOUNT_ILLUSION = "MountIllusion";
		/// <summary>
		/// 物品精炼
		/// </summary>
		public const string UPDATEFUSE = "UpdateFuse";
		/// <summary>
		/// 技能图
		/// </summary>
		public const string GETSKILLWINDOW = "GetSkillWindow";
		/// <summary>
		/// 技能合成
		/// </summary>
		public const string MIXSKILLWINDOW ="MixSkillWindow";
		/// <summary>
		/// 技能图 右
		/// </summary>
		public const string MIXSKILLPANEL = "MixSkillPanel";
		/// <summary>
		/// 技能图 左
		/// </summary> 
		public const string AllSKILLPANEL = "AllSkillPanel";
		/// <summary>
		/// MIXSUCCESS has no doc comment and sits with the skill-mixing keys above it. Its value is
		/// Pascal case, "MixSuccess".
		/// </summary>
		public const string MIXSUCCESS ="MixSuccess";
		//坐骑武装
		public const string MOUNT_EQUIP = "MountEquip";		
		//坐骑合成
		public const string MECOMPOUND = "MECompound";	
		//情缘礼包
		public const string LOVEGIFT = "LoveGift";	
		/// <summary>
		/// GIFTBAGDIAL has no doc comment. Like LOVEGIFT above it, its value is Pascal case.
		/// </summary>
		public const string GIFTBAGDIAL = "GiftBagDial";	

		/// <summary>
		/// Only type is required. For example, new ModuleParam("pack") gives index 0, action 0
		/// (ACTION_AUTO) and targetPos (0,0,0).
		/// </summary>
		public ModuleParam(string type, int index = 0, int action = 0, MyVector mv = null)
		{
			this.type = type;
			this.index = index;
			this.action = action;
			// Vector3 is a struct, so targetPos keeps its own x, y and z values; later changes to
			// mv do not reach it.
			if(mv != null)
				targetPos = new Vector3(mv.x, mv.y, mv.z);
			else
				targetPos = Vector3.zero;
		}
	}
}
