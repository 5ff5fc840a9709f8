using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction warehouse (FactionWarehouseContainer, filled from FactionWarehouseUtil) beside the
/// backpack (PackListContainer). Opening sends "sOpenFactionWarehouse" and asks for the warehouse;
/// closing sends "sCloseFactionWarehouse".
/// </summary>
public class FactionWarehouse : Window
{
	/// <summary>
	/// Data types passed to setPackItemsData to choose which item list a container shows.
	/// </summary>
	int WAREHOUSE = 22, PACK = 23;

	FactionWarehouseContainer warehouse;
	PackListContainer packContainer;

	protected override void OnStart()
	{
		setSize(974, 535);

		GameObject wareindexObj = new GameObject("warehouse");
		wareindexObj.layer = content.layer;
		wareindexObj.transform.parent = content.transform;
		warehouse = wareindexObj.AddComponent<FactionWarehouseContainer>();
		warehouse.transform.localPosition = new Vector3(83, -103, 0);
		warehouse.setDepth((int)getParentDepth() + 2);
		warehouse.setPackItemsData(WAREHOUSE, 0, 0);
		warehouse.setPackBg(new Vector4(180, -144, 460, 417));
		warehouse.setName();

		GameObject packindexObj = new GameObject("packContainer");
		packindexObj.layer = content.layer;
		packindexObj.transform.parent = content.transform;
		packContainer = packindexObj.AddComponent<PackListContainer>();
		packContainer.transform.localPosition = new Vector3(552, -103, 0);
		packContainer.setDepth((int)getParentDepth() + 2);
		packContainer.setPackItemsData(PACK, 0, 0);
		packContainer.setIsAllSale(false, false);
		packContainer.setPackBg(new Vector4(180, -144, 460, 417));
		packContainer.setName();

		AppFacade.getInstance().RegisterMediator(new FactionWarehouseMediator(this));
		AppFacade.getInstance().SendNotification("sOpenFactionWarehouse");
		AppFacade.getInstance().SendNotification("sGetFactionWarehouseInfo");
	}

	/// <summary>
	/// The reply's items are kept in FactionWarehouseUtil; the warehouse page is redrawn from there.
	/// </summary>
	public void rGetFactionWarehouseInfo(Proto.Proto50100801 vo)
	{
		warehouse.setPackItemsData(WAREHOUSE, warehouse.currPage, 0);
		warehouse.refreshLeftTimes();
	}

	public void FactionWarehouseInitFinish()
	{
		warehouse.listItemInitOver();
	}

	public void PackInitFinsh()
	{
		packContainer.listItemInitOver();
	}

	public void sortPack()
	{
		packContainer.setPackItemsData(PACK, packContainer.currPage, 0);
	}

	public void updateItems(UpdateVO vo)
	{
		packContainer.updateItems(vo);
	}

	public void refreshLeftTimes()
	{
		warehouse.refreshLeftTimes();
	}

	public override void destroy()
	{
		if (warehouse != null)
		{
			warehouse.dispose();
			warehouse = null;
		}
		if (packContainer != null)
		{
			packContainer.dispose();
			packContainer = null;
		}
		AppFacade.getInstance().RemoveMediator(FactionWarehouseMediator.NAME);
		AppFacade.getInstance().SendNotification("sCloseFactionWarehouse");
		base.destroy();
	}
}
