/*
 * Shows one faction building as a list cell whose dictionary data picks both the icon and the
 * click action through its "res" value. createChildren builds the icon once, points both the cell
 * and the icon at the same click handler, then runs setData on whatever setValue stored earlier.
 * setData loads the icon from "res" and shows "openTips" under it, skipping the tip for "unable"
 * entries. onAllClick plays a sound and turns "res" into a menu-open notification, a direct window
 * call or a server request. showSalaryTip is called separately to show or hide a salary badge.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class FactionIconItem : DragListCell
	{
		private UILabel tipsLabel;
		private UIAtlasImage iconImage;
		private Dictionary<string,object> _data;
		private UIAtlasSimpleBg tipImage;
		bool canIn = false;
		public FactionIconItem()
		{
			
		}
		protected override void createChildren()
		{
			// The cell and the icon share this handler, so a tap on either gives the same action.
			this.onClick = onAllClick;
			if(iconImage == null)
			{
				iconImage = UICreate.createUIAtlasImage(this.gameObject,"",0,-10,120,120);
				iconImage.setLocation(50,-37,0);
				iconImage.enable = true;
				iconImage.setDepth(1);
				iconImage.onClick = onAllClick;
			}
			base.createChildren();
			// This applies data stored by setValue before the children existed; if nothing was
			// stored, setData returns at its null check.
			setData(_data);
		}

		void onAllClick(GameObject go)
		{
			AudioUtil.playClickBtnSound();
			// Any "res" value without a matching case falls to default and does nothing beyond the
			// click sound.
			switch(_data["res"].ToString())
			{
			case "factionShop":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("factionShop",0,1));
				break;
			case "factionDonate":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("factionDonate",0,1));
				break;
			case "factionBonfire":
				AppFacade.getInstance().SendNotification("sEnterFactionBorFire");
				break;
			case "factionGuard":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("factionProtect",0,1));
				break;
			case "factionReasure":
				break;
			case "factionSkill":
				FactionSkillWindow.getInstance().callShow();
				break;
			case "factionSalary":
				// The salary request goes out only while FactionUtil.isGetSalary is false, so
				// later taps send nothing.
				if(!FactionUtil.isGetSalary)
				{
					AppFacade.getInstance().SendNotification("sSalaryFaction");
				}
				break;
			case "factionExpress":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("FECarInfoWindow",0,0));
				break;
			case "factionFight":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("factionsiegeaction",0,1));
				break;
			case "factionWarehouse":
				// While the warehouse is closed, an alert is shown instead: text 110038 formatted
				// with text 110053 converted to an int.
				if(FactionUtil.warehouseOpen)AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("FactionWarehouse",0,0));
				else OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110038),System.Convert.ToInt32(LanUtil.getValue(110053))));
				break;
			default:
				break;
			}
		}

		public void showSalaryTip(int hasSalary)
		{
			// The badge is created on the first call only; later calls just toggle it.
			if(tipImage == null)
			{
				tipImage = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("faction", "salaryTip", "uiatlas"), 0, -10, 110, 80);
				tipImage.setLocation(50,-21,0);
				tipImage.setDepth(3);
			}
			// The badge shows only when hasSalary is 0; any other value hides it.
			tipImage.gameObject.SetActive(hasSalary == 0);
		}

		protected override void  setData(object value)
		{
			Dictionary<string,object> data  = value as Dictionary<string,object>;
			if(data == null) return ;
			_data = data;
			// The icon path comes from the "res" value, the same key that onAllClick switches on.
			string url = UrlManager.ModuleAtlasPath("faction" ,data["res"].ToString(),"uiatlas");
			iconImage.Url = url;
			//建筑图没有特殊说明直接退出
			if(data["res"].ToString() == "unable") return;
			int openLevel = JsonUtil.getInt(data, "openCondition.0");
			int fLevel = JsonUtil.getInt(data, "openCondition.1");
			showTip(data["openTips"].ToString());
			canIn = true;
		}

		private void showTip(string str)
		{
			// An empty tip creates no label, but once a label exists an empty string clears its
			// text.
			if(str == "" && tipsLabel == null) return;
			if(tipsLabel == null)
			{
				tipsLabel = UICreate.createLabel( gameObject, "label", 0, 0, 100, 30, 20 );
				tipsLabel.depth = NGUITools.CalculateNextDepth( gameObject );
				tipsLabel.name = "tipsLabel";
				tipsLabel.transform.localPosition = new Vector3(7,-119,0);
			}
			tipsLabel.text = str;
		}

		public void setValue(Dictionary<string,object> vo)
		{
			_data = vo;
		}

		public void setLocation(int x,int y,int z = 0)
		{
			gameObject.transform.localPosition = new Vector3(x,y,z);
		}
		
		/// <summary>
		/// Releases the icon and badge and returns the tip label to the pool.
		/// </summary>
		public override void clean()
		{
			if(iconImage != null)
			{
				iconImage.Clean();
				iconImage = null;
			}
			if(tipImage != null)
			{
				tipImage.Clean();
				tipImage = null;
			}
			UIPool.retrunUILabel(tipsLabel);
		}
	}
}
