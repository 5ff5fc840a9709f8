/*
 * One selectable cell that shows an ingot icon and an amount label over a background, which swaps
 * sprite when the cell is selected. CreateSubviews must run first, because both property setters
 * write into the widgets it makes. Setting ingotCount refreshes the label and picks the icon URL
 * for that amount. Clicking the cell only sends DRLSelectIngotItem with its index and leaves
 * isSelected to be set from outside.
 */
using AssemblyCSharp;
using UnityEngine;

	public class DR_IngotCell : MonoBehaviour {
		
		private UISprite bgSprite;
		private UIAtlasSimpleBg ingotSprite;
		private UILabel ingotLabel;
		
		public bool isSelected
		{
			set
			{
				// Only a real change reaches ChangeSelectedState, so assigning the same value
				// again does not touch the sprite.
				if(_isSelected != value)
				{
					_isSelected = value;
					ChangeSelectedState();
				}
			}
			get{ return _isSelected; }
		}
		private bool _isSelected = false;
		
		public int index = 0;
		
		private void ChangeSelectedState()
		{
			if(isSelected)
			{
                bgSprite.spriteName = "itemSelect_2";
			}
			else
			{
                bgSprite.spriteName = "itemNormal";
			}
		}
		
		
		private int _ingotCount;
		public int ingotCount
		{
			set
			{
				// The field starts at 0, so assigning 0 to a new cell leaves the placeholder text
				// set in CreateSubviews.
				if(_ingotCount != value)
				{
					_ingotCount = value;
					UpdateLabel(_ingotCount.ToString());
				}
			}
			get{ return _ingotCount; }
		}
		
		private void UpdateLabel(string count)
		{
			ingotLabel.text = count + LanUtil.getValue(101912);
			// The URL comes from the already updated ingotCount rather than the string argument;
			// MakePixelPerfect then resizes the icon to its source size.
			ingotSprite.Url = DayRechargeUtil.GetURLByIngotCount(ingotCount);
			ingotSprite.MakePixelPerfect();
		}
		
		public void CreateSubviews()
		{
			
			bgSprite = UICreate.createUISprite(this.gameObject, "itemNormal", 0f, 0f, null, null, 0);
			bgSprite.name = "BgSprite";
			bgSprite.SetDimensions(175, 150);
			bgSprite.depth = NGUITools.CalculateNextDepth(gameObject);
			
			ingotSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("DayRecharge", "DR_yuanbao", "uiatlas"), 0, 10, 116, 112, 0f);
			ingotSprite.gameObject.name = "IngotSprite";
			ingotSprite.depth = NGUITools.CalculateNextDepth(gameObject);
			
			
			ingotLabel = UICreate.createColorLabel(this.gameObject, "1000" + LanUtil.getValue(101912), 0, 0, 100, 30);
			ingotLabel.name = "IngotLabel";
			ingotLabel.fontSize = 27;
			ingotLabel.pivot = UIWidget.Pivot.Center;
			ingotLabel.transform.localPosition = new Vector3(0, -45, 0);
			ingotLabel.depth = NGUITools.CalculateNextDepth(gameObject);
			
			// The collider matches the 175 by 150 background, so the whole cell receives the
			// click.
			BoxCollider cellBox = gameObject.AddComponent<BoxCollider>();
			cellBox.size = new Vector2(bgSprite.width, bgSprite.height);
			UIEventListener.Get(gameObject).onClick  = OnIngotCellClick;
		}
		
		public void DestroySubviews()
		{
			bgSprite = null;
			if(ingotSprite != null)
			{
				ingotSprite.Clean();
				ingotSprite = null;
			}
			ingotLabel = null;
		}

		public void OnIngotCellClick(GameObject sender)
		{
			AudioUtil.playClickBtnSound();
			AppFacade.getInstance().SendNotification("DRLSelectIngotItem", index);
		}
		
	}
