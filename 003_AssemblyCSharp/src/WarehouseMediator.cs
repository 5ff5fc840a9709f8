/*
 * Connects PureMVC notifications to the warehouse window: it registers a fixed set of names and
 * forwards each one to a WarehouseWindow method, passing the body as UpdateVO where item changes
 * arrive. "rWarehouseInfo" only writes a log line, and "TransEquipInfo" does nothing.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class WarehouseMediator : Mediator {
	// Cannonical name of the Mediator
	public const string NAME = "WarehouseMediator";

	public WarehouseMediator( object viewComponent ) : base( NAME, viewComponent ) {
	}

	/// <summary>
	/// 背包界面
	/// </summary>
	/// <returns>The view.</returns>
	public WarehouseWindow view{
		// The as-cast gives null when the view component is not a WarehouseWindow.
		get { return ViewComponent as WarehouseWindow; }
	}

	/// <summary>
	/// PureMVC delivers only the names returned here to HandleNotification, so a new case below
	/// also needs its name added to this list.
	/// </summary>
	public override IList<string> ListNotificationInterests(){
		List<string> list = new List<string>();
		list.Add ("rWarehouseInfo");

		list.Add ("packListItemInitFinish");
		list.Add ("RefreshPackItem");
		list.Add ("warehouseItemInitFinish");
		
		list.Add ("TransEquipInfo"); 

		list.Add ("rGetPackInfo");
		list.Add ("rSortWarehouse");
		list.Add ("rGetPackCellOpenInfo");
		list.Add ("rOpenPackCell");
		list.Add ("UpdateWarehoueItem");

		return list;
	}



	public override void HandleNotification( INotification notification )
	{
		string name = notification.Name;
		object body = notification.Body;
		
		switch (name) {

		case "rGetPackCellOpenInfo":
			view.rGetPackCellOpenInfo(body);
			break;
		
		case "rOpenPackCell":
			view.rOpenPackCell();
			break;


		case "rSortWarehouse":
			view.sortWarehouse();
			break;

		case "rGetPackInfo":
			view.sortPack();
			break;

		case "rWarehouseInfo":
			setData(body as Proto51402901);			
			break;

		case "warehouseItemInitFinish":
			// Arrives once per WarehouseItem created, so the window gets one call per page.
			view.WarehouseInitFinish();
			break;
			
		case "packListItemInitFinish":
			view.PackInitFinsh();
			break;
		case "RefreshPackItem"://更新背包物品
			// Pack updates and warehouse updates go to separate window methods.
			view.updateItems(body as UpdateVO);
			break;
			
		case "TransEquipInfo"://背包备份请求返回
			break;
		case "UpdateWarehoueItem":
			view.updateWarehouseItems(body as UpdateVO);//更新仓库物品
			break;
		default:
			break;
		};
	}

	private void setData(Proto51402901 msg){
		UnityEngine.Debug.Log("51402901");
	}
	
}
