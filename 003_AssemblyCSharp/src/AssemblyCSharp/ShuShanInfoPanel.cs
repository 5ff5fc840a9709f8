/*
 * Shows the bosses of the player's current ShuShan floor as a two-column list, along with the head
 * of a boss's killer and a button for the vendetta record. Start builds the UI and publishes the
 * panel through the static instance. ShuShanProxy uses that instance to call updateBossInfo and
 * updateBossKillerInfoByBossID when new boss data arrives. The static killerID outlives the panel
 * until OnDestroy clears it, so InitUI can show a killer that was set earlier.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
	public class ShuShanInfoPanel : MonoBehaviour
	{
		private const int ICON_NUM = 3;
		
		public static ShuShanInfoPanel instance = null;
		public static long killerID = 0;

		private UISprite bg;
		private UILabel title;
		private DragList dragList;
		private NpcHeadPanel headPanel;
		private UIAtlasSimpleBg killerSign;
		private UIAtlasImage	vendettaRecordIcon;

		/// <summary>
		/// Rows bound to the list. Each entry is a ShuShanBossItemVo, kept in ascending bornTime
		/// order with at most one entry per bossSort.
		/// </summary>
		private List<object> data = new List<object>();
		private List<ProtoShusanBoss> curFloorInfo = null;

		void Start()
		{
			InitUI();
			instance = this;
		}

		private void InitUI()
		{
			bg = UICreate.createUISprite(gameObject, "infoBg", 0, 0, null, null); 
			bg.SetDimensions(210, 280);
			bg.type = UISprite.Type.Sliced;
			bg.pivot = UIWidget.Pivot.TopLeft;
			bg.transform.localPosition = Vector3.zero;
			bg.depth = 0;

			//标题文字
			this.title = UICreate.createLabel(gameObject, LanUtil.getValue("101814"), 0, 0);
			this.title.pivot = UIWidget.Pivot.Center;
			this.title.transform.localPosition = new Vector3(105, -24, 0);
			
			// The head panel and the record icon hang under MainPanel.topRight rather than under
			// this object, so OnDestroy has to remove them itself.
			headPanel = new NpcHeadPanel(MainPanel.topRight, OnKillerHeadImgClick);
			headPanel.setLocation(-140, -11, 0);
			headPanel.content.AddComponent<UIPanel>().depth = 1;
			headPanel.setVisible(false);

			vendettaRecordIcon = UICreate.createUIAtlasImage(MainPanel.topRight, UrlManager.ModuleAtlasPath("shushan", "VendettaRecordIcon", "uiatlas"), -212, -25, 103, 68);
			vendettaRecordIcon.onClick = OnVendettaRecordIconClick;
			vendettaRecordIcon.setDepth(1);

			killerSign = UICreate.createUIAtlasSimpleBg(headPanel.content, UrlManager.ModuleAtlasPath("shushan", "KillerSign", "uiatlas"), -80, -58, 172, 41);

			// killerSign is already set at this point, so updateBossInfo's guard passes.
			updateBossInfo();
			if(killerID != 0)
				updateBossKillerInfo();
		}

		private void RemoveItem(ShuShanBossItemVo vo)
		{
			for(int i = 0; i < data.Count; ++i)
			{
				ShuShanBossItemVo itemVO = data[i] as ShuShanBossItemVo;
				if(itemVO.bossSort == vo.bossSort)
				{
					data.RemoveAt(i);
					break;
				}
			}
		}

		private void AddItem(ShuShanBossItemVo vo)
		{
			RemoveItem(vo);
			// The old entry for this bossSort is removed first, and the new one goes after the
			// last entry whose bornTime is not greater, so equal times keep arrival order. For
			// example, bornTimes [0, 30, 60] plus a new 45 give [0, 30, 45, 60]; a time below all
			// of them goes to the front.
			for (int i = data.Count - 1; i >= 0; i--)
			{
				if((data[i] as ShuShanBossItemVo).bornTime <= vo.bornTime){
					data.Insert(i + 1,vo);
					return;
				}
			}
			data.Insert(0, vo);
		}

		/// <summary>
		/// Swaps in place the entry that has the same bossSort; nothing is added when none matches.
		/// </summary>
		private void ReplaceItem(ShuShanBossItemVo vo){
			for(int i = 0; i < data.Count; ++i){
				if((data[i] as ShuShanBossItemVo).bossSort == vo.bossSort){
					data[i] = vo;
					return;
				}
			}
		}
		
		//根据进入的地图id,刷新boss列表

		public void updateBossInfo(){
			curFloorInfo = ShuShanUtil.GetBossInfo(ShuShanUtil.floorOfPlayer);
			// Skips when the floor has no bosses or when the UI is not built yet, since only
			// InitUI sets killerSign.
			if(curFloorInfo.Count < 1 || killerSign == null) return;
			if(dragList == null){
				int sx = 2;
				// Two columns and as many rows as needed: 5 bosses give (5 + 1) / 2 = 3 rows.
				int sy =(curFloorInfo.Count + 1) /2;
				dragList = new DragList(gameObject,new Vector4(52, -65, 210, 250),DragList.Horizontal,"dragList");
				dragList.depth = 5;
				dragList.setCell<ShuShanBossItem>(125, 105, sx, sy, 0, 0);
				dragList.setLocation(52, -100, -1);
				dragList.setBarLocation(245, -160, -1);
				dragList.isHorizontalPage = false;
				dragList.setBarVisible(false);
			}

			int len = curFloorInfo.Count;
			for(int i = 0;i < len;i++){
				ProtoShusanBoss proto =curFloorInfo[i];
				// A null entry ends the scan, so later entries are not read.
				if(proto == null){
					break;
				}
				ShuShanBossItemVo vo = new ShuShanBossItemVo(proto.boss_id,proto.born_time,proto.boss_sort);
				// Respawning bosses are re-sorted, and so are bosses read while the list is still
				// shorter than the floor. A live boss on a full list only replaces its entry and
				// keeps its place.
				if(proto.born_time > 0 || data.Count < curFloorInfo.Count)
	                AddItem(vo);
	            else ReplaceItem(vo);
			}
			dragList.setListData(data);
			dragList.refresh();
		}

		public void updateBossKillerInfoByBossID(long bossID)
		{
			if(bossID == 0)
				ResetKiller();
			else
			{
				// Looks up the role that this boss is aimed at on the player's floor. A result of
				// 0 means none, and updateBossKillerInfo then hides the head.
				killerID = ShuShanUtil.GetKillerID(bossID);
				updateBossKillerInfo();
			}
		}

		public void updateBossKillerInfo(){
			if(killerID != 0)
			{
				UserPlayer player = ThingUtil.getUserPlayerById(killerID);

				// The head is shown only while that player is loaded in the scene; otherwise the
				// killer is dropped.
				if(player != null)
				{
					headPanel.setVisible(true);
					headPanel.refreshData(player.data);
				}
				else
					ResetKiller();
			}
			else
				ResetKiller();
		}

		private void ResetKiller()
		{
			killerID = 0;
			headPanel.setVisible(false);
		}

		public void OnKillerHeadImgClick(GameObject go){
			AudioUtil.playClickBtnSound();

			// Nothing happens when there is no killer or when the killer is the player's own role.
			if(killerID == 0 || killerID == RolePlayer.getInstance().data.roleId)
				return;

			UserPlayer player = ThingUtil.getUserPlayerById(killerID);
			if(player != null)
			{
				GlobalVar.player.clickThing(player);
				RolePlayer.getInstance().moveToObject(player, RolePlayer.FIGHT);
			}
		}

		public void OnVendettaRecordIconClick(GameObject go)
		{
			AudioUtil.playClickBtnSound();
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("VendettaRecord"));
		}

		public void FlyPlayerHead(long roleId)
		{
			UserPlayer player = ThingUtil.getUserPlayerById(roleId);
			
			// Falls back to 1 when the player is not loaded, which gives sprite "u1_f".
			int sex = 1;
			if(player != null)
				sex = player.usData.gender;
			
			UISprite item = UICreate.createUISprite(DataUtils.getWindowUIGo,
	                                                string.Format("u{0}_f", sex), 0, 0, null, MyUISettings.atlas3); 
			item.SetDimensions(70, 70);
			item.depth = 2;
			// Reparented to the record icon, so the tween to local zero lands the head on the icon
			// over 0.8 s. When the tween ends, iTween sends "SwithOutEnd" to the moving object.
			item.transform.parent = vendettaRecordIcon.transform;
			item.gameObject.AddComponent<VipItemFly>();
			iTween.MoveTo(item.gameObject, iTween.Hash("position", Vector3.zero, 
			                                           "time", 0.8f, 
			                                           "islocal", true, 
			                                           "oncomplete", "SwithOutEnd"
			                                           ));
		}

		void OnDestroy()
		{
			// Static state is reset so that a later panel starts with no killer and callers see no
			// instance.
			killerID = 0;
			if(killerSign != null)
			{
				killerSign.Clean();
				killerSign = null;
			}
			if(vendettaRecordIcon != null)
			{
				vendettaRecordIcon.Clean();
				vendettaRecordIcon = null;
			}
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("shushan", "uiatlas"));
			if(headPanel != null)
			{
				Destroy(headPanel.content);
				headPanel = null;
			}
			instance = null;
		}
	}
}
