/*
 * Relays warehouse and pack notifications to the open TreasureStock window. That window registers
 * this mediator on start and removes it by NAME on destroy. Two names, rSortWarehouse and
 * sortTreasureStock, both reload the warehouse page, and UpdateVO bodies go to the matching
 * container update.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class TreasureStockMediator : Mediator
{
	public new const string NAME = "TreasureStockMediator";
	public TreasureStockMediator(object viewComponent) : base(NAME, viewComponent){}
	
	public TreasureStock view
	{
		get { return ViewComponent as TreasureStock; }
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("warehouseItemInitFinish");
		list.Add("packListItemInitFinish");
		list.Add("rSortWarehouse");
		list.Add("rGetPackInfo");
		list.Add("sortTreasureStock");
		list.Add("RefreshPackItem");
		list.Add("UpdateWarehoueItem");
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string key = notification.Name;
		object data = notification.Body;
		switch (key)
		{
		case "warehouseItemInitFinish":
			view.TreasureStockInitFinish();
			break;
		case "packListItemInitFinish":
			view.PackInitFinsh();
			break;
		case "rSortWarehouse":
			view.sortTreasureStock();
			break;
		case "rGetPackInfo":
			// rGetPackInfo reloads the pack's current page through sortPack.
			view.sortPack();
			break;
		case "sortTreasureStock":
			view.sortTreasureStock();
			break;
		case "RefreshPackItem":
			view.updateItems(data as UpdateVO);
			break;
		case "UpdateWarehoueItem":
			view.updateTreasureItems(data as UpdateVO);
			break;
		}
	}
}
