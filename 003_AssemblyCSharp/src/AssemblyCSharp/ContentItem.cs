/*
 * List cell for a welfare menu entry, drawn as a red button image with a name label. setData
 * stores the entry id and, when welfareConfig has that key, shows the configured name and
 * highlights the cell if it is the default panel. A click clears the default panel, highlights
 * this cell and sends "openWelfareItem" with the id.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ContentItem:DragListCell
	{
		public UILabel name;
		public String id;
		private UIAtlasSimpleBg cellImage;

		/// <summary>
		/// Releases the image and nulls the field, so the next createChildren builds a new one.
		/// </summary>
		public override void clean ()
		{
			if (cellImage != null) {
				cellImage.Clean();
				cellImage = null;
			}
		}

		protected override void createChildren()
		{
			// The click handler is assigned on every call, even when the children already exist.
			onClick = onCellClick;
			if(name == null)
			{
				name = UICreate.createLabel(this.gameObject,"",70,-32,100,30,20);
				name.pivot = UIWidget.Pivot.Center;
				name.fontSize = 24;
				name.effectStyle = UILabel.Effect.Outline;
				name.depth =3;
			}
			if (cellImage == null) {
				cellImage= UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("BossSystem","btn_red","uiatlas"),
				                                          70, -32, 123, 58);
				cellImage.setLocation(70,-32,0);
			}
			base.createChildren ();
		}

		private void onCellClick(GameObject gameObject){
			WelfareUtil.defaultPanel = null;
			WelfareUtil.showLightBg(gameObject, true);
			WelfareUtil.showLightBg(gameObject, true);
			AppFacade.getInstance().SendNotification("openWelfareItem", id);
		}
		
		protected override void setData(System.Object data)
		{
			this.createChildren ();
			// id is set even when the key is missing from welfareConfig; in that case the name
			// label keeps its current text.
			id = data.ToString ();
			if (WelfareUtil.welfareConfig.Contains(data.ToString())) {
				id = data.ToString ();
				name.text = JsonUtil.getString(WelfareUtil.welfareConfig, data.ToString () + ".name");
				if(id == WelfareUtil.showDefaultPanel()){

					WelfareUtil.showLightBg(this.gameObject, true);
					WelfareUtil.showLightBg(this.gameObject, true);
				}
			}
		}
		
	}
}
