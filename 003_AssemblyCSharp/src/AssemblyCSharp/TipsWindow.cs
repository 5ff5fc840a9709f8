/*
 * Asks the player to confirm spending a material on the fashion item held in FashionUtil.tipsVo,
 * which must be set before the window starts. OnStart reads the material id and required count
 * from the intensify config and the material's name from the pack config. It then builds two
 * messages: one for the requirement and one for the amount already in the bag. On confirm, a
 * shortfall opens the mall buy window for the missing amount. Otherwise it sends
 * "sChangeFashionToForever" with the item. The window is destroyed in both cases.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class TipsWindow : Window
	{
		private Button btnConfirm;
		private Button btnCancel;
		private UILabel tipsLabel1;
		private UILabel tipsLabel2;
		private string tips1;
		private string tips2;

		ToolVO vo;
		
		protected override void OnStart(){
			z = -500;
			// The item comes from shared static state, not from a parameter, so the caller sets
			// FashionUtil.tipsVo first.
			vo = FashionUtil.tipsVo;
			setSize (400,240);
			setBGStyle("cellbg1");
			string toolName =vo.name;

			if (btnConfirm == null) {
				btnConfirm = UICreate.createButton(content,"button",0,0,125,60,24);
				btnConfirm.setText(LanUtil.getValue("100203"));
				btnConfirm.setLocation(200,-150, -10);
				btnConfirm.setSize(105,48);
				btnConfirm.name = "btnConfirm";
				btnConfirm.onClick = onConfirm;
			}

			if (btnCancel == null) {
				btnCancel =UICreate.createButton(content,"button",0,0,125,60,24);
				btnCancel.setText(LanUtil.getValue("100204"));
				btnCancel.setLocation(250,-140, -10);
				btnCancel.setSize(100,35);
				btnCancel.name = "btnCancel";
				btnCancel.onClick = onCancel;
				btnCancel.gameObject.SetActive(false);
			}

			if (fashionIcon == null) {
				GameObject iconObj=new GameObject();
				fashionIcon = iconObj.AddComponent<EquipImage>();
				iconObj.name = "fashionImage";
				iconObj.layer = content.layer;
				iconObj.transform.parent = content.transform;
				fashionIcon.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				fashionIcon.setLocation(57,-40,0);
				fashionIcon.showItemCount = false;
				fashionIcon.cellType = 7;
				fashionIcon.Value = vo;
			}

			materialVo = new ToolVO ();
			// For vo.id 5, the material id is read at "7.convert_detail.5.0" and the required
			// count at "7.convert_detail.5.1".
			materialVo.id =  JsonUtil.getString(IntensifyConfig.getConfig(),"7.convert_detail."+vo.id+".0");
			String materialName = JsonUtil.getString(PackConfig.getConfig(),materialVo.id+".name");
			materialVo.name = materialName;
			materialVo.counts = JsonUtil.getInt(IntensifyConfig.getConfig(),"7.convert_detail."+vo.id+".1");

			// vo.color indexes ToolUtil.QuasInt, so it must lie inside that array.
			tips1 =string.Format(LanUtil.getValue(101020),materialName,materialVo.counts,ToolUtil.QuasInt[vo.color],toolName);
			// The second message shows how many of the material are in the bag now, as reported by
			// getVoInBag.
			tips2 =string.Format(LanUtil.getValue(101021),materialName,PackListUtil.getInstance().getVoInBag(materialVo.id).counts);
			if (tipsLabel1 == null) {
				tipsLabel1 = UICreate.createBlackLabel(content, "label",0,0,100,30,20);
				tipsLabel1.color = Color.white;
				tipsLabel1.depth = NGUITools.CalculateNextDepth (content);
				tipsLabel1.name = "tipsLabel1";
				tipsLabel1.text = tips1;
				tipsLabel1.pivot = UIWidget.Pivot.Left;
				tipsLabel1.overflowMethod = UILabel.Overflow.ShrinkContent;
				tipsLabel1.SetDimensions(260,60);
				tipsLabel1.transform.localPosition=new Vector3(114,-36,0);
			}
			
			if (tipsLabel2 == null) {
				tipsLabel2 = UICreate.createBlackLabel(content, "label",0,0,100,30,20);
				tipsLabel2.depth = NGUITools.CalculateNextDepth (content);
				tipsLabel2.name = "tipsLabel2";
				tipsLabel2.text = tips2;
				tipsLabel2.overflowMethod = UILabel.Overflow.ShrinkContent;
				tipsLabel2.transform.localPosition=new Vector3(114,-100,0);
			}
		}
		/// <summary>
		/// Built in OnStart and replaced in onConfirm when a purchase is needed.
		/// </summary>
		ToolVO materialVo = null;
		protected override void OnLaterStart ()
		{
			base.OnLaterStart ();
		}

		private void onConfirm (GameObject btn){
			// If 5 are required and 2 are held, num is 3 and the buy window is asked for 3.
			if (PackListUtil.getInstance().getVoInBag(materialVo.id).counts < materialVo.counts)
			{			
				int num = materialVo.counts - PackListUtil.getInstance().getVoInBag(materialVo.id).counts;
				MallItemVO data = new MallItemVO ();
				// The id is copied before materialVo is replaced by MoreUtil.PackVo. The gold
				// price and shop type are then looked up by that same id, with money type 3.
				data.id = Convert.ToInt32(materialVo.id);
				materialVo = MoreUtil.PackVo(materialVo.id);
				data.curr_price = JsonUtil.getInt(PackConfig.getConfig(),materialVo.id+".goldPrice");
				data.money_type = 3;
				data.shop_type = JsonUtil.getInt(IntensifyConfig.getConfig(),"7.martial_shop_type."+materialVo.id);
				
				materialVo.mallData = data;
				// The count is overwritten with the shortfall, so the buy window receives only the
				// missing amount.
				materialVo.counts = num;
				MallBuyWindow.getInstance().showWindow(materialVo);
			}
			else{
				AppFacade.getInstance().SendNotification("sChangeFashionToForever",vo);
			}
			destroy ();
		}
		
		private void onCancel (GameObject btn){
			destroy ();
		}

		public override void destroy ()
		{
			base.destroy ();
		}
		
		private EquipImage fashionIcon;
	}
}
