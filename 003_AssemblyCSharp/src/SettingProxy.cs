/*
 * Sends the settings, announcement and hook requests on one connection. The constructor registers
 * listeners by message id, and those listeners turn the replies into SettingVO fields, HookUtil
 * values and notifications. A reply with a nonzero error code is dropped without any effect.
 * Saving reverses the read mapping: booleans become 1 or 0, and volumes are scaled back to
 * percent. The hook reply updates HookUtil but sends no notification. The save, start and stop
 * requests have no reply listener here.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// The system settings kept by the server (11401001 read, 11401004 save) into SettingData, the
/// announcement with its reward (11400003, 11400011) and the hook settings into HookUtil (11401003 read, 11401002
/// save, 11401005 start, 11401006 stop).
/// </summary>
public class SettingProxy : Proxy
{
	/// <summary>
	/// SettingCommand retrieves the proxy from the Model by this key.
	/// </summary>
	public static string NAME = "SettingProxy";
	private IConnection con;

	public SettingProxy() : base(NAME)
	{
		// Every request goes out on the connection named "default", fetched once here.
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401001", rSettingInfo);
		MsgUtil.addEventListener("51400003", rGetAnnouncement);
		MsgUtil.addEventListener("51400011", rGetAnnounceReward);
		MsgUtil.addEventListener("51401003", rHookingInfo);
	}

	//请求设置
	public void sSettingInfo()
	{
		con.sendMsg(new BaseCmd(11401001));
	}

	private void rSettingInfo(object bc)
	{
		// After a failed read, SettingVO stays as it was and no rSettingInfo is sent.
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto51401001 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401001)) as Proto51401001;
		ProtoSysSetting s = msg.setting;
		// If the reply has no setting, the stored values stay, but rSettingInfo is still sent
		// below.
		if (s != null)
		{
			SettingVO vo = SettingData.getInstance().VoData;
			// A flag counts as true only when it is exactly 1; 0, 2 or any other value reads
			// false.
			vo.IsMusic = s.music == 1;
			vo.IsSound_Effect = s.sound_effect == 1;
			// Server volumes are whole percents: 75 becomes 0.75f.
			vo.Volume = s.volume / 100f;
			vo.Effect_Volume = s.effect_volume / 100f;
			vo.gameExpress = s.game_express;
			vo.IsAutoAdjustExpress = s.auto_adjust_express == 1;
			vo.isFluency = s.fluency == 1;
			vo.ShowAttack = s.show_attack == 1;
			vo.isShieldAllPlayer = s.shield_all_player == 1;
			vo.isShowFivePlayer = s.show_five_player == 1;
			vo.isShowTenPlayer = s.show_ten_player == 1;
			vo.isShowTwentyPlayer = s.show_twenty_player == 1;
			vo.isShieldEffect = s.shield_effect == 1;
			vo.isShieldSelfEffect = s.shield_self_effect == 1;
			vo.isShieldIntensifyRing = s.shield_intensify_ring == 1;
			vo.isShieldMap = s.shield_map == 1;
			vo.isShieldMonsterName = s.shield_monster_name == 1;
			vo.isShieldPet = s.shield_pet == 1;
			vo.isShieldRoleTitle = s.shield_role_title == 1;
			vo.isShieldTalisman = s.shield_talisman == 1;
			vo.isShieldToolName = s.shield_tool_name == 1;
			vo.isShieldWing = s.shield_wing == 1;
		}
		SendNotification("rSettingInfo");
	}

	//保存设置
	public void sEditSetting(SettingVO vo)
	{
		// isAnnounceFlash and IsOpenAnnouncement are not part of the message, so they stay on the
		// client.
		ProtoSysSetting s = new ProtoSysSetting();
		s.music = flag(vo.IsMusic);
		s.sound_effect = flag(vo.IsSound_Effect);
		// The cast truncates: a volume of 0.756 gives 75.6, which is stored as 75.
		s.volume = (int)(vo.Volume * 100);
		s.effect_volume = (int)(vo.Effect_Volume * 100);
		s.game_express = vo.gameExpress;
		s.auto_adjust_express = flag(vo.IsAutoAdjustExpress);
		s.fluency = flag(vo.isFluency);
		s.show_attack = flag(vo.ShowAttack);
		s.shield_all_player = flag(vo.isShieldAllPlayer);
		s.show_five_player = flag(vo.isShowFivePlayer);
		s.show_ten_player = flag(vo.isShowTenPlayer);
		s.show_twenty_player = flag(vo.isShowTwentyPlayer);
		s.shield_effect = flag(vo.isShieldEffect);
		s.shield_self_effect = flag(vo.isShieldSelfEffect);
		s.shield_intensify_ring = flag(vo.isShieldIntensifyRing);
		s.shield_map = flag(vo.isShieldMap);
		s.shield_monster_name = flag(vo.isShieldMonsterName);
		s.shield_pet = flag(vo.isShieldPet);
		s.shield_role_title = flag(vo.isShieldRoleTitle);
		s.shield_talisman = flag(vo.isShieldTalisman);
		s.shield_tool_name = flag(vo.isShieldToolName);
		s.shield_wing = flag(vo.isShieldWing);
		Proto11401004 msg = new Proto11401004();
		msg.setting = s;
		con.sendMsg(msg);
	}

	/// <summary>
	/// It is used both for single values and through Array.ConvertAll over the scroll array.
	/// </summary>
	private static int flag(bool value)
	{
		return value ? 1 : 0;
	}

	//请求公告
	public void sGetAnnouncement()
	{
		con.sendMsg(new BaseCmd(11400003));
	}

	/// <summary>The announcement as the Announcement tab reads it: title, content lines, goods and hasReward (1 to take).</summary>
	private void rGetAnnouncement(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto51400003 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400003)) as Proto51400003;
		Hashtable data = new Hashtable();
		data["title"] = msg.title;
		// The tab shows the text line by line.
		data["content"] = new List<string>(msg.content.Split('\n'));
		data["goods"] = msg.goods;
		data["hasReward"] = msg.has_reward;
		SendNotification("rGetAnnouncement", data);
	}

	//领取公告奖励
	public void sGetAnnounceReward()
	{
		con.sendMsg(new BaseCmd(11400011));
	}

	private void rGetAnnounceReward(object bc)
	{
		// Only a successful claim notifies; a failed claim makes no sound at all.
		if ((bc as ByteCode).getErrorCode() == 0)
			SendNotification("R_GET_ANNOUNCE_REWARD");
	}

	//请求挂机设置
	public void sHookingInfo()
	{
		con.sendMsg(new BaseCmd(11401003));
	}

	private void rHookingInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto51401003 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401003)) as Proto51401003;
		ProtoHookDetail h = msg.hook;
		if (h != null)
		{
			// List.ToArray copies, so later edits to HookUtil's arrays leave the reply's lists
			// untouched.
			HookUtil.lifeAndMagic = h.life_and_magic.ToArray();
			HookUtil.transferHp = h.transfer_hp.ToArray();
			// The scroll flags become booleans: [1, 0, 2] gives [true, false, false].
			HookUtil.autoUseScroll = h.auto_use_scroll.ConvertAll(v => v == 1).ToArray();
			// The drug and pick-up settings stay ints rather than 0/1 flags.
			HookUtil.autoUseDrug = h.auto_use_drug;
			HookUtil.autoBuyDrug = h.auto_buy_drug == 1;
			HookUtil.autoRevive = h.auto_revive == 1;
			HookUtil.autoAvoidBoss = h.auto_avoid_boss == 1;
			HookUtil.autoPickUp = h.auto_pick_up;
		}
	}

	//保存挂机设置: HookUtil's choices
	public void sEditHookingInfo()
	{
		ProtoHookDetail h = new ProtoHookDetail();
		// AddRange throws on a null array, so HookUtil's arrays must be set before saving.
		h.life_and_magic.AddRange(HookUtil.lifeAndMagic);
		h.transfer_hp.AddRange(HookUtil.transferHp);
		// This reverses the read: true goes out as 1, false as 0.
		h.auto_use_scroll.AddRange(System.Array.ConvertAll(HookUtil.autoUseScroll, flag));
		h.auto_use_drug = HookUtil.autoUseDrug;
		h.auto_buy_drug = flag(HookUtil.autoBuyDrug);
		h.auto_revive = flag(HookUtil.autoRevive);
		h.auto_avoid_boss = flag(HookUtil.autoAvoidBoss);
		h.auto_pick_up = HookUtil.autoPickUp;
		Proto11401002 msg = new Proto11401002();
		msg.hook = h;
		con.sendMsg(msg);
	}

	//开始挂机
	public void sStartHooking()
	{
		con.sendMsg(new BaseCmd(11401005));
	}

	//停止挂机
	public void sStopHooking()
	{
		con.sendMsg(new BaseCmd(11401006));
	}
}
