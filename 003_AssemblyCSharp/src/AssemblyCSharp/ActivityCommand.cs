/*
 * Routes activity notifications to the matching ActivityProxy calls.
 */
using PureMVC.Core;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
	public class ActivityCommand:SimpleCommand
	{
		ActivityProxy proxy;
		/// <summary>
		/// The proxy is fetched once, when the command is built.
		/// </summary>
		public ActivityCommand():base (){
			proxy = Facade.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
		}
		/// <summary>
		/// The bodies of sGetActivityInfo and sClickActivity must be ints; any other name is
		/// ignored.
		/// </summary>
		public override void Execute (INotification notification)
		{
			object data = notification.Body;
			string name = notification.Name; 
			switch (name) 
			{
			case "sGetActivityListInfo":
				proxy.sGetActivityListInfo ();
				break;
			case "sGetActivityInfo":
				proxy.sGetActivityInfo ((int)data);
				break;
			case "sClickActivity":
				proxy.sClickActivity((int)data);
				break;
			case "s_GetTowardsWelikinQulify":
				proxy.sGetTowardsWelkinQualification();
				break;
			default:
				break;
			}
		}
	}
}
