using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes bag notifications to PackProxy, and applies the bag lists PackProxy builds to
	/// PackListUtil before the views are told.
	/// </summary>
	public class PackCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
			PackProxy proxy = Facade.RetrieveProxy(PackProxy.NAME) as PackProxy;
			switch (notification.Name)
			{
				case "sGetPackInfo":
					proxy.sGetPackInfo((int)data);
					break;
				case "sGetPackCellOpenInfo":
					proxy.sGetPackCellOpenInfo(data);
					break;
				case "sOpenPackCell":
					proxy.sOpenPackCell(data);
					break;
				case "sPackSort":
					proxy.sPackSort((int)data);
					break;
				case "sUsePackItem":
					proxy.sUsePackItem(data);
					break;
				case "sSellItem":
					proxy.sSellItem(data);
					break;
				case "sDropPackItem":
					proxy.sDropPackItem(data);
					break;
				case "sSaleAllItem":
					proxy.sSellAll();
					break;
				case "sGetDailInfo":
					proxy.sGetDailInfo((int)data);
					break;
				case "sUseDail":
					proxy.sUseDail((int)data);
					break;
				case "sChangeRoleNameByCard":
					// The body is { pack index as text, new name }.
					List<string> card = data as List<string>;
					proxy.changeRoleName(int.Parse(card[0]), card[1]);
					break;
				case "sOpenPackItemTips":
					proxy.sOpenPackItemTips((int)data);
					break;
				case "UpdatePackList":
					// The whole bag: packCount slots and the occupied ones in itemList.
					Hashtable list = data as Hashtable;
					PackListUtil.getInstance().setDataProvides((int)list["packCount"], list["itemList"] as List<PackUpdateVO>);
					break;
				case "UpdatePackItem":
					PackListUtil.getInstance().update(data as UpdateVO);
					SendNotification("RefreshPackItem", data);
					break;
			}
		}
	}
}
