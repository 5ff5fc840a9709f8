/*
 * Builds a popup for one fashion item. setVo turns a pack entry into a tool item and attaches
 * purchase data. OnStart then builds the message text, a confirm button, a hidden cancel button
 * and an item icon from that data. The message variant depends on whether the item still has
 * server time left. Confirm opens the shop buy window with the same tool item and closes this
 * popup, so setVo must run before the window starts.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class AutoWindow : Window
	{
		private Button btnConfirm;
		private Button btnCancel;

		private PackUpdateVO packVo;
		private ToolVO toolVo;
		private UILabel tipsLabel1;
		private UILabel tipsLabel2;
		private string tips1;
		private string tips2;

		public static AutoWindow instance;

		/// <summary>
		/// Each construction overwrites the static instance, so getInstance returns the most
		/// recently built window.
		/// </summary>
		public AutoWindow()
		{
			instance = this;
		}

		/// <summary>
		/// Creates a window only when none has been recorded; otherwise it returns the existing one
		/// unchanged.
		/// </summary>
		public static AutoWindow getInstance(){
			if(instance == null) {
				instance = new AutoWindow();
			}
			return instance;
		}

		protected override void OnStart(){

			setSize (350,240);
			setBGStyle("cellbg1");
			gameObject.name = "fashionauto";

			string name = PlayerData.getInstance ().data.nickname;

			// The time is formatted by transSeconds1 and used only in the first message; the
			// second message needs just the player and item names.
			if (packVo != null) {
				string time = TimeTransform.getInstance ().transSeconds1 (packVo.equipData.fashionVo.serverLeftTime,true);

				tips1 = string.Format(LanUtil.getValue(101016),name, toolVo.name,time,toolVo.name);
				tips2 = string.Format(LanUtil.getValue(101017),name ,toolVo.name);
			}
			
			// The null guards let OnStart run again without adding duplicate widgets.
			if (btnConfirm == null) {
				btnConfirm = UICreate.createButton(content,"button",0,0,125,60,24);
				btnConfirm.setText(LanUtil.getValue(101018));
				btnConfirm.setLocation(175,-150, -10);
				btnConfirm.setSize(85,40);
				btnConfirm.name = "btnConfirm";
				btnConfirm.onClick = onConfirm;
			}
			
			if (btnCancel == null) {
				btnCancel =UICreate.createButton(content,"button",0,0,125,60,24);
				btnCancel.setText(LanUtil.getValue(101019));
				btnCancel.setLocation(250,-140, -10);
				btnCancel.setSize(100,35);
				btnCancel.name = "btnConfirm";
				btnCancel.onClick = onCancel;
				// The cancel button is built but deactivated, so only the confirm button is shown.
				btnCancel.gameObject.SetActive(false);
			}

			if (tipsLabel1 == null) {
				tipsLabel1 = UICreate.createLabel(content, "label",0,0,100,30,20);
				tipsLabel1.depth = NGUITools.CalculateNextDepth (content);
				tipsLabel1.name = "tipsLabel";
				tipsLabel1.transform.localPosition=new Vector3(90,-55,-10);
				// Any nonzero remaining time selects the message that includes the time; zero
				// selects the one without it.
				if(packVo.equipData.fashionVo.serverLeftTime != 0){
					tipsLabel1.text = tips1;
				}else{
					tipsLabel1.text = tips2;
				}

				tipsLabel1.pivot = UIWidget.Pivot.Left;

			}

			if (fashionIcon == null) {
				GameObject iconObj=new GameObject();
				fashionIcon = iconObj.AddComponent<EquipImage>();
				iconObj.name = "fashionImage";
				iconObj.layer = content.layer;
				iconObj.transform.parent = content.transform;
				fashionIcon.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				fashionIcon.setLocation(60,-54,0);
				fashionIcon.showItemCount = false;
				fashionIcon.cellType = 7;
				fashionIcon.Value = toolVo;
			}
		}

		private void onConfirm (GameObject btn){
			ShopBuyWindow.getInstance().showWindow(toolVo);
			destroy();
		}
		
		private void onCancel (GameObject btn){
			destroy();
		}
		private EquipImage fashionIcon;

		/// <summary>
		/// Expects the lookup to yield a ToolVO, since the cast uses as and shopData is then set on
		/// the result.
		/// </summary>
		public void setVo(PackUpdateVO _data){
			packVo = _data;
			toolVo = PackListUtil.getInstance().getVoByPackUpdateVO(packVo) as ToolVO;

			// The purchase data uses shop type 1, a fixed price of 10, and the id and count of the
			// pack entry. ShopBuyWindow receives it through toolVo.
			ShopItemVO shopData = new ShopItemVO();
			shopData.shopType = 1;
			shopData.id = packVo.id;
			shopData.price = 10;
			shopData.counts = packVo.count;

			toolVo.shopData = shopData;
		}

		
	
	}
}
