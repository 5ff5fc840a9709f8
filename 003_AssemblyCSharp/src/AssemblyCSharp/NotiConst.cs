namespace AssemblyCSharp
{
	/// <summary>
	/// Central table of message keys. Each constant is a plain string that screens and game systems
	/// exchange, and a sender reaches a listener only when the two strings match exactly, so the
	/// value counts, not the constant's name. Because these are `const`, every referencing assembly
	/// compiles the literal in; changing a value takes effect only where callers are rebuilt.
	/// Requests start with "s"/"S", replies with "r"/"R", and purely local UI signals carry neither
	/// prefix, but several entries break this pattern, so always check the literal.
	/// </summary>
	public class NotiConst
	{
		#region game flow
		/// <summary>
		/// 启动
		/// </summary>
		public const string START_UP = "startUp";

		/// <summary>
		/// 主菜单通知
		/// </summary>
		public const string MENU_OPEN = "menuOpen";

		/// <summary>
		/// 刷新角色数据
		/// </summary>
		public const string REFRESH_ROLE_DATA = "refreshRoleData";

		/// <summary>
		/// 显示NPC头像
		/// </summary>
		public const string SHOW_NPC_HEAD = "showNpcHead";

		/// <summary>
		/// 隐藏Npc头像
		/// </summary>
		public const string HIDE_NPC_HEAD = "hideNpcHead";

		/// <summary>
		/// 隐藏Boss头像
		/// </summary>
		public const string HIDE_BOSS_HEAD = "hideBossHead";

		/// <summary>
		/// 显示任务
		/// </summary>
		public const string SHOW_TASK = "showTask";

		/// <summary>
		/// 得到时凡淑
		/// </summary>
		public const string GET_FASHION_DRESS = "getFashionDress";

		/// <summary>
		/// 全返图标打开通知
		/// </summary>
		public const string NOTICE_ICON_OPEN = "noticeIconOpen";

		/// <summary>
		/// 显示经验面板
		/// </summary>
		public const string SHOW_EXP_PANEL = "showExpPanel";

		/// <summary>
		/// 隐藏经验面板
		/// </summary>
		public const string HIDE_EXP_PANEL = "hideExpPanel";

		/// <summary>
		/// 更新npc血量
		/// </summary>
		public const string UPDATE_NPC_HP = "updateNpcHp";

		/// <summary>
		/// 隐藏主菜单
		/// </summary>
		public const string HIDE_TOP_MENU = "hideTopMenu";

		/// <summary>
		/// 隐藏任务跟队伍
		/// </summary>
		public const string HIDE_TASK_AND_TEAM = "hideTaskAndTeam";

		/// <summary>
		/// 更新地图标签
		/// </summary>
		public const string UPDATE_MAP_LABEL = "updateMapLabel";

		/// <summary>
		/// 更新玩家血量
		/// </summary>
		public const string UPDATE_PLAYER_HP = "updatePlayerHp";

		/// <summary>
		/// 更新玩家法力
		/// </summary>
		public const string UPDATE_PLAYER_MP = "updatePlayerMp";

		/// <summary>
		/// 更新经验
		/// </summary>
		public const string UPDATE_PLAYER_EXP = "updatePlayerExp";

		/// <summary>
		/// 显示隐藏主界面ui
		/// </summary>
		public const string HIDE_ALL = "hideAllMainPanel";

		/// <summary>
		/// 显示或隐藏任务或跟队
		/// </summary>
		public const string HIDE_TASK_TEAM = "hideTaskTeam";

		/// <summary>
		/// 隐藏聊天
		/// </summary>
		public const string HIDE_MINI_CHAT = "hideMiniChat";

		/// <summary>
		/// 玩家跳跃
		/// </summary>
		public const string S_PLAYER_JUMP = "sPlayerJump";

		/// <summary>
		/// 玩家跳跃结束
		/// </summary>
		public const string S_PLAYER_JUMP_OVER = "sPlayerJumpOver";

		/// <summary>
		/// 玩家滑动
		/// </summary>
		public const string S_PLAYER_SLIDE = "sPlayerSlide";

		/// <summary>
		/// 副本排行数据
		/// </summary>
		public const string S_FUBEN_RANK_DATA = "sFubenRankData";

		/// <summary>
		/// 挂机图标显示
		/// </summary>
		public const string HOOK_ICON_STATE = "hookIconState";

		/// <summary>
		/// 改变挂机题状态
		/// </summary>
		public const string CHANGE_HOOK_STATES = "changeHookStates";

		/// <summary>
		/// 返回服务器时间
		/// </summary>
		public const string S_SERVER_TIME = "sServerTime";

		/// <summary>
		/// 刷新单个图标提示
		/// </summary>
		public const string R_UPDATE_SINGLE_ICON_TIPS = "rUpdateSingleIconTips";

		/// <summary>
		/// 隐藏设置图标
		/// </summary>
		public const string HIDE_SETTING_ICON = "hideSettingIcon";

		/// <summary>
		/// 不提示点击事件
		/// </summary>
		public const string IGNORE_TIPS_ITEM = "ignoreTipsItem";

		/// <summary>
		/// 返回主界面图标信息
		/// </summary>
		public const string S_TIP_ICON_INFO = "sTipIconinfo";

		/// <summary>
		/// 点击提示
		/// </summary>
		public const string S_CLICK_TIP_ICON = "sClickTipIcon";

		/// <summary>
		/// 隐藏、显示底部
		/// </summary>
		public const string HIDE_OR_SHOW_BOTTOM = "hideOrShowBottom";

		/// <summary>
		/// 发送战斗模式
		/// </summary>
		public const string S_BATTLE_MODE = "sBattleMode";

		/// <summary>
		///接收战斗模式
		/// </summary>
		public const string R_BATTLE_MODE = "rBattleMode";
		#endregion

		#region mini map
		/// <summary>
		/// 灰度显示当前地图
		/// </summary>
		public const string SHOW_MINI_MAP = "showMiniMap";
		#endregion

		#region slaughter 视野内屠杀显示
		/// <summary>
		/// 视野内屠杀显示
		/// </summary>
		public const string S_SLAUGHTER = "sSlaughter";

		/// <summary>
		/// 接收视野内屠杀显示
		/// </summary>
		public const string R_SLAUGHTER = "rSlaughter";
		#endregion

		#region annnounce
		/// <summary>
		/// 显示小喇叭公告（跑马灯）
		/// </summary>
		public const string SHOW_MINI_ANNNOUNCE = "showAnnounce";
		#endregion

		#region 释放线上通知
		/// <summary>
		/// 接收释放技能通知
		/// </summary>
		public const string SHOW_BOSS_SKILL_BAR = "showBossSkillBar";
		#endregion

		#region 挂机

		/// <summary>
		/// 是否显示挂机习题
		/// </summary>
		public const string HOOK_SHOW = "hook_show";

		/// <summary>
		/// 改变场景
		/// </summary>
		public const string S_SCENE_CHANGE = "sSceneChange";

		/// <summary>
		/// 接收场景改变
		/// </summary>
		public const string R_SCENE_CHANGED = "rSceneChanged";

		/// <summary>
		/// 进入场景
		/// </summary>
		public const string SCENE_ENTER = "sceneEnter";

		/// <summary>
		/// 隐藏vip标
		/// </summary>
		public const string HIDEVIPICON = "hide_VipIcon";

		/// <summary>
		/// 更改怪物显示
		/// </summary>
		public const string CHANGE_MONSTER = "change_monster";
		#endregion

		#region 聊天
		/// <summary>
		/// 请求开启的模块
		/// </summary>
		public const string S_GET_OPENED_MODULES = "sGetOpenedModules";

		/// <summary>
		/// 请求连接聊天服务器
		/// </summary>
		public const string S_CONNECT_CHATSERVER = "sConnectChatServer";

		/// <summary>
		/// 发送公屏聊天信息
		/// </summary>
		public const string S_SENDMSG_PUBLIC = "sSendMsgPublic";

		/// <summary>
		/// 发送私聊
		/// </summary>
		public const string S_SENDMSG_PRIVATE = "sSendMsgPrivate";

		/// <summary>
		/// 发送统一格式的房史记录
		/// </summary>
		public const string S_UNIFHISTORY_MSG = "sUnifHsitoryMsg";

		/// <summary>
		/// 接收统一格式的房史记录
		/// </summary>
		public const string R_UNIFHISTORY_MSG = "rUnifHsitoryMsg";

		/// <summary>
		/// 发送私聊历史记录
		/// </summary>
		public const string S_PRIVHISTORY_MSG = "sPrivHsitoryMsg";

		/// <summary>
		/// 接收私聊历史记录
		/// </summary>
		public const string R_PRIVHISTORY_MSG = "rPrivHsitoryMsg";

		/// <summary>
		/// 请求语音消息
		/// </summary>
		public const string S_VOICR_MSG = "sVoiceMsg";

		/// <summary>
		/// 发送语音消息
		/// </summary>
		public const string R_VOICR_MSG = "rVoiceMsg";

		/// <summary>
		/// 请求发送喇叭消息
		/// </summary>
		public const string S_SENDHORNMSG = "sSendHornMsg";

		/// <summary>
		/// 请求展示物品信息
		/// </summary>
		public const string S_SENDFLAUNTMSG = "sSendFlauntMsg";

		/// <summary>
		/// 聊天消息类型 - 普通
		/// </summary>
		public const string CHAT_MSG_NORMAL = "chatMsgNormal";
		
		/// <summary>
		/// 聊天消息类型 - 喇叭
		/// </summary>
		public const string CHAT_MSG_HORN = "chatMsgHorn";

		/// <summary>
		/// 聊天消息类型 - 系统
		/// </summary>
		public const string CHAT_MSG_BROADCAST = "chatMsgBroadcast";

		/// <summary>
		/// 聊天消息类型 - 私聊
		/// </summary>
		public const string CHAT_MSG_PRIVATE = "chatMsgPrivate";

		/// <summary>
		/// 打开关闭聊天界面
		/// </summary>
		public const string CHAT_OPEN_CLOSE = "chatOpenClose";

		/// <summary>
		/// 打开私聊
		/// </summary>
		public const string CHAT_OPEN_PRIVATECHAT = "chatOpenPrivtae";

		/// <summary>
		/// 聊天公告改变
		/// </summary>
		public const string CHAT_NOTICE_CHANGE = "chatNoticeChange";

		/// <summary>
		/// 聊天选择菜单
		/// </summary>
		public const string CHAT_SELECT_MENU = "chatSelectMenu";

		/// <summary>
		/// 清除消息
		/// </summary>
		public const string CHAT_CLEAR_MSG = "sClearMsg";

		/// <summary>
		/// 请求展示物
		/// </summary>
		public const string S_SEND_FLAUNT = "sSendFlaunt";

		/// <summary>
		/// 请求喇叭
		/// </summary>
		public const string S_SEND_HORN = "sSendHorn";

		/// <summary>
		/// 快速购买喇叭
		/// </summary>
		public const string S_BUY_HORN = "sBuyHorn";

		/// <summary>
		/// 请求展示物详细数据
		/// </summary>
		public const string S_GET_FLAUNTINFO = "sGetFlauntInfo";

		/// <summary>
		/// 返回展示物详细数据
		/// </summary>
		public const string R_GET_FLAUNTINFO = "rGetFlauntInfo";
		#endregion

		#region system
		/// <summary>
		/// 等级升级
		/// </summary>
		public const string LVL_UP = "lvlUp";
		#endregion

		#region mail
		/// <summary>
		/// 请求发送邮件列表
		/// </summary>
		public const string S_MIALLIST = "sMailList";

		/// <summary>
		/// 接收邮件列表
		/// </summary>
		public const string R_MIALLIST = "rMailList";

		/// <summary>
		/// 请求发送邮件详细信息
		/// </summary>
		public const string S_MIALDETAIL_INFO = "sMailDetailInfo";

		/// <summary>
		/// 接受邮件详细信息
		/// </summary>
		public const string R_MIALDETAIL_INFO = "rMailDetailInfo";

		/// <summary>
		/// 放附件到信件附件中
		/// </summary>
		public const string S_PUTITEM_INMAIL = "sPutItemInMail";

		/// <summary>
		/// 请求提取信件附件
		/// </summary>
		public const string S_MAIL_SUBMITATTACHMENT = "sSubmitAttachment";

		/// <summary>
		/// 接收提取信件附件
		/// </summary>
		public const string R_MAIL_SUBMITATTACHMENT = "rSubmitAttachment";

		/// <summary>
		/// 请求一键提取信件附件
		/// </summary>
		public const string S_MAIL_SUBMITALLATTACHMENT = "sSubmitAllAttachment";

		/// <summary>
		/// 接收一键提取信件附件
		/// </summary>
		public const string R_MAIL_SUBMITALLATTACHMENT = "rSubmitAllAttachment";

		/// <summary>
		/// 请求删除邮件
		/// </summary>
		public const string S_DELETEMAIL = "sDeleteMail";

		/// <summary>
		/// 接收删除邮件
		/// </summary>
		public const string R_DELETEMAIL = "rDeleteMail";

		/// <summary>
		/// 请求发送邮件
		/// </summary>
		public const string S_SEND_MAIL = "sSendMail";

		/// <summary>
		/// 接收发送邮件
		/// </summary>
		public const string R_SEND_MAIL = "rSendMail";

		/// <summary>
		/// 有新邮件
		/// </summary>
		public const string HAVE_NEW_MAIL = "haveNewMail";
		#endregion

		#region skill
		/// <summary>
		/// 请求技能列表
		/// </summary>
		public const string S_SKILL_LIST = "sSkillList";

		/// <summary>
		/// 返回技能列表
		/// </summary>
		public const string R_SKILL_LIST = "rSkillList";

		/// <summary>
		/// 请求加法技能升级
		/// </summary>
		public const string S_SKILL_UPGRADE = "sSkillUpgrade";

		/// <summary>
		/// 返加技能升级结果
		/// </summary>
		public const string R_SKILL_UPGRADE = "rSkillUpgrade";

		/// <summary>
		/// 刷新技能装备状态
		/// </summary>
		public const string UPDATE_SKILL_EQUIP_STATE = "updateSkillEquipState";

		/// <summary>
		/// 刷新技能格子
		/// </summary>
		public const string UPDATE_SKILL_SCHEME = "updateSkillScheme";

		/// <summary>
		/// 请求换技能
		/// </summary>
		public const string S_CHANGE_SKILLSCHEME = "sChangeSkillScheme";

		/// <summary>
		/// 选中技能
		/// </summary>
		public const string S_SELECTED_SKILL = "sSelectSkill";

		/// <summary>
		/// 交换技能位置
		/// </summary>
		public const string S_CHANGE_SKILL_POS = "changeSkillPos";

		#endregion

		#region Vip
		/// <summary>
		/// vip信息
		/// </summary>
		public const string S_VIP_INFO = "sVipInfo";
		/// <summary>
		/// vip信息
		/// </summary>
		public const string R_VIP_INFO = "rVipInfo";

		/// <summary>
		/// 请求领取礼物
		/// </summary>
		public const string S_GET_GIFTS = "sGetGifts";

		/// <summary>
		/// 返回礼物
		/// </summary>
		public const string R_GET_GIFTS = "rGetGifts";

		/// <summary>
		/// 返回礼物错误
		/// </summary>
		public const string R_GET_GIFTS_ERROR = "rGetGiftsError";

		/// <summary>
		/// 请求购买会员卡
		/// </summary>
		public const string S_BUY_VIPCARD = "sBuyVipCard";

		/// <summary>
		/// 返回会员卡
		/// </summary>
		public const string R_BUY_VIPCARD = "rBuyVipCard";

		/// <summary>
		/// 刷新Vip类型
		/// </summary>
		public const string UPDATE_VIP_TYPE = "updateVipType";

		/// <summary>
		/// 更新新Vip类型
		/// </summary>
		public const string CHANGE_VIP_TYPE = "changeVipType";
        /// <summary>
        ///请求妆容信息
        /// </summary>
        public const string S_GETFASHION = "sGetFashion";
        /// <summary>
        ///妆容信息返回
        /// </summary>
        public const string R_GETFASHION = "rGetFashion";
        /// <summary>
        ///请求使用时妆
        /// </summary>
        public const string S_USEFASHION = "sUseFashion";
        /// <summary>
        ///请求使用时妆结果
        /// </summary>
        public const string R_USEFASHION = "rUseFashion";
        /// <summary>
        ///请求vip等级价格
        /// </summary>
        public const string S_GETVIPPRICE = "sGetVipPrice";
        /// <summary>
        ///返回vip等级价格
        /// </summary>
        public const string R_GETVIPPRICE = "rGetVipPrice";
        /// <summary>
        ///VIP升级
        /// </summary>
        public const string R_VIPUPGRADE = "rVipUpgrade";
        #endregion

        #region Mount
        /// <summary>
        /// 请求坐骑信息
        /// </summary>
        public const string S_GET_MOUNTINFO = "sGetMountInfo";
        /// <summary>
        /// 返回坐骑信息
        /// </summary>
        public const string R_GET_MOUNTINFO = "rGetMountInfo";
        /// <summary>
        /// 请求坐骑进化界面信息
        /// </summary>
        public const string S_MOUNT_EVOLUTION = "sMountEvolution";
        /// <summary>
        /// 返回坐骑进化界面信息
        /// </summary>
        public const string R_MOUNT_EVOLUTION = "rMountEvolution";
        /// <summary>
        /// 请求上坐骑
        /// </summary>
        public const string S_SITON_MOUNT = "sSitonMount";
        /// <summary>
        /// 返回上坐骑
        /// </summary>
        public const string R_SITON_MOUNT = "rSitonMount";
        /// <summary>
        /// 请求下坐骑
        /// </summary>
        public const string S_GETOFF_MOUNT = "sGetOffMount";
        /// <summary>
        /// 返回下坐骑
        /// </summary>
        public const string R_GETOFF_MOUNT = "rGetOffMount";
        /// <summary>
        /// 请求坐骑改变
        /// </summary>
        public const string S_CHOOSE_MOUNT = "sChooseMount";
        /// <summary>
        /// 返回坐骑改变
        /// </summary>
        public const string R_CHOOSE_MOUNT = "rChooseMount";
        /// <summary>
        /// 请求其它玩家坐骑等信息
        /// </summary>
        public const string S_OTHER_PEIMOUNTINFO = "sOtherPetMountInfo";
        /// <summary>
        /// 返回其它玩家坐骑等信息
        /// </summary>
        public const string R_OTHER_PEIMOUNTINFO = "rOtherPetMountInfo";
        #endregion

        #region Pet
        /// <summary>
        /// 请求查看其他玩家宠物信息
        /// </summary>
        public const string S_GET_OTHERINFO = "sGetOtherInfo";
        /// <summary>
        /// 返回查看其他玩家宠物信息
        /// </summary>
        public const string R_GET_OTHERINFO = "rGetOtherInfo";
        /// <summary>
        /// 请求宠物信息
        /// </summary>
        public const string S_GET_PEIINFO = "sGetPetInfo";
        /// <summary>
        /// 返回宠物信息
        /// </summary>
        public const string R_GET_PEIINFO = "rGetPetInfo";

        /// <summary>
        /// 请求宠物列表
        /// </summary>
        public const string S_GET_PETLIST = "sGetPetLIst";
        /// <summary>
        /// 返回宠物列表
        /// </summary>
        public const string R_GET_PETLIST = "rGetPetLIst";

        /// <summary>
        /// 请求改变宠物名称
        /// </summary>
        public const string S_CHANGE_PETNAME = "sChangePetName";
        /// <summary>
        /// 返回改变宠物名称
        /// </summary>
        public const string R_CHANGE_PETNAME = "rChangePetName";

        /// <summary>
        /// 请求放生宠物
        /// </summary>
        public const string S_FREE_PETLIFE = "sFreePetLife";

        /// <summary>
        /// 返回放生宠物
        /// </summary>
        public const string R_FREE_PETLIFE = "rFreePetLife";

        /// <summary>
        /// 请求改变宠物出战
        /// </summary>
        public const string S_FIGHTORSITE_PET = "sFightOrSitePet";

        /// <summary>
        /// 请求成长提升
        /// </summary>
        public const string S_PROMOTO_PETGROWUP = "sPromotoPetGrowUp";

        /// <summary>
        /// 返回成长提升
        /// </summary>
        public const string R_PROMOTO_PETGROWUP = "rPromotoPetGrowUp";

        /// <summary>
        /// 请求成长选项
        /// </summary>
        public const string S_GET_PETGROWUP = "sGetPetGrowUp";

        /// <summary>
        /// 返回成长选项
        /// </summary>
        public const string R_GET_PETGROWUP = "rGetPetGrowUp";

        /// <summary>
        /// 请求宠物内丹信息
        /// </summary>
        public const string S_GET_PETSOUL = "sGetPetSoul";

        /// <summary>
        /// 返回宠物内丹信息
        /// </summary>
        public const string R_GET_PETSOUL = "rGetPetSoul";

        /// <summary>
        /// 请求更新内丹
        /// </summary>
        public const string S_UPDATE_PETSOUL = "sUpdatePetSoul";

        /// <summary>
        /// 返回更新内丹
        /// </summary>
        public const string R_UPDATE_PETSOUL = "rUpdatePetSoul";

        /// <summary>
        /// 请求领悟技能
        /// </summary>
        public const string S_REALIZE_PETSKILL = "sRealizePetSkill";

        /// <summary>
        /// 返回领悟技能
        /// </summary>
        public const string R_REALIZE_PETSKILL = "rRealizePetSkill";

        /// <summary>
        /// 返回领悟技能不成功
        /// </summary>
        public const string R_REALIZE_PETSKILLERROR = "rRealizePetSkillError";

        /// <summary>
        /// 请求获得技能列表
        /// </summary>
        public const string S_GET_PETSKILLLIST = "sGetPetSkillList";

        /// <summary>
        /// 返回技能列表
        /// </summary>
        public const string R_GET_PETSKILLLIST = "rGetPetSkillList";

        /// <summary>
        /// 请求获得技能背包
        /// </summary>
        public const string S_GET_PETSLILLPACKLIST = "sGetPetSkillPackList";

        /// <summary>
        /// 返回技能包
        /// </summary>
        public const string R_GET_PETSLILLPACKLIST = "rGetPetSkillPackList";

        /// <summary>
        /// 锁定技能
        /// </summary>
        public const string S_LOCK_PETSKILL = "sLockPetSkill";

        /// <summary>
        /// 请求添加技能到技能列表
        /// </summary>
        public const string S_ADD_PETSKILLLIST = "sAddPetSkillList";

        /// <summary>
        /// 请求吃技能列表
        /// </summary>
        public const string S_EAT_PETSKILLLIST = "sEatPetSkillList";

        /// <summary>
        /// 请求添加技能到技能包
        /// </summary>
        public const string S_ADD_PETSKILLPACK = "sAddPetSkillPack";

        /// <summary>
        /// 请求吃技能包
        /// </summary>
        public const string S_EAT_PETSKILLPACK = "sEatPetSkillPack";

        /// <summary>
        /// 请求吃技能
        /// </summary>
        public const string S_PETSKILL_EAT = "sPetSkillEat";

        /// <summary>
        /// 合成全部技能
        /// </summary>
        public const string S_FUSE_ALLSKILL = "sFuseAllSkill";

        /// <summary>
        /// 返回添加技能到技能列表
        /// </summary>
        public const string R_ADD_PETSKILLLIST = "rAddPetSkillList";

        /// <summary>
        /// 返回吃技能列表
        /// </summary>
        public const string R_EAT_PETSKILLLIST = "rEatPetSkillList";

        /// <summary>
        /// 返回添加技能到技能包
        /// </summary>
        public const string R_ADD_PETSKILLPACK = "rAddPetSkillPack";

        /// <summary>
        /// 返回吃技能包
        /// </summary>
        public const string R_EAT_PETSKILLPACK = "rEatPetSkillPack";

        /// <summary>
        /// 请求吃技能列表
        /// </summary>
        public const string S_LIST_EAT_LIST = "sListEatList";

        /// <summary>
        /// 返回吃技能列表
        /// </summary>
        public const string R_LIST_EAT_LIST = "rListEatList";

        /// <summary>
        /// 请求移动技能包到技能列表里
        /// </summary>
        public const string S_MOVE_PETSKILLPACK = "sMovePetSkillPack";
        /// <summary>
        /// 返回移动技能包到技能列表里
        /// </summary>
        public const string R_MOVE_PETSKILLPACK = "rMovePetSkillPack";

        /// <summary>
        /// 请求移动技能列表到技能包里
        /// </summary>
        public const string S_MOVE_PETSKILLLIST = "sMovePetSkillList";
        /// <summary>
        /// 返回移动技能列表到技能包里
        /// </summary>
        public const string R_MOVE_PETSKILLLIST = "rMovePetSkillList";

        /// <summary>
        /// 返回及时吃技能
        /// </summary>
        public const string R_PETSKILL_EAT = "rsPetSkillEat";

        /// <summary>
        /// 返回合成全部技能
        /// </summary>
        public const string R_FUSE_ALLSKILL = "rFuseAllSkill";
        #endregion

        /// <summary>
        /// 选中宠物
        /// </summary>
        public const string SELECT_PET = "selectePet";

        /// <summary>
        /// 取消添加到技能列表
        /// </summary>
        public const string ADD_PET_SKILL = "addPetSkill";

        /// <summary>
        /// 取消添加到技能包
        /// </summary>
        public const string DEL_PET_SKILL = "delPetSkill";


        #region fuse
        /// <summary>
        /// 请求合宠
        /// </summary>
        public const string S_FUSE_PETS = "sFusePet";
        /// <summary>
        /// 返回合宠
        /// </summary>
        public const string R_FUSE_PETS = "rFusePet";

        /// <summary>
        /// 请求添加
        /// </summary>
        public const string S_GET_FUSE_DATA = "sFuseAdd";

        /// <summary>
        /// 请求购买洗髓的材料
        /// </summary>
        public const string S_FUSE_BUY = "sFuseBuy";

        /// <summary>
        /// 请求保护花
        /// </summary>
        public const string S_SEND_PROTECT = "sSendProtect";

        /// <summary>
        /// 请求删除技能
        /// </summary>
        public const string S_DELETE_SKILL = "sDeleteSkill";

        /// <summary>
        /// 请求添加技能
        /// </summary>
        public const string S_ADD_SKILL = "sAddSkill";

        /// <summary>
        /// 请求幸运符
        /// </summary>
        public const string S_GET_LUCK = "sGetLuck";

        /// <summary>
        /// 请求选定宠技创建技能
        /// </summary>
        public const string S_CREATE_PET_SKILL = "sCreateSkill";

        /// <summary>
        /// 请求性格
        /// </summary>
        public const string S_CHOOSE_PET_SKILL = "sChoosePetSkill";

        /// <summary>
        /// 请求一键洗髓
        /// </summary>
        public const string S_MIX_BOOK = "sMixBook";
        /// <summary>
        /// 返回合宠成功
        /// </summary>
        public const string R_FUSE_PETSUSS = "rFusePetSuss";

        /// <summary>
        /// 宠技改变刷新层
        /// </summary>
        public const string SET_PETLISTINDEX = "setPetListIndex";

        /// <summary>
        /// 返回清除合宠面板记录
        /// </summary>
        public const string R_REMOVE_FUSEPET = "rRemoveFusePet";

        /// <summary>
        /// 请求宠物出栏
        /// </summary>
        public const string S_PET_MOVE = "sPetMove";

        /// <summary>
        /// 使用改名卡可改
        /// </summary>
        public const string ENBALE_CHANGENAME_BTN = "enableChangeNameBtn";

        /// <summary>
        /// 选中可一键吃技能
        /// </summary>
        public const string EAT_CHECK_ALL = "eatCheckAll";

        /// <summary>
        /// 选中可一键吃技能
        /// </summary>
        public const string EAT_SELECTED_SKILL = "eatSelectedSkill";

        /// <summary>
        /// 一键吃技能
        /// </summary>
        public const string S_EAT_PET_SKILL = "sEatPetSkill";

        /// <summary>
        /// 返回吃技能成功
        /// </summary>
        public const string RESET_EAT_ITEM = "resetEatItem";

        /// <summary>
        /// 更新当前宠物技能
        /// </summary>
        public const string UPDATE_CUR_SKILL = "updateCurSkill";

        #endregion

        #region Illusion

        /// <summary>
        /// 货币更新
        /// </summary>
        public const string S_PANEL_MONEY = "S_PANEL_MONEY";
        /// <summary>
        /// Reply to S_PANEL_MONEY. Its value is the upper-case constant name rather than the
        /// camelCase style used elsewhere, so renaming the constant here does not rename the key.
        /// </summary>
        public const string R_PANEL_MONEY = "R_PANEL_MONEY";

        #endregion

        #region Illusion
        /// <summary>
        /// 请求 返回坐骑幻化数据
        /// </summary>
        public const string S_GET_MOUNT_ILLUSION_INFO = "sGetMounIllusion";
        /// <summary>
        /// Reply for S_GET_MOUNT_ILLUSION_INFO. The value is spelled "Moun" without the final "t",
        /// and any listener has to use exactly this spelling.
        /// </summary>
        public const string R_GET_MOUNT_ILLUSION_INFO = "rGetMounIllusion";

        /// <summary>
        /// 请求 返回解锁坐骑幻化形象
        /// </summary>
        public const string S_UNLOCK_MOUNT_APPEARANCE = "sUnlockMountAppearance";
        /// <summary>
        /// Reply for S_UNLOCK_MOUNT_APPEARANCE. Its value mirrors the request with the leading "s"
        /// swapped for "r".
        /// </summary>
        public const string R_UNLOCK_MOUNT_APPEARANCE = "rUnlockMountAppearance";

        /// <summary>
        /// 请求 返回选中坐骑幻化
        /// </summary>
        public const string S_SELECT_MOUNT_ILLUSION = "sSelectMountIllusion";
        /// <summary>
        /// Reply for S_SELECT_MOUNT_ILLUSION.
        /// </summary>
        public const string R_SELECT_MOUNT_ILLUSION = "rSelectMountIllusion";

        /// <summary>
        /// 请求 返回解除坐骑幻化
        /// </summary>
        public const string S_RELIEVE_MOUNT_ILLUSION = "sRelieveMountIllusion";
        /// <summary>
        /// Reply for S_RELIEVE_MOUNT_ILLUSION.
        /// </summary>
        public const string R_RELIEVE_MOUNT_ILLUSION = "rRelieveMountIllusion";

        /// <summary>
        /// 查看已激活形象详细信息
        /// </summary>
        public const string LOOK_MOUNT_ILLUSION_INFO = "LookMountIllusionInfo";
        /// <summary>
        /// 刷新数据
        /// </summary>
        public const string REFRESH_MOUNT_ILLUSION_DATA = "refreshMountIllusiondata";
        #endregion

        #region Pack

        /// <summary>
        /// 请求 返回背包物品信息
        /// </summary>
        public const string S_GET_PACK_INFO = "sGetPackInfo";
        /// <summary>
        /// Reply for S_GET_PACK_INFO.
        /// </summary>
        public const string R_GET_PACK_INFO = "rGetPackInfo";

        /// <summary>
        /// 请求 返回背包格子开启信息
        /// </summary>
        public const string S_GET_PACK_CELL_OPEN_INFO = "sGetPackCellOpenInfo";
        /// <summary>
        /// Reply for S_GET_PACK_CELL_OPEN_INFO.
        /// </summary>
        public const string R_GET_PACK_CELL_OPEN_INFO = "rGetPackCellOpenInfo";

        /// <summary>
        /// 请求 返回背包开启格子
        /// </summary>
        public const string S_OPEN_PACK_CELL = "sOpenPackCell";
        /// <summary>
        /// Reply for S_OPEN_PACK_CELL.
        /// </summary>
        public const string R_OPEN_PACK_CELL = "rOpenPackCell";

        /// <summary>
        /// 请求 返回背包整理
        /// </summary>
        public const string S_PACK_SORT = "sPackSort";
        /// <summary>
        /// Reply for S_PACK_SORT.
        /// </summary>
        public const string R_PACK_SORT = "rPackSort";

        /// <summary>
        /// 请求 返回物品彻底删除（淬炼）
        /// </summary>
        public const string S_QUENCHINGITEM = "sQuenchingItem";
        /// <summary>
        /// Reply for S_QUENCHINGITEM.
        /// </summary>
        public const string R_QUENCHINGITEM = "rQuenchingItem";

        /// <summary>
        /// 请求 返回使用背包物品
        /// </summary>
        public const string S_USE_PACK_THING = "sUsePackItem";
        /// <summary>
        /// Reply for S_USE_PACK_THING. The value says "Item" although the constant name says
        /// "THING", so searching by name alone will not find the wire string.
        /// </summary>
        public const string R_USE_PACK_THING = "rUsePackItem";

        /// <summary>
        /// 请求 返回丢弃背包物品
        /// </summary>
        public const string S_DROP_PACK_ITEM = "sDropPackItem";
        /// <summary>
        /// Reply for S_DROP_PACK_ITEM.
        /// </summary>
        public const string R_DROP_PACK_ITEM = "rDropPackItem";

        /// <summary>
        /// 请求 返回卖掉道具
        /// </summary>
        public const string S_SELL_ITEM = "sSellItem";
        /// <summary>
        /// Reply for S_SELL_ITEM.
        /// </summary>
        public const string R_SELL_ITEM = "rSellItem";

        /// <summary>
        /// 背包数量改变
        /// </summary>
        public const string PACK_COUNT_CHANGE = "PackCountChange";

        /// <summary>
        /// 更新背包列表
        /// </summary>
        public const string UPDATE_PACK_LIST = "UpdatePackList";

        /// <summary>
        /// 更新背包物品
        /// </summary>
        public const string UPDATE_PACK_ITEM = "UpdatePackItem";
        
        /// <summary>
        /// 更新时妆物品
        /// </summary>
        public const string UPDATE_FASHION_ITEM = "UpdateFashionItem";

        /// <summary>
        /// 更新背包物品
        /// </summary>
        public const string UPDATE_WAREHOUSE_ITEM = "UpdateWarehoueItem";

        /// <summary>
        /// 更新藏宝格里面的物品
        /// </summary>
        public const string UPDATE_TREASURE_ITEM = "UpdateWarehoueItem";

        /// <summary>
        /// 刷新背包物品
        /// </summary>
        public const string REFRESH_PACK_ITEM = "RefreshPackItem";

        /// <summary>
        /// 背包物品更新
        /// </summary>
        public const string PACK_ITEM_DEL = "PackItemDel";

        /// <summary>
        /// 银币金币刷新
        /// </summary>
        public const string UPDATE_MONEY = "UpdateMoney";

        /// <summary>
        /// 当背包栏被选中时
        /// </summary>
        public const string ON_BAG_SELECTED = "onBagSelected";

        /// <summary>
        /// 请求一键出售
        /// </summary>
        public const string S_SALE_ALL_ITEM = "sSaleAllItem";
        #endregion

        #region Activity

        /// <summary>
        /// 请求 返回当天活动信息
        /// </summary>
        public const string S_GETDAILINFO = "sGetDailInfo";
        /// <summary>
        /// Reply for S_GETDAILINFO, the current day's activity information.
        /// </summary>
        public const string R_GETDAILINFO = "rGetDailInfo";

        /// <summary>
        /// 请求 返回前往某活动
        /// </summary>
        public const string S_USEDAIL = "sUseDail";
        /// <summary>
        /// Reply for S_USEDAIL.
        /// </summary>
        public const string R_USEDAIL = "rUseDail";

        /// <summary>
        /// 请求 返回是否有登录领取的奖励
        /// </summary>
        public const string S_IS_HAVE_LOGIN_GIFT = "sIsHaveLoginGift";
        /// <summary>
        /// Reply for S_IS_HAVE_LOGIN_GIFT.
        /// </summary>
        public const string R_IS_HAVE_LOGIN_GIFT = "rIsHaveLoginGift";

        /// <summary>
        /// 请求 返回领取签到礼包
        /// </summary>
        public const string S_OBTAIN_LOGIN_GIFT = "sObtainLoginGift";
        /// <summary>
        /// Reply for S_OBTAIN_LOGIN_GIFT.
        /// </summary>
        public const string R_OBTAIN_LOGIN_GIFT = "rObtainLoginGift";

        /// <summary>
        /// 请求 返回领取签到礼包信息
        /// </summary>
        public const string S_GET_LOGIN_GIFT = "sGetLoginGift";
        /// <summary>
        /// Reply for S_GET_LOGIN_GIFT.
        /// </summary>
        public const string R_GET_LOGIN_GIFT = "rGetLoginGift";

        /// <summary>
        /// 刷新ui上登录图标
        /// </summary>
        public const string UPDATE_LOGIN_GIFT = "updateLoginGift";
	    #endregion

        /// <summary>
        /// 穿上套装后再判断
        /// </summary>
        public const string AFTERCONTROLSUIT = "afterComtrolSuit";

        /// <summary>
        /// 背包项list item加载完成
        /// </summary>
        public const string PACK_LIST_ITEM_INIT_FINISH = "packListItemInitFinish";

        /// <summary>
        /// 请求使用改名卡改名
        /// </summary>
        public const string S_CHANGE_ROLE_NAME = "sChangeRoleNameByCard";

        /// <summary>
        /// 点击背包物品
        /// </summary>
        public const string S_OPEN_PACK_ITEM_TIPS = "sOpenPackItemTips";
        /// <summary>
        /// Reply paired with S_OPEN_PACK_ITEM_TIPS.
        /// </summary>
        public const string R_OPEN_PACK_ITEM_TIPS = "rOpenPackItemTips";

        #region shop

        /// <summary>
        /// 返回拍卖行搜索数据
        /// </summary>
        public const string S_AUCTION_SEARCH_INFO = "sAuctionSearchInfo";
        /// <summary>
        /// Reply for S_AUCTION_SEARCH_INFO.
        /// </summary>
        public const string R_AUCTION_SEARCH_INFO = "rAuctionSearchInfo";

        /// <summary>
        /// 返回拍卖行上架
        /// </summary>
        public const string S_AUCTION_ON_SALE = "sAuctionOnSale";
        /// <summary>
        /// Reply for S_AUCTION_ON_SALE.
        /// </summary>
        public const string R_AUCTION_ON_SALE = "rAuctionOnSale";

        /// <summary>
        /// Request to buy in the auction house, paired with R_AUCTION_ON_BUY below.
        /// </summary>
        public const string S_AUCTION_ON_BUY = "sAuctionOnBuy";
        /// <summary>
        /// Reply for S_AUCTION_ON_BUY.
        /// </summary>
        public const string R_AUCTION_ON_BUY = "rAuctionOnBuy";

        /// <summary>
        /// 返回我的拍卖信息
        /// </summary>
        public const string S_MY_AUCTION_INFO = "sMyAuctionInfo";
        /// <summary>
        /// Reply for S_MY_AUCTION_INFO.
        /// </summary>
        public const string R_MY_AUCTION_INFO = "rMyAuctionInfo";

        /// <summary>
        /// 返回领取拍卖物品
        /// </summary>
        public const string S_GET_BACK_AUCTION_ITEM = "sGetBackAuctionItem";
        /// <summary>
        /// Reply for S_GET_BACK_AUCTION_ITEM, which reclaims a single item.
        /// </summary>
        public const string R_GET_BACK_AUCTION_ITEM = "rGetBackAuctionItem";

        /// <summary>
        /// 返回竞拍物品
        /// </summary>
        public const string S_CONTINUE_AUCTION_ITEM = "sContinueAuctionItem";
        /// <summary>
        /// Reply for S_CONTINUE_AUCTION_ITEM.
        /// </summary>
        public const string R_CONTINUE_AUCTION_ITEM = "rContinueAuctionItem";

        /// <summary>
        /// 返回获取上次拍卖价格
        /// </summary>
        public const string S_GET_LAST_AUCTION_PRICE = "sGetLastAuctionPrice";
        /// <summary>
        /// Reply for S_GET_LAST_AUCTION_PRICE.
        /// </summary>
        public const string R_GET_LAST_AUCTION_PRICE = "rGetLastAuctionPrice";

        /// <summary>
        /// Request that reclaims every auction item at once; it is the batch form of
        /// S_GET_BACK_AUCTION_ITEM.
        /// </summary>
        public const string S_GET_BACK_ALL_AUCTION_ITEM = "sGetBackAllAuctionItem";
        /// <summary>
        /// Reply for S_GET_BACK_ALL_AUCTION_ITEM.
        /// </summary>
        public const string R_GET_BACK_ALL_AUCTION_ITEM = "rGetBackAllAuctionItem";

        /// <summary>
        /// 点击拍卖主类型
        /// </summary>
        public const string CLICK_AUCTIONMAINTYPE = "ClickAuctionMainType";

        /// <summary>
        /// 点击拍卖细类型
        /// </summary>
        public const string CLICK_AUCTIONSUBTYPE = "ClickAuctionSubType";

        #endregion
        #region equip

        /// <summary>
        /// 更新身体装备列表
        /// </summary>
        public const string UPDATE_BODY_EQUIP_LIST = "UpdateBodyEquipList";
        /// <summary>
        /// Reply counterpart of UPDATE_BODY_EQUIP_LIST. The request key has no "s" prefix, so only
        /// the reply follows the pattern.
        /// </summary>
        public const string R_UPDATE_BODY_EQUIP_LIST = "rUpdateBodyEquipList";

        /// <summary>
        /// 更新身体装备
        /// </summary>
        public const string UPDATE_BODY_EQUIP = "UpdateBodyEquip";
        /// <summary>
        /// Reply counterpart of UPDATE_BODY_EQUIP. As above, the request side has no prefix.
        /// </summary>
        public const string R_UPDATE_BODY_EQUIP = "rUpdateBodyEquip";

        /// <summary>
        /// 传当前装备信息
        /// </summary>
        public const string TRANS_EQUIP_INFO = "TransEquipInfo";

        /// <summary>
        /// 请求强化信息
        /// </summary>
        public const string S_GET_INTENSIFY_EQUIP_INFO = "sGetIntensifyEquipInfo";
        /// <summary>
        /// Reply for S_GET_INTENSIFY_EQUIP_INFO.
        /// </summary>
        public const string R_GET_INTENSIFY_EQUIP_INFO = "rGetIntensifyEquipInfo";

        /// <summary>
        /// 请求强化装备
        /// </summary>
        public const string S_INTENSIFY_EQUIP = "sIntensifyEquip";
        /// <summary>
        /// Reply for S_INTENSIFY_EQUIP.
        /// </summary>
        public const string R_INTENSIFY_EQUIP = "rIntensifyEquip";

        /// <summary>
        /// 请求升阶信息
        /// </summary>
        public const string S_GET_UPGRADE_EQUIP_INFO = "sGetUpgradeEquipInfo";
        /// <summary>
        /// Reply for S_GET_UPGRADE_EQUIP_INFO.
        /// </summary>
        public const string R_GET_UPGRADE_EQUIP_INFO = "rGetUpgradeEquipInfo";

        /// <summary>
        /// 请求升阶
        /// </summary>
        public const string S_UPGRADE_EQUIP = "sUpgradeEquip";
        /// <summary>
        /// Reply for S_UPGRADE_EQUIP.
        /// </summary>
        public const string R_UPGRADE_EQUIP = "rUpgradeEquip";

        /// <summary>
        /// 请求进化
        /// </summary>
        public const string S_EXUPGRADE_EQUIP = "sExUpgradeEquip";
        /// <summary>
        /// Reply for S_EXUPGRADE_EQUIP.
        /// </summary>
        public const string R_EXUPGRADE_EQUIP = "rExUpgradeEquip";

        /// <summary>
        /// 请求穿装备
        /// </summary>
        public const string S_GETON_EQUIP = "sGetonEquip";
        /// <summary>
        /// Reply for S_GETON_EQUIP.
        /// </summary>
        public const string R_GETON_EQUIP = "rGetonEquip";

        /// <summary>
        /// 请求脱下装备
        /// </summary>
        public const string S_GETOFF_EQUIP = "sGetoffEquip";
        /// <summary>
        /// Reply for S_GETOFF_EQUIP. Its value differs from the mount key "rGetOffEquip" only by
        /// letter case, and since string matching is case-sensitive the two never collide.
        /// </summary>
        public const string R_GETOFF_EQUIP = "rGetoffEquip";

        /// <summary>
        /// 请求装备详细
        /// </summary>
        public const string S_EQUIP_DETAIL = "sEquipDetail";
        /// <summary>
        /// Reply for S_EQUIP_DETAIL.
        /// </summary>
        public const string R_EQUIP_DETAIL = "rEquipDetail";

        /// <summary>
        /// 请求精炼装备
        /// </summary>
        public const string S_REFINE_EQUIP = "S_REFINE_EQUIP";
        /// <summary>
        /// Reply for S_REFINE_EQUIP. Like its request, the value is the upper-case constant name.
        /// </summary>
        public const string R_REFINE_EQUIP = "R_REFINE_EQUIP";

        /// <summary>
        /// 获取身上及背包中的装备
        /// </summary>
        public const string GET_EQUIP_ON_BODY = "GET_EQUIP_ON_BODY";
        /// <summary>
        /// Companion of GET_EQUIP_ON_BODY. It covers equipment in the bag, and its value is also
        /// the constant name itself.
        /// </summary>
        public const string GET_EQUIP_ON_PACK = "GET_EQUIP_ON_PACK";

        /// <summary>
        /// 洗练信息
        /// </summary>
        public const string S_EQUIP_WASH_INFO = "sEquipWashInfo";
        /// <summary>
        /// Reply for S_EQUIP_WASH_INFO.
        /// </summary>
        public const string R_EQUIP_WASH_INFO = "rEquipWashInfo";

        /// <summary>
        /// 洗练
        /// </summary>
        public const string S_EQUIP_WASH = "sEquipWash";
        /// <summary>
        /// Reply for S_EQUIP_WASH.
        /// </summary>
        public const string R_EQUIP_WASH = "rEquipWash";

        /// <summary>
        /// 洗练确认保存洗练
        /// </summary>
        public const string S_EQUIP_WASH_SAVE = "sEquipWashSave";
        /// <summary>
        /// Reply for S_EQUIP_WASH_SAVE, which confirms the rerolled result.
        /// </summary>
        public const string R_EQUIP_WASH_SAVE = "rEquipWashSave";

        /// <summary>
        /// 洗练锁通知
        /// </summary>
        public const string WASH_LOCK_NOTI = "washlockNoti";

        /// <summary>
        /// 请求宝石镶嵌
        /// </summary>
        public const string S_ADDJEWEL = "sAddJewel";

        /// <summary>
        /// 请求宝石替换
        /// </summary>
        public const string S_REPLACEJEWEL = "sReplaceJewel";

        /// <summary>
        /// 请求宝石继承
        /// </summary>
        public const string S_REMOVEJEWEL = "sRemoveJewel";

        /// <summary>
        /// 镶嵌通知
        /// </summary>
        public const string INLAY_WATING = "InlayWating";

        /// <summary>
        /// 镶嵌或者继承返回
        /// </summary>
        public const string R_INLAYEQUIP = "rInlayEquip";

        /// <summary>
        /// 拖动item找放下的地方
        /// </summary>
        public const string ONDRAGIMAGEEND = "OnDragImageEnd";

        /// <summary>
        /// 请求继承
        /// </summary>
        public const string S_EQUIP_INHERIT = "sEquipInherit";
        /// <summary>
        /// Reply for S_EQUIP_INHERIT.
        /// </summary>
        public const string R_EQUIP_INHERIT = "rEquipInherit";

        /// <summary>
        /// 返回保存背包列表
        /// </summary>
        public const string SENDEQUIPLIST = "SendEquipList";

        /// <summary>
        /// 请求升级为橙装
        /// </summary>
        public const string S_TOORANGE = "s_ToOrange";
        /// <summary>
        /// Reply for S_TOORANGE. This value uses an underscore after the prefix ("r_"), unlike most
        /// keys.
        /// </summary>
        public const string R_TOORANGE = "r_ToOrange";

        /// <summary>
        /// 请求回收装备
        /// </summary>
        public const string S_RESOLVEEQUIP = "s_ResolveEquip";
        /// <summary>
        /// Reply for S_RESOLVEEQUIP, also in the "r_" underscore style.
        /// </summary>
        public const string R_RESOLVEEQUIP = "r_ResolveEquip";

        #endregion

        #region role
        /// <summary>
        /// 获取玩家属性信息
        /// </summary>
        public const string S_GET_PLAYER_PROPERTY_INFO = "sGetPlayerPropertyInfo";

        /// <summary>
        /// 随机昵称
        /// </summary>
        public const string S_GET_PLAYER_RANDOM_NAME = "sGetPlayerRandomName";
        /// <summary>
        /// Reply for S_GET_PLAYER_RANDOM_NAME.
        /// </summary>
        public const string R_GET_PLAYER_RANDOM_NAME = "rGetPlayerRandomName";
        #endregion

        #region 商店系统 shop

        /// <summary>
        /// Request for shop information, paired with R_GET_SHOP_INFO.
        /// </summary>
        public const string S_GET_SHOP_INFO = "sGetShopInfo";
        /// <summary>
        /// Reply for S_GET_SHOP_INFO.
        /// </summary>
        public const string R_GET_SHOP_INFO = "rGetShopInfo";

        /// <summary>
        /// 请求商城购买
        /// </summary>
        public const string S_SHOP_BUY = "sShopBuy";
        /// <summary>
        /// Reply for S_SHOP_BUY.
        /// </summary>
        public const string R_SHOP_BUY = "rShopBuy";

        /// <summary>
        /// 请求商城回购
        /// </summary>
        public const string S_BUY_BACK = "sBuyback";
        /// <summary>
        /// Reply for S_BUY_BACK. The value ends in a lower-case "back", which must be matched
        /// exactly.
        /// </summary>
        public const string R_BUY_BACK = "rBuyback";

        /// <summary>
        /// 请求商城回购列表
        /// </summary>
        public const string S_BUY_BACK_LIST = "sBuybackList";
        /// <summary>
        /// Reply for S_BUY_BACK_LIST.
        /// </summary>
        public const string R_BUY_BACK_LIST = "rBuybackList";

        /// <summary>
        /// 返回回购其他物品
        /// </summary>
        public const string R_BUY_BACK_OTHER_LIST = "rBuybackOtherList";

        /// <summary>
        /// 请求物品价格
        /// </summary>
        public const string S_SHOP_ITEM_PRICE = "sShopItemPrice";
        /// <summary>
        /// Reply for S_SHOP_ITEM_PRICE.
        /// </summary>
        public const string R_SHOP_ITEM_PRICE = "rShopItemPrice";

        /// <summary>
        /// 请求Npc商店信息
        /// </summary>
        public const string S_GET_NPC_SHOP_INFO = "sGetNpcShopInfo";

        /// <summary>
        ///购买NPC物品
        /// </summary>
        public const string S_BUY_NPC_SHOP_ITEM = "sBuyNpcShopItem";
        /// <summary>
        /// Reply for S_BUY_NPC_SHOP_ITEM.
        /// </summary>
        public const string R_BUY_NPC_SHOP_ITEM = "rBuyNpcShopItem";
        #endregion

        #region 商城 mall
        /// <summary>
        /// 请求商城信息
        /// </summary>
        public const string S_GET_MALL_INFO = "sGetMallInfo";
        /// <summary>
        /// Reply for S_GET_MALL_INFO.
        /// </summary>
        public const string R_GET_MALL_INFO = "rGetMallInfo";

        /// <summary>
        /// 进入商城
        /// </summary>
        public const string S_MALL_BUY = "sMallBuy";
        /// <summary>
        /// Reply for S_MALL_BUY.
        /// </summary>
        public const string R_MALL_BUY = "rMallBuy";

        /// <summary>
        /// 请求赠送
        /// </summary>
        public const string S_MALL_PRESENT = "sMallPresent";
        /// <summary>
        /// Reply for S_MALL_PRESENT.
        /// </summary>
        public const string R_MALL_PRESENT = "rMallPresent";
        /// <summary>
        /// 点击商城列表中的商品
        /// </summary>
        public const string CLICK_MALL_ITEM = "clickMallList";

        /// <summary>
        /// 返回商城购买失败信息
        /// </summary>
        public const string BUY_INFO = "buyInfo";

        /// <summary>
        /// 刷新剩余数量
        /// </summary>
        public const string REFRESH_LEFT_NUM = "refreshLeftNum";

        #endregion

        #region 成就 achievement
        /// <summary>
        /// 请求成就总信息
        /// </summary>
        public const string S_GET_ACHIEVEMENT_INFO = "sGetAchievementInfo";
        /// <summary>
        /// Reply for S_GET_ACHIEVEMENT_INFO.
        /// </summary>
        public const string R_GET_ACHIEVEMENT_INFO = "rGetAchievementInfo";

        /// <summary>
        /// 请求领取奖励
        /// </summary>
        public const string S_GET_ACHIEVEMENT_AWARD = "sGetAchievementAward";
        /// <summary>
        /// Reply for S_GET_ACHIEVEMENT_AWARD.
        /// </summary>
        public const string R_GET_ACHIEVEMENT_AWARD = "rGetAchievementAward";

        /// <summary>
        /// 添加新成就
        /// </summary>
        public const string NEW_ACHIEVEMENT_NOTI = "newAchievementNoti";

        /// <summary>
        /// 点击左边类型列表
        /// </summary>
        public const string CLICK_ACHIEVEMENT_TYPE_LIST = "clickAchievement_Type_List";
        #endregion

        #region 活动列表 activity
        /// <summary>
        /// 返回活动列表信息
        /// </summary>
        public const string S_GET_ACTIVITY_LIST_INFO = "sGetActivityListInfo";
        /// <summary>
        /// Reply for S_GET_ACTIVITY_LIST_INFO.
        /// </summary>
        public const string R_GET_ACTIVITY_LIST_INFO = "rGetActivityListInfo";

        /// <summary>
        /// 获得详细信息
        /// </summary>
        public const string S_GET_ACTIVITY_INFO = "sGetActivityInfo";
        /// <summary>
        /// Reply for S_GET_ACTIVITY_INFO.
        /// </summary>
        public const string R_GET_ACTIVITY_INFO = "rGetActivityInfo";

        /// <summary>
        /// 点击活动
        /// </summary>
        public const string S_CLICK_ACTIVITY = "sClickActivity";
        /// <summary>
        /// Reply for S_CLICK_ACTIVITY.
        /// </summary>
        public const string R_CLICK_ACTIVITY = "rClickActivity";

        /// <summary>
        /// 刷新左边ActivityList
        /// </summary>
        public const string UPDATE_ACTIVITY_LIST = "updateActivityList";

        /// <summary>
        /// 设置被点击的活动类型
        /// </summary>
        public const string CLICK_ACTIVITY_LIST = "clickActivityList";

        /// <summary>
        /// 播放icon特效
        /// </summary>
        public const string PLAY_WINMAIN_ICON_EFFECTS = "playWinMainIconEffects";

        #endregion

        #region Welkin
        /// <summary>
        /// 返回弥天传承资格
        /// </summary>
        public const string S_GETTOWARDSWELKINQUALIFY = "s_GetTowardsWelikinQulify";
        /// <summary>
        /// Reply for S_GETTOWARDSWELKINQUALIFY. The value spells the words differently from the
        /// constant name ("Welikin", "Qulify"), and listeners must use the value's spelling.
        /// </summary>
        public const string R_GETTOWARDSWELKINQUALIFY = "r_GetTowardsWelikinQulify";
        #endregion

        #region 在线奖励 online_award
        /// <summary>
        /// 返回在线奖励信息
        /// </summary>
        public const string S_GET_ONLINE_AWARD_INFO = "sGetOnlineAwardInfo";
        /// <summary>
        /// Reply for S_GET_ONLINE_AWARD_INFO.
        /// </summary>
        public const string R_GET_ONLINE_AWARD_INFO = "rGetOnlineAwardInfo";

        /// <summary>
        /// 请求领取在线奖励
        /// </summary>
        public const string S_GET_ONLINE_AWARD = "sGetOnlineAward";
        /// <summary>
        /// Reply for S_GET_ONLINE_AWARD.
        /// </summary>
        public const string R_GET_ONLINE_AWARD = "rGetOnlineAward";
        /// <summary>
        /// Local online-award signal with no request or reply prefix.
        /// </summary>
        public const string ONLINE_AWARD_NOTI = "onlineAwardNoti";
        #endregion

        #region 排行 ranking
        /// <summary>
        ///请求排名 
        /// </summary>
        public const string S_GET_RANKLIST = "sGetRankList";
        /// <summary>
        /// Reply for S_GET_RANKLIST.
        /// </summary>
        public const string R_GET_RANKLIST = "rGetRankList";

        /// <summary>
        ///请求修改排名的模式 
        /// </summary>
        public const string S_SET_RANKINGMODEL = "sSetRankingModel";
        /// <summary>
        /// Reply for S_SET_RANKINGMODEL.
        /// </summary>
        public const string R_SET_RANKINGMODEL = "rSetRankingModel";
        #endregion

        #region aifuben

        /// <summary>
        /// 请求副本通关数据
        /// </summary>
        public const string S_AIFUBEN_RANKDATA = "S_AIFUBEN_RANKDATA";
        /// <summary>
        /// Reply for S_AIFUBEN_RANKDATA. The value is the upper-case constant name.
        /// </summary>
        public const string R_AIFUBEN_RANKDATA = "R_AIFUBEN_RANKDATA";

        /// <summary>
        /// 请求领奖
        /// </summary>
        public const string S_AIFUBEN_REWARD = "S_AIFUBEN_REWARD";
        /// <summary>
        /// Reply for S_AIFUBEN_REWARD.
        /// </summary>
        public const string R_AIFUBEN_REWARD = "R_AIFUBEN_REWARD";

        /// <summary>
        /// 请求副本信息
        /// </summary>
        public const string S_AIFUBEN_INFO = "S_AIFUBEN_INFO";
        /// <summary>
        /// Reply for S_AIFUBEN_INFO.
        /// </summary>
        public const string R_AIFUBEN_INFO = "R_AIFUBEN_INFO";

        /// <summary>
        /// 请求单挑副本
        /// </summary>
        public const string S_AIFUBEN_SINGLE = "S_AIFUBEN_SINGLE";
        #endregion

        #region box
        /// <summary>
        /// 请求宝箱奖励
        /// </summary>
        public const string S_OPENBOX_REWARD = "S_OPENBOX_REWARD";
        /// <summary>
        /// Reply for S_OPENBOX_REWARD.
        /// </summary>
        public const string R_OPENBOX_REWARD = "R_OPENBOX_REWARD";

        /// <summary>
        /// 请求连续开箱子
        /// </summary>
        public const string S_OPENBOX_REWARD2 = "S_OPENBOX_REWARD2";
        /// <summary>
        /// Reply for S_OPENBOX_REWARD2, the consecutive-opening request.
        /// </summary>
        public const string R_OPENBOX_REWARD2 = "R_OPENBOX_REWARD2";

        /// <summary>
        /// 请求多宝箱
        /// </summary>
        public const string S_OPENBOX_MULTIREWARD = "S_OPENBOX_MULTIREWARD";
        /// <summary>
        /// Reply for S_OPENBOX_MULTIREWARD.
        /// </summary>
        public const string R_OPENBOX_MULTIREWARD = "R_OPENBOX_MULTIREWARD";

        /// <summary>
        /// Request for box information, paired with R_OPENBOX_INFO.
        /// </summary>
        public const string S_OPENBOX_INFO = "S_OPENBOX_INFO";
        /// <summary>
        /// Reply for S_OPENBOX_INFO.
        /// </summary>
        public const string R_OPENBOX_INFO = "R_OPENBOX_INFO";

        /// <summary>
        /// 返回宝箱排行榜
        /// </summary>
        public const string R_OPENBOX_RANK = "R_OPENBOX_RANK";

        /// <summary>
        /// 请求宝箱排行榜
        /// </summary>
        public const string S_OPENBOX_RANK_S = "S_OPENBOX_RANK_S";
        /// <summary>
        /// Reply for S_OPENBOX_RANK_S. It is a separate key from R_OPENBOX_RANK above.
        /// </summary>
        public const string R_OPENBOX_RANK_S = "R_OPENBOX_RANK_S";

        /// <summary>
        /// 请求领取宝箱排行奖励
        /// </summary>
        public const string S_OPENBOX_RANK_C = "S_OPENBOX_RANK_C";
        /// <summary>
        /// Reply for S_OPENBOX_RANK_C, the rank reward claim.
        /// </summary>
        public const string R_OPENBOX_RANK_C = "R_OPENBOX_RANK_C";
        #endregion

        #region friend
        /// <summary>
        /// 请求返回好友数据
        /// </summary>
        public const string S_GOOD_FRIEND_INFO = "sGoodFriendInfo";
        /// <summary>
        /// 请求返回陌生人数据
        /// </summary>
        public const string S_STRANGER_INFO = "sStrangerInfo";
        /// <summary>
        /// 请求返回黑名单数据
        /// </summary>
        public const string S_BLACK_INFO = "sBlackInfo";
        /// <summary>
        /// 请求返回附近玩家数据
        /// </summary>
        public const string S_NEAR_INFO = "sNearInfo";
        /// <summary>
        /// 请求返回仇敌数据
        /// </summary>
        public const string S_FOES_INFO = "sFoesInfo";
        /// <summary>
        /// 请求返回推荐列表数据
        /// </summary>
        public const string S_FRIEND_PUSH_INFO = "sFriendPushInfo";
        /// <summary>
        /// 请求 删除好友
        /// </summary>
        public const string S_DEL_FRIEND = "sDelFriend";
        /// <summary>
        /// 请求 增加好友
        /// </summary>
        public const string S_ADD_FRIEND_TO_LIST = "sAddFriendToList";
        /// <summary>
        /// 请求 寻找好友
        /// </summary>
        public const string S_FIND_FRIEND = "sFindFriend";
        /// <summary>
        /// 请求 点击Main界面好友item
        /// </summary>
        public const string S_CLICK_MAIN_FRIEND_ITEM = "sClickMainFriendItem";
        /// <summary>
        /// 请求 点击界面好友item
        /// </summary>
        public const string S_CLICK_FRIEND_ITEM = "sClickFriendItem";
        /// <summary>
        /// 请求 踢出黑名单
        /// </summary>
        public const string S_DEL_BLACK = "sDelBlack";
        /// <summary>
        /// 请求 立即仇杀
        /// </summary>
        public const string S_GOTOFOE = "sGoToFoe";



        /// <summary>
        /// 返回好友数据
        /// </summary>
        public const string R_GOOD_FRIEND_INFO = "rGoodFriendInfo";

        /// <summary>
        /// 返回陌陌数据
        /// </summary>
        public const string R_STRANGER_INFO = "rStrangerInfo";

        /// <summary>
        /// 返回黑名单数据
        /// </summary>
        public const string R_BLACK_INFO = "rBlackInfo";

        /// <summary>
        /// 返回附近数据
        /// </summary>
        public const string R_NEAR_INFO = "rNearInfo";

        /// <summary>
        /// 返回仇敌数据
        /// </summary>
        public const string R_FOES_INFO = "rFoesInfo";

        /// <summary>
        /// 返回推荐列表数据
        /// </summary>
        public const string R_FRIEND_PUSH_INFO = "rFriendPushInfo";

        /// <summary>
        /// 返回删除
        /// </summary>
        public const string R_DEL_FRIEND_INFO = "rDelFriendInfo";

        /// <summary>
        /// 返回踢出黑名单
        /// </summary>
        public const string R_DEL_BLACK_INFO = "rDelBlackInfo";

        /// <summary>
        /// 返回好友信息
        /// </summary>
        public const string R_LOOK_FRIEND_INFO = "rLookFriendInfo";

        /// <summary>
        /// 请求查看好友信息
        /// </summary>
        public const string S_LOOK_FRIEND_INFO = "sLookFriendInfo";

        /// <summary>
        /// 返回查找好友
        /// </summary>
        public const string R_FIND_FRIEND_INFO = "rFindFriendInfo";

        /// <summary>
        /// Reply key for removing a recommended friend. No matching request key appears in this
        /// table.
        /// </summary>
        public const string R_DEL_PUSH_FRIEND = "rDelPushFriend";

        #endregion

        #region first map

        /// <summary>
        /// 显示指定地图
        /// </summary>
        public const string R_SHOW_ASSIGN_MAP = "rShowAssignMap";

        /// <summary>
        /// 请求当前场景地图
        /// </summary>
        public const string S_GET_SCENE = "sGetScene";

        /// <summary>
        /// 请求传送到特殊地点
        /// </summary>
        public const string S_TRANSFER_TO_SPECIAL_POSITION = "sTransferToSpecialPosition";

        /// <summary>
        /// 请求传送到新手村
        /// </summary>
        public const string S_TRANSFER_NEWBIE = "sTransferNewBie";

        /// <summary>
        /// 设置传送按钮状态
        /// </summary>
        public const string SET_BUTTON_STATUS = "setButtonStatus";

        /// <summary>
        /// 设置玩家Image的位置
        /// </summary>
        public const string SET_PLAY_IMAGE_LOCATION = "setPlayImageLocation";

        /// <summary>
        /// 设置玩家自动寻路轨迹
        /// </summary>
        public const string SET_WALK_PATH = "setWalkPath";

        /// <summary>
        /// 重新设置高亮显示box尺寸跟当前地图尺寸相称
        /// </summary>
        public const string RESET_HIGHLIGHT_SIZE = "resetHighLightSize";

        /// <summary>
        /// 关闭小地图
        /// </summary>
        public const string CLOSE_MINI_MAP = "closeMiniMap";

        /// <summary>
        /// 设置当前地图名称文本 
        /// </summary>
        public const string SET_MAP_NAME_LABEL = "setCurrentMapNameLabel";
        #endregion

        #region Other Player
        /// <summary>
        /// 小地图打开请求其他玩家信息
        /// </summary>
        public const string S_MINI_MAP_OPEN = "sMiniMapOpen";

        /// <summary>
        /// 小地图关闭请求其他玩家信息
        /// </summary>
        public const string S_MINI_MAP_CLOSE = "sMiniMapClose";

        /// <summary>
        /// 小地图队友移动信息
        /// </summary>
        public const string S_MINI_MAP_TEAMER_MOVE = "sMiniMapTeamerMove";

        /// <summary>
        /// 小地图队友消失
        /// </summary>
        public const string S_MINI_MAP_TEAMER_DISAPPER = "sMiniMapTeamerDisapper";
        #endregion

        #region clothes fashion

        /// <summary>
        /// 显示选中的时装
        /// </summary>
        public const string SHOW_SELECTED_FASHION = "showSelectedFashion"; 

        /// <summary>
        /// 接收时装信息
        /// </summary>
        public const string R_FASHION_INFO = "sFashionInfo";

        /// <summary>
        /// 请求时装信息
        /// </summary>
        public const string S_FASHION_INFO = "rFashionInfo";

        /// <summary>
        /// 请求更改永久时效时间
        /// </summary>
        public const string S_CHANGE_FASHION_TO_FOREVER = "sChangeFashionToForever";

        /// <summary>
        /// 请求保存时装
        /// </summary>
        public const string S_SAVE_FASHION = "sSaveFashion";

        /// <summary>
        /// 请求下架时装
        /// </summary>
        public const string S_DRESS_OFF_FASHION = "sDressOffFashion";

        /// <summary>
        /// The constant name carries an "R_" prefix but the value "updateSingleItem" has no "r", so
        /// prefix conventions cannot be used to find this key.
        /// </summary>
        public const string R_UPDATE_SINGLE_ITEM = "updateSingleItem";

        /// <summary>
        /// Local refresh signal for fashion items. Its value is distinct from UPDATE_FASHION_ITEM's
        /// "UpdateFashionItem".
        /// </summary>
        public const string REFRESH_FASHION_ITEM = "refreshFashionItem";

        /// <summary>
        /// 返回时效剩余
        /// </summary>
        public const string R_UPDATE_FASHION_TIME = "rUpdateFashionTime";

        /// <summary>
        /// 请求单一时装价格
        /// </summary>
        public const string S_GET_FASHION_PRICE = "sGetFashionPrice";

        /// <summary>
        /// 请求无时装
        /// </summary>
        public const string DISABLE_PRO_PANEL = "disableProPanel";

        /// <summary>
        /// 请求单一时装购买
        /// </summary>
        public const string S_BUY_FASHION_DIRECTLY = "sBuyFashionDirectly";
        #endregion

        #region faction
        /// <summary>
        /// 请求是否有同帮派
        /// </summary>
        public const string S_HAS_FACTION = "sHasFaction";
        /// <summary>
        /// Reply for S_HAS_FACTION.
        /// </summary>
        public const string R_HAS_FACTION = "rHasFaction";

        /// <summary>
        /// 请求帮派列表
        /// </summary>
        public const string S_FACTION_LIST = "sFactionList";
        /// <summary>
        /// Reply for S_FACTION_LIST.
        /// </summary>
        public const string R_FACTION_LIST = "rFactionList";

        /// <summary>
        /// 请求加入帮派
        /// </summary>
        public const string S_JOIN_IN_FACTION = "sJoinInFaction";
        /// <summary>
        /// Reply for S_JOIN_IN_FACTION.
        /// </summary>
        public const string R_JOIN_IN_FACTION = "rJoinInFaction";

        /// <summary>
        /// 请求取消加入帮派
        /// </summary>
        public const string S_CANCEL_JOIN_IN_FACTION = "sCancelJoinInFaction";
        /// <summary>
        /// Reply for S_CANCEL_JOIN_IN_FACTION.
        /// </summary>
        public const string R_CANCEL_JOIN_IN_FACTION = "rCancelJoinInFaction";

        /// <summary>
        /// 请求创建帮派
        /// </summary>
        public const string S_CREATE_FACTION = "sCreateFaction";
        /// <summary>
        /// Reply for S_CREATE_FACTION.
        /// </summary>
        public const string R_CREATE_FACTION = "rCreateFaction";

        /// <summary>
        /// 请求退出帮派
        /// </summary>
        public const string S_EXIT_FACTION = "sExitFaction";
        /// <summary>
        /// Reply for S_EXIT_FACTION.
        /// </summary>
        public const string R_EXIT_FACTION = "rExitFaction";

        /// <summary>
        /// 请求编辑帮派宣言
        /// </summary>
        public const string S_EDIT_FACTION_INTRO = "sEditFactionIntro";
        /// <summary>
        /// Reply for S_EDIT_FACTION_INTRO.
        /// </summary>
        public const string R_EDIT_FACTION_INTRO = "rEditFactionIntro";
       
        /// <summary>
        /// 请求帮派捐献
        /// </summary>
        public const string S_FACTION_DONATE = "sFactionDonate";
        /// <summary>
        /// Reply for S_FACTION_DONATE.
        /// </summary>
        public const string R_FACTION_DONATE = "rFactionDonate";

        /// <summary>
        /// 请求帮派商店信息
        /// </summary>
        public const string S_GET_FACTION_SHOP_INFO = "sGetFactionShopInfo";
        /// <summary>
        /// Reply for S_GET_FACTION_SHOP_INFO.
        /// </summary>
        public const string R_GET_FACTION_SHOP_INFO = "rGetFactionShopInfo";

        /// <summary>
        /// 请求兑换帮派商店物品
        /// </summary>
        public const string S_EXCHANGE_FACTION_SHOP = "sExchangeFactionShop";
        /// <summary>
        /// Reply for S_EXCHANGE_FACTION_SHOP.
        /// </summary>
        public const string R_EXCHANGE_FACTION_SHOP = "rExchangeFactionShop";

        /// <summary>
        /// 点击帮派技能
        /// </summary>
        public const string CLICK_FACTION_SKILL = "clickFactionSkill";

        /// <summary>
        /// 请求获取帮派技能
        /// </summary>
        public const string S_FACTION_SKILL = "sFactionSkill";
        /// <summary>
        /// Reply for S_FACTION_SKILL.
        /// </summary>
        public const string R_FACTION_SKILL = "rFactionSkill";

        /// <summary>
        /// 请求学习帮派技能
        /// </summary>
        public const string S_LEARN_FACTION_SKILL = "sLearnFactionSkill";
        /// <summary>
        /// Reply for S_LEARN_FACTION_SKILL.
        /// </summary>
        public const string R_LEARN_FACTION_SKILL = "rLearnFactionSkill";

        /// <summary>
        /// 请求成员管理
        /// </summary>
        public const string S_MEMBER_MANAGER = "sMemberManager";
        /// <summary>
        /// Reply for S_MEMBER_MANAGER.
        /// </summary>
        public const string R_MEMBER_MANAGER = "rMemberManager";

        /// <summary>
        /// 请求我的帮派信息
        /// </summary>
        public const string S_MY_FACTION_INFO = "sMyFactionInfo";
        /// <summary>
        /// Reply for S_MY_FACTION_INFO.
        /// </summary>
        public const string R_MY_FACTION_INFO = "rMyFactionInfo";

        /// <summary>
        /// 显示帮派按钮
        /// </summary>
        public const string SHOW_FACTION_MENU = "showFactionMenu";

        /// <summary>
        /// 设置职务
        /// </summary>
        public const string S_FACTION_POST_MAN = "sfactionPostMan";

        /// <summary>
        /// 设置某人为帮主
        /// </summary>
        public const string S_FACTION_CHANGE_TO_LEAGER = "sfactionChangeToLeager";

        /// <summary>
        /// 踢出帮派
        /// </summary>
        public const string S_LEAVE_FACTION = "sLeaveFaction";

        /// <summary>
        /// 帮派日志
        /// </summary>
        public const string S_FACTION_LOG = "sFactionLog";
        /// <summary>
        /// Reply for S_FACTION_LOG.
        /// </summary>
        public const string R_FACTION_LOG = "rFactionLog";

        /// <summary>
        /// 请求帮派审核信息
        /// </summary>
        public const string S_FACTION_AUDIT = "sFactionAudit";
        /// <summary>
        /// Reply for S_FACTION_AUDIT.
        /// </summary>
        public const string R_FACTION_AUDIT = "rFactionAudit";

        /// <summary>
        /// 接受审核
        /// </summary>
        public const string S_ACCEPT_FACTION_AUDIT = "sAcceptFactionAudit";

        /// <summary>
        /// 拒绝审核
        /// </summary>
        public const string S_REJECT_FACTION_AUDIT = "sRejectFactionAudit";

        /// <summary>
        /// 请求帮派阵前救驾
        /// </summary>
        public const string S_ENTER_FACTION_BOR_FIRE = "sEnterFactionBorFire";

        /// <summary>
        ///  请求攻击阵前救驾
        /// </summary>
        public const string S_ADD_FIGHT_FACTION_HIT = "sAddFightFactionHit";

        /// <summary>
        ///  请求随行阵前救驾
        /// </summary>
        public const string S_JOIN_FIGHT_FACTION = "sJoinFightFaction";

        /// <summary>
        ///  请求保卫阵前救驾
        /// </summary>
        public const string S_JOIN_FIGHT_FACTION_QUAN = "sJoinFightFactionQuan";

        /// <summary>
        /// 退出战斗
        /// </summary>
        public const string S_EXIT_FACTION_FIGHT = "sExitFactionFight";

        /// <summary>
        /// 请求使用洛阳图符
        /// </summary>
        public const string S_USE_TREASUREMAP_GOOD = "sUseTreasureMapGood";

        /// <summary>
        /// 请求完成藏宝图符
        /// </summary>
        public const string S_FINISH_TREASUREMAP = "sFinishTreasureMap";

        /// <summary>
        /// 请求选择藏宝图
        /// </summary>
        public const string S_SELECTED_TREASUREMAP = "sSelectedTreasure";

        /// <summary>
        /// 请求帮派守卫
        /// </summary>
        public const string S_ENTER_FACTION_GUARD = "sEnterFactionGuard";

        /// <summary>
        /// 请求帮派日工资
        /// </summary>
        public const string S_SALARY_FACTION = "sSalaryFaction";
        /// <summary>
        /// Reply for S_SALARY_FACTION.
        /// </summary>
        public const string R_SALARY_FACTION = "rSalaryFaction";

        /// <summary>
        /// 请求剩余的捐赠
        /// </summary>
        public const string S_DONATE_LEFT = "sDonateLeft";
        /// <summary>
        /// Reply for S_DONATE_LEFT.
        /// </summary>
        public const string R_DONATE_LEFT = "rDonateLeft";

        /// <summary>
        /// 操作审核结果
        /// </summary>
        public const string R_OPERATION_AUDIT = "rOperationAudit";

        /// <summary>
        /// 隐藏帮派按钮
        /// </summary>
        public const string R_HIDE_FACTION_MENU = "rHideFactionMenu";

        /// <summary>
        /// 同意加入帮派
        /// </summary>
        public const string S_FACTION_ACCEPT = "sFactionAccept";

        /// <summary>
        /// 初始化帮派商店物品
        /// </summary>
        public const string INIT_FACTION_SHOP_ITEM = "initFactionShopItem";

        /// <summary>
        /// 初始化帮派技能物品
        /// </summary>
        public const string INIT_FACTION_SKILL_ITEM = "initFactionSkillItem";

        /// <summary>
        /// 阵前守驾面板查询
        /// </summary>
        public const string S_FACTION_PROTECT_WININFO = "sFactionProtectWinInfo";
        /// <summary>
        /// Reply for S_FACTION_PROTECT_WININFO.
        /// </summary>
        public const string R_FACTION_PROTECT_WININFO = "rFactionProtectWinInfo";

        /// <summary>
        /// 开启阵前守驾
        /// </summary>
        public const string S_OPEN_FACTION_PROTECT = "sOpenFactionProtect";

        /// <summary>
        /// 进入阵前守驾
        /// </summary>
        public const string S_ENTER_FACTION_PROTECT = "sEnterFactionProtect";

        /// <summary>
        /// 阵前守驾排行
        /// </summary>
        public const string S_FACTION_PROTECT_RANK = "sFactionProtectRank";
        /// <summary>
        /// Reply for S_FACTION_PROTECT_RANK.
        /// </summary>
        public const string R_FACTION_PROTECT_RANK = "rFactionProtectRank";

        /// <summary>
        /// 请求招人
        /// </summary>
        public const string S_RECRUIT_FACTION = "sRecruitFaction";

        /// <summary>
        /// 请求更名
        /// </summary>
        public const string S_RENAME_FACTION = "sRenameFaction";

        /// <summary>
        /// 请求获取帮派列表
        /// </summary>
        public const string S_CRYSTAL_FACTION_LIST = "sCrystal_FactionList";
        /// <summary>
        /// Reply for S_CRYSTAL_FACTION_LIST. Its value has an underscore inside
        /// ("rCrystal_FactionList").
        /// </summary>
        public const string R_CRYSTAL_FACTION_LIST = "rCrystal_FactionList";

        /// <summary>
        /// 请求进入本服其他帮派地图
        /// </summary>
        public const string S_ENTER_OTHER_FACTION = "sEnterOtherFaction";

        /// <summary>
        /// 请求是否是同帮派
        /// </summary>
        public const string S_IS_SAME_FACTION = "sIsSameFaction";
        /// <summary>
        /// Reply for S_IS_SAME_FACTION.
        /// </summary>
        public const string R_IS_SAME_FACTION = "rIsSameFaction";

        // 帮派战==============

        /// <summary>
        /// 显示帮派战面板
        /// </summary>
        public const string SHOW_FIGHTING_INFO_PANEL = "showFightingInfoPanel";


        /// <summary>
        /// 隐藏帮派战面板
        /// </summary>
        public const string HIDE_FIGHTING_INFO_PANEL = "hideFightingInfoPanel";


        /// <summary>
        /// 更新帮派战影子
        /// </summary>
        public const string ON_UPDATE_FIGHTER_DATA = "onUpdateFighterData";


        /// <summary>
        /// 请求帮派战状态
        /// </summary>
        public const string S_GET_FACTION_FIGHTING_STATE = "sGetFactionFightingState";
        /// <summary>
        /// Reply for S_GET_FACTION_FIGHTING_STATE.
        /// </summary>
        public const string R_GET_FACTION_FIGHTING_STATE = "rGetFactionFightingState";

        /// <summary>
        /// 请求报名
        /// </summary>
        public const string S_REGISTER_FACTION_FIGHTING = "sRegisterFactionFighting";
        /// <summary>
        /// Reply for S_REGISTER_FACTION_FIGHTING.
        /// </summary>
        public const string R_REGISTER_FACTION_FIGHTING = "rRegisterFactionFighting";

        /// <summary>
        /// 请求进入帮派战
        /// </summary>
        public const string S_ENTER_FACTION_FIGHTING = "sEnterFactionFighting";
        /// <summary>
        /// Reply for S_ENTER_FACTION_FIGHTING.
        /// </summary>
        public const string R_ENTER_FACTION_FIGHTING = "rEnterFactionFighting";

        /// <summary>
        /// 显示界面
        /// </summary>
        public const string S_OPEN_FACTION_FIGHTING_WINDOW = "sOpenFactionFightingWindow";
        /// <summary>
        /// Reply for S_OPEN_FACTION_FIGHTING_WINDOW.
        /// </summary>
        public const string R_OPEN_FACTION_FIGHTING_WINDOW = "rOpenFactionFightingWindow";

        /// <summary>
        /// 请求关闭界面
        /// </summary>
        public const string S_CLOSE_FACTION_FIGHTING_WINDOW = "sCloseFactionFightingWindow";
        /// <summary>
        /// Reply for S_CLOSE_FACTION_FIGHTING_WINDOW.
        /// </summary>
        public const string R_CLOSE_FACTION_FIGHTING_WINDOW = "rCloseFactionFightingWindow";

        /// <summary>
        /// 请求领取帮派战奖励
        /// </summary>
        public const string S_GET_FACTION_FIGHTING_AWARD = "sGetFactionFightingAward";
        /// <summary>
        /// Reply for S_GET_FACTION_FIGHTING_AWARD.
        /// </summary>
        public const string R_GET_FACTION_FIGHTING_AWARD = "rGetFactionFightingAward";

        /// <summary>
        /// 请求查询个人排行列表
        /// </summary>
        public const string S_GET_FACTION_FIGHTING_PLAYER_LIST = "sGetFactionFightingPlayerList";
        /// <summary>
        /// Reply for S_GET_FACTION_FIGHTING_PLAYER_LIST.
        /// </summary>
        public const string R_GET_FACTION_FIGHTING_PLAYER_LIST = "rGetFactionFightingPlayerList";

        /// <summary>
        /// 请求帮派战总排行
        /// </summary>
        public const string S_GET_FACTION_FIGHTING_FACTION_LIST = "sGetFactionFightingFactionList";
        /// <summary>
        /// Reply for S_GET_FACTION_FIGHTING_FACTION_LIST.
        /// </summary>
        public const string R_GET_FACTION_FIGHTING_FACTION_LIST = "rGetFactionFightingFactionList";

        /// <summary>
        /// 帮派战排名发生变化
        /// </summary>
        public const string ON_FACTION_FIGHTING_RESULT_LIST_NOTI = "onFactionFightingResultListNoti";

        /// <summary>
        /// 帮派战战斗结果
        /// </summary>
        public const string ON_FACTION_FIGHTING_RESULT_NOTI = "onFactionFightingResultListNoti";
        #endregion

		#region Task
		/// <summary>
        /// 请求任务信息
		/// </summary>
		public const string S_TASK_LIST = "sTaskList";

        /// <summary>
        /// 返回任务信息
		/// </summary>
		public const string R_TASK_LIST = "rTaskList";

		/// <summary>
		/// 请求Npc任务列表
		/// </summary>
		public const string S_NPC_TASK_LIST = "sNpcTaskList";

		/// <summary>
		/// 返回Npc任务列表
		/// </summary>
		public const string R_NPC_TASK_LIST = "rNpcTaskList";

		/// <summary>
        /// 请求接受任务
		/// </summary>
		public const string S_ACCEPT_TASK = "sAcceptTask";

        /// <summary>
        /// 返回接受任务
		/// </summary>
		public const string R_ACCEPT_TASK = "rAcceptTask";

		/// <summary>
        /// 请求放弃任务
		/// </summary>
		public const string S_ABANDON_TASK = "sAbandonTask";

        /// <summary>
        /// 返回放弃任务
		/// </summary>
		public const string R_ABANDON_TASK = "rAbandonTask";

		/// <summary>
		/// 请求交任任务
		/// </summary>
		public const string S_DELIVER_TASK = "sDeliverTask";

		/// <summary>
		/// 返回交任任务
		/// </summary>
		public const string R_DELIVER_TASK = "rDeliverTask";

		/// <summary>
		/// 请求快速完成任务
		/// </summary>
		public const string S_FAST_FINISH_TASK = "sFastFinish";

		/// <summary>
		/// 返回快速完成任务
		/// </summary>
		public const string R_FAST_FINISH_TASK = "rFastFinish";

		/// <summary>
		/// 刷新任务
		/// </summary>
		public const string UPDATE_TASK = "updateTask";

		/// <summary>
		/// 剧情任务完成
		/// </summary>
		public const string DRAMA_TASK_FINISH = "dramaTaskFinish";

		/// <summary>
		/// 改变昵称
		/// </summary>
		public const string S_CHANGE_ROLENAME = "sChangeRoleName";

		/// <summary>
		/// 改变昵称
		/// </summary>
		public const string R_CHANGE_ROLENAME = "rChangeRoleName";
		#endregion

		#region newbie

		/// <summary>
		/// 请求设置玩家新手引导步骤
		/// </summary>
		public const string S_SET_NEWBIE_STEP = "sNewBieStep";

		/// <summary>
		/// 请求获取新手引导步骤
		/// </summary>
		public const string S_GET_NEWBIE_STEP = "sGetNewBieStep";

		/// <summary>
		/// 请求新手战斗
		/// </summary>
		public const string S_NEW_FUBEN_FIGHT = "sNewBieFubenFight";

		#region 最后一击

		/// <summary>
		/// 请求购买副本时间
		/// </summary>
		public const string S_BUY_FUEBN_TIME = "sBuyFubenTime";

		/// <summary>
		/// 通知隐藏任务提示
		/// </summary>
		public const string HIDE_TASK_TISHI = "hideTaskTishi";

		/// <summary>
		/// 请求Boss最后一击
		/// </summary>
		public const string S_BOSS_LAST_HIT = "sBossLastHit";

		/// <summary>
		/// 通知前端判断新手跟导购相关任务是否存在
		/// </summary>
		public const string NO_TASK = "noTask";

		/// <summary>
		/// 请求对话小青龙
		/// </summary>
		public const string S_TALK_QINGLONG = "sTalkQinglong";

		/// <summary>
		/// 打开拍卖任务面板
		/// </summary>
		public const string S_OPEN_AUCTION_TASK = "sOpenAuctionTask";

		/// <summary>
		/// 请求聊天任务
		/// </summary>
		public const string S_CHAT_TASK = "sChatTask";
		#endregion
		#endregion

		#region 环任务

		/// <summary>
		/// 查询跑环Taks开关状态
		/// </summary>
		public const string S_LOOP_TASK_STATE = "sLoopTaskState";

		/// <summary>
		/// 返回跑环Taks开关状态
		/// </summary>
		public const string R_LOOP_TASK_STATE = "rLoopTaskState";

		/// <summary>
		/// 请求点击练习
		/// </summary>
		public const string S_LOOP_TASK_INFO = "sLoopTaskInfo";

		/// <summary>
		/// 返回请求点击练习
		/// </summary>
		public const string R_LOOP_TASK_INFO = "rLoopTaskInfo";

		/// <summary>
		/// 请求试炼Task信息
		/// </summary>
		public const string S_TRIAL_TASK_INFO = "sTrialTaskInfo";

		/// <summary>
		/// 返回试炼Task信息
		/// </summary>
		public const string R_TRIAL_TASK_INFO = "rTrialTaskInfo";

		/// <summary>
		/// 请求刷新星级
		/// </summary>
		public const string S_REFRESH_STAR = "sRefreshStar";

		/// <summary>
		/// 返回请求刷新星级
		/// </summary>
		public const string R_REFRESH_STAR = "rRefreshStar";

		/// <summary>
		/// 请求跑环任务首接
		/// </summary>
		public const string S_Task_FINISH_ALL = "sTaskFinishAll";

		/// <summary>
		/// 请求试炼任务一键完成
		/// </summary>
		public const string S_TRIAL_FINISH_ALL = "sTrialFinishAll";


		#endregion

		#region couple pk

		/// <summary>
		/// 请求情侣PK信息
		/// </summary>
		public const string S_KILLPEOPLE = "sKillPeople";

		/// <summary>
		/// 请求PK水晶 send material
		/// </summary>
		public const string S_SEND_MATERIAL = "sSendMaterial";

		/// <summary>
		/// 情侣PK情况
		/// </summary>
		public const string S_COUPLE_PK_INFO = "S_CouplePKInfo";

		/// <summary>
		/// 情侣PK是否抢占水晶
		/// </summary>
		public const string S_ISOPEN_COUPLE_PK = "S_CoupleIsPK";
		#endregion
		#region TrialsReady
		/// <summary>
		/// 进入主城
		/// </summary>
		public const string S_ENTER_MAIN_CITY = "sEnterMainCity";

		/// <summary>
		/// 离开主城
		/// </summary>
		public const string S_LEAVE_MAIN_CITY = "sLeaveMainCity";
		#endregion
		#region 石沉 sunk into the water

		/// <summary>
		/// 请求石沉大海
		/// </summary>
		public const string S_TRIALS_DICE = "sTrialsDice";

		/// <summary>
		/// 请求石沉大海祝福
		/// </summary>
		public const string S_TRIALS_WISH = "sTrialsWish";
		#endregion


		#region Title

		/// <summary>
		/// 请求称号信息
		/// </summary>
		public const string S_GET_TITLE_INFO = "sGetTitleInfo";

		/// <summary>
		/// 请求选择称号
		/// </summary>
		public const string S_CHOOSE_TITLE = "sChooseTitle";

		/// <summary>
		/// 请求删除称号
		/// </summary>
		public const string S_DROP_TITLE = "sDropTitle";

		/// <summary>
		/// 请求获得某个称号
		/// </summary>
		public const string S_GET_ONE_TITLE = "sGetOneTitle";

		/// <summary>
		/// 返回称号信息
		/// </summary>
		public const string R_TITLE_INFO = "rTitleInfo";

		/// <summary>
		/// 返回选择称号
		/// </summary>
		public const string R_CHOOSE_TITLE = "rChooseTitle";

		/// <summary>
		/// 返回删除称号
		/// </summary>
		public const string R_DROP_TITLE = "rDropTitle";

		/// <summary>
		/// 返回过期称号
		/// </summary>
		public const string R_EXPIRED_TITLE = "rExpiredTitle";

		/// <summary>
		/// 刷新称号列表
		/// </summary>
		public const string REFRESH_TITLE_LIST = "refreshTitleList";

		/// <summary>
		/// 设置当前称号
		/// </summary>
		public const string SET_CURRENT_TITLE = "setCurrentTitle";

		/// <summary>
		/// 设置当前称号图片
		/// </summary>
		public const string SET_CURRENT_TITLE_IMAGE = "setCurrentTitleImage";

		/// <summary>
		/// 显示称号加属性
		/// </summary>
		public const string UPDATE_TITLE_PROP = "updateTitleProp";

		/// <summary>
		/// 显示背景
		/// </summary>
		public const string SHOW_PANEL_BG = "showPanelBg";
		#endregion

		#region 落魄高手 

		/// <summary>
		/// 设置选中的时装
		/// </summary>
		public const string SET_SELECT_FASHIONVO = "setSelectFashionVo";
		/// <summary>
		/// 请求落魄高手相关
		/// </summary>
		public const string S_DIVINE_INFO = "sDivineInfo";

		/// <summary>
		/// 落魄高手详细
		/// </summary>
		public const string S_DIVINE_DETAIL_INFO = "sDivineDetailInfo";

		/// <summary>
		/// 请求奇遇列表
		/// </summary>
		public const string S_GET_UNUSUAL_INFO = "sGetUnusualInfo";

		/// <summary>
		/// 请求落魄高手单只预言
		/// </summary>
		public const string S_DIVINE_ONCE = "sDivineOnce";

		/// <summary>
		/// 请求落魄高手全部预言
		/// </summary>
		public const string S_DIVINE_ALL = "sDivineAll";

		/// <summary>
		/// 落魄高手预言并刷新
		/// </summary>
		public const string S_DIVINE_AND_REFRESH = "sDivineAndRefresh";

		/// <summary>
		/// 落魄高手打开窗口
		/// </summary>
		public const string S_DIVINE_OPEN_PANEL = "sDivineOpenPanel";

		/// <summary>
		/// 落魄高手关闭面板
		/// </summary>
		public const string S_DIVINE_CLOSE_PANEL = "sDivineClosePanel";

		/// <summary>
		/// 请求落魄高手预言对战
		/// </summary>
		public const string S_GET_AWARD_RECORD = "sGetAwardRecord";

		/// <summary>
		/// 请求落魄高手预言PK信息
		/// </summary>
		public const string S_GET_PK_INFO = "sGetPkInfo";

		/// <summary>
		/// 请求落魄高手预言PK开始
		/// </summary>
		public const string S_OPEN_PK = "sOpenPk";

		/// <summary>
		/// 请求落魄高手打开方式
		/// </summary>
		public const string S_GET_DIVINE_MODE = "sGetDivineMode";

		/// <summary>
		/// 落魄高手详细
		/// </summary>
		public const string R_DIVINE_INFO = "rDivineInfo";

		/// <summary>
		/// 落魄高手详细
		/// </summary>
		public const string R_DIVINE_DETAIL_INFO = "rDivineDetailInfo";

		/// <summary>
		/// 落魄高手详细
		/// </summary>
		public const string R_GET_UNUSUAL_INFO = "rGetUnusualInfo";

		/// <summary>
		/// 落魄高手预言
		/// </summary>
		public const string R_DIVINE_ONCE = "rDivineOnce";

		/// <summary>
		/// 落魄高手全部预言
		/// </summary>
		public const string R_DIVINE_ALL = "rDivineAll";

		/// <summary>
		/// 落魄高手预言刷新
		/// </summary>
		public const string R_DIVINE_AND_REFRESH = "rDivineAndRefresh";

		/// <summary>
		/// 请求通知
		/// </summary>
		public const string R_DIVINE_OPEN_PANEL = "rDivineOpenPanel";

		/// <summary>
		/// 请求通知关闭面板
		/// </summary>
		public const string R_DIVINE_CLOSE_PANEL = "rDivineClosePanel";

		/// <summary>
		/// 落魄高手奖励记录
		/// </summary>
		public const string R_GET_AWARD_RECORD = "rGetAwardRecord";

		/// <summary>
		/// 落魄高手PK信息
		/// </summary>
		public const string R_GET_PK_INFO = "rGetPkInfo";

		/// <summary>
		/// 落魄高手PK开始
		/// </summary>
		public const string R_OPEN_PK = "rOpenPk";

		/// <summary>
		/// 落魄高手模式通知
		/// </summary>
		public const string R_GET_DIVINE_MODE = "rGetDivineMode";

		/// <summary>
		/// 落魄高手记录
		/// </summary>
		public const string R_DIVINE_RECORD = "rDivineRecord";

		/// <summary>
		/// 刷新面板列表
		/// </summary>
		public const string REFRESH_PANEL_LIST = "refreshPanelList";

		/// <summary>
		/// 刷新面板列表
		/// </summary>
		public const string REFRESH_CHALLENGE_LIST = "refreshChallengeList";

		/// <summary>
		/// 刷新面板上的消费列表
		/// </summary>
		public const string REFRESH_PANEL_COST = "refreshPanelCost";

		/// <summary>
		/// 落魄高手模式
		/// </summary>
		public const string DIVINE_OPEN_MODE = "divineOpenMode";

		/// <summary>
		/// 刷新播报列表
		/// </summary>
		public const string REFRESH_MESSAGE_LIST = "refreshMessageList";

		/// <summary>
		/// 刷新奇遇列表
		/// </summary>
		public const string REFRESH_UNUASUAL_LIST = "refreshUnusualList";

		/// <summary>
		/// 滚动到第一个有时间消耗的Item
		/// </summary>
		public const string SHOW_OWN_ITEM_EFFECT = "showOwnItemEffect";

		/// <summary>
		/// 第一次滚动到第一个有时间消耗的Item
		/// </summary>
		public const string SHOW_OWN_ITEM_EFFECT_FIRST_TIME = "showOwnItemEffectFirstTime";

		/// <summary>
		/// 禁用 落魄高手 按钮
		/// </summary>
		public const string DISABLE_DIVINE_BUTTONS = "disableDivineButtons";

		/// <summary>
		/// 启用 落魄高手 按钮
		/// </summary>
		public const string ENABLE_DIVINE_BUTTONS = "enableDivineButtons";

		/// <summary>
		/// 点击落魄高手单只按钮
		/// </summary>
		public const string L_DIVINE_ONCE_BUTTON_CLICK = "lDivineOnceButtonClick";

		/// <summary>
		/// 点击落魄高手全部按钮
		/// </summary>
		public const string L_DIVINE_ALL_BUTTON_CLICK = "lDivineAllButtonClick";

		#endregion

		#region team
		/// <summary>
		/// 请求队伍信息
		/// </summary>
		public const string S_TEAM_INFO = "sTeamInfo";

		/// <summary>
		/// 返回队伍信息
		/// </summary>
		public const string R_TEAM_INFO = "rTeamInfo";

		/// <summary>
		/// 请求创建队伍
		/// </summary>
		public const string S_CREATE_TEAM = "sCreateTeam";

		/// <summary>
		/// 请求换队长
		/// </summary>
		public const string S_CHANGETO_LEAGER = "sChangeToLeager";

		/// <summary>
		/// 请求踢出小队
		/// </summary>
		public const string S_TEAM_OUT = "sTeamOut";

		/// <summary>
		/// 请求退出小队
		/// </summary>
		public const string S_EXIT_TEAM = "sExitTeam";

		/// <summary>
		/// 请求邀请进入小队
		/// </summary>
		public const string S_INVITE_TO_TEAM = "sInviteToTeam";

		/// <summary>
		/// 请求申请进入小队
		/// </summary>
		public const string S_APPLY_TO_TEAM = "sApplyToTeam";

		/// <summary>
		/// 同意入队
		/// </summary>
		public const string S_JOIN_TEAM = "sJoinTeam";

		/// <summary>
		/// 没有队伍
		/// </summary>
		public const string R_NO_TEAM = "rNoTeam";

		/// <summary>
		/// 更新队员血量
		/// </summary>
		public const string R_UPDATE_TEAMMER_BLOOD = "updateTeammerBlood";

		/// <summary>
		/// 刷新队伍申请列表
		/// </summary>
		public const string TEAM_REQUEST_UPDTAE = "teamRequestUpdate";

		/// <summary>
		/// Team apply-in request. The value is the upper-case constant name, unlike the other team
		/// keys.
		/// </summary>
		public const string S_TEAM_APPLYIN = "S_TEAM_APPLYIN";
		#endregion

		#region 副本小队

		/// <summary>
		/// 请求副本小队申请
		/// </summary>
		public const string S_FUBEN_APPLY_TO_TEAM = "sFubenApplyToTeam";

		/// <summary>
		/// 请求副本小队邀请
		/// </summary>
		public const string S_FUBEN_INVITE_TO_TEAM = "sFubenInviteToTeam";

		#endregion

		#region spreadicon

		/// <summary>
		/// 传显示图标名称
		/// </summary>
		public const string SHOW_ICON = "sShowIcon";

		/// <summary>
		/// 传删除图标名称
		/// </summary>
		public const string REMOVE_ICON = "sRemoveIcon";

		#endregion

		#region welfare

		/// <summary>
		/// 请求福利列表项
		/// </summary>
		public const string S_GET_WELFARE_ITEMS = "sGetWelfareItems";

		/// <summary>
		/// 请求领取福利
		/// </summary>
		public const string S_GET_WELFARE = "sGetWelfare";
		/// <summary>
		/// Reply for S_GET_WELFARE.
		/// </summary>
		public const string R_GET_WELFARE = "rGetWelfare";

		/// <summary>
		/// 请求打开福利界面后默认选中和显示的信息
		/// </summary>
		public const string S_GET_WELFARE_INDEX = "sGetWelfareIndex";
		/// <summary>
		/// Reply for S_GET_WELFARE_INDEX.
		/// </summary>
		public const string R_GET_WELFARE_INDEX = "rGetWelfareIndex";

		/// <summary>
		/// 返回福利界面基本信息
		/// </summary>
		public const string R_GET_WELFARE_INFO = "rGetWelfareInfo";

		/// <summary>
		/// 打开某个类型福利面板
		/// </summary>
		public const string OPEN_WELFARE_ITEM = "openWelfareItem";

		/// <summary>
		/// 打开每日签到福利面板
		/// </summary>
		public const string SET_DAILY_SIGN_PANEL_DATA = "setDailySignPanelData";

		/// <summary>
		/// 根据类型类置领取按钮状态
		/// </summary>
		public const string SET_BTN_ENABLED = "setBtnEnable";

		/// <summary>
		/// 设置每日签到积分数据
		/// </summary>
		public const string SET_SIGN_SCORE_LABEL = "setSignScoreLabel";

		/// <summary>
		/// 显示福利红点(0,1,2,3,4,5)
		/// </summary>
		public const string SHOW_WELFARE_NOTICE = "showWelfareNotice";

		/// <summary>
		/// 从外面打开福利界面和某个类型的福利界面
		/// </summary>
		public const string OPEN_WELFARE_WINDOW = "openWelfareWindow";

		/// <summary>
		/// 设置左边列表
		/// </summary>
		public const string SET_LEFT_DATA_LIST = "setLeftDataList";

		/// <summary>
		/// 显示文字与数据
		/// </summary>
		public const string SHOW_TIPS_INFO_TEXT = "showTipsInfoText";

		/// <summary>
		/// 设置每个类型中的内容
		/// </summary>
		public const string SET_CONTENT_DATA = "setContentData";
		#endregion

		#region 新福利资源找回相关
		/// <summary>
		///  请求活动数据，如果没有活动数据，请求奖励
		/// </summary>
		public const string S_GET_ACTIVITY_DATA = "sGetActivityData";
		/// <summary>
		/// Holds the same string as S_DRAW_ACTIVITY_AWARD ("sGetActivityAward"). A send under
		/// either constant reaches listeners registered under both.
		/// </summary>
		public const string S_GET_ACTIVITY_AWARD = "sGetActivityAward";
		/// <summary>
		/// Reply for S_GET_ACTIVITY_DATA.
		/// </summary>
		public const string R_GET_ACTIVITY_DATA = "rGetActivityData";
		/// <summary>
		/// Holds the same string as R_DRAW_ACTIVITY_AWARD ("rGetActivityAward"), so listeners for
		/// both features receive each reply.
		/// </summary>
		public const string R_GET_ACTIVITY_AWARD = "rGetActivityAward";
		/// <summary>
		///  获得找回时间，显示资源内容
		/// </summary>
		public const string SHOW_AWARD_ITEM_DATA = "showAwardItemData";

		/// <summary>
		///  获得找回时间，显示资源内容
		/// </summary>
		public const string SET_AWARD_POINT_STATUS = "setAwardPointStatus";
		/// <summary>
		///  前往后最后一击副本中通知副本抛物线爆出资源数据
		/// </summary>
		public const string PLAY_ACTIVITY_FLYING = "playActivityFlying";
		#endregion


		#region 新福利经验恢复相关
		/// <summary>
		///  请求经验恢复信息
		/// </summary>
		public const string S_GET_ALL_EXP_RESTORE_INFO = "sGetAllExpRestoreInfo";

		/// <summary>
		///  单个玩法找回请求
		/// </summary>
		public const string S_GET_ONE_EXP_RESTORE = "sGetOneExpRestore";
		
		/// <summary>
		///  一键找回请求
		/// </summary>
		public const string S_GET_ALL_EXP_RESTORE = "sGetAllExpRestore";
				/// <summary>
		///  设置找回面板数据
		/// </summary>
		public const string SHOW_RESTORE_PANEL_DATA = "showRestorePanelData";

		#endregion

		#region 新福利礼包相关
		/// <summary>
		///  请求礼包列表
		/// </summary>
		public const string S_GET_GIFT_PACK_LIST = "sGetGiftPackList";
		
		/// <summary>
		///  请求礼包领取
		/// </summary>
		public const string S_GET_GIFT_BY_CODE = "sGetGiftByCode";
		/// <summary>
		///  设置礼包列表
		/// </summary>
		public const string SET_GIFT_PACK_LIST = "setGiftPackList";
		/// <summary>
		///  设置礼包详细列表
		/// </summary>
		public const string SET_PACK_DETAIL_LIST = "setPackDetailList";

		#endregion

		#region 洛阳副本

		/// <summary>
		/// 请求进入副本点击
		/// </summary>
		public const string S_CLICK_FUBEN = "sClickFuben";

		/// <summary>
		/// 请求挑战副本
		/// </summary>
		public const string S_EXCHALLENGE_FUBEN = "sExchallengeFuben";
		/// <summary>
		/// Reply for S_EXCHALLENGE_FUBEN.
		/// </summary>
		public const string R_EXCHALLENGE_FUBEN = "rExchallengeFuben";

		/// <summary>
		/// 请求副本扫荡
		/// </summary>
		public const string S_MOPUP_FUBEN = "sMopupFuben";
		/// <summary>
		/// Reply for S_MOPUP_FUBEN. The constant name adds an "E" ("MOPUPE"), but the value
		/// "rMopupFuben" follows the request.
		/// </summary>
		public const string R_MOPUPE_FUBEN = "rMopupFuben";

		/// <summary>
		/// 请求副本信息
		/// </summary>
		public const string S_FUBEN_INFO = "sFubenInfo";
		/// <summary>
		/// Reply for S_FUBEN_INFO.
		/// </summary>
		public const string R_FUBEN_INFO = "rFubenInfo";

		/// <summary>
		/// 请求副本开始计时
		/// </summary>
		public const string S_FUBEN_START = "sFubenStart";
		/// <summary>
		/// Reply for S_FUBEN_START.
		/// </summary>
		public const string R_FUBEN_START = "rFubenStart";

		/// <summary>
		/// 请求副本暂停计时
		/// </summary>
		public const string S_FUBEN_PAUSE = "sFubenPause";
		/// <summary>
		/// Reply for S_FUBEN_PAUSE.
		/// </summary>
		public const string R_FUBEN_PAUSE = "rFubenPause";

		/// <summary>
		/// 请求副本退出
		/// </summary>
		public const string S_FUBEN_EXIT = "sFubenExit";
		/// <summary>
		/// Reply for S_FUBEN_EXIT.
		/// </summary>
		public const string R_FUBEN_EXIT = "rFubenExit";

		/// <summary>
		/// 副本结算
		/// </summary>
		public const string R_FUBEN_RESULT = "rFubenResult";

		/// <summary>
		/// 进入副本
		/// </summary>
		public const string FUBEN_ENTER = "fubenEnter";

		/// <summary>
		/// 进入帮派战副本
		/// </summary>
		public const string FUBEN_FACTION_WAR_ENTER = "fubenFactionWarEnter";

		/// <summary>
		/// 请求战斗新手引导
		/// </summary>
		public const string S_FUBEN_NEWBIE = "sFubenNewbie";
		/// <summary>
		/// 请求退出战斗新手引导
		/// </summary>
		public const string S_EXIT_NEWBIE = "sExitNewbie";

		/// <summary>
		/// 请求选择副本
		/// </summary>
		public const string SELECT_CHOOSEN_ID = "selectChoosenId";

		/// <summary>
		/// 请求领取战遥奖励
		/// </summary>
		public const string S_FUBEN_ZHANYAO = "sFubenZhanyao";
		/// <summary>
		/// Reply for S_FUBEN_ZHANYAO.
		/// </summary>
		public const string R_FUBEN_ZHANYAO = "rFubenZhanyao";

		/// <summary>
		/// 请求领取翻牌奖励
		/// </summary>
		public const string S_TURN_CARD = "sTurnCard";
		/// <summary>
		/// Reply for S_TURN_CARD.
		/// </summary>
		public const string R_TURN_CARD = "rTurnCard";

		/// <summary>
		/// 请求副本奖励
		/// </summary>
		public const string FUBEN_BUTTON = "fubenButton";

		/// <summary>
		/// 请求副本章节
		/// </summary>
		public const string S_FUBEN_CHAPTER = "sFubenChapter";
		/// <summary>
		/// Reply for S_FUBEN_CHAPTER.
		/// </summary>
		public const string R_FUBEN_CHAPTER = "rFubenChapter";

		/// <summary>
		/// 请求副本扫荡
		/// </summary>
		public const string S_FUBEN_MOPUP_INFO = "sFubenMopupInfo";
		/// <summary>
		/// Reply for S_FUBEN_MOPUP_INFO.
		/// </summary>
		public const string R_FUBEN_MOPUP_INFO = "rFubenMopupInfo";

		/// <summary>
		/// 请求副本扫荡奖励
		/// </summary>
		public const string S_FUBEN_MOPUP_AWARD = "sFubenMopupAward";

		/// <summary>
		/// 请求扫荡副本
		/// </summary>
		public const string S_FUBEN_MOPUP = "sFubenMopup";
		/// <summary>
		/// Request to stop an ongoing sweep started with S_FUBEN_MOPUP.
		/// </summary>
		public const string S_FUBEN_MOPUP_STOP = "sFubenMopupStop";
		/// <summary>
		/// Fast sweep request. It is distinct from S_FUBEN_MOPUP_MONEY and S_FUBEN_MONEY_MOPUP
		/// below.
		/// </summary>
		public const string S_FUBEN_FAST_MOPUP = "sFubenFastMopup";
		/// <summary>
		/// The constant name says "POPUP" but the value is "sFubenOverMopup", and listeners must
		/// use the value.
		/// </summary>
		public const string S_FUBEN_OVER_POPUP = "sFubenOverMopup";
		/// <summary>
		/// Reply for S_FUBEN_MOPUP. It is the only reply key among the sweep requests listed just
		/// above.
		/// </summary>
		public const string R_FUBEN_MOPUP = "rFubenMopup";

		/// <summary>
		/// 请求小队信息
		/// </summary>
		public const string S_FUBEN_TEAM_INFO = "sFubenTeamInfo";

		/// <summary>
		/// 请求小队申请处理
		/// </summary>
		public const string S_FUBEN_RESPONSE_TEAM = "sFubenResponseTeam";

		/// <summary>
		/// 请求副本准备中
		/// </summary>
		public const string S_FUBEN_PREPARE = "sFubenPrepare";
		/// <summary>
		/// Update key paired with S_FUBEN_PREPARE. Its value adds "Update", so it does not mirror
		/// the request string.
		/// </summary>
		public const string R_FUBEN_PREPARE_UPDATE = "rFubenPrepareUpdate";

		/// <summary>
		/// 请求阵法列表
		/// </summary>
		public const string S_FUBEN_AVATAR_LIST = "sFubenAvatarList";
		/// <summary>
		/// Reply for S_FUBEN_AVATAR_LIST.
		/// </summary>
		public const string R_FUBEN_AVATAR_LIST = "rFubenAvatarList";

		/// <summary>
		/// 点击队伍里的确认阵法按钮
		/// </summary>
		public const string R_FUBEN_AVATAR_CONFIRM_CLICK = "rFubenAvatarConfirmClick";

		/// <summary>
		/// 点击队伍里的阵法
		/// </summary>
		public const string R_FUBEN_AVATAR_FIRST_CLICK = "rFubenAvatarFirstClick";

		/// <summary>
		/// 请求副本阵法
		/// </summary>
		public const string S_FUBEN_RECRUIT = "sFubenRecruit";

		/// <summary>
		/// 请求副本解散
		/// </summary>
		public const string S_FUBEN_DISSOLVE = "sFubenDissolve";

		/// <summary>
		/// 请求副本队伍列表
		/// </summary>
		public const string S_FUBEN_TEAM_FRIEND = "sFubenTeamFriend";
		/// <summary>
		/// Reply for S_FUBEN_TEAM_FRIEND.
		/// </summary>
		public const string R_FUBEN_TEAM_FRIEND = "rFubenTeamFriend";

		/// <summary>
		/// 请求副本编队计时
		/// </summary>
		public const string S_FUBEN_TIME = "sFubenTime";

		/// <summary>
		/// 请求副本闪电扫荡计时
		/// </summary>
		public const string S_FUBEN_FAST_TIME = "sFubenFastTime";

		/// <summary>
		/// 请求快速扫荡
		/// </summary>
		public const string S_FUBEN_MOPUP_MONEY = "sFubenMopupMoney";

		/// <summary>
		/// 请求快速扫荡
		/// </summary>
		public const string S_FUBEN_MONEY_MOPUP = "sFubenMoneyMopup";

		/// <summary>
		/// 请求招募全部
		/// </summary>
		public const string S_FUBEN_RECRUIT_ALL = "sFubenRecruitAll";

		/// <summary>
		/// Dungeon switch request, paired with R_FUBEN_SWITCH.
		/// </summary>
		public const string S_FUBEN_SWITCH = "sFubenSwitch";
		/// <summary>
		/// Reply for S_FUBEN_SWITCH.
		/// </summary>
		public const string R_FUBEN_SWITCH = "rFubenSwitch";

		/// <summary>
		/// Request with no reply key in this table.
		/// </summary>
		public const string S_FUBEN_INTO = "sFubenInto";
		/// <summary>
		/// Separate key from S_FUBEN_TEAM_INFO ("sFubenTeamInfo"). The trailing "2" keeps the two
		/// listeners apart.
		/// </summary>
		public const string S_FUBEN_TEAM_INFO2 = "sFubenTeamInfo2";

		#region 次数系统 Left Times

		/// <summary>
		/// 请求次数信息
		/// </summary>
		public const string S_MOPUP_LEFTTIMES = "sMopupLeftTimes";

		/// <summary>
		/// 返回次数信息
		/// </summary>
		public const string R_MOPUP_LEFTTIMES = "rMopupLeftTimes";

		/// <summary>
		/// 请求次数信息
		/// </summary>
		public const string R_TEAM_LEFTTIMES = "rTeamLeftTimes";

		/// <summary>
		/// 请求副本次数信息
		/// </summary>
		public const string S_FUBEN_LEFTTIMES = "sFubenLeftTimes";

		/// <summary>
		/// 返回副本次数信息
		/// </summary>
		public const string R_FUBEN_LEFTTIMES = "rFubenLeftTimes";

		#endregion

		/// <summary>
		/// 请求副本阵法
		/// </summary>
		public const string S_FUBEN_ZHENFA = "sFubenZhenFa";

		/// <summary>
		/// 队员作废
		/// </summary>
		public const string S_TEAMER_CLOSE_WINDOW = "sTeamerCloseWindow";

		/// <summary>
		/// 开始副本
		/// </summary>
		public const string S_START_FUBEN = "sStartFuben";

		#region doubleexp

		/// <summary>
		/// 购买金币副本单次倍数
		/// </summary>
		public const string S_FUBEN_BUY_UES = "sFubenBuyUse";

		/// <summary>
		/// 请求副本加成率
		/// </summary>
		public const string S_FUBEN_REVEIVE_INFO = "sFubenReveiveInfo";
		/// <summary>
		/// Reply for S_FUBEN_REVEIVE_INFO. The value keeps the "Reveive" spelling.
		/// </summary>
		public const string R_FUBEN_REVEIVE_INFO = "rFubenReveiveInfo";
		#endregion

		/// <summary>
		/// 请求副本带入点击列表
		/// </summary>
		public const string S_FUBEN_LIST = "sFubenList";
		/// <summary>
		/// Reply for S_FUBEN_LIST.
		/// </summary>
		public const string R_FUBEN_LIST = "rFubenList";

		/// <summary>
		/// 请求新手桥歌
		/// </summary>
		public const string S_RECRUIT_NEWBIE = "sRecruitNewbie";

		/// <summary>
		/// 请求增加副本次数
		/// </summary>
		public const string S_FUBEN_ADD_TIMES = "sFubenAddTimes";
		/// <summary>
		/// Reply for S_FUBEN_ADD_TIMES.
		/// </summary>
		public const string R_FUBEN_ADD_TIMES = "rFubenAddTimes";

		/// <summary>
		/// 请求剧情副本开始
		/// </summary>
		public const string S_DRAMA_FUBEN_START = "sDramaFubenStart";

		/// <summary>
		/// 请求剧情副本进度
		/// </summary>
		public const string S_DRAMA_FUBEN_STEP = "sDramaFubenStep";
		/// <summary>
		/// Reply for S_DRAMA_FUBEN_STEP.
		/// </summary>
		public const string R_DRAMA_FUBEN_STEP = "rDramaFubenStep";

		#region 这部分只在策划使用

		/// <summary>
		/// 请求战遥奖励
		/// </summary>
		public const string S_ZHANYAO_AWARD_INFO = "sZhayaoAwardInfo";
		/// <summary>
		/// Reply for S_ZHANYAO_AWARD_INFO. Both values spell "Zhayao", unlike the "Zhanyao" keys
		/// elsewhere.
		/// </summary>
		public const string R_ZHANYAO_AWARD_INFO = "rZhayaoAwardInfo";

		/// <summary>
		/// 请求领取战遥奖励
		/// </summary>
		public const string S_GET_ZHANYAO_AWARD = "sGetZhanyaoAward";
		/// <summary>
		/// Reply for S_GET_ZHANYAO_AWARD.
		/// </summary>
		public const string R_GET_ZHANYAO_AWARD = "rGetZhanyaoAward";
		#endregion

		/// <summary>
		/// 请求副本按钮表现
		/// </summary>
		public const string CONTRACT_UPDATE = "contractUpdate";

		/// <summary>
		/// 请求进入野外副本
		/// </summary>
		public const string S_ENTER_FIELD_FUBEN = "sEnterFieldFuben";

		/// <summary>
		/// 副本仙众特效
		/// </summary>
		public const string XIANZHONG_EFFECT_UPDATE = "xianZhongEffectUpdate";
		#endregion

		#region setting

		/// <summary>
		/// 主界面通知设置按钮改变
		/// </summary>
		public const string HideSettingIcon = "HideSettingIcon";
		#endregion

		#region 挖矿

		/// <summary>
		/// 接受挖矿选择坑数
		/// </summary>
		public const string S_CHOOSE_COR = "sChooseCor";

		/// <summary>
		/// 发送自动挖矿结果
		/// </summary>
		public const string S_COPPER_COR_RESULT = "sCorResult";

		/// <summary>
		/// 粒子特效 中介接收通知
		/// </summary>
		public const string R_GOODS_INFO_COR = "rGoodsInfoCor";


		/// <summary>
		/// 开始游戏
		/// </summary>
		public const string S_BEGINGAME_COR = "sBeginGameCor";

		/// <summary>
		/// 结束游戏
		/// </summary>
		public const string R_STOP_GAME_COR = "rStopGameCor";
		/// <summary>
		/// Mining information reply with no matching request key in this table.
		/// </summary>
		public const string R_COR_INFO = "rCorInfo";

		/// <summary>
		/// 展示挖矿面板
		/// </summary>
		public const string SHOW_COR_GAME_PANEL = "showCorGamePanel";

		/// <summary>
		/// 捣碎碰头
		/// </summary>
		public const string S_COR_SELECT_PENG = "corSelectPeng";

		/// <summary>
		/// 进入挖矿界面
		/// </summary>
		public const string S_ENTER_GAME_COR = "sEnterGameCor";

		/// <summary>
		/// 领取奖励
		/// </summary>
		public const string S_REWARD_COR = "sRewardCor";

		/// <summary>
		/// Mining hit signal. These three values use snake_case with no prefix, unlike the
		/// neighbouring keys.
		/// </summary>
		public const string R_HIT_BOOM = "hit_boom";
		/// <summary>
		/// Mining ice-hit signal, the counterpart of R_HIT__UN_ICE below.
		/// </summary>
		public const string R_HIT_ICE = "hit_ice";
		/// <summary>
		/// The constant name has a double underscore, and the value "un_hit_ice" puts "un" at the
		/// front.
		/// </summary>
		public const string R_HIT__UN_ICE = "un_hit_ice";

		#endregion

		#region 龙舟 DragonBoat & Boat

		/// <summary>
		/// 进入龙舟界面
		/// </summary>
		public const string S_ENTER_DRAGON_ROAD = "sEnterDragonRoad";

		/// <summary>
		/// 发送开始游戏
		/// </summary>
		public const string S_BEGIN_DRAGONROAD = "sBeginDragonRoad";

		/// <summary>
		/// 接受选择宠物相关开始游戏
		/// </summary>
		public const string R_BEGIN_DRAGONROAD = "rBeginDragonRoad";

		/// <summary>
		/// 选宠物完毕
		/// </summary>
		public const string CHOOSE_PET_OVER_DRAGONROAD = "choosePetOverDragonRoad";

		/// <summary>
		/// 龙舟玩法骰子
		/// </summary>
		public const string S_DRAGONBOAT_DICE = "sDragonBoatDice";

		/// <summary>
		/// 返回骰子结果
		/// </summary>
		public const string R_DRAGONBOAT_DICE = "rDragonBoatDice";

		/// <summary>
		/// 接受新的一轮开始
		/// </summary>
		public const string R_NEW_ROUND_DRAGONROAD = "rNewRoundDragonRoad";

		/// <summary>
		/// 显示骰子
		/// </summary>
		public const string DRAGON_ROAD_SHOW_TOU_TIAN = "showTouTian";

		/// <summary>
		/// 请求领取战礼
		/// </summary>
		public const string S_GETWARD_DRAGONROAD = "sGetWardDragonroad";
		/// <summary>
		/// Reply for S_GETWARD_DRAGONROAD.
		/// </summary>
		public const string R_GETWARD_DRAGONROAD = "rGetWardDragonroad";

		/// <summary>
		/// 请求新手龙舟免费
		/// </summary>
		public const string S_NEWBIE_FREE_CLICK = "S_NEWBIE_FREE_CLICK";


		#endregion

		#region 冷却

		/// <summary>
		/// 更新冷却
		/// </summary>
		public const string R_UPDATE_CD = "rUpdateCd";

		/// <summary>
		/// 发送清除时间
		/// </summary>
		public const string S_CLEAR_TIME_ROAD = "sClearCoolTimeRoad";
		#endregion

		#region 挖矿军衔排名

		/// <summary>
		/// 发送获取排名
		/// </summary>
		public const string S_COR_RANK = "sCorRank";

		/// <summary>
		/// 接收排名
		/// </summary>
		public const string R_COR_RANK = "rCorRank";

		/// <summary>
		/// 发送战遥奖励请求，领取当前选中奖励位置奖励
		/// </summary>
		public const string S_SELECT_ZHANYAO_AWARD = "sSelectZhanYaoAward";

		#endregion

		#region 称霸中原

		/// <summary>
		///  发送请求称霸中原活动排名
		/// </summary>
		public const string S_RANK_HEGEMONT = "sRankHegemont";

		/// <summary>
		///  发送请求进入称霸中原
		/// </summary>
		public const string S_ENTER_HEGEMONT = "sEnterHegemont";

		/// <summary>
		///  请求所有全榜排行
		/// </summary>
		public const string S_HEGEMONT_ALL_RANK = "sHegemontAllRank";

		#endregion

		#region 至尊首领

		/// <summary>
		/// 请求进入至尊首领
		/// </summary>
		public const string S_ENTER_WORLDBOSS = "sEnterWorldBoss";

		/// <summary>
		/// 返回进入至尊首领
		/// </summary>
		public const string R_ENTER_WORLDBOSS = "rEnterWorldBoss";

		#endregion

		#region 阵前争霸

		/// <summary>
		/// 请求进入阵前争霸
		/// </summary>
		public const string S_JOIN_FACTION_WAR = "sJoinFactionWar";

		/// <summary>
		/// 请求报名阵前争霸
		/// </summary>
		public const string S_EXIT_FACTION_WAR = "sExitFactionWar";

		/// <summary>
		///  请求阵前争霸排行榜数据
		/// </summary>
		
		public const string S_GET_FACTION_WAR_RANK = "sGetFactionWarRank";
		/// <summary>
		///  请求阵前争霸玩家位置
		/// </summary>
		public const string S_GET_PLAYER_POSITION = "sGetPlayerPosition";

		/// <summary>
		///  设置阵前争霸玩家label颜色
		/// </summary>
		public const string CHANGE_PLAYER_LABEL_COLOR = "sChangePlayerLabelColor";

		/// <summary>
		///  更新阵前争霸前25名排行榜数据
		/// </summary>
		public const string SET_FACTION_WAR_RANKING_DATA = "setFactionWarRankingData";
		/// <summary>
		/// 请求伤害排行榜数据
		/// </summary>
		public const string S_GET_INSTANCE_RANKING_DATA = "sGetInstanceRankingData";   
		/// <summary>
		/// 请求第一次滚动更新列表
		/// </summary>
		public const string S_REQUEST_INFO_FIRST_TIME = "sRequestInfoFirstTime";

		#endregion
		#region 系统设置
		/// <summary>
		/// 请求设置缓存数据
		/// </summary>
		public const string S_SYS_SETTING_INFO = "sSettingInfo";

		/// <summary>
		/// 接收设置缓存数据
		/// </summary>
		public const string R_SYS_SETTING_INFO = "rSettingInfo";

		/// <summary>
		/// 请求编辑设置缓存数据
		/// </summary>
		public const string S_EDIT_SYS_SETTING = "sEditSetting";

		/// <summary>
		/// 接收编辑设置缓存数据
		/// </summary>
		public const string R_EDIT_SYS_SETTING = "rEditSetting";

		/// <summary>
		/// 设置开关通知
		/// </summary>
		public const string SETTING_NOTICE = "SettingNotice";
		#endregion

		#region 挂机
		/// <summary>
		/// 返回挂机boolean
		/// </summary>
		public const string GET_BLOODPOOLINFO = "Get_bloodPoolInfo";

		/// <summary>
		/// 请使用药
		/// </summary>
		public const string USE_MEDICINE = "use_Medicine";
		/// <summary>
		/// 发送开始挂机
		/// </summary>
		public const string S_START_HOOKING = "sStartHooking";

		/// <summary>
		/// 发送停止挂机
		/// </summary>
		public const string S_STOP_HOOKING = "sStopHooking";

		/// <summary>
		/// 请求挂机界面面板
		/// </summary>
		public const string S_HOOKING_INFO = "sHookingInfo";

		/// <summary>
		/// 请求编辑挂机面板
		/// </summary>
		public const string S_EDIT_HOOKING_INFO = "sEditHookingInfo";


		#endregion

		#region 服务投诉
		/// <summary>
		/// 请求点击反馈
		/// </summary>
		public const string S_OPENFEEDBACK = "sOpenFeedBack";

		/// <summary>
		/// 接收反馈
		/// </summary>
		public const string R_OPENFEEDBACK = "rOpenFeedBack";

		/// <summary>
		/// 请求点击回复
		/// </summary>
		public const string S_OPENREPLY = "sOpenReply";

		/// <summary>
		/// 返回回复
		/// </summary>
		public const string R_OPENREPLY = "rOpenReply";

		/// <summary>
		/// 请求提交反馈
		/// </summary>
		public const string S_SUBMITFB = "sSubmitFb";

		/// <summary>
		/// 返回提交反馈
		/// </summary>
		public const string R_SUBMITFB = "rSubmitFb";

		/// <summary>
		/// 请求查阅聊天记录
		/// </summary>
		public const string S_READREPLY = "sReadReply";

		/// <summary>
		/// 返回查阅聊天记录
		/// </summary>
		public const string R_READREPLY = "rReadReply";

		/// <summary>
		/// 请求删除记录
		/// </summary>
		public const string S_DELREPLY = "sDelReply";

		/// <summary>
		/// 返回删除请求
		/// </summary>
		public const string R_DELREPLY = "rDelReply";

		/// <summary>
		/// 有新回复时显示信封
		/// </summary>
		public const string NEWREPLY = "NewReply";

		/// <summary>
		/// 评价默认
		/// </summary>
		public const string S_ASSESS = "sAssess";

		/// <summary>
		/// 显示评价回复
		/// </summary>
		public const string R_ASSESS = "rAssess";
		#endregion

		#region 热更新

		/// <summary>
		/// 请求资源奖励状态
		/// </summary>
		public const string S_RESOURCE_REWARD_STATE = "sResourceRewardState";

		/// <summary>
		/// 返回资源奖励状态
		/// </summary>
		public const string R_RESOURCE_REWARD_STATE = "rResourceRewardState";

		/// <summary>
		/// 请求更新状态
		/// </summary>
		public const string S_RESOURCE_REWARD_GET = "sResourceRewardGet";

		/// <summary>
		/// 隐藏显示我的礼包图标
		/// </summary>
		public const string HIDE_DOWNLOAD_ICON = "HIDE_DOWNLOAD_ICON";

		/// <summary>
		/// 当前状态返回
		/// </summary>
		public const string R_UPDATE_STATE = "RupdateState";
		#endregion

		#region Announcement

		/// <summary>
		/// 请求公告
		/// </summary>
		public const string S_GETANNOUNCE = "sGetAnnouncement";

		/// <summary>
		/// 返回公告
		/// </summary>
		public const string R_GETANNOUNCE = "rGetAnnouncement";



		/// <summary>
		/// 请求公告 领取奖励
		/// </summary>
		public const string S_GET_ANNOUNCE_REWARD = "S_GET_ANNOUNCE_REWARD";

		/// <summary>
		/// 返回公告 领取奖励
		/// </summary>
		public const string R_GET_ANNOUNCE_REWARD = "R_GET_ANNOUNCE_REWARD";

		#endregion


		#region Area
		/// <summary>
		/// 请求查询神秘区域
		/// </summary>
		public const string S_GET_AREA_INFO = "sGetAreaInfo";

		/// <summary>
		/// 返回神秘之境
		/// </summary>
		public const string R_GET_AREA_INFO = "rGetAreaInfo";

		/// <summary>
		/// 关闭神秘区域
		/// </summary>
		public const string S_CLOSE_AREA = "sCloseArea";

		/// <summary>
		/// 请求获得消耗金币
		/// </summary>
		public const string S_GET_AREA_TIME_MONEY = "sGetAreaTimeMoney";

		/// <summary>
		/// 返回神秘之境消耗金币数兆
		/// </summary>
		public const string R_GET_AREA_TIME_MONEY = "rGetAreaTimeMoney";

		/// <summary>
		/// 请求开始时间
		/// </summary>
		public const string S_GET_AREA_TIME = "sGetAreaTime";

		/// <summary>
		/// 返回神秘之境
		/// </summary>
		public const string R_GET_AREA_TIME = "rGetAreaTime";

		/// <summary>
		/// 返回神秘之境最近杀人数
		/// </summary>
		public const string R_AREA_DOUBLE_KILL_INFO = "rAreaDoubleKillInfo";

		/// <summary>
		/// 请求战斗
		/// </summary>
		public const string S_FIGHT_AREA = "sFightArea";

		/// <summary>
		/// 请求领取奖励
		/// </summary>
		public const string S_GET_REWARD = "sAreaReward";

		/// <summary>
		/// 界面更新神秘区域信息
		/// </summary>
		public const string ON_UPDATE_AREA_DATA = "onUpdateAreaData";

		/// <summary>
		/// 请求神秘之境冷却时间
		/// </summary>
		public const string S_GET_AREA_COOL_TIME = "sGetAreaCoolTime";


		/// <summary>
		/// 返回神秘之境冷却时间
		/// </summary>
		public const string R_GET_AREA_COOL_TIME = "rGetAreaCoolTime";

		/// <summary>
		/// 神秘之境开始
		/// </summary>
		public const string R_AREA_BEGIN = "rAreaBegin";

		/// <summary>
		/// 前端请求命悬一线点击清除冷却时间
		/// </summary>
		public const string S_CLICK_CLEAR_COOLTIME = "'clickAreaClearCoolTime";

		/// <summary>
		/// 刷新主界面神秘之境图标
		/// </summary>
		public const string L_REFRESH_AREA_ICON_EFFECT = "lRefreshAreaMainIcon";

		#endregion

		#region 数伤
		/// <summary>
		/// 进入数章
		/// </summary>
		public const string S_ENTER_SHUSHAN = "sEnterShushan";

		/// <summary>
		/// 请求数伤界面boss数据
		/// </summary>
		public const string S_GET_SHUSHAN_BOSS_INFO = "sGetShushanBossInfo";

		/// <summary>
		/// 接收数伤界面boss数据
		/// </summary>
		public const string R_GET_SHUSHAN_BOSS_INFO = "rGetShushanBossInfo";

		/// <summary>
		/// 请求数伤记录
		/// </summary>
		public const string S_GET_VENDETTA_RECORD_INFO = "sGetVendettaRecordInfo";

		/// <summary>
		/// 返回数伤记录
		/// </summary>
		public const string R_GET_VENDETTA_RECORD_INFO = "rGetVendettaRecordInfo";
		#endregion

		#region 狂欢活动, feast
		/// <summary>
		/// 请求狂欢活动比例信息
		/// </summary>
		public const string S_GETACTIVITYRATE = "sGetActivityRate";

		/// <summary>
		/// 返回狂欢活动比例信息
		/// </summary>
		public const string R_GETCHARGEINFO = "rGetChargeInfo";

		/// <summary>
		/// 返回狂欢活动vip对应的加成
		/// </summary>
		public const string R_GETVIPINFO = "rGetVipInfo";

		/// <summary>
		/// 返回狂欢活动等级对应的加成
		/// </summary>
		public const string R_GETLEVELBACK = "rGetLevelBack";
		/// <summary>
		/// 返回狂欢活动战力对应的加成
		/// </summary>
		public const string R_GETFORCEBACK = "rGetForceBack";

		/// <summary>
		/// 返回狂欢活动宠物对应的加成
		/// </summary>
		public const string R_GETPETBACK = "rGetPetBack";

		/// <summary>
		/// 返回狂欢活动时装对应的加成
		/// </summary>
		public const string R_GETFASHIONBACK = "rGetFashionBack";

		/// <summary>
		/// 返回狂欢活动强化对应的加成
		/// </summary>
		public const string R_GETINTENSIFYBACK = "rGetIntensifyBack";

		/// <summary>
		/// 返回狂欢活动帮派对应的加成
		/// </summary>
		public const string R_GETFACTIONBACK = "rGetFactionBack";

		/// <summary>
		/// 返回狂欢活动战遥对应的加成
		/// </summary>
		public const string R_GETZHANYAOBACK = "rGetZhanYaoBack";

		/// <summary>
		/// 请求领取当前项的总奖励
		/// </summary>
		public const string S_GETAWARD = "sGetAward";

		/// <summary>
		/// 返回领取当前项的总奖励
		/// </summary>
		public const string R_GETAWARD = "rGetAward";

		/// <summary>
		/// 显示图标
		/// </summary>
		public const string SHOWICON = "ShowIcon";
		#endregion

		#region 限时折扣
		/// <summary>
		///请求折扣端口
		/// </summary>
		public const string S_GETDISCOUNTINFO = "sGetDiscountInfo";

		/// <summary>
		///返回折扣端口
		/// </summary>
		public const string R_GETDISCOUNTINFO = "rGetDiscountInfo";

		/// <summary>
		///请求购买折扣端口
		/// </summary>
		public const string S_BUYDISCOUNT = "sBuyDiscount";

		/// <summary>
		///返回购买折扣
		/// </summary>
		public const string R_BUYDISCOUNT = "rBuyDiscount";

		/// <summary>
		///前端增加关闭限时折扣按钮监听
		/// </summary>
		public const string NOTICE_CLOSE_SERVINGACTIVITY = "closeServingActivity";
		#endregion

		#region 连续充值
		/// <summary>
		///请求连续充值
		/// </summary>
		public const string SGETCHARGEINFO = "sGetChargeInfo";

		/// <summary>
		///返回连续充值
		/// </summary>
		public const string RGETCHARGEINFO = "rGetChargeInfo";

		/// <summary>
		///请求领取连续充值
		/// </summary>
		public const string SGETCHARGEAWARD = "sGetChargeAward";

		/// <summary>
		///返回领取连续充值
		/// </summary>
		public const string RGETCHARGEAWARD = "RGetChargeAward";

		/// <summary>
		///通知ui隐藏，或弹窗
		/// </summary>
		public const string CHARGESTATUE = "ChargeStatue";

		/// <summary>
		///接收后台主动推送连续充值
		/// </summary>
		public const string HASCHARGEAWARD = "HasChargeAward";


		/// <summary>
		///接收图标动画状态
		/// </summary>
		public const string L_REFLESH_CHARGE_STATUS = "L_RefleshChargeStatus";

		/// <summary>
		///刷新动画ui
		/// </summary>
		public const string L_REFLESH_CHARGE_UISTYLE = "L_RefleshChargeUIStyle";

		#endregion

		#region 封神抽奖
		/// <summary>
		///封神抽奖：关闭窗口
		/// </summary>
		public const string DR_L_CLOSE_WINDOW = "DRLCloseWindow";

		/// <summary>
		///封神抽奖：选择了元宝数量
		/// </summary>
		public const string DR_L_SELECT_INGOT_ITEM = "DRLSelectIngotItem";

		/// <summary>
		///封神抽奖：刷新进度条
		/// </summary>
		public const string DR_L_REFRESH_PROGRESS_BAR = "DRLRefreshProgressBar";

		/// <summary>
		///封神抽奖：请求领奖
		/// </summary>
		public const string DR_S_GET_REWARD_INFO= "DRSGetRewardInfo";

		/// <summary>
		///封神抽奖：请求领奖
		/// </summary>
		public const string DR_S_GET_REWARD = "DRSGetReward";


		/// <summary>
		///封神抽奖：返回领奖
		/// </summary>
		public const string DR_R_GET_REWARD = "DRRGetReward";

		/// <summary>
		///封神抽奖：图标处理
		/// </summary>
		public const string DR_L_ICON_HANDLE = "DRLIconHandle";
		#endregion
		
		#region 双倍活动

		/// <summary>
		///双倍活动请求
		/// </summary>
		public const string S_BUFF = "s_buff";

		/// <summary>
		///双倍活动返回
		/// </summary>
		public const string R_BUFF= "r_buff";

		/// <summary>
		/// 显示双倍奖励活动
		/// </summary>
		public const string SHOWREWARD = "showReward";
		#endregion

		#region 日常指引
		/// <summary>
		/// 刷新日常指引积分
		/// </summary>
		public const string L_REFRESH_DAILYTASK_INFO = "LRefreshDailyTaskInfo";

		/// <summary>
		/// 点击领取积分礼包
		/// </summary>
		public const string S_GET_DAILYTASK_REWARD = "SGetDailyTaskReward";

		/// <summary>
		/// 获得日常指引信息
		/// </summary>
		public const string S_GET_DAILYTASK_INFO = "SGetDailyTaskInfo";

		/// <summary>
		/// 活动开始，刷新左侧LOGO
		/// </summary>
		public const string L_REFRESH_DAILYTASK_ICON_EFFECT = "LRefreshDailyTaskIconEffect";

		/// <summary>
		/// 点击日常指引里的功能，跳转到其他界面
		/// </summary>
		public const string L_JUMP_OTHER_WINDOW_FROM_DAILYTASK = "LJumpOtherWindowFromDailyTask";
		#endregion


		#region 等级奖励

		/// <summary>
		/// 请求等级信息
		/// </summary>
		public const string S_GETLVAWARDINFO = "s_GetLvAwardInfo";

		/// <summary>
		///返回等级信息
		/// </summary>
		public const string R_GETLVAWARDINFO = "r_GetLvAwardInfo";

		/// <summary>
		/// 请求领取奖励
		/// </summary>
		public const string S_GETLVAWARD = "s_GetLvAward";

		/// <summary>
		/// 返回领取奖励
		/// </summary>
		public const string R_GETLVAWARD = "r_GetLvAward";

		/// <summary>
		/// 开放等级奖励图标
		/// </summary>
		public const string OPENLVAWARDICON = "OpenLvAwardIcon";
		#endregion

		#region 祭拜活动

		/// <summary>
		/// 请求祭拜球页面信息
		/// </summary>
		public const string S_SACRIFICE_BALL_INFO_REQ = "sSacrificeBallInfoReq";

		/// <summary>
		/// 返回祭拜球页面信息
		/// </summary>
		public const string R_SACRIFICE_BALL_INFO = "rSacrificeBallInfo";

		/// <summary>
		/// 请求祭拜页面入口按钮特效信息
		/// </summary>
		public const string S_SACRIFICE_RESULT_INFO_REQ = "sSacrificeResultInfoReq";

		/// <summary>
		/// 返回祭拜页面入口按钮特效信息
		/// </summary>
		public const string R_SACRIFICE_RESULT_INFO = "rSacrificeResultInfo";

		/// <summary>
		/// 显示祭拜活动入口按钮特效信息
		/// </summary>
		public const string L_SACRIFICE_ICON_EFFECT = "rSacrificeIconEffect";
		/// <summary>
		/// 祭拜活动开场动画通知
		/// </summary>
		public const string L_SACRIFICE_SHOW_UI_EFFECT = "lSacrificeShowUIEffect";
		#endregion

		#region 聚元宝
		/// <summary>
		///发送请求聚元宝数据
		/// </summary>
		public const string S_GETWEALTHYINFO = "s_GetWealthyInfo";
		/// <summary>
		///发送关闭聚元宝的请求
		/// </summary>
		public const string S_CLOSEWEALTHY = "s_CloseWealthy";
		/// <summary>
		///返回聚元宝的请求
		/// </summary>
		public const string R_GETWEALTHYINFO = "r_GetWealthyInfo";
		/// <summary>
		///返回新的聚元宝请求
		/// </summary>
		public const string R_NEWWEALTHYINFO = "r_NewWealthyInfo";
		/// <summary>
		///主界面通知特效播放
		/// </summary>
		public const string PLAYJYZBEFFECT = "PlayJyzbEffect";
		/// <summary>
		///附件检查是否开启聚元宝
		/// </summary>
		public const string ISOPENWEALTHY = "IsOpenWealthy"; 
		#endregion
		
		#region 弥天（匡扶汉室）
		#region 投票
		/// <summary>
		/// The voting keys below use "s_"/"r_" prefixes in their values and mixed-case constant
		/// names.
		/// </summary>
		public const string S_GetVotePanelInfo = "s_GetVotePanelInfo";
		/// <summary>
		/// Reply for S_GetVotePanelInfo.
		/// </summary>
		public const string R_GetVotePanelInfo = "r_GetVotePanelInfo";
		/// <summary>
		/// Vote request with no reply key in this table.
		/// </summary>
		public const string S_Vote = "s_Vote";
		/// <summary>
		/// The constant name capitalises "WelKin" while the value uses "Welkin". Matching is
		/// case-sensitive, so only the value counts.
		/// </summary>
		public const string S_EnterTowardsWelKin = "s_EnterTowardsWelkin";
		/// <summary>
		/// Request for the rank list, paired with R_GetWelkinRankInfo.
		/// </summary>
		public const string S_GetWelkinRankInfo = "s_GetWelkinRankInfo";
		/// <summary>
		/// Reply for S_GetWelkinRankInfo.
		/// </summary>
		public const string R_GetWelkinRankInfo = "r_GetWelkinRankInfo";
		/// <summary>
		/// 显示状态
		/// </summary>
		public const string TowardsWelkinWatchingStatue = "TowardsWelkinWatchingStatue";
		/// <summary>
		/// 是否邀请观摩
		/// </summary>
		public const string S_ASKWATCH = "s_AskWatch";

		#endregion

		#region 弥天天时判断
		/// <summary>
		/// Local time-check signals for this event. Each value repeats its constant name.
		/// </summary>
		public const string TWTimeNotices = "TWTimeNotices";
		/// <summary>
		/// Local signal for leaving the dungeon.
		/// </summary>
		public const string ExitFubenTw = "ExitFubenTw";
		/// <summary>
		/// Local signal raised when the activity cannot be opened.
		/// </summary>
		public const string CantOpenActivity = "CantOpenActivity";
		/// <summary>
		/// Local signal to show the info panel. The value's casing ("ShowTWInfoPanel") differs from
		/// the constant name.
		/// </summary>
		public const string SHOWTWINFOPANEL = "ShowTWInfoPanel";
		#endregion
		#region 镖车护送
		/// <summary>
		/// 发送车子的code
		/// </summary>
		public const string S_FE_CHOOSE_CAR = "s_FEChooseCar";

		/// <summary>
		/// 回复验证是否有拉车
		/// </summary>
		public const string R_FE_CHOOSE_CAR = "r_FEChooseCar";

		/// <summary>
		///发送请求车子信息
		/// </summary>
		public const string S_FE_CAR_INFO = "s_FECarInfo";

		/// <summary>
		///返回车子信息
		/// </summary>
		public const string R_FE_CAR_INFO = "r_FECarInfo";

		/// <summary>
		///发送进入镖车护送活动
		/// </summary>
		public const string S_FACTION_EXPRESS_ENTER = "s_FactionExpressEnter";

		/// <summary>
		///返回进入镖车护送活动
		/// </summary>
		public const string R_FACTION_EXPRESS_ENTER = "r_FactionExpressEnter";

		/// <summary>
		///发送镖车护送排行
		/// </summary>
		public const string S_FE_RANK_INFO = "s_FERankInfo";

		/// <summary>
		///返回镖车护送排行
		/// </summary>
		public const string R_FE_RANK_INFO = "r_FERankInfo";

		/// <summary>
		///发送请求镖车护送车辆所在位置
		/// </summary>
		public const string S_FE_CAR_POSITION_INFO = "s_FECarPositionInfo";

		/// <summary>
		///发送请求镖车护送车辆所在位置
		/// </summary>
		public const string R_FE_CAR_POSITION_INFO = "r_FECarPositionInfo";

		/// <summary>
		///发送自己找车发送请求当前车辆移动位置
		/// </summary>
		public const string S_FE_CAR_POSITION = "s_FECarPosition";

		/// <summary>
		/// 发送自己找车发送请求当前车辆移动位置
		/// </summary>
		public const string R_FE_CAR_POSITION = "r_FECarPosition";
		#endregion
		#endregion

		#region 翅膀
		/// <summary>
		/// 请求翅膀数据
		/// </summary>
		public const string S_GETWINGINFO = "S_GetWingInfo";

		/// <summary>
		/// 返回翅膀数据
		/// </summary>
		public const string R_GETWINGINFO = "R_GetWingInfo";

		/// <summary>
		/// 请求翅膀升级
		/// </summary>
		public const string S_LVLUPWING = "S_LvlUpWing";

		/// <summary>
		/// 返回翅膀升级
		/// </summary>
		public const string R_LVLUPWING = "R_LvlUpWing";

		/// <summary>
		/// 请求翅膀更改
		/// </summary>
		public const string S_CHANGEWING = "S_ChangeWing";

		/// <summary>
		/// 返回翅膀更改
		/// </summary>
		public const string R_CHANGEWING = "R_ChangeWing";

		/// <summary>
		/// 更新翅膀
		/// </summary>
		public const string UPADTEWING = "UpdateWing";

		/// <summary>
		/// 播放技能特效
		/// </summary>
		public const string OnWingSkill = "OnWingSkill";

		#endregion

		#region 基金活动
		/// <summary>
		/// 请求购买基金
		/// </summary>
		public const string S_FUND_BUY = "S_FundBuy";
		/// <summary>
		/// 领取基金奖励
		/// </summary>
		public const string S_FUND_GET_AWARD = "S_FundGetAward";
		/// <summary>
		/// 查询基金信息
		/// </summary>
		public const string S_FUND_INFORMATION = "S_FundInformation";
		/// <summary>
		/// 返回基金信息
		/// </summary>
		public const string R_FUND_INFORMATION = "R_FundInformation";
		/// <summary>
		/// 客户端显示图标特效
		/// </summary>
		public const string L_FUND_SHOW_ICON_EFFECT = "L_FundShowIconEffect";
		#endregion

		#region 飞升系统
		/// <summary>
		/// 请求飞升信息
		/// </summary>
		public const string S_FLY_UP_INFO = "sFlyUpInfo";

		/// <summary>
		/// 返回飞升信息
		/// </summary>
		public const string R_FLY_UP_INFO = "rFlyUpInfo";

		/// <summary>
		/// 请求飞升
		/// </summary>
		public const string S_FLY_UP = "sFlyUp";
		#endregion

		#region 累计充值
		/// <summary>
		/// 请求累计充值领取信息
		/// </summary>
		public const string S_ACCRUAL_RECHARGE = "sAccrualRecharge";

		/// <summary>
		/// 推送累计充值领取状态
		/// </summary>
		public const string UPDATE_RECHARGE_STATE = "updateRechargeState";
		#endregion

		#region 疯狂抢购

		/// <summary>
		/// 请求疯狂抢购信息，日期
		/// </summary>
		public const string S_PANIC_INFO = "sPanicInfo";

		/// <summary>
		/// Reply for S_PANIC_INFO.
		/// </summary>
		public const string R_PANIC_INFO = "rPanicInfo";

		/// <summary>
		/// 请求疯狂抢购
		/// </summary>
		public const string S_PANIC_BUY = "sPanicBuy";

		#endregion


		#region 全民福利

		/// <summary>
		/// 请求全民福利
		/// </summary>
		public const string S_GET_SERVER_FLAG = "sGetServerFlag";

		/// <summary>
		/// 返回全民福利
		/// </summary>
		public const string R_GET_SERVER_FLAG = "rGetServerFlag";

		#endregion

		#region 奇幻活动
		/// <summary>
		/// 奇幻活动：请求奇幻活动信息
		/// </summary>
		public const string S_GET_WONDERACTIVITY_INFO = "S_GetWonderActivityInfo";

		/// <summary>
		///  奇幻活动： 返回奇幻活动信息
		/// </summary>
		public const string L_REFLESH_WONDERACTIVITY_PANEL = "L_RefleshWonderActivityPanel";

		/// <summary>
		///  奇幻活动：请求领取奇幻奖励
		/// </summary>
		public const string S_GET_WONDERACTIVITY_AWARD = "S_GetWonderAcitvityAward";

		/// <summary>
		///  奇幻活动：返回奇幻活动状态
		/// </summary>
		public const string L_REFLESH_WONDERACTIVITY_ICON = "L_RefleshWonderActivityIcon";

		#endregion

		#region 争伏神城

		/// <summary>
		///  发送进入争伏神城
		/// </summary>
		public const string S_ENTERTOPWAR = "sEnterTopWar";

		/// <summary>
		///  返回进入争伏神城
		/// </summary>
		public const string R_ENTERTOPWAR = "rEnterTopWar";

		/// <summary>
		///  发送请求争伏神城活动奖励信息
		/// </summary>
		public const string S_GETTOPWARINFO = "sGetTopWarInfo";

		/// <summary>
		///  返回争伏神城活动奖励信息
		/// </summary>
		public const string R_GETTOPWARINFO = "rGetTopWarInfo";

		/// <summary>
		///  请求争伏神城活动排行
		/// </summary>
		public const string S_GETTOPEWARRANK = "sGetTopWarRank";

		/// <summary>
		///  返回争伏神城活动排行
		/// </summary>
		public const string R_GETTOPEWARRANK = "rGetTopWarRank";

		/// <summary>
		///  发送退出争伏神城
		/// </summary>
		public const string S_EXITTOPWAR = "sExitTopWar";

		/// <summary>
		///  返回退出争伏神城
		/// </summary>
		public const string R_EXITTOPWAR = "rExitTopWar";
		/// <summary>
		/// 更新信息
		/// </summary>
		public const string READGONEXT = "ReadGoNext";
		/// <summary>
		/// 更新信息
		/// </summary>
		public const string BACKLAST = "BackLast";
		#endregion

		#region 巅峰之战
		/// <summary>
		/// 巅峰之战：请求报名厮杀
		/// </summary>
		public const string S_PEAK_ENROLL = "sPeakEnroll";

		/// <summary>
		/// 巅峰之战：请求进入服务器厮杀
		/// </summary>
		public const string S_PEAK_ENTER = "sPeakEnter";

		/// <summary>
		/// 巅峰之战：创建队伍
		/// </summary>
		public const string S_PEAK_CREATE_TEAM = "sPeakCreateTeam";

		/// <summary>
		/// 巅峰之战：请求队伍信息
		/// </summary>
		public const string S_PEAK_TEAM_INFO = "sPeakTeamInfo";

		/// <summary>
		/// 巅峰之战：请求队伍信息
		/// </summary>
		public const string R_PEAK_TEAM_INFO = "rPeakTeamInfo";

		/// <summary>
		/// 巅峰之战：我的队伍信息
		/// </summary>
		public const string S_PEAK_MY_TEAM_INFO = "sPeakMyTeamInfo";

		/// <summary>
		/// 巅峰之战：我的队伍信息
		/// </summary>
		public const string R_PEAK_MY_TEAM_INFO = "rPeakMyTeamInfo";

		/// <summary>
		/// 巅峰之战：请求队伍列表
		/// </summary>
		public const string S_PEAK_TEAM_LIST = "sPeakTeamList";
		/// <summary>
		/// 巅峰之战：请求队伍列表
		/// </summary>
		public const string R_PEAK_TEAM_LIST = "rPeakTeamList";
		/// <summary>
		/// 巅峰之战：请求加入队伍
		/// </summary>
		public const string S_PEAK_JOIN_TEAM = "sPeakJoinTeam";
		/// <summary>
		/// 巅峰之战：请求加入队伍
		/// </summary>
		public const string R_PEAK_JOIN_TEAM = "rPeakJoinTeam";
		/// <summary>
		/// 巅峰之战：申请列表
		/// </summary>
		public const string S_PEAK_REQUEST_LIST = "sPeakRequestList";
		/// <summary>
		/// 巅峰之战：申请列表
		/// </summary>
		public const string R_PEAK_REQUEST_LIST = "rPeakRequestList";
		/// <summary>
		/// 巅峰之战：请求响应
		/// </summary>
		public const string S_PEAK_RESPONSE_REQUEST = "rPeakResponseRequest";
		/// <summary>
		/// 巅峰之战：分配队员
		/// </summary>
		public const string S_PEAK_ASSIGN_TEAMER = "sPeakAssignTeamer";
		/// <summary>
		/// 巅峰之战：踢出队伍
		/// </summary>
		public const string S_PEAK_KICKED_TEAM = "sPeakKickedTeam";
		/// <summary>
		/// 巅峰之战：计时
		/// </summary>
		public const string S_PEAK_DIVISION_INFO = "sPeakDivisionInfo";
		/// <summary>
		/// 巅峰之战：计时
		/// </summary>
		public const string R_PEAK_DIVISION_INFO = "rPeakDivisionInfo";
		/// <summary>
		/// 巅峰之战：邀请加入战队
		/// </summary>
		public const string S_PEAK_INVITE = "sPeakInvite";
		/// <summary>
		/// 巅峰之战：响应好友邀请
		/// </summary>
		public const string S_PEAK_RESPONSE_INVITE= "sPeakResponseInvite";
		/// <summary>
		/// 巅峰之战：解散队伍
		/// </summary>
		public const string S_PEAK_DISSOLUTION_TEAM = "sPeakDissolutionTeam";
		/// <summary>
		/// 巅峰之战：退出队伍
		/// </summary>
		public const string S_PEAK_EXIT_TEAM = "sPeakExitTeam";
		/// <summary>
		/// 巅峰之战：竞价列表
		/// </summary>
		public const string S_PEAK_BID_LIST = "sPeakBidList";
		/// <summary>
		/// 巅峰之战：竞价列表
		/// </summary>
		public const string R_PEAK_BID_LIST = "rPeakBidList";
		/// <summary>
		/// 巅峰之战：竞价
		/// </summary>
		public const string S_PEAK_BID = "sPeakBid";
		/// <summary>
		/// 巅峰之战：我的竞价信息
		/// </summary>
		public const string S_PEAK_MY_BID_INFO = "sPeakMyBidInfo";
		/// <summary>
		/// 巅峰之战：我的竞价信息
		/// </summary>
		public const string R_PEAK_MY_BID_INFO = "rPeakMyBidInfo";
		/// <summary>
		/// 巅峰之战：战斗结果
		/// </summary>
		public const string S_PEAK_COMBAT_RESULT = "sPeakCombatResult";
		/// <summary>
		/// 巅峰之战：战斗结果
		/// </summary>
		public const string R_PEAK_COMBAT_RESULT = "rPeakCombatResult";
		/// <summary>
		/// 巅峰之战：我的战况记录
		/// </summary>
		public const string S_PEAK_MY_RECORD= "sPeakMyRecord";
		/// <summary>
		/// 巅峰之战：我的战况记录
		/// </summary>
		public const string R_PEAK_MY_RECORD= "rPeakMyRecord";
		/// <summary>
		/// 巅峰之战：出线方案列表
		/// </summary>
		public const string S_PEAK_VS_SCHEME_LIST= "sPeakVsSchemeList";
		/// <summary>
		/// 巅峰之战：出线方案列表
		/// </summary>
		public const string R_PEAK_VS_SCHEME_LIST= "rPeakVsSchemeList";
		/// <summary>
		/// 巅峰之战：剩余报名轮数
		/// </summary>
		public const string S_PEAK_BID_TURNS= "sPeakBidTurns";
		/// <summary>
		/// 巅峰之战：积分排行
		/// </summary>
		public const string S_PEAK_WORTH_RANK = "sPeakWorthRank";
		/// <summary>
		/// 巅峰之战：积分排行
		/// </summary>
		public const string R_PEAK_WORTH_RANK = "rPeakWorthRank";
		/// <summary>
		/// 巅峰之战：巅峰等待区请求
		/// </summary>
		public const string S_PEAK_WAIT_SCENE = "sPeakWaitScene";
		#endregion

		#region 美缘
		#region 自运镖
		/// <summary>
		/// 进入自运镖界面
		/// </summary>
		public const string S_ENTERSELFDELIVERY = "sEnterSelfDelivery";

		/// <summary>
		/// 接收自运镖进度
		/// </summary>
		public const string S_STARTDELIVERY = "s_StartDelivery";
        /// <summary>
        /// 请求车辆选择
        /// </summary>
        public const string S_OPENCARCHOOSEWIN = "s_OpenCarChooseWin";
        /// <summary>
        /// 反应车辆选择
        /// </summary>
        public const string R_OPENCARCHOOSEWIN = "r_OpenCarChooseWin";
		/// <summary>
		/// 请求提前完成
		/// </summary>
		public const string EndingDelivery = "EndingDelivery";
		#endregion

		#region 鲜花
		/// <summary>
		/// 发送赠送鲜花
		/// </summary>
		public const string S_GIVE_FLOWER = "sGiveFlower";
		#endregion

		#region 许愿
		/// <summary>
		/// 发送许愿邀请
		/// </summary>
		public const string S_REQUEST_MARRY = "sRequestMarry";

		/// <summary>
		/// 发送许愿
		/// </summary>
		public const string S_REQUEST_PRAYER = "sRequestPrayer";

		/// <summary>
		/// 发送响应许愿邀请
		/// </summary>
		public const string S_RESPONSE_MARRY = "sResponseMarry";

		/// <summary>
		/// 发送界面情况
		/// </summary>
		public const string S_REQUEST_MARRY_TYPE = "sRequestMarryType";
		#endregion

		#region 姻缘

		/// <summary>
		/// 请求姻缘信息
		/// </summary>
		public const string S_JIEYUAN_INFO = "sJieYuanInfo";

		/// <summary>
		/// 返回姻缘信息
		/// </summary>
		public const string R_JIEYUAN_INFO = "rJieYuanInfo";
		#region 回忆墙

		/// <summary>
		/// 请求回忆墙信息
		/// </summary>
		public const string S_MEMORY_INFO = "sMemoryInfo";

		/// <summary>
		/// 返回回忆墙信息
		/// </summary>
		public const string R_MEMORY_INFO = "rMemoryInfo";
		#endregion

		#region 夫妻菜单

		/// <summary>
		/// 发送请求夫妻菜单
		/// </summary>
		public const string S_COUPLE_MENU = "sCoupleMenu";

		/// <summary>
		/// 接收请求夫妻菜单
		/// </summary>
		public const string R_COUPLE_MENU = "rCoupleMenu";
		#endregion

		#region 姻缘许愿

		/// <summary>
		/// 发送请求姻缘许愿墙
		/// </summary>
		public const string S_WISH_INFO = "sWishInfo";

		/// <summary>
		/// 接收请求姻缘许愿墙
		/// </summary>
		public const string R_WISH_INFO = "rWishInfo";

		/// <summary>
		/// 发送编辑许愿墙信息
		/// </summary>
		public const string S_EDIT_WISH = "sEditWish";

		/// <summary>
		/// 接受编辑许愿墙信息
		/// </summary>
		public const string R_EDIT_WISH = "rEditWish";
		#endregion

		#region 离婚

		/// <summary>
		/// 发送离婚请求
		/// </summary>
		public const string S_DIVORCE = "sDivorce";

		/// <summary>
		/// 接受离婚请求
		/// </summary>
		public const string R_DIVORCE = "rDivorce";
		#endregion

		#region 升级定情信物

		/// <summary>
		/// 发送请求升级定情信物
		/// </summary>
		public const string S_UPGRADE_KEEPSAKE = "sUpgradeKeepsake";

		/// <summary>
		/// 接受请求升级定情信物
		/// </summary>
		public const string R_UPGRADE_KEEPSAKE = "rUpgradeKeepsake";
		#endregion

		#region 修复姻缘

		/// <summary>
		/// 发送请求修复姻缘
		/// </summary>
		public const string S_MEND_MARRY = "sMendMarry";

		/// <summary>
		/// 接收请求修复姻缘
		/// </summary>
		public const string R_MEND_MARRY = "rMendMarry";
		#endregion
		#endregion
		#endregion

		#region 合成物品
		/// <summary>
		/// 发送请求合成界面
		/// </summary>
		public const string S_GETCOMPOUNDINFO = "sGetCompoundInfo";

		/// <summary>
		/// 接收请求合成界面
		/// </summary>
		public const string R_GETCOMPOUNDINFO = "rGetCompoundInfo";

		/// <summary>
		/// 发送请求合成物品
		/// </summary>
		public const string S_COMPOUNDITEM = "sCompoundItem";

		/// <summary>
		/// 接收请求合成物品
		/// </summary>
		public const string R_COMPOUNDITEM = "rCompoundItem";

		/// <summary>
		/// 选中合成物品
		/// </summary>
		public const string CompoundItemClick = "CompoundItemClick";
		#endregion

		#region 兑换相关

		#region 转生
		/// <summary>
		/// 进入主界面判断
		/// </summary>
		public const string S_ENTERCHANGELIFE = "sEnterChangeLife";

		/// <summary>
		/// 按转生按钮
		/// </summary>
		public const string S_DOCHANGELIFE = "sDoChangeLife";
		#endregion

		#region 兑换
		/// <summary>
		/// 进入兑换市场
		/// </summary>
		public const string S_ENTEREXCHANGE = "sEnterExchange";

		/// <summary>
		/// 执行兑换
		/// </summary>
		public const string S_DOEXCHANGE = "sDoExchange";
		#endregion

		#region 其他兑换
		/// <summary>
		/// 快速购买
		/// </summary>
		public const string S_QUICK_BUY = "sQuickBuy";
		#endregion

		#region  Receive
		/// <summary>
		/// 返回进入转生
		/// </summary>
		public const string R_ENTERCHANGELIFE = "rEnterChangeLife";

		/// <summary>
		///返回执行转生
		/// </summary>
		public const string R_DOCHANGELIFE = "rDoChangeLife";

		/// <summary>
		/// 返回进入兑换
		/// </summary>
		public const string R_ENTEREXCHANGE = "rEnterExchange";

		/// <summary>
		/// 返回执行兑换
		/// </summary>
		public const string R_DOEXCHANGE = "rDoExchange";

		/// <summary>
		/// 返回快速购买
		/// </summary>
		public const string R_QUICK_BUY = "rQuickBuy";
		#endregion
		#endregion

		#region 异兽活动Boss相关

		/// <summary>
		/// 请求Boss数据
		/// </summary>
		public const string S_BOSSDATA = "sBossData";
		/// <summary>
		/// 返回Boss数据
		/// </summary>
		public const string R_BOSSDATA = "rBossData";

		/// <summary>
		/// 请求进入Boss界面
		/// </summary>
		public const string S_EnterBossPage = "sEnterBossPage";
		/// <summary>
		/// 返回Boss数据
		/// </summary>
		public const string R_EnterBossPage = "rEnterBossPage";


		/// <summary>
		/// 请求进入他杀界面
		/// </summary>
		public const string S_EnterOtherPage = "sEnterOtherPage";
		/// <summary>
		/// 返回Boss数据
		/// </summary>
		public const string R_EnterOtherPage = "rEnterOtherPage";


		/// <summary>
		///  刷新Boss界面
		/// </summary>
		public const string S_RefreshPage = "sRefreshPage";
		/// <summary>
		///  返回刷新Boss界面
		/// </summary>
		public const string R_RefreshPage = "rRefreshPage";


		/// <summary>
		/// 进入场景
		/// </summary>
		public const string S_EnterScene = "sEnterScene";
		/// <summary>
		/// 进入场景r
		/// </summary>
		public const string R_EnterScene = "rEnterScene";



		/// <summary>
		/// 开启或解散面板
		/// </summary>
		public const string S_CreatePanel = "sCreatePanel";
		/// <summary>
		/// 开启或解散面板
		/// </summary>
		public const string R_CreatePanel = "rCreatePanel";

		/// <summary>
		/// 设置按钮状态
		/// </summary>
		public const string S_OwnerPanl = "sOwnerPanel";
		/// <summary>
		/// 设置模型
		/// </summary>
		public const string SHOW_BOSS_MODEL = "showBossModel";
		#endregion

		#region 仓库

		#region 请求部分
		/// <summary>
		/// 获取仓库列表
		/// </summary>
		public const string S_WAREHOUSE_INFO = "sWarehouseInfo";

		/// <summary>
		/// 放入密仓
		/// </summary>
		public const string S_PUT_IN_WAREHOUSE = "sPutInWarehouse";

		/// <summary>
		/// 整理密仓
		/// </summary>
		public const string S_SORT_WAREHOUSE = "sSortWarehouse";

		/// <summary>
		/// 开启/解锁格子
		/// </summary>
		public const string S_ENABLE_WAREHOUSE = "sEnableWarehouse";

		/// <summary>
		/// 取出仓库
		/// </summary>
		public const string S_TAKE_OUT_WAREHOUSE = "sTakeOutWarehouse";

		/// <summary>
		/// 初始化
		/// </summary>
		public const string WAREHOUSE_ITEM_INIT_FINISH = "warehouseItemInitFinish";

		#endregion 获取部分

		#region 接收班级
		/// <summary>
		/// 密仓接收
		/// </summary> 
		public const string R_WAREHOUSE_INFO = "rWarehouseInfo";

		/// <summary>
		/// 密仓放入物品
		/// </summary>
		public const string R_PUT_IN_WAREHOUSE = "rPutInWarehouse";

		/// <summary>
		/// 整理密仓
		/// </summary>
		public const string R_SORT_WAREHOUSE = "rSortWarehouse";

		/// <summary>
		/// 开启/解锁格子
		/// </summary>
		public const string R_ENABLE_WAREHOUSE = "rEnableWarehouse";

		/// <summary>
		/// 取出仓库
		/// </summary>
		public const string R_TAKE_OUT_WAREHOUSE = "rTakeOutWarehouse";

		#endregion
		#endregion

		#region 藏宝密仓

		#region 请求部分

		/// <summary>
		/// 请求藏宝图抽奖面板内容
		/// </summary>
		public const string S_TREASURE_PANEL_INFO = "sTreasurePanelInfo";

		/// <summary>
		/// 请求中奖记录
		/// </summary>
		public const string S_TREASURE_RECORD = "sTreasureRecord";

		/// <summary>
		/// 一次捞宝
		/// </summary>
		public const string S_DRAW_ONCE = "sDrawOnce";

		/// <summary>
		/// 十次
		/// </summary>
		public const string S_DRAW_TEN_TIMES = "sDrawTenTimes";
		
		#endregion 请求部分

		#region 接受部分
		/// <summary>
		/// 接收藏宝图信息
		/// </summary>
		public const string R_TREASURE_PANEL_INFO = "rTreasurePanelInfo";

		/// <summary>
		/// 接收中奖记录
		/// </summary>
		public const string R_TREASURE_RECORD = "rTreasureRecord";

		/// <summary>
		/// 一次捞宝
		/// </summary>
		public const string R_DRAW_ONCE = "rDrawOnce";

		/// <summary>
		/// 十次
		/// </summary>
		public const string R_DRAW_TEN_TIMES = "rDrawTenTimes";
		#endregion 


		/// <summary>
		/// 五十次
		/// </summary>
		public const string S_DRAW_FIFTY_TIMES = "sDrawFiftyTimes";
		/// <summary>
		/// Reply for S_DRAW_FIFTY_TIMES. Its value starts with an upper-case "R", unlike the
		/// request, so a listener written as "rDrawFiftyTimes" never matches.
		/// </summary>
		public const string R_DRAW_FIFTY_TIMES = "RDrawFiftyTimes";

		/// <summary>
		/// 打开面板特效
		/// </summary>
		public const string S_OPEN_TREASURE = "sOpenTreasure";

		/// <summary>
		/// 关闭面板特效
		/// </summary>
		public const string S_Close_TREASURE = "sCloseTreasure";

		/// <summary>
		/// 免费捞宝
		/// </summary>
		public const string S_FREE_DRAW = "sFreeDraw";

		/// <summary>
		/// 免费捞宝剩余时间
		/// </summary>
		public const string A_FREE_DRAW_LEFT_TIME = "aFreeDrawLeftTime";
		#endregion

		#region 藏宝格
		/// <summary>
		/// 藏宝格 返回藏宝格信息
		/// </summary>
		public const string S_TREASURE_STOCK_INFO = "sTreasureStockInfo";
		/// <summary>
		/// 客户端 藏宝格整理
		/// </summary>
		public const string SORT_TREASURE_STOCK = "sortTreasureStock";
		/// <summary>
		/// 藏宝格 捡出
		/// </summary>
		public const string S_TAKE_OUT_TREASURE_STOCK = "sTakeOutTreasureStock";


		#endregion

		#region 修炼场
		/// <summary>
		/// 请求云功
		/// </summary>
		public const string S_YUNGONG = "sYungong";

		/// <summary>
		/// 请求内力
		/// </summary>
		public const string S_DIRECT = "sDirect";

		/// <summary>
		/// 请求手功1，2
		/// </summary>
		public const string S_SHOUGONG = "sShougong";

		/// <summary>
		/// 请求仙气兑换
		/// </summary>
		public const string S_XIANQI_EXCHANGE = "sXianqiExchange";

		/// <summary>
		/// 请求进入修炼场显示面板
		/// </summary>
		public const string S_TRAINING_INFO = "sTrainingInfo";

		/// <summary>
		/// 返回云功
		/// </summary>
		public const string R_YUNGONG = "rYungong";

		/// <summary>
		/// 返回手功1，2
		/// </summary>
		public const string R_SHOUGONG = "rShougong";

		/// <summary>
		/// 返回进入修炼场显示面板
		/// </summary>
		public const string R_TRAINING_INFO = "rTrainingInfo";

		/// <summary>
		/// 返回仙气兑换
		/// </summary>
		public const string R_XIANQI_EXCHANGE = "rXianqiExchange";
		#endregion

		#region 守城令
		/// <summary>
		/// 请求进入守城令
		/// </summary>
		public const string S_ENTER_FACTION_SIEGE = "sEnterFactionSiege";

		/// <summary>
		/// 返回守城令面板信息
		/// </summary>
		public const string R_ENTER_FACTION_SIEGE = "rEnterFactionSiege";

		/// <summary>
		/// 请求守城令商店面板信息
		/// </summary>
		public const string S_GET_FACTION_SIEGE_STORE_INFO = "sGetFactionSiegeStoreInfo";

		/// <summary>
		/// 返回守城令商店面板信息
		/// </summary>
		public const string R_GET_FACTION_SIEGE_STORE_INFO = "rGetFactionSiegeStoreInfo";

		/// <summary>
		/// 请求守城令任务面板信息
		/// </summary>
		public const string S_GET_FACTION_SIEGE_ACTIVE_INFO = "sGetFactionSiegeActiveInfo";

		/// <summary>
		/// 返回守城令任务面板信息
		/// </summary>
		public const string R_GET_FACTION_SIEGE_ACTIVE_INFO = "rGetFactionSiegeActiveInfo";

		/// <summary>
		/// 请求提现面板信息
		/// </summary>
		public const string S_GET_FACTION_SIEGE_APPLY = "sGetFactionSiegeApply";

		/// <summary>
		/// 返回提现面板信息
		/// </summary>
		public const string R_GET_FACTION_SIEGE_APPLY = "rGetFactionSiegeApply";

		/// <summary>
		/// 请求一键提现
		/// </summary>
		public const string S_PROCLAIM_SIEGE = "sProclaimSiege";

		/// <summary>
		/// 返回一键提现结果
		/// </summary>
		public const string R_PROCLAIM_SIEGE = "rProclaimSiege";

		/// <summary>
		/// 守城令返回任务信息
		/// </summary>
		public const string FACTION_SIEGE_ACTION_PANEL_INFO = "FactionSiegeActionPanelInfo";

		/// <summary>
		/// 请求购买
		/// </summary>
		public const string S_FACTION_SIEGE_BUY = "sFactionSiegeBuy";

		/// <summary>
		/// 返回购买
		/// </summary>
		public const string R_FACTION_SIEGE_BUY = "rFactionSiegeBuy";

		#endregion

		#region 其它请求部分
		/// <summary>
		/// 返回是否膜拜
		/// </summary>
		public const string S_RESPECT_STATU = "rRespectStatu";

		/// <summary>
		/// 返回商品数据
		/// </summary>
		public const string R_ITEM_DATA = "rItemData";

		/// <summary>
		/// Player model reply key with no matching request in this table.
		/// </summary>
		public const string R_PlayerModel = "rPlayerModel";
		#endregion

		#region 帮派仓部分

		#region 请求


		/// <summary>
		/// 请求帮派仓数据
		/// </summary>
		public const string S_GET_FACTION_WAREHOUSE_INFO = "sGetFactionWarehouseInfo";

		/// <summary>
		/// 请求申请物品列表
		/// </summary>
		public const string S_GET_APPLY_GOODS_LIST = "sGetAskForGoodsList";

		/// <summary>
		/// 请求整理帮派仓
		/// </summary>
		public const string S_SORT_FACTION_WAREHOUSE = "sSortFactionWarehouse";

		/// <summary>
		/// 请求放入物品
		/// </summary>
		public const string S_PUT_IN_FACTION_WAREHOUSE = "sPutInFactionWarehouse";

		/// <summary>
		/// 请求取出物品
		/// </summary>
		public const string S_TAKE_OUT_FACTION_WAREHOUSE = "sTakeOutFactionWarehouse";

		/// <summary>
		/// 请求审核申请物品
		/// </summary>
		public const string S_CHECK_APPLY_GOODS = "sApplyGoods";

		/// <summary>
		/// 请求获取帮派仓记录
		/// </summary>
		public const string S_GET_FACTION_WAREHOUSE_RECORDS = "sGetFactionWarehouseRecords";

		/// <summary>
		/// 请求开启 / 解锁
		/// </summary>
		public const string S_OPEN_FACTION_WAREHOUSE = "sOpenFactionWarehouse";

		#endregion

		#region 接收

		/// <summary>
		/// 关闭帮派仓
		/// </summary>
		public const string S_CLOSE_FACTION_WARESHOUE = "sCloseFactionWarehouse";

		/// <summary>
		/// 接收帮派仓数据
		/// </summary>
		public const string R_GET_FACTION_WAREHOUSE_INFO = "rGetFactionWarehouseInfo";

		/// <summary>
		/// 接收申请物品列表
		/// </summary>
		public const string R_GET_APPLY_GOODS_LIST = "rGetAskForGoodsList";

		/// <summary>
		/// 接收整理帮派仓
		/// </summary>
		public const string R_SORT_FACTION_WAREHOUSE = "rSortFactionWarehouse";

		/// <summary>
		/// 接收放入物品
		/// </summary>
		public const string R_PUT_IN_FACTION_WAREHOUSE = "rPutInFactionWarehouse";

		/// <summary>
		/// 接收取出物品
		/// </summary>
		public const string R_TAKE_OUT_FACTION_WAREHOUSE = "rTakeOutFactionWarehouse";

		/// <summary>
		/// 接收审核申请物品
		/// </summary>
		public const string R_CHECK_APPLY_GOODS = "rApplyGoods";

		/// <summary>
		/// 接收获取帮派仓记录
		/// </summary>
		public const string R_GET_FACTION_WAREHOUSE_RECORDS = "rGetFactionWarehouseRecords";

		#endregion

		#endregion

		#region 宫中礼
		/// <summary>
		/// 宫中礼：请求开启活动
		/// </summary>
		public const string S_OPEN_ACTIVITY = "sOpenActivity";


		/// <summary>
		/// 宫中礼: 请求领取礼物
		/// </summary>
		public const string S_DRAW_ACTIVITY_AWARD = "sGetActivityAward";
			
		/// <summary>
		/// 宫中礼: 请求聚集界面信息
		/// </summary>
		public const string S_GET_ACTIVITY_PANEL_INFO = "sGetActivityPanelInfo";

		/// <summary>
		/// 宫中礼:返回开启活动
		/// </summary>
		public const string R_OPEN_ACTIVITY = "rOpenActivity";

		/// <summary>
		/// 宫中礼: 返回领取礼物
		/// </summary>
		public const string R_DRAW_ACTIVITY_AWARD = "rGetActivityAward";

		/// <summary>
		/// 宫中礼: 返回聚集界面信息
		/// </summary>
		public const string R_GET_ACTIVITY_PANEL_INFO = "rGetActivityPanelInfo";

		#endregion

		#region 献花
		/// <summary>
		/// 献花:请求送花
		/// </summary>
		public const string ASK_FLOWER = "askFlower";
		#endregion

		#region 交易相关

		/// <summary>
		/// 请求处理交易面板信息/请求交易/申请交易
		/// </summary>
		public const string S_REQUEST_TRADE = "sRequestTrade";

		/// <summary>
		/// 返回处理交易面板信息/请求交易/申请交易
		/// </summary>
		public const string R_REQUEST_TRADE = "rRequestTrade";

		/// <summary>
		/// 响应交易请求
		/// </summary>
		public const string S_RESPOND_TRADE_REQUEST = "sRespondTradeRequest";

		/// <summary>
		/// 返回响应交易请求
		/// </summary>
		public const string R_RESPOND_TRADE_REQUEST = "rRespondTradeRequest";

		/// <summary>
		/// 放入交易
		/// </summary>
		public const string S_PUT_IN_TRADE = "sPutInTrade";

		/// <summary>
		/// 返回放入交易
		/// </summary>
		public const string R_PUT_IN_TRADE = "rPutInTrade";

		/// <summary>
		/// 取出交易
		/// </summary>
		public const string S_TAKE_OUT_TRADE = "sTakeOutTrade";

		/// <summary>
		/// 返回取出交易
		/// </summary>
		public const string R_TAKE_OUT_TRADE = "rTakeOutTrade";

		/// <summary>
		/// 锁定交易
		/// </summary>
		public const string S_LOCK_TRADE = "sLockTrade";

		/// <summary>
		/// 返回锁定交易
		/// </summary>
		public const string R_LOCK_TRADE = "rLockTrade";

		/// <summary>
		/// 提出交易申请
		/// </summary>
		public const string S_APPLY_TRADE = "sApplyTrade";

		/// <summary>
		/// 返回提出交易申请
		/// </summary>
		public const string R_APPLY_TRADE = "rApplyTrade";

		/// <summary>
		/// 取消交易
		/// </summary>
		public const string S_CANCEL_TRADE = "sCancelTrade";

		/// <summary>
		/// 返回取消交易
		/// </summary>
		public const string R_CANCEL_TRADE = "rCancelTrade";

		/// <summary>
		/// 交易被邀请人
		/// </summary>
		public const string A_NOTICE_TRADE_INVITEE = "aNoticeTradeInvitee";

		/// <summary>
		/// 交易邀请人
		/// </summary>
		public const string A_NOTICE_TRADE_INVITER = "aNOticeTradeInviter";

		/// <summary>
		/// 交易请求被拒绝
		/// </summary>
		public const string A_TRADE_REQUEST_IS_REJECTED = "aTradeRequestIsRejected";

		/// <summary>
		/// 图标消失
		/// </summary>
		public const string A_DISAPPEAR_TRADE_ICON = "aDisappearTradeIcon";

		/// <summary>
		/// 交易申请方取消交易
		/// </summary>
		public const string A_CANCEL_TRADE = "aCancelTrade";

		/// <summary>
		/// 响应放入交易
		/// </summary>
		public const string A_PUT_IN_TRADE = "aPutInTrade";

		/// <summary>
		/// 响应取出交易
		/// </summary>
		public const string A_TAKE_OUT_TRADE = "aTakeOutTrade";

		/// <summary>
		/// 激活交易功能
		/// </summary>
		public const string A_ATIVATE_TRADE_BUTTON = "aAtivateTradeButton";


		/// <summary>
		/// 交易成功
		/// </summary>
		public const string A_TRADE_SUCCESS = "aTradeSuccess";
      
		/// <summary>
		/// 对方锁定
		/// </summary>
		public const string A_OPPOSITE_LOCK = "aOppositeLock";
		#endregion

		#region 兄弟结义

		/// <summary>
		/// 发起兄弟结义
		/// </summary>
		public const string S_SWORN = "sSworn";

		/// <summary>
		/// 打开兄弟结义界面
		/// </summary>
		public const string S_OPEN_SWORN_PANEL = "sOpenSwornPanel";

		/// <summary>
		/// 修改誓言
		/// </summary>
		public const string S_CHANGE_OATH = "sChangeOath";

		/// <summary>
		/// 发放祭拜酒,三人祭拜酒
		/// </summary>
		public const string S_GIVE_WINE = "sGiveWine";


		/// <summary>
		/// 请求解除兄弟
		/// </summary>
		public const string S_PART_COMPANY = "sPartCompany";

		/// <summary>
		/// 一键组队
		/// </summary>
		public const string S_EASY_FORM_TEAM = "sEasyFormTeam";

		/// <summary>
		/// 打开兄弟任务面板
		/// </summary>
		public const string S_OPEN_SWORN_MISSION_PANEL = "sOpenSwornMissionPanel";

		/// <summary>
		/// 领取兄弟任务奖励
		/// </summary>
		public const string S_DRAW_SWORN_MISSION_AWARD = "sDrawSwornMissionAward";


		/// <summary>
		/// 返回发起兄弟结义
		/// </summary>
		public const string R_SWORN = "rSworn";

		/// <summary>
		/// 返回开打兄弟面板
		/// </summary>
		public const string R_OPEN_SWORN_PANEL = "rOpenSwornPanel";


		/// <summary>
		/// 返回換誓言
		/// </summary>
		public const string R_CHANGE_OATH = "rChangeOath";

		/// <summary>
		/// 返回發放祭拜酒,三人祭拜酒
		/// </summary>
		public const string R_GIVE_WINE = "rGiveWine";

		/// <summary>
		/// 返回解除兄弟
		/// </summary>
		public const string R_PART_COMPANY = "rPartCompany";

		/// <summary>
		/// 返回一键组队
		/// </summary>
		public const string R_EASY_FORM_TEAM = "rEasyFormTeam";

		/// <summary>
		/// 返回打开兄弟任务面板
		/// </summary>
		public const string R_OPEN_SWORN_MISSION_PANEL = "rOpenSwornMissionPanel";

		/// <summary>
		/// 返回领取兄弟任务奖励
		/// </summary>
		public const string R_DRAW_SWORN_MISSION_AWARD = "rDrawSwornMissionAward";



		/// <summary>
		/// 结义，请求接受参数
		/// </summary>
		public const string A_SWORN_ID = "aSwornID";

		/// <summary>
		/// 请求拒绝参数
		/// </summary>
		public const string A_SWORN_IS_REJECTED = "aSwornIsRejected";

		/// <summary>
		/// 弹出确认面板
		/// </summary>
		public const string A_POP_SWORN_CONFIRM_PANEL = "aPopSwornConfirmPanel";	


		/// <summary>
		/// Local signal for returning to the sworn-brotherhood panel. It carries no request or
		/// reply prefix.
		/// </summary>
		public const string RETURN_SWORN_PANEL = "returnSwornPanel";


		/// <summary>
		/// 发送给主菜单索要，结拜时，是否有喜事提示（喜字）
		/// </summary>
		public const string S_SWORN_SHOW_TIPS = "sSwornShowTips";
		#endregion

		#region 全服充值活动

		/// <summary>
		/// 请求数据
		/// </summary>
		public const string S_GET_WINDOW_INFO = "sGetWindowInfo";

		/// <summary>
		/// 返回数据
		/// </summary>
		public const string R_GET_WINDOW_INFO = "rGetWindowInfo";

		#endregion

		#region 救助玩法

		/// <summary>
		/// 请求组队
		/// </summary>
		public const string S_FUBEN_TEAM = "sFuBenTeam";

		/// <summary>
		///发起救人 
		/// </summary>
		public const string S_SAVE_PEOPLE = "sSavePeople";
		#endregion

		#region 符

		/// <summary>
		/// 点击护身符
		/// </summary>
		public const string CLICKTALISMAN = "ClickTalisman";

		/// <summary>
		/// 请求更换护身符
		/// </summary>
		public const string S_CHANGE_TALISMAN = "sChangeTalisman";

		/// <summary>
		/// 返回更换护身符
		/// </summary>
		public const string R_CHANGE_TALISMAN = "rChangeTalisman";

		/// <summary>
		/// 请求护身符升级
		/// </summary>
		public const string S_GETTALISMAN_UPGRADE = "sGetTalismanUpgradeInfo";

		/// <summary>
		/// 返回护身符升级
		/// </summary>
		public const string R_GETTALISMAN_UPGRADE = "rGetTalismanUpgradeInfo";

		/// <summary>
		/// 请求护身符激活升级
		/// </summary>
		public const string S_ACTIVITYTLISMAN_UPGRADE = "sActivityTalismanUpgrade";
		/// <summary>
		/// 返回护身符激活升级
		/// </summary>
		public const string R_ACTIVITYTLISMAN_UPGRADE = "rActivityTalismanUpgrade";

		/// <summary>
		/// 升级护身符
		/// </summary>
		public const string S_UPGRADETALISMAN = "sUpgradeTalisman";

		/// <summary>
		/// 返回升级护身符
		/// </summary>
		public const string R_UPGRADETALISMAN = "rUpgradeTalisman";

		/// <summary>
		/// 请求武魂信息
		/// </summary>
		public const string S_GETTALISMAN_SOUL = "sGetTalismanSoulInfo";

		/// <summary>
		/// 返回武魂信息
		/// </summary>
		public const string R_GETTALISMAN_SOUL = "rGetTalismanSoulInfo";
		/// <summary>
		/// 请求武魂激活
		/// </summary>
		public const string S_ACTIVITYTLISMAN_SOUL = "sActivityTalismanSoul";
		/// <summary>
		/// 返回武魂激活
		/// </summary>
		public const string R_ACTIVITYTLISMAN_SOUL = "rActivityTalismanSoul";

		/// <summary>
		/// 开启武魂
		/// </summary>
		public const string S_SOULTALISMAN = "sSoulTalisman";

		/// <summary>
		/// 返回开启武魂
		/// </summary>
		public const string R_SOULTALISMAN = "rSoulTalisman";

		#endregion

		#region 坐骑装备

		/// <summary>
		/// 坐骑装备：坐骑装备界面
		/// </summary>
		public const string S_MOUNT_EQUIP_PANEL_INFO = "sMountEquipPanelInfo";

		/// <summary>
		/// 坐骑装备：装备详情
		/// </summary>
		public const string S_MOUNT_EQUIP_INFO = "sMountEquipInfo";

		/// <summary>
		/// 坐骑装备：坐骑装备
		/// </summary>
		public const string S_PUT_ON_EQUIP = "sPutUpEquip";

		/// <summary>
		/// 坐骑装备：坐骑脱装备
		/// </summary>
		public const string S_GET_OFF_EQUIP = "sGetOffEquip";

		/// <summary>
		/// 坐骑装备：坐骑炼化
		/// </summary>
		public const string S_EQUIP_COMPOUND = "sEquipCompound";

		/// <summary>
		/// 坐骑装备：返回坐骑装备界面
		/// </summary>
		public const string R_MOUNT_EQUIP_PANEL_INFO = "rMountEquipPanelInfo";

		/// <summary>
		/// 坐骑装备：返回装备详情
		/// </summary>
		public const string R_MOUNT_EQUIP_INFO = "rMountEquipInfo";

		/// <summary>
		/// 坐骑装备：返回坐骑装备
		/// </summary>
		public const string R_PUT_ON_EQUIP = "rPutUpEquip";

		/// <summary>
		/// 坐骑装备：返回坐骑脱装备
		/// </summary>
		public const string R_GET_OFF_EQUIP = "rGetOffEquip";

		/// <summary>
		/// 坐骑装备：坐骑炼化
		/// </summary>
		public const string R_EQUIP_COMPOUND = "rEquipCompound";

		/// <summary>
		/// 坐骑装备：坐骑装备列表
		/// </summary>
		public const string R_MOUNT_EQUIP_LIST = "rMountEquipList";



		/// <summary>
		/// 刷新坐骑装备栏
		/// </summary>
		public const string REFRESH_MOUNT_EQUIP_LIST = "refreshMountEquipList";

		/// <summary>
		/// 坐骑装备栏创建完成
		/// </summary>
		public const string MOUNT_EQUIP_LIST_ITEM_INIT_FINISH = "sMountEquipListItemInitFinsh";
		/// <summary>
		/// 坐骑装备栏打开坐骑界面
		/// </summary>
		public const string A_MOUNT_EQUIP_OPEN = "aMountEquipOpen";

		/// <summary>
		/// 坐骑装备：坐骑炼化·更新坐骑装备列表
		/// </summary>
		public const string UPDATE_MOUNT_EQUIP_LIST = "updateMountEquipList";

		/// <summary>
		/// 坐骑装备：坐骑炼化·坐骑装备
		/// </summary>
		public const string PUT_IN_MOUNT_EQUIP = "putInMountEquip";
		/// <summary>
		/// 坐骑装备：坐骑炼化·坐骑脱装备
		/// </summary>
		public const string GET_OUT_MOUNT_EQUIP = "getOutMountEquip";
		/// <summary>
		/// 更新金币
		/// </summary>
		public const string UPDATE_GOLD = "updateGold";

		#endregion

		#region 礼券
		/// <summary>
		/// 请求礼券界面数据
		/// </summary>
		public const string S_LOVEGIFT_INFO = "sLoveGiftInfo";
		/// <summary>
		/// 请求领取礼券
		/// </summary>
		public const string S_DRAW_LOVEGIFT = "sDrawLoveGift";

		/// <summary>
		/// 返回礼券界面数据
		/// </summary>
		public const string R_LOVEGIFT_INFO = "rLoveGiftInfo";

		/// <summary>
		/// 通知显示礼券
		/// </summary>
		public const string A_SHOW_LOVEGIFT_ICON = "aShowLoveGiftIcon";

		#endregion

    }
}
