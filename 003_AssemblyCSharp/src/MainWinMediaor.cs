/*
 * Forwards main-window notifications to the MainPanel passed as the view component; each case
 * adapts the body to the argument the panel method expects. Bool bodies are unboxed directly,
 * numeric bodies go through Convert.ToInt32, object bodies are cast with "as", and some bodies are
 * passed on unchanged or ignored. The mediator keeps no state of its own. Only the names returned
 * by ListNotificationInterests are delivered to HandleNotification, so a new case also needs its
 * name in that list.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

/// <summary>
/// Main window mediator: every notification listed here is sent by the game (or by MainWinProxy)
/// and lands on the MainPanel method of the same meaning.
/// </summary>
public class MainWinMediaor : Mediator
{
	/// <summary>
	/// "new" hides the base NAME; it is the key the mediator is registered and removed under.
	/// </summary>
	public new const string NAME = "MainWinMediaor";

	public MainWinMediaor(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public MainPanel getView()
	{
		// Gives null when the view component is not a MainPanel; HandleNotification does not check
		// for that.
		return ViewComponent as MainPanel;
	}

	public override IList<string> ListNotificationInterests()
	{
		// A fresh list is built on each call; every string must match a case label exactly, or
		// that notification never reaches the view.
		return new List<string>()
		{
			"showNpcHead", "hideNpcHead", "hideBossHead", "showBossSkillBar", "showExpPanel", "hideExpPanel",
			"hideTopMenu", "hide_VipIcon", "hideTaskAndTeam", "hideTaskTeam", "hideTaskTishi", "noTask",
			"rAreaBegin", "sShowIcon", "sRemoveIcon", "showFightingInfoPanel", "hideFightingInfoPanel",
			"onUpdateFighterData", "onUpdateAreaData", "hookIconState", "playWinMainIconEffects", "showMiniMap",
			"showAnnounce", "changeHookStates", "rClickActivity", "rUpdateSingleIconTips", "HideSettingIcon",
			"hideAllMainPanel", "hideOrShowBottom", "Get_bloodPoolInfo", "r_buff", "lRefreshAreaMainIcon",
			"rSacrificeIconEffect", "L_FundShowIconEffect", "L_RefleshWonderActivityIcon", "OnWingSkill", "OpenLvAwardIcon", "ShowTWInfoPanel",
			"TWTimeNotices", "TowardsWelkinWatchingStatue", "aShowLoveGiftIcon", "CantOpenActivity",
			"EndingDelivery", "contractUpdate", "rVipUpgrade", "updateVipType", "refreshRoleData",
			"updateLoginGift", "updateActivityList", "fubenEnter", "fubenButton", "fubenFactionWarEnter",
			"ChargeStatue", "HasChargeAward", "updateRechargeState", "onlineAwardNoti", "updateNpcHp",
			"updatePlayerHp", "updatePlayerMp", "lvlUp", "ShowIcon"
		};
	}

	public override void HandleNotification(INotification notification)
	{
		// The view is read once per notification and used without a null check.
		MainPanel view = getView();
		object body = notification.Body;
		switch (notification.Name)
		{
			case "showNpcHead":
				view.showNpcHead(body as ThingData);
				break;
			case "hideNpcHead":
				view.hideNpcHead();
				break;
			case "hideBossHead":
				view.hideBossHead();
				break;
			case "showBossSkillBar":
				view.showBossSkillBar(body as Proto.Proto80400213);
				break;
			case "showExpPanel":
				// Convert.ToInt32 accepts a boxed int, long or numeric string and turns a null
				// body into 0.
				view.showExpPanel(System.Convert.ToInt32(body));
				break;
			case "hideExpPanel":
				view.hideExpPanel();
				break;
			case "hideTopMenu":
				// Unboxing needs a boxed bool: a null body throws NullReferenceException and any
				// other type throws InvalidCastException. The flag goes to showTopMenu unchanged.
				view.showTopMenu((bool)body);
				break;
			case "hide_VipIcon":
				// The flag is inverted: a body of true calls showVip(false).
				view.showVip(!(bool)body);
				break;
			case "hideTaskAndTeam":
				view.hideTaskAndTeam((bool)body);
				break;
			case "hideTaskTeam":
				view.hideTaskTeam((bool)body);
				break;
			case "hideTaskTishi":
				view.hideTaskTishi((bool)body);
				break;
			case "noTask":
				view.onNoTask(System.Convert.ToInt32(body));
				break;
			case "rAreaBegin":
				view.rAreaBegin();
				break;
			case "sShowIcon":
				// A body of another type arrives as null, because "as" does not throw.
				view.showIcon(body as IconVo);
				break;
			case "sRemoveIcon":
				view.removeIcon(body as string);
				break;
			case "showFightingInfoPanel":
				view.showFihgtingInfo();
				break;
			case "hideFightingInfoPanel":
				view.removeFihgtingInfo();
				break;
			case "onUpdateFighterData":
				view.updateFightingData();
				break;
			case "onUpdateAreaData":
				view.setFightingData();
				break;
			case "hookIconState":
				view.hideHookIcon(System.Convert.ToInt32(body));
				break;
			case "playWinMainIconEffects":
				// The raw body is passed on; the panel decides how to read it.
				view.playWinMainIconEffects(body);
				break;
			case "showMiniMap":
				view.showMap((bool)body);
				break;
			case "showAnnounce":
				view.showAnnounce((bool)body);
				break;
			case "changeHookStates":
				view.changeHookStates(body);
				break;
			case "rClickActivity":
				view.returnClickActivityIcon(body as string);
				break;
			case "rUpdateSingleIconTips":
				view.updateSingleTipIcon(System.Convert.ToInt32(body));
				break;
			case "HideSettingIcon":
				view.IsHideSettingIcon((bool)body);
				break;
			case "hideAllMainPanel":
				view.hideEveryThing(System.Convert.ToInt32(body));
				break;
			case "hideOrShowBottom":
				view.hideOrShowBottom((bool)body);
				break;
			case "Get_bloodPoolInfo":
				view.GetBloodInfo(body as BloodPoolData);
				break;
			case "r_buff":
				view.UpdateBuffIcon(body as List<BuffVo>);
				break;
			case "lRefreshAreaMainIcon":
				view.UpdateAreaIcon((bool)body);
				break;
			case "rSacrificeIconEffect":
				view.UpdateSacrificeIconEffect((bool)body);
				break;
			case "L_FundShowIconEffect":
				view.UpdataFundIconEffect((bool)body);
				break;
			case "L_RefleshWonderActivityIcon":
				view.UpdataWonderActivityIcon(body);
				break;
			case "OnWingSkill":
				view.OnWingSkill(System.Convert.ToInt32(body));
				break;
			case "OpenLvAwardIcon":
				view.ShowLvAwardIcon(System.Convert.ToInt32(body));
				break;
			case "ShowTWInfoPanel":
				view.showTWInfoPanel((bool)body);
				break;
			case "TWTimeNotices":
				view.TWTimeNotice();
				break;
			case "TowardsWelkinWatchingStatue":
				view.TowardsWelkinWatchingStatue((bool)body);
				break;
			case "aShowLoveGiftIcon":
				view.showLoveGiftIcon((bool)body);
				break;
			case "CantOpenActivity":
				view.CantOpenActivity();
				break;
			case "EndingDelivery":
				view.PlayDeliveryEndEffect();
				break;
			case "contractUpdate":
				view.updateContract(System.Convert.ToInt32(body));
				break;
			case "rVipUpgrade":
				view.upgradeVipType();
				break;
			case "updateVipType":
				view.changeVipType(System.Convert.ToInt32(body));
				break;
			case "refreshRoleData":
				view.refreshRoleData();
				break;
			case "updateLoginGift":
				view.updateLoginGiftIcon(body);
				break;
			case "updateActivityList":
				view.updateActListIcon(body);
				break;
			case "fubenEnter":
				view.showFubenInfo(body as FubenTypeVo);
				break;
			case "fubenButton":
				view.fubenExitState(body as FubenTypeVo);
				break;
			case "fubenFactionWarEnter":
				view.showFactionWarInfo(body as FubenTypeVo);
				break;
			case "ChargeStatue":
				view.UpdateFirstCharge(System.Convert.ToInt32(body));
				break;
			case "HasChargeAward":
				view.ShowFirstChargeEffect();
				break;
			// The body is ignored; the count comes from the shared AccrualRechargeUtil data. For
			// example, reward_states [1, 2, 1, 0] gives 2.
			case "updateRechargeState":
				// The accrual icon's number: the tiers waiting to be claimed (state 1).
				view.UpdateRechargeState(AccrualRechargeUtil.data.reward_states.FindAll(s => s == 1).Count);
				break;
			case "onlineAwardNoti":
				view.onlineAwardNoti(body);
				break;
			case "updateNpcHp":
				view.updateNpcHp(body as AnData);
				break;
			case "updatePlayerHp":
				view.updatePlayerHp();
				break;
			case "updatePlayerMp":
				view.updatePlayerMp(System.Convert.ToInt32(body));
				break;
			case "lvlUp":
				view.lvlUp();
				break;
			case "ShowIcon":
				view.UpdateSAIcon(body);
				break;
		}
	}
}
