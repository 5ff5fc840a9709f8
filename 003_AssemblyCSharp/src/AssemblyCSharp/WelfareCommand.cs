using System;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes welfare notifications to WelfareProxy: the window's entries, daily sign-in, liveness,
	/// experience restore and gift packs. ("sGetActivityAward" is taken by ServingActivityCommand.)
	/// </summary>
	public class WelfareCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
			WelfareProxy proxy = Facade.RetrieveProxy(WelfareProxy.NAME) as WelfareProxy;
			switch (notification.Name)
			{
				case "sGetWelfareItems":
					proxy.sGetWelfareItems();
					break;
				case "sGetWelfare":
					proxy.sGetWelfare();
					break;
				case "sGetWelfareIndex":
					proxy.sGetWelfareIndex();
					break;
				case "sGetActivityData":
					proxy.sGetActivityData();
					break;
				case "sGetAllExpRestoreInfo":
					proxy.sGetAllExpRestoreInfo();
					break;
				case "sGetOneExpRestore":
					// activity_id and restore_type, from ExpCellItem.
					Hashtable one = data as Hashtable;
					proxy.sGetOneExpRestore((int)one["activity_id"], (int)one["restore_type"]);
					break;
				case "sGetAllExpRestore":
					// 1 free, 2 with gold.
					proxy.sGetAllExpRestore(Convert.ToInt32(data));
					break;
				case "sGetGiftPackList":
					proxy.sGetGiftPackList();
					break;
				case "sGetGiftByCode":
					proxy.sGetGiftByCode(data as string);
					break;
			}
		}
	}
}
