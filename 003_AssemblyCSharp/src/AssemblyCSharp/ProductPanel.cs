/*
 * Shows a ring of sixteen prize cells and a row of five cells for drawn items, filled from
 * DivineUtil's static lists. setData builds or rebuilds the cells; showDivineEffects starts a
 * frame-timer loop in which playEffects moves a shared highlight one ring cell per tick, and its
 * final step grays drawn cells, loads a selection effect for each newly drawn item, logs rare ones
 * and refreshes the drawn row. The effects load asynchronously, so their callbacks fill tempGo and
 * tempGoOwnList later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ProductPanel : BasePanel
	{
		/// <summary>
		/// Sixteen positions tracing a loop: top row left to right, down the right column, bottom
		/// row right to left and up the left column; index i % 16 walks it.
		/// </summary>
		int[,] posArrP = new int[,]{{290,-60},{382,-60},{474,-60},{566,-60},{658,-60},{750,-60},{750,-136},{750,-212},{750,-290},{658,-290},{566,-290},{474,-290},{382,-290},{290,-290},{290,-212},{290,-136}};
		int[,] posArrC = new int[,]{{370,-173},{445,-173},{520,-173},{594,-173},{667,-173}};
		private UILabel panelTitle;
		/// <summary>
		/// Ring cells keyed by each item's index rather than by the slot that placed them.
		/// </summary>
		private Dictionary<int,DivineCellItem> imageItemList;
		private Dictionary<int,DivineCellItem> ownImageItemList;
		private GameObject tempGo;
		/// <summary>
		/// Per-item selection effects keyed by the item index passed to the loader.
		/// </summary>
		private Dictionary<int,GameObject> tempGoOwnList;
		int start = 0;
		int count = 0;
		/// <summary>
		/// Item index of the last newly drawn item; the next spin's counter starts from it.
		/// </summary>
		int startPlayPoint = 0;
		protected override void OnStart ()
		{

			
			// Until this load completes tempGo is null and playEffectsCompleted leaves the
			// highlight alone.
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu","effects"),loadEffectsCompleted);
			imageItemList = new Dictionary<int,DivineCellItem>();
			ownImageItemList = new Dictionary<int,DivineCellItem>();
			tempGoOwnList = new Dictionary<int, GameObject>();

		}

		public override void setData (object data)
		{

			// When five draws are left, or a board is passed in (the PK's), every cell and
			// per-prize effect is destroyed so the board is rebuilt from the current data.
			if(DivineUtil.divineLeftTimes==5||data!=null)
			{
				foreach(DivineCellItem item in ownImageItemList.Values)
				{
					GameObject.Destroy(item.gameObject);
				}
				ownImageItemList.Clear();
				foreach(DivineCellItem item in imageItemList.Values)
				{
					GameObject.Destroy(item.gameObject);
				}
				imageItemList.Clear();
				foreach(GameObject go in tempGoOwnList.Values)
				{
					GameObject.Destroy(go.gameObject);
				}tempGoOwnList.Clear();

			}

			foreach(GameObject go in tempGoOwnList.Values)
			{
				go.SetActive(false);
			}
			
			// Cells are only created for item indexes not yet in imageItemList, so a call without
			// a reset keeps existing cells and their gray state; slots past itemListDic.Count stay
			// empty.
			for(int i=0;i<16;i++)
			{
				if(DivineUtil.itemListDic.Count>0)
				{
					if(i<DivineUtil.itemListDic.Count)
					{
						if(!imageItemList.ContainsKey(DivineUtil.itemListDic[i].index))
						{           
							GameObject obj=new GameObject();
							DivineCellItem iPanel = obj.AddComponent<DivineCellItem>();
							obj.layer = gameObject.layer;
							obj.transform.parent = gameObject.transform;
							iPanel.position=new Vector2(posArrP[i,0],posArrP[i,1]);
							iPanel.setLocation(posArrP[i,0],posArrP[i,1]);
							iPanel.name="ProductListItem_"+i.ToString();
							iPanel.setVo(DivineUtil.itemListDic[i],false);
							imageItemList[DivineUtil.itemListDic[i].index] = iPanel;
						}
					}
				}
				
				
			}

			// The drawn row is built only while DivineUtil.isFirst is set; slots beyond
			// ownItemListDic get an empty cell.
			if(DivineUtil.isFirst)
			{
				for(int j=0;j<5;j++)
				{
					if(!ownImageItemList.ContainsKey(j))
					{
						GameObject obj=new GameObject();
						DivineCellItem iPanel = obj.AddComponent<DivineCellItem>();
						obj.layer = gameObject.layer;
						obj.transform.parent = gameObject.transform;
						iPanel.position=new Vector2(posArrC[j,0],posArrC[j,1]);
						iPanel.setLocation(posArrC[j,0],posArrC[j,1]);
						iPanel.name="ProductOwnListItem_"+j.ToString();
						if(DivineUtil.ownItemListDic.Count>j)
						{
							iPanel.setVo(DivineUtil.ownItemListDic[j],true);
						}
						ownImageItemList[j] = iPanel;
					}
					
				}

				Invoke("setToGray",0.1f);

			}

		}

		void setToGray()
		{
			foreach (int i in ownImageItemList.Keys)
			{
				DivineCellItem iPanel = ownImageItemList[i];
				if(iPanel._data!=null)
				{
					// Each drawn item's index must have a ring cell in imageItemList.
					imageItemList[iPanel._data.index].setGray(true);
				}
			}
		}

		///<summary>
		/// 开始占卜
		/// </summary>
		public void showDivineEffects()
		{
			count = startPlayPoint;
			// Each spin adds two laps of the 16-cell ring. Example: startPlayPoint 5 and
			// playcounts going from 0 to 32 visit ring cells 5 to 15, then 0 to 15, and the tick
			// where count reaches 32 runs the final branch.
			DivineUtil.playcounts+=32;
			FrameTimerManager.getInstance("default").add(1,0,playEffects);

		}
		public void playEffects()
		{
			Hashtable param = new Hashtable();
			if(count!=DivineUtil.playcounts)
			{
				param["type"]="BIG";
				param["index"]=count%16;
				playEffectsCompleted(param);
			}
			else{
				FrameTimerManager.getInstance("default").remove(playEffects);
				count = 0;
				if(tempGo!=null)
				{
					tempGo.SetActive(false);
				}
				int l = DivineUtil.ownItemListDic.Count;
				for(int j=0;j<l;j++)
				{
					ToolVO vo = DivineUtil.ownItemListDic[j];
					imageItemList[vo.index].setGray(true);
					bool FlagCheck = false;
					for(int k=0;k<ownImageItemList.Count;k++)
					{
						if(ownImageItemList[k]._data!=null)
						{
							if(ownImageItemList[k]._data.index==vo.index)
							{
								FlagCheck = true;
							}
						}
						 
					}
					if(!FlagCheck)
					{
						// The last new item's index becomes the next spin's starting point.
						startPlayPoint = vo.index;
						LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu_select", "effects"), loadOwnEffectsCompleted,vo.index);
						if(checkIsUnusualItem(vo.id.ToString()))
						{
							DivineUtil.InsertMessage(new Proto.ProtoDivineRecord()
								{
									role_name = PlayerData.getInstance().data.nickname,
									item_id = Convert.ToInt32(vo.id),
									item_amount = vo.counts
								}
							);
						}
						
					}
				}


				// The drawn row is refilled only after the check above, which compares against its
				// old contents to tell new items from ones already shown.
				for(int i=0;i<DivineUtil.ownItemListDic.Count;i++)
				{
					ownImageItemList[i].setVo(DivineUtil.ownItemListDic[i],true);
				}

				DivineUtil.ShowAwardItemsTips();
				AppFacade.getInstance().SendNotification("refreshMessageList");
				AppFacade.getInstance().SendNotification("enableDivineButtons");
			}
				
			

            // Also runs after the final branch, leaving count at 1; showDivineEffects resets it
            // before the next spin.
            count++;

			
		}

		public bool checkIsUnusualItem(string itemId)
		{
			int len = DivineUtil.unusualItemListDic.Count;
			for(int i=0;i<len;i++)
			{
				ToolVO vo = DivineUtil.unusualItemListDic[i];
				if(vo.id==itemId)
				return true;
			}
			return false;
		}

		public void playitemEffects(int i)
		{
			tempGoOwnList[i].SetActive(true);
		}
		private void loadEffectsCompleted(LoadParam param)
		{
			// Only the first completed load creates the highlight; later completions add nothing.
			if(tempGo==null)
			{
				 tempGo = GameObject.Instantiate(param.assetbundle.Load("GUI_zhanbu")) as GameObject;
				 tempGo.transform.parent = gameObject.transform;
				tempGo.transform.localScale = Vector3.one;
				tempGo.name="divineEffects";
				tempGo.SetActive(false);
			}
			
		}
		private void loadOwnEffectsCompleted(LoadParam param)
		{
			
			int index = (int)param.customParam;
			GameObject tempGo = GameObject.Instantiate(param.assetbundle.Load("GUI_zhanbu_select")) as GameObject;
			tempGo.transform.parent = gameObject.transform;
			tempGo.transform.localScale = Vector3.one;
			tempGo.name="divineOwnEffects"+index;
			tempGo.transform.localPosition = new Vector3(posArrP[index,0],posArrP[index,1],-1);
			LoadManager.getInstance().removeResource(param.url);
			// tempGoOwnList keeps at most five effects; at five, a new one is still created under
			// this panel but not stored.
			if(tempGoOwnList.Count<5)
			{
				tempGoOwnList[index] = tempGo;
			}
			
		}

		private void playEffectsCompleted(object param){
			
			
			Hashtable  h = param as Hashtable;
			int index = (int)h["index"];
			string type = h["type"].ToString();
			if(type=="BIG")
			{
				
				if(tempGo!=null)
				{
					// Placed at z -20, in front of the cells, then switched off and on so each
					// step re-enables it at the new cell.
					tempGo.transform.localPosition = new Vector3(posArrP[index,0],posArrP[index,1],-20);
					tempGo.SetActive(false);
					tempGo.SetActive(true);
				}
				
			}
			
			
			
		}
		public override void dispose ()
		{
			// The timer is removed first so playEffects stops ticking once the panel is disposed.
			FrameTimerManager.getInstance("default").remove(playEffects);
			if(tempGoOwnList!=null)
			if(tempGoOwnList.Count>0)
			{
				foreach(KeyValuePair < int,GameObject > item in tempGoOwnList)
				{
					GameObject.Destroy(item.Value.gameObject);
				}
				tempGoOwnList.Clear();
			}
			base.dispose ();
		}
	}
}
