using System.Collections;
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
	/// Data types passed to setPackItemsData to choose which item list a container shows; they are the
	/// cells' detail types: 27 asks for the item out of the faction warehouse, 28 puts it in
	/// (ItemDetailWindow; 22 and 23 are the role's own warehouse).
	/// </summary>
	int WAREHOUSE = 27, PACK = 28;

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
		warehouse.setDepth(getParentDepth() + 2);
		warehouse.setPackItemsData(WAREHOUSE, 0, 0);
		warehouse.setPackBg(new Vector4(180, -144, 460, 417));
		warehouse.setName();

		GameObject packindexObj = new GameObject("packContainer");
		packindexObj.layer = content.layer;
		packindexObj.transform.parent = content.transform;
		packContainer = packindexObj.AddComponent<PackListContainer>();
		packContainer.transform.localPosition = new Vector3(552, -103, 0);
		packContainer.setDepth(getParentDepth() + 2);
		packContainer.setPackItemsData(PACK, 0, 0);
		packContainer.setIsAllSale(false, false);
		packContainer.setPackBg(new Vector4(180, -144, 460, 417));
		packContainer.setName();

		AppFacade.getInstance().RegisterMediator(new FactionWarehouseMediator(this));
		AppFacade.getInstance().SendNotification("sOpenFactionWarehouse");
		AppFacade.getInstance().SendNotification("sGetFactionWarehouseInfo");
	}

	/// <summary>
	/// The reply's items are kept in FactionWarehouseUtil, one entry a cell (null for an empty one, as
	/// PackProxy keeps the role's warehouse); the warehouse page is redrawn from there. The requests
	/// left show only where the container made their label (an ordinary member).
	/// </summary>
	public void rGetFactionWarehouseInfo(Proto.Proto50100801 vo)
	{
		Hashtable items = new Hashtable();
		for (int i = 0; i < vo.pack_size; i++)
		{
			Proto.ProtoItem item = vo.item_list.Find(j => j.index == i);
			ToolVO tool = item == null ? null : MoreUtil.PackVo(item.id.ToString());
			if (tool != null)
			{
				tool.index = item.index;
				tool.counts = item.amount;
				tool.bind = item.bind;
			}
			items.Add(i, tool);
		}
		FactionWarehouseUtil.itemHash = items;
		FactionWarehouseUtil.leaderType = vo.leader_type;
		FactionWarehouseUtil.leftTimes = vo.left_times;
		FactionWarehouseUtil.totleTimes = vo.total_times;
		FactionWarehouseUtil.packSize = vo.pack_size;
		warehouse.setPackItemsData(WAREHOUSE, warehouse.currPage, 0);
		if (warehouse.lblApplyTimes != null)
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
