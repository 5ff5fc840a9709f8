/*
 * Shows the treasure warehouse beside the player's pack as two item containers. They are built the
 * same way, except that setPackItemsData gets WAREHOUSE (26) for one and PACK (0) for the other.
 * OnStart publishes the window in the static intance field, builds both containers, registers
 * TreasureStockMediator and hides the TreasureWindow center frame effect. destroy undoes each of
 * these steps. The mediator forwards init-finished, sort and update notifications to the internal
 * methods, and each of those passes the call to the matching container.
 */
using UnityEngine;
using AssemblyCSharp;

public class TreasureStock : Window
{
	private UILabel lblTips;
	
	private TreasureContainer treasureContainer;
	private PackListContainer packContainer;
	public static TreasureStock intance = null;
	
	private int WAREHOUSE = 26;
	private int PACK = 0;
	
	protected override void OnStart ()
	{
		// Set here and cleared again in destroy, so intance is non-null only while this window is
		// open.
		intance = this;
		initUI();
		AppFacade.getInstance().RegisterMediator(new TreasureStockMediator(this));
		if(TreasureWindow.centerFrameEffect != null) TreasureWindow.centerFrameEffect.gameObject.SetActive(false);
	}
	
	private void initUI()
	{
		setSize(974,535);
		
		GameObject go = new GameObject();
		treasureContainer = go.AddComponent<TreasureContainer>();
		go.name = "treasureContainer";
		go.layer = content.layer;
		go.transform.parent = content.transform;							
		treasureContainer.transform.localPosition = new Vector3(83.0f, -103.0f, 0.0f);
		treasureContainer.StartPositionX = -2.0f;
		treasureContainer.EndPositionX = 1.3f;
		treasureContainer.setDepth(getParentDepth() + 2);
		
		treasureContainer.setPackItemsData(WAREHOUSE, 0, 0);
		treasureContainer.setIsAllSale(false, false);
		treasureContainer.setPackBg(new Vector4(180f, -144f, 460f, 417f));
		treasureContainer.setName();
		
		GameObject go2 = new GameObject();
		packContainer = go2.AddComponent<PackListContainer>();
		go2.name = "packContainer";
		go2.layer = content.layer;
		go2.transform.parent = content.transform;
		packContainer.transform.localPosition = new Vector3(552f, -103.0f, 0.0f);
		packContainer.StartPositionX = -2.0f;
		packContainer.EndPositionX = 1.3f;
		packContainer.setDepth(getParentDepth() + 2);
		
		packContainer.setPackItemsData(PACK, 0, 0);
		packContainer.setIsAllSale(false, false);
		packContainer.setPackBg(new Vector4(180f, -144f, 460f, 417f));
		packContainer.setName();
		
		// Asks for the warehouse contents once both containers exist.
		AppFacade.getInstance().SendNotification("sTreasureStockInfo");
	}
	
	public override void destroy ()
	{
		// Turns the effect back on only if TreasureWindow still has one.
		if(TreasureWindow.centerFrameEffect != null) TreasureWindow.centerFrameEffect.gameObject.SetActive(true);
		if(treasureContainer != null)
		{
			treasureContainer.dispose();
			treasureContainer = null;
		}
		if(packContainer != null)
		{
			packContainer.dispose();
			packContainer = null;
		}
		// If the window was opened at an NPC, the flag is cleared, and OpenFunction is called for
		// Warehouse only when vipType is 0.
		if(WarehouseUtil.openOnNpc)
		{
			WarehouseUtil.openOnNpc = false;
			if(AssemblyCSharp.PlayerData.getInstance().data.vipType == 0)
				MainWinUtil.OpenFunction ("Warehouse",false);
		}
		intance = null;
		AppFacade.getInstance().RemoveMediator ("TreasureStockMediator");
		base.destroy ();
	}

	internal void TreasureStockInitFinish()
	{
		treasureContainer.listItemInitOver ();
	}
	
	internal void PackInitFinsh()
	{
		packContainer.listItemInitOver ();
	}
	
	internal void sortPack()
	{
		// Reloads the current page instead of page 0, which initUI uses.
		packContainer.setPackItemsData(PACK, packContainer.currPage, 0);
	}
	
	internal void sortTreasureStock()
	{
		treasureContainer.setPackItemsData(WAREHOUSE, treasureContainer.currPage, 0);
	}
	
	internal void updateItems(UpdateVO vo)
	{
		packContainer.updateItems(vo);
	}
	
	internal void updateTreasureItems(UpdateVO vo)
	{
		treasureContainer.updateItems(vo);
	}
}
