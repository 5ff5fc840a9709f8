/*
 * Builds a window with two item containers side by side: the warehouse grid on the left and the
 * player's pack on the right. A button list is added only when the window was not opened from an
 * NPC. The window also drives pack-cell unlocking. An info reply starts a cooldown and may ask for
 * gold confirmation before sending "sOpenPackCell". After a successful open, it refreshes the pack
 * and requests info for the next cell. OnStart registers the window as a cooldown listener and
 * registers its mediator; destroy disposes the containers, resets the NPC flag and removes the
 * mediator.
 */
using Proto;
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class WarehouseWindow : Window ,ICoolDown
{
		/// <summary>
		/// These are data-source ids passed to setPackItemsData to choose what each container
		/// lists.
		/// </summary>
		int WAREHOUSE=22, PACK=23;
		UILabel lblTips;
		
		ButtonList buttonList;
		WarehouseContainer warehouse;
		PackListContainer packContainer;
    
        protected override void OnStart ()
        {
				// initUI runs before the mediator is registered, so the containers already exist
				// when mediator callbacks arrive.
				initUI ();
				GlobalVar.coolManager.registerCoolDown (this);
				AppFacade.getInstance ().RegisterMediator (new WarehouseMediator (this));
					
		}


		private void initUI ()
		{
				setSize (974, 535);

				// When the window is opened from an NPC, buttonList stays null.
				if (!WarehouseUtil.openOnNpc) {
						GameObject tempObj=new GameObject ("ButtonList");
						buttonList = tempObj.AddComponent<ButtonList> ();
						tempObj.layer = content.layer;
						buttonList.gameObject.transform.parent = content.transform;
						
						buttonList.gameObject.transform.localPosition = new Vector3 (-127, -7, 0);
        				buttonList.setType (3, "Warehouse");
				}
				
				
				string tips=LanUtil.getValue(110430);
								
				lblTips = UICreate.createLabel (content, tips, 44, -495, 100, 30, 20);
				lblTips.fontSize=24;
				lblTips.effectStyle=UILabel.Effect.None;
			
				GameObject wareindexObj = new GameObject ();
				warehouse   =wareindexObj.AddComponent<WarehouseContainer>();
				wareindexObj.name = "warehouse";
				wareindexObj.layer = content.layer;
				wareindexObj.transform.parent = content.transform;
				warehouse.transform.localPosition = new Vector3 (83, -103,0);
				warehouse.StartPositionX = -2;
				warehouse.EndPositionX = 1.3f;
				warehouse.setDepth (getParentDepth () + 2);
				warehouse.setPackItemsData (WAREHOUSE, 0, 0);
				warehouse.setWarehouse ();
				
				warehouse.setPackBg (new Vector4 (180, -144, 460, 417));
				warehouse.setName ();
				
				GameObject packindexObj = new GameObject ();
				packindexObj.name = "packContainer";
				packindexObj.layer = content.layer;
				packindexObj.transform.parent = content.transform;
				packContainer   =packindexObj.AddComponent<PackListContainer>();
				
				
				packContainer.transform.localPosition = new Vector3 (552, -103,0);
				packContainer.StartPositionX = -2;
				packContainer.EndPositionX = 1.3f;
				packContainer.setDepth (getParentDepth () + 2);
				packContainer.setPackItemsData (PACK, 0, 0);
				packContainer.setIsAllSale(false,false);
				packContainer.setPackBg (new Vector4 (180, -144, 460, 417));
				packContainer.setName ();
		}
		
		/// <summary>
		/// Expects a Hashtable with int "index", "goldCost", "leftTime" and "totalTime" and bool
		/// "fromClick"; a missing key makes the unboxing casts throw. The cooldown only starts when
		/// index equals packCounts, the first locked cell. For example, with packCounts 40, index
		/// 40 starts the timer and index 41 does not.
		/// </summary>
		public void rGetPackCellOpenInfo (object data)
		{
				Hashtable ht = data as Hashtable;
				// The index is kept in a field because sendCellCostNoti is used as a parameterless
				// dialog callback.
				tempCellIndex = (int)ht ["index"];
				packContainer.setUnUSEBGCoolDown ((int)ht ["index"], (int)ht ["goldCost"], 3);
				if (tempCellIndex == PackListUtil.getInstance ().packCounts)
						GlobalVar.coolManager.startCoolDown (PackConfig.PACKCELLWAITCD, (int)ht ["leftTime"], 1, (int)ht ["totalTime"]);
				// A clicked cell with time left asks for confirmation first; with no time left the
				// open request goes straight out.
				if ((bool)ht ["fromClick"]) {
						if ((int)ht ["leftTime"] > 0) {
								MyAlert.getInstance ().showWindow (string.Format (LanUtil.getValue ("100206"), TimeTransform.getInstance ().transSeconds6 ((int)ht ["leftTime"]), ht ["goldCost"],ht ["addexp"]), sendCellCostNoti, "", null);
						} else {
								sendCellCostNoti ();
						}
				}
		}

		private int tempCellIndex;

		/// <summary>
		/// Requests the unlock of the cell saved in tempCellIndex, with packType 2.
		/// </summary>
		private void sendCellCostNoti ()
		{
				Hashtable ht = new Hashtable ();
				ht.Add ("packType", 2);
				ht.Add ("index", tempCellIndex);
				AppFacade.getInstance ().SendNotification ("sOpenPackCell", ht);
		}

		/// <summary>
		/// Runs after a cell opens. It reloads the pack's current page, clears the cell-wait
		/// cooldown, and then, if the pack is below capacity, requests info for the next cell. For
		/// example, after reaching 40 cells it asks for index 40. fromClick is false, so the reply
		/// only restarts the cooldown and shows no dialog.
		/// </summary>
		public void rOpenPackCell ()
		{
				packContainer.setPackItemsData (0, packContainer.currPage, 0);//打开cell后，把cd清空
				GlobalVar.coolManager.clearCoolByID (PackConfig.PACKCELLWAITCD);
				if (PackListUtil.getInstance ().packCounts < PackConfig.PACK_MAX_CAPACITY) {
						Hashtable ht = new Hashtable ();
						ht.Add ("packType", 2);
						ht.Add ("index", PackListUtil.getInstance ().packCounts);
						ht.Add ("fromClick", false);
						AppFacade.getInstance ().SendNotification ("sGetPackCellOpenInfo", ht);
				}
				
		}
		
		/// <summary>
		/// This is the ICoolDown callback. The cell-wait cooldown is dropped while the pack
		/// container shows a data index other than 0; every other cooldown is forwarded to the pack
		/// cells.
		/// </summary>
		public void notifyCooling(string id, int percent, int remainTime, int totalTime)
		{
				if (packContainer == null)
						return;
				//只有背包是需要处理
				if (packContainer.currDataIndex != 0 && id == PackConfig.PACKCELLWAITCD) {
						return;
				}
				
				packContainer.setCellCoolDown (id, percent, remainTime, totalTime);
				return;
		}
        
        /// <summary>
        /// The order is containers first, then the NPC flag, then the mediator, and base.destroy
        /// last.
        /// </summary>
        public override void destroy ()
        {
				
				if (warehouse != null) {
						warehouse.dispose ();
						warehouse = null;
				}
				
				
				if (packContainer != null) {
						packContainer.dispose ();
						packContainer = null;
				}
				

				// The flag is cleared here so the next opening that does not come from an NPC
				// builds the button list again; players with vipType 0 also have the Warehouse
				// function closed.
				if (WarehouseUtil.openOnNpc) {
						WarehouseUtil.openOnNpc = false;
						if(PlayerData.getInstance().data.vipType==0)
						MainWinUtil.OpenFunction ("Warehouse", false);
				}
				AppFacade.getInstance ().RemoveMediator ("WarehouseMediator");
				
				base.destroy ();
		}
		
		/// <summary>
		/// Reloads the warehouse while keeping the page currently shown.
		/// </summary>
		internal void refreshWarehouse ()
		{
				warehouse.setPackItemsData (WAREHOUSE, warehouse.currPage,0);
		}
    
    
		
		internal void updateItems (UpdateVO vo)
		{
				packContainer.updateItems (vo); 
		}
		
		internal void updateWarehouseItems (UpdateVO vo)
		{
				warehouse.updateItems (vo); 
		}
    
		internal void WarehouseInitFinish ()
		{
				warehouse.listItemInitOver ();
		}
		
		internal void PackInitFinsh ()
		{
				packContainer.listItemInitOver ();
		}
		
		/// <summary>
		/// Reloads the pack's current page so the sorted order is displayed.
		/// </summary>
		internal void sortPack ()
		{
			
				packContainer.setPackItemsData (PACK, packContainer.currPage,0);
		
		}

		internal void sortWarehouse ()
		{
			
				warehouse.setPackItemsData (WAREHOUSE, warehouse.currPage,0);
		}
}
