/*
 * Shows one cell of the level-award drag list. createChildren builds the background, the claim
 * button and the tips label once. setData adds one ToolImage for each reward item, writes the
 * level text and sets the button from the validate flag. Clicking sends "s_GetLvAward" with the
 * cell's level, and rGetAward switches the cell to its claimed state.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class LevelAwardItem : DragListCell
{
	private UISprite bg;
	private Button getBtn;
	private UILabel tipsLabel;
	
	private List<ToolImage> imageArr;
	/// <summary>
	/// Holds only the most recently created image; every image is also kept in imageArr.
	/// </summary>
	private ToolImage image;
	
	public ProtoLvlReward bc;
	
	protected override void createChildren()
	{
		imageArr = new List<ToolImage>();
		
		base.createChildren();
		
		if(bg == null)
		{
			bg = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",114,0,null,null,0);
			bg.SetDimensions(458,90);
			bg.depth = 1;
			bg.name = "Bg";
		}
		
		if(getBtn == null)
		{
			getBtn = UICreate.createButton(this.gameObject,LanUtil.getValue(100353),280,0,104,50,24);
			getBtn.name = "GetBtn";
			getBtn.onClick = OnGetAward;
			getBtn.setDepth(3);
			getBtn.enable = false;
		}
		if(tipsLabel == null)
		{
			tipsLabel = UICreate.createColorLabel(this.gameObject,"",-90,63,100,30,20);
			tipsLabel.fontSize = 25;
			tipsLabel.effectStyle = UILabel.Effect.Outline;
			tipsLabel.depth = 3;
			tipsLabel.name = "tipsLabel";
		}
	}
	
	private void OnGetAward(GameObject go)
	{
		AppFacade.getInstance().SendNotification("s_GetLvAward",bc.level);
	}
	
	protected override void setData (object data)
	{
		bc = data as ProtoLvlReward;
		
		base.setData (data);
		
		// Images are spaced 82 apart starting at -70, so three items sit at x = -70, 12 and 94.
		for (int i = 0,len = bc.items.Count; i < len; i++) 
		{
			GameObject imageGo = UICreate.createGameObject(this.gameObject,0,0);
			imageGo.AddComponent<UIDragPanelContents>();
			imageGo.name = "ToolImage_" + i;

			image = imageGo.AddComponent<ToolImage>();
			ToolVO tv = MoreUtil.PackVo(bc.items[i].id.ToString());
			tv.counts = bc.items[i].amount;
			tv.bind = bc.items[i].bind;
			image.setPackImageDepth(5);
			image.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			image.cellType = 12;
			image.setLocation(-70+i*82,0,0);
			image.Value = tv;
			
			imageArr.Add(image);
		}
		tipsLabel.text = string.Format(LanUtil.getValue(100361),transLvl(bc.level));
		
		// validate 0 shows the claim text disabled, 1 shows it enabled, and any other value shows
		// text 100354 disabled, the same state rGetAward sets.
		if(bc.validate == 0)
		{
			getBtn.setText(LanUtil.getValue(100353));
			getBtn.enable = false;
		}
		else if(bc.validate == 1)
		{
			getBtn.setText(LanUtil.getValue(100353));
			getBtn.enable = true;
		}
		else
		{
			getBtn.setText(LanUtil.getValue(100354));
			getBtn.enable = false;
		}
		
	}
	
	/// <summary>
	/// Levels above 1000 are split into lvl/1000 and lvl%1000 for the format string, so 2050 gives
	/// 2 and 50; otherwise lvl%1000 is followed by the suffix text, so 45 gives "45" plus that
	/// text.
	/// </summary>
	private string transLvl(int lvl)
	{
		if(lvl > 1000)
		{
			return string.Format(LanUtil.getValue("100362"),lvl/1000,lvl%1000);
		}
		return lvl%1000 + LanUtil.getValue("100363");
	}
	
	public void rGetAward()
	{
		getBtn.setText(LanUtil.getValue(100354));
		getBtn.enable = false;
	}
	
	/// <summary>
	/// Calls Clean on every image and drops both lists and the label reference, so setData must not
	/// run again without createChildren.
	/// </summary>
	public override void clean()
	{
		base.clean();
		if(tipsLabel != null)
		{
			tipsLabel.text = "";
			tipsLabel = null;
		}
		
		if(imageArr != null && imageArr.Count > 0)
		{
			for (int i = 0, len = imageArr.Count; i < len; i++) 
			{
				imageArr[i].Clean();
				imageArr[i] = null;
			}
			imageArr.Clear();
			imageArr = null;
		}
		if(image != null)
		{
			image.Clean();
			image = null;
		}
	}
}
