/*
 * One row of the experience-restore list, showing an icon, a name, the restore count, an exp
 * description, and free and gold restore buttons. setVo stores the ProtoExpRestore and fills the
 * widgets from it and from WelfareUtil.expRestoreConfig, keyed by activity_id. Both restore paths
 * send "sGetOneExpRestore" with activity_id and a restore type. The gold path first compares
 * need_money with the player's gold and then either shows a popup or acts at once, going to the
 * gold request or to the pay window. showRestoreData removes a matching entry from
 * WelfareUtil.expRestoreList and asks the panel to refresh.
 */
using System;
using System.Collections;
using Proto;

namespace AssemblyCSharp
{
	
	using UnityEngine;
	
	public class ExpCellItem:DragListCell
	{
		public UILabel nameLabel;
		public UILabel timesLabel;
		public UILabel expDesLabel;
		public Button freeFindBtn;
		public Button goldFindBtn;

		public UISprite cellBgImage;

		/// <summary>
		/// setVo must set this before either button is clicked, because the click handlers read
		/// activity_id and need_money from it.
		/// </summary>
		public ProtoExpRestore _data;

		public UISprite imageBg;


		
		public void dispose()
		{

		}
		
		protected override void createChildren()
		{
			if(cellBgImage == null)
			{
				cellBgImage = UICreate.createUISprite(this.gameObject,"defaultBaseboard5",0,20,null,null);
				cellBgImage.SetDimensions(364,200);
				cellBgImage.depth = 1;
			}

			if (imageBg == null) {
				imageBg = UICreate.createUISprite(gameObject,"20100",-90,45,null,null);
				imageBg.SetDimensions(70,70);
				imageBg.depth = 2;
			}

			if(nameLabel == null)
			{
				nameLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
				nameLabel.pivot = UIWidget.Pivot.Left;
				nameLabel.gameObject.transform.localPosition = new Vector3(-45,87,0);
				nameLabel.text = "";
				nameLabel.depth = 2;
				nameLabel.fontSize = 24;
				nameLabel.effectStyle = UILabel.Effect.None;
			}
			if (timesLabel == null) {
				timesLabel = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
				timesLabel.pivot = UIWidget.Pivot.Left;
				timesLabel.gameObject.transform.localPosition = new Vector3 (-45, 55, 0);
				timesLabel.text = "";
				timesLabel.depth = 2;
				timesLabel.color = Color.white;
				
			}
			if (expDesLabel == null) {
				expDesLabel = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
				expDesLabel.pivot = UIWidget.Pivot.Left;
				expDesLabel.gameObject.transform.localPosition = new Vector3 (-45, 20, 0);
				expDesLabel.text = "";
				expDesLabel.depth = 2;
				expDesLabel.color = Color.white;
				expDesLabel.spacingY = 3;
			}

			if (freeFindBtn == null) {
				freeFindBtn = UICreate.createButton(gameObject,"freeFindBtn",-85,-38,104,52,20);
				freeFindBtn.setText(LanUtil.getValue(110434));
				freeFindBtn.setLocation(-75,-38,-1);
				freeFindBtn.onClick = freeOnClick;
				freeFindBtn.setDepth(2);
			}
			if (goldFindBtn == null) {
				goldFindBtn = UICreate.createButton(gameObject,"freeFindBtn",85,-38,104,52,20);
				goldFindBtn.setText(LanUtil.getValue(110435));
				goldFindBtn.setLocation(75,-38,-1);
				goldFindBtn.onClick = goldOnClick;
				goldFindBtn.setDepth(2);
			}
			base.createChildren();
		}
		
		protected override void setData(System.Object data)
		{
		}

		/// <summary>
		/// Removes only the first entry whose activity_id matches, then notifies so the panel
		/// redraws from the shorter list.
		/// </summary>
		private void showRestoreData(int activity_id){
			for(int i=0;i<WelfareUtil.expRestoreList.Count;i++){
				if(activity_id==WelfareUtil.expRestoreList[i].activity_id){
					WelfareUtil.expRestoreList.RemoveAt(i);
					break;
				}
			}
			AppFacade.getInstance().SendNotification("showRestorePanelData");
		}
		
		private void freeOnClick(GameObject go)
		{
			freeFindBtn.enable = false;
			// The request carries the activity id and the EXP restore type; findByGold builds the
			// same table with the GOLD type.
			Hashtable date = new Hashtable ();
			date ["activity_id"] = _data.activity_id;
			date ["restore_type"] = (int)RestoreTypeEnum.RESTORE_TYPE_EXP;
			AppFacade.getInstance ().SendNotification ("sGetOneExpRestore", date);
		}

		private void goldOnClick(GameObject go)
		{
			goldFindBtn.enable = false;
			bool isTip = true;
			// The popup is shown when "welfareExpRestore" is missing from tipsDic2 or is stored as
			// false. Only a stored true skips the popup and acts at once.
			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("welfareExpRestore", out isTip) || isTip == false) {
				NoMoreTipsWindow.boxShow = true;
				string text ;
				// The comparison is strict: with need_money 100 and gold 100, the player is sent
				// to gotoPay, not findByGold.
				if(_data.need_money<PlayerData.getInstance().data.moneyData.gold){
					// The button is enabled again before the popup opens, so the row stays
					// clickable while the popup is up.
					goldFindBtn.enable = true;
					text = string.Format (LanUtil.getValue("101304"), _data.need_money.ToString());
					NoMoreTipsWindow.showPopup("welfareExpRestore",text,findByGold,null,LanUtil.getValue(101300));
				}else{
					goldFindBtn.enable = true;
					text = LanUtil.getValue("101305");
					NoMoreTipsWindow.showPopup("welfareExpRestore",text,gotoPay,null,LanUtil.getValue(101300));
				}	
			} else {
				if(_data.need_money<PlayerData.getInstance().data.moneyData.gold){
					findByGold();
				}else{
					gotoPay();
				}	
			}
		}

		/// <summary>
		/// Opens PayWindow through "menuOpen" when charging is enabled; otherwise it shows an
		/// alert.
		/// </summary>
		public void gotoPay()
		{
			if(MainWinUtil.isOpenCharge)
			{
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("PayWindow"));
			}
			else
			{
				OperateAlert.getInstance().show(LanUtil.getValue(102219));
			}
			
		}

		public void findByGold(){
			Hashtable date = new Hashtable ();
			date ["activity_id"] = _data.activity_id;
			date ["restore_type"] = (int)RestoreTypeEnum.RESTORE_TYPE_GOLD;
			AppFacade.getInstance ().SendNotification ("sGetOneExpRestore", date);
		}
		
		public void setVo(ProtoExpRestore data)
		{
			createChildren ();
			this._data = data;
			imageBg.spriteName = JsonUtil.getString(WelfareUtil.expRestoreConfig,data.activity_id.ToString() + ".icon");
			// The description has two lines, total exp and free exp, each filled into its own
			// localized format string.
			expDesLabel.text = string.Format (LanUtil.getValue("101307"), data.total_exp.ToString())+"\n"+string.Format(LanUtil.getValue("101326"),data.free_exp.ToString());
			timesLabel.text = string.Format(LanUtil.getValue("101325"),data.restore_count.ToString());
			string name = JsonUtil.getString(WelfareUtil.expRestoreConfig,data.activity_id.ToString() + ".name");
			nameLabel.text = name;
		}
		
		public void setValue(ProtoExpRestore data)
		{

		}
		
		public void setLocation(int x,int y,int z=0)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}

	}
}
