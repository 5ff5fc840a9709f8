/*
 * Routes "sGetAchievementInfo" and "sGetAchievementAward" notifications to the achievement proxy;
 * any other name does nothing.
 */
namespace AssemblyCSharp
{
		using System.Collections;
		using PureMVC.Patterns;
		using PureMVC.Interfaces;
	
		public class AchievementCommand : SimpleCommand
		{
				private AchievementProxy proxy;
						
				public AchievementCommand()
				{
						// The proxy is looked up once at construction, so AchievementProxy must
						// already be registered under its NAME.
						this.proxy = Facade.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
				}
		
				public override void Execute( INotification notification )
				{
						object body = notification.Body;
						string name = notification.Name;
						switch (name) {
						case "sGetAchievementInfo":
								proxy.sGetAchievementInfo();
								break;
						case "sGetAchievementAward":
								// A body that isn't a Hashtable reaches the proxy as null.
								proxy.sGetAchievementAward(body as Hashtable);
								break;
						}
				}
		}
}
