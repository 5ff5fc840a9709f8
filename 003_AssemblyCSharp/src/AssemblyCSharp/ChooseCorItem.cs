/*
 * A list cell for one of three selectable options, with a highlight background, an image, name and
 * durability labels, and a checkbox. setData only stores the index until createChildren has built
 * the widgets; createChildren then sets loadFinish and replays setData. Clicking the cell or the
 * image, or the checkbox when already checked, selects the cell, sends "corSelectPeng" with its
 * index and plays the click sound.
 */
using UnityEngine;

namespace  AssemblyCSharp
{
	public class ChooseCorItem : DragListCell
	{
		private UILabel nameLabel;
		private UILabel durabilityLabel;
		private CheckBox checkBox;
		private UIAtlasImage pic;
		private int _index;
		private bool loadFinish;
		private UIAtlasSimpleBg bg;
		private string url="";
		private string lightUrl="";
		
		public ChooseCorItem()
		{
		}
		
		#region 重写父类的方法
		protected override void createChildren()
		{
			// A click anywhere on the cell goes through the same selection path as a click on the
			// image.
			onClick = onAllClick;
			if(bg==null)
			{
				// lightUrl is still empty at this point; setData assigns the real atlas path
				// afterwards.
				bg = UICreate.createUIAtlasSimpleBg (this.gameObject,lightUrl, 397, -255, 190, 163 , 0f);
				bg.setLocation(50, -40, 0f);
				bg.setDepth(1);	
				// The highlight starts hidden; Selected and onAllClick show it.
				bg.gameObject.SetActive(false);
			}
			if(pic==null)
			{
				pic = UICreate.createUIAtlasImage (this.gameObject, url, 402, -257, 144, 141);	
				pic.setLocation(50, -40, 0f);
				pic.setDepth(2);
				pic.onClick = onHeadImageClick;
			}
			if(nameLabel==null)
			{
				nameLabel = UICreate.createLabel(this.gameObject,"label",0,0,100,30,20);
				nameLabel.depth = 1;
				nameLabel.name = "nameLabel";
				nameLabel.transform.localPosition = new Vector3(8,-122,0);
			}
			if(durabilityLabel==null)
			{
				durabilityLabel = UICreate.createLabel(this.gameObject,"label",0,0,100,30,20);
				durabilityLabel.depth = 1;
				durabilityLabel.name = "durabilityLabel";
				durabilityLabel.transform.localPosition = new Vector3(8,-153,0);
			}
			if(checkBox==null)
			{
				checkBox = UICreate.createCheckBox(this.gameObject,"checkbox",0,0);
				checkBox.setLocation(19,-190,0);
				checkBox.setText("");
				checkBox.gameObject.SetActive(true);
				checkBox.onClick = checkBoxClick;
				checkBox.setLabelColor(Color.white);
			}
			bgColliderCenter = new Vector2(60,-90);
			// Width is 168 (130 + 38) and height 234.
			w = 130+38;
			h = 234;
			base.createChildren();
			loadFinish = true;
			// Replays the index stored by any setData call made before the widgets existed.
			setData(_index);
		}
		
		private void checkBoxClick(GameObject go)
		{
			// If the checkbox is not checked, it checks the box and shows the highlight without
			// notifying; otherwise it runs the full selection path.
			if(!checkBox.Selected)
			{
				Selected = true;
				bg.gameObject.SetActive(true);
				pic.gameObject.SetActive(true);
			}else
			{
				onAllClick(null);
			}
		}
		private void onHeadImageClick(GameObject go)
		{
			onAllClick(go);
		}
		public  void onAllClick(GameObject go)
		{
			// ChooseCorWindow.choose is what clears Selected on the other two cells.
			checkBox.Selected = true;
			bg.gameObject.SetActive(true);
			pic.gameObject.SetActive(true);
            AppFacade.getInstance().SendNotification("corSelectPeng", _index);
            AudioUtil.playClickBtnSound();
		}
		
		public void setLocation(float x,float y,float z=0f)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}
		
		/// <summary>
		/// index must be a boxed int, or the cast throws. Index 1 reads naijiuDic[0], and any index
		/// other than 1 or 2 falls through to the third option using key 2. Index 1 also selects
		/// itself at once, so it starts as the default choice and sends its notification.
		/// </summary>
		protected override void setData(System.Object index)
		{
			_index = (int)index;
			if(!loadFinish)
				return ;
			if(_index == 1)
			{
				url = UrlManager.ModuleAtlasPath("fubenCornucopia","copperPeng","uiatlas");
				lightUrl = UrlManager.ModuleAtlasPath("fubenCornucopia","copperPengLight","uiatlas");
				nameLabel.text = LanUtil.getValue(101505);
				durabilityLabel.text = string.Format(LanUtil.getValue(101506),CornucopiaUtil.naijiuDic[0]);
				checkBox.setText(LanUtil.getValue(101507));
                onAllClick(null);
			}else if(_index == 2)
			{
				url = UrlManager.ModuleAtlasPath("fubenCornucopia","silverPeng","uiatlas");
				lightUrl = UrlManager.ModuleAtlasPath("fubenCornucopia","silverPengLight","uiatlas");
				nameLabel.text = LanUtil.getValue(101508);
				durabilityLabel.text = string.Format(LanUtil.getValue(101506),CornucopiaUtil.naijiuDic[1]);
				checkBox.setText(CornucopiaUtil.moneyDic[1] + LanUtil.getValue(101509));
			}else
			{
				url = UrlManager.ModuleAtlasPath("fubenCornucopia","glodPeng","uiatlas");
				lightUrl = UrlManager.ModuleAtlasPath("fubenCornucopia","glodPengLight","uiatlas");
				nameLabel.text = LanUtil.getValue(101510);
				durabilityLabel.text = string.Format(LanUtil.getValue(101506),CornucopiaUtil.naijiuDic[2]);
				checkBox.setText(CornucopiaUtil.moneyDic[2] + LanUtil.getValue(101509));
			}
			// If the widgets already exist, swapping their Url reloads the images for the new
			// index.
			if(pic!=null)
			{
				pic.Url = url;
			}
			if(bg!=null)
			{
				bg.Url = lightUrl;
			}
		}
		
		public bool Selected
		{
			get
			{
				return checkBox.Selected;
			}
			
			// Setting this toggles the checkbox and the highlight only; the image keeps its state.
			// Nothing happens before the checkbox exists.
			set
			{
				if(checkBox!=null)
				{
					checkBox.Selected = value;
					bg.gameObject.SetActive(value);
				}
			}
			
		}
		
		public override void clean()
		{
			// Releases the two atlas widgets and nulls them, so a repeated call does nothing.
			if(bg!=null)
			{
				bg.Clean();
				bg = null;
			}
			if(pic!=null)
			{
				pic.Clean();
				pic = null;
			}
		}
		#endregion
		
	}
}
