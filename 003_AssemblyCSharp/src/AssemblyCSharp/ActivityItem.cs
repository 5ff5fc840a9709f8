/*
 * Builds a fixed-layout list cell for an activity entry: a title, a description, an icon on an
 * icon background, a button, a hidden status label and a card background, all centred on x 70
 * inside the cell. createChildren creates each widget only while its field is still null, so
 * calling it again reuses the existing children, and it then hands over to the base DragListCell.
 * The data, click and selection methods have empty bodies, so the cell shows only the empty label
 * text and the button caption.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ActivityItem:DragListCell
	{

		public UILabel activityTitle;
		public Button activityBtn;
		public UISprite bgImage;
		public UILabel activityDesc;
		public UILabel activityLabel;
        public UISprite activityIconBg;
        public UISprite activityIcon;




		public void dispose ()
		{

		}

		/// <summary>
		/// Each widget sits behind a null check, so calling this more than once never duplicates
		/// children. The icon at depth 2 draws above its background at depth 1.
		/// </summary>
		protected override void createChildren()
		{
			if(activityTitle == null)
			{
                activityTitle = UICreate.createColorLabel(gameObject, "activityTitle", 70, -35, 100, 30, 20);
				activityTitle.width = 100;
				activityTitle.name = "activityTitle";
				activityTitle.text = "";
				activityTitle.pivot = UIWidget.Pivot.Center;
				activityTitle.depth = 1;
            }
			if (activityDesc == null) {
				activityDesc = UICreate.createLabel(gameObject,"activityDesc",70,-155,100,30,20);
				activityDesc.width = 120;
				activityDesc.name = "activityDesc";
				activityDesc.pivot = UIWidget.Pivot.Center;
				activityDesc.alignment = NGUIText.Alignment.Center;
				// Re-sets the position with a z of -1; x and y are the same as those passed to
				// createLabel.
				activityDesc.gameObject.transform.localPosition = new Vector3 (70, -155, -1);
				activityDesc.text = "";
				activityDesc.spacingY = 8;
				activityDesc.depth =1;
            }

            if (activityIconBg == null)
            {
                activityIconBg = UICreate.createUISprite(gameObject, "welfare_icon_bg", 70, -85, null, null);
                activityIconBg.SetDimensions(86, 81);
                activityIconBg.depth = 1;
            }

            if (activityIcon == null)
            {
                activityIcon = UICreate.createUISprite(gameObject, "20100", 70, -80, null, null);
                activityIcon.SetDimensions(60, 60);
                activityIcon.depth = 2;
            }

			if(activityBtn == null)
			{
				activityBtn = UICreate.createButton(gameObject,"itemBtn",0,-50,100,50,24);
				activityBtn.name = "activityBtn";
				activityBtn.setText(LanUtil.getValue("101308"));
				// Moves the button from the (0, -50) given at creation to (70, -200), below the
				// description, and pulls it to z -1.
				activityBtn.setLocation(70,-200,-1);
				activityBtn.onClick = onClick;
				activityBtn.setDepth(1);
			}
			if (activityLabel == null) {
				activityLabel = UICreate.createLabel (gameObject,"",70,-220,100,30,20);
				activityLabel.width = 100;
				activityLabel.name = "activityLabel";
				activityLabel.pivot = UIWidget.Pivot.Center;
				activityLabel.text = "";
				// The label takes the same spot as the button (70, -200) and starts hidden, so it
				// does not overlap the visible button.
				activityLabel.gameObject.transform.localPosition = new Vector3 (70, -200, -1);
				activityLabel.gameObject.SetActive (false);
				activityLabel.depth = 1;
			}

			if(bgImage == null)
			{
				bgImage = UICreate.createUISprite(gameObject,"cellbg1",70,-120,null,null);
				bgImage.SetDimensions(140,221);
				bgImage.gameObject.SetActive (true);
			}

			// The base setup runs only after every child widget exists.
			base.createChildren ();
		}
		
		protected override void setData(System.Object data)
		{
		}
		
		private void onClick(GameObject go)
		{
		}

		public void selectFuben(int fuBenId)
		{
		}

		private void onNothingBtn(GameObject go)
		{
			
		}

		/// <summary>
		/// Places the cell in its parent's local space; z defaults to 0.
		/// </summary>
		public void setLocation(int x,int y,int z=0)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}

	}
}
