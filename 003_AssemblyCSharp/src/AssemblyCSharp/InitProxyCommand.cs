/*
 * Registers the game's proxies with the AppFacade singleton in one pass when the command runs, so
 * later commands and mediators can retrieve them by name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;

namespace AssemblyCSharp
{
internal class InitProxyCommand : SimpleCommand
{
	/// <summary>
	/// Runs as the sub-command that StartUpCommand adds, so all of these proxies exist once startup
	/// has finished.
	/// </summary>
	public override void Execute(INotification notification)
	{
		// Each proxy is built fresh here. PureMVC calls a proxy's OnRegister as it is registered,
		// so a proxy that looks up another one there needs that one registered above it. The order
		// of these lines is therefore the order in which the proxies become available.
		base.Execute(notification);

		AppFacade.getInstance().RegisterProxy(new ChatProxy());
		// SceneEnterCommand retrieves this proxy by MapProxy.NAME, so entering a scene depends on
		// this registration having run first.
		AppFacade.getInstance().RegisterProxy(new MapProxy());
		AppFacade.getInstance().RegisterProxy(new ThingProxy());
		AppFacade.getInstance().RegisterProxy(new PlayerProxy());
		AppFacade.getInstance().RegisterProxy(new UpgradeEquipProxy());
		AppFacade.getInstance().RegisterProxy(new ToOrangeProxy());
		AppFacade.getInstance().RegisterProxy(new EquipResolveProxy());
		AppFacade.getInstance().RegisterProxy(new QuenchingProxy());
		AppFacade.getInstance().RegisterProxy(new IntensifyProxy());
		AppFacade.getInstance().RegisterProxy(new EquipWashProxy());
		AppFacade.getInstance().RegisterProxy(new InlayProxy());
		AppFacade.getInstance().RegisterProxy(new EquipInheritProxy());
		AppFacade.getInstance().RegisterProxy(new PlayerInfoProxy());
		AppFacade.getInstance().RegisterProxy(new ShopProxy());
		AppFacade.getInstance().RegisterProxy(new MallProxy());
		AppFacade.getInstance().RegisterProxy(new AuctionProxy());
		AppFacade.getInstance().RegisterProxy(new AchievementProxy());
		AppFacade.getInstance().RegisterProxy(new ActivityProxy());
		AppFacade.getInstance().RegisterProxy(new OnlineAwardProxy());
		AppFacade.getInstance().RegisterProxy(new FactionFightingProxy());
		AppFacade.getInstance().RegisterProxy(new CutePetProxy());
		AppFacade.getInstance().RegisterProxy(new VipProxy());
		AppFacade.getInstance().RegisterProxy(new SkillProxy());
		AppFacade.getInstance().RegisterProxy(new PackProxy());
		AppFacade.getInstance().RegisterProxy(new MailProxy());
		AppFacade.getInstance().RegisterProxy(new FriendProxy());
		AppFacade.getInstance().RegisterProxy(new FashionProxy());
		AppFacade.getInstance().RegisterProxy(new FactionProxy());
		AppFacade.getInstance().RegisterProxy(new TaskProxy());
		AppFacade.getInstance().RegisterProxy(new DivineProxy());
		AppFacade.getInstance().RegisterProxy(new MapWorldProxy());
		AppFacade.getInstance().RegisterProxy(new TeamProxy());
		AppFacade.getInstance().RegisterProxy(new OtherPlayerInforProxy());
		AppFacade.getInstance().RegisterProxy(new RankingProxy());
		AppFacade.getInstance().RegisterProxy(new WelfareProxy());
		AppFacade.getInstance().RegisterProxy(new FuBenProxy());
		AppFacade.getInstance().RegisterProxy(new CornucopiaProxy());
		AppFacade.getInstance().RegisterProxy(new DragonRoadProxy());
		AppFacade.getInstance().RegisterProxy(new HegemontProxy());
		AppFacade.getInstance().RegisterProxy(new WordBossProxy());
		AppFacade.getInstance().RegisterProxy(new FactionWarProxy());
		AppFacade.getInstance().RegisterProxy(new MainWinProxy());
		AppFacade.getInstance().RegisterProxy(new SettingProxy());
		AppFacade.getInstance().RegisterProxy(new MountProxy());
		AppFacade.getInstance().RegisterProxy(new LoginGiftProxy());
		AppFacade.getInstance().RegisterProxy(new CustomServiceProxy());
        AppFacade.getInstance().RegisterProxy(new AreaProxy());
        AppFacade.getInstance().RegisterProxy(new ServingActivityProxy());
        AppFacade.getInstance().RegisterProxy(new FirstChargeProxy());
        AppFacade.getInstance().RegisterProxy(new ShuShanProxy());
        AppFacade.getInstance().RegisterProxy(new DayRechargeProxy());
        AppFacade.getInstance().RegisterProxy(new DailyTaskProxy());
        AppFacade.getInstance().RegisterProxy(new LevelAwardProxy());
        AppFacade.getInstance().RegisterProxy(new SacrificePorxy());
        AppFacade.getInstance().RegisterProxy(new WealthyFromSkyProxy());
        AppFacade.getInstance().RegisterProxy(new AIFuBenProxy());
        AppFacade.getInstance().RegisterProxy(new AIFuBenRankProxy());
        AppFacade.getInstance().RegisterProxy(new TowardsWelkinProxy());
        AppFacade.getInstance().RegisterProxy(new WingProxy());
        AppFacade.getInstance().RegisterProxy(new FECarProxy());
        AppFacade.getInstance().RegisterProxy(new FundProxy());
        AppFacade.getInstance().RegisterProxy(new FERankProxy());
        AppFacade.getInstance().RegisterProxy(new OpenBoxProxy());
        AppFacade.getInstance().RegisterProxy(new WonderActivityProxy());
        AppFacade.getInstance().RegisterProxy(new TopWarProxy());
        AppFacade.getInstance().RegisterProxy(new DeliveryProxy());
        AppFacade.getInstance().RegisterProxy(new CompoundProxy());
        AppFacade.getInstance().RegisterProxy(new ChangeLifeProxy());
        AppFacade.getInstance().RegisterProxy(new BossProxy());
        AppFacade.getInstance().RegisterProxy(new WarehouseProxy());
        AppFacade.getInstance().RegisterProxy(new TreasureProxy());
        AppFacade.getInstance().RegisterProxy(new MarryProxy());
        AppFacade.getInstance().RegisterProxy(new FlyUpProxy());
        AppFacade.getInstance().RegisterProxy(new TrainingProxy());
        AppFacade.getInstance().RegisterProxy(new MarriageKeepsakeProxy());
        AppFacade.getInstance().RegisterProxy(new FactionSiegeActionProxy());
        AppFacade.getInstance().RegisterProxy(new FactionSiegeStoreProxy());
        AppFacade.getInstance().RegisterProxy(new FactionWarehouseProxy());
        AppFacade.getInstance().RegisterProxy(new TradeProxy());
		AppFacade.getInstance().RegisterProxy(new SwornProxy());
		AppFacade.getInstance().RegisterProxy(new MagicTowerProxy());
		AppFacade.getInstance().RegisterProxy(new TalismanUpgradeProxy());
		AppFacade.getInstance().RegisterProxy(new TalismanSoulProxy());
        AppFacade.getInstance().RegisterProxy(new MountEquipProxy());
        AppFacade.getInstance().RegisterProxy(new PeakVSProxy());
        AppFacade.getInstance().RegisterProxy(new LoveGiftProxy());
        AppFacade.getInstance().RegisterProxy(new WelcomeProxy());

    }
}
}
