/*
 * Draws one gem hole of the inlay screen and turns its clicks into inlay steps. setData chooses
 * what the hole shows from its InlayData: the gem, an add button for an open empty hole, or lock
 * text for a closed one. Clicking the add button marks InlayWindow as waiting. The next click on a
 * type 2 cell holding a gem then sends an sAddJewel request for the current equipment and clears
 * the wait.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using UnityEngine;

public class InlayCell: DragListCell
{
	private InlayData data;
	public DragImage dragImage;
	private UIAtlasSimpleBg imageBg;
	public CustomInlayButton addBtn;
	private UILabel openLabel;
	private UILabel nameLabel;
	private UILabel tipLabel;
	
	protected override void createChildren() 
	{

		GameObject obj = new GameObject ();
		dragImage = obj.AddComponent<DragImage>();
		obj.name = "dragImage";
		obj.transform.parent = gameObject.transform; 
		dragImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
		dragImage.setLocation(0,0,0);
		dragImage.setPackImageDepth(3);
		dragImage.cellType = 24;
		dragImage.onClick = OnImageClick;

		imageBg = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("toolIcon","single_grid","uiatlas"),0,0,PackUtil.packBgSize,PackUtil.packBgSize,0);
		imageBg.name = "imageBg";
		imageBg.depth = 2;

		addBtn = UICreate.createCustomInlayButton(gameObject,"addBtn","add","add","",0,0,OnPlusClick,"commonEquip",true);
		addBtn.setDepth(4);
		addBtn.setSize(40,40);
		addBtn.gameObject.SetActive(false);

		nameLabel = UICreate.createLabel (gameObject,"",0,0,100,30,20);
		nameLabel.name = "nameLabel";
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.transform.localPosition = new Vector3 (0,-55,0);
		nameLabel.depth = 3;

		openLabel = UICreate.createLabel (gameObject,"",0,0,100,30,20);
		openLabel.name = "openLabel";
		openLabel.pivot = UIWidget.Pivot.Center;
		openLabel.overflowMethod = UILabel.Overflow.ClampContent;
		openLabel.SetDimensions(70,70);
		openLabel.transform.localPosition = new Vector3 (0,0,0);
		openLabel.depth = 3;
		openLabel.gameObject.SetActive(false);

		tipLabel = UICreate.createLabel (gameObject,LanUtil.getValue("可镶嵌任意类型宝石"),0,0,100,30,20);
		tipLabel.name = "tipLabel";
		tipLabel.pivot = UIWidget.Pivot.Center;
		tipLabel.overflowMethod = UILabel.Overflow.ClampContent;
		tipLabel.fontSize = 18;
		tipLabel.SetDimensions(100,40);
		tipLabel.color = Color.green;
		tipLabel.transform.localPosition = new Vector3 (0,-65,0);
		tipLabel.depth = 3;
		tipLabel.gameObject.SetActive(false);

	}

	private void OnImageClick(GameObject go)
	{
		// Waiting mode is cleared on any image click, even when the cell holds no gem to send.
		if(InlayWindow.isInlayWating)
		{
			InlayWindow.isInlayWating = false;
			if(data.type == 2 && data.toolVo != null)
			{
				Hashtable ht = new Hashtable();
				ht["operate"] = 1;
				// The source gem is 0 and no src_bind key is set; the proxy converts the missing
				// key to 0.
				ht["jewel_src_id"] = 0;
				ht["jewel_des_id"] = Int32.Parse(data.toolVo.id);
				ht["id"] = Int32.Parse(InlayWindow.currentVo.id);
				ht["des_bind"] = data.toolVo.bind;
				ht["type"] = InlayWindow.currentVo.packType;
				ht["index"] = InlayWindow.currentVo.index;
				ht["isSpecial"] = InlayWindow.isSpecial;
				AppFacade.getInstance().SendNotification("sAddJewel",ht);
				AppFacade.getInstance().SendNotification("InlayWating",true);
				// isSpecial is sent with this request and then reset for the next one.
				InlayWindow.isSpecial = 0;
			}
		}
		else
		{
			if(data.type == 1)
			{
				// The cell named inlayCell_7 is the special hole; other type 1 cells are normal,
				// while other types ask InlayWindow whether the last hole is the target.
				if(go.transform.parent.name == "inlayCell_7")InlayWindow.isSpecial = 1;
				else InlayWindow.isSpecial = 0;
			}
			else
			{
				InlayWindow.isSpecial = InlayWindow.instance.isLastHole();
			}
		}
	}

	private void OnPlusClick(GameObject go)
	{
		InlayWindow.isInlayWating = true;
		InlayWindow.isSpecial = 0;
		if(go.transform.parent.name == "inlayCell_7")InlayWindow.isSpecial = 1;
		else InlayWindow.isSpecial = 0;
		// false tells the window it is now waiting for a gem choice.
		AppFacade.getInstance().SendNotification("InlayWating",false);
	}

	protected override void setData (object obj)
	{
		base.setData (obj);
		data = obj as InlayData;
		addBtn.gameObject.SetActive(false);
		openLabel.gameObject.SetActive(false);
		dragImage.inlayType = data.type;
		dragImage.Value = data.toolVo;
		// Type 1 cells hide counts and can show lock text; other types show counts and only offer
		// the add button when open and empty.
		if(data.type == 1)
		{
			dragImage.showItemCount = false;
			if(!data.isOpen && data.toolVo == null)
			{
				openLabel.gameObject.SetActive(true);
				// Sequence 5 formats its lock text with the color name at openLvl; sequence 6 and
				// all others use openLvl itself.
				if(cellSeqIndex == 5)
					openLabel.text = string.Format(LanUtil.getValue(107657),ToolUtil.colorStr[data.openLvl]);
				else if(cellSeqIndex == 6)
					openLabel.text = string.Format(LanUtil.getValue(107658),data.openLvl);
				else
					openLabel.text = string.Format(LanUtil.getValue(107651),data.openLvl);
			}
			else if(data.isOpen && data.toolVo == null)
			{
				addBtn.gameObject.SetActive(true);
			}
		}
		else
		{
			dragImage.showItemCount = true;
			if(data.isOpen && data.toolVo == null)
			{
				addBtn.gameObject.SetActive(true);
			}
		}
		
		if(data.toolVo != null)
		{
			// Writes the cell type into the gem's packType, which changes the ToolVO that was
			// passed in.
			data.toolVo.packType = data.type;
			dragImage.counts = data.toolVo.counts;
			nameLabel.text = data.toolVo.name;
			dragImage.mTranParent = data.tranParent;
			tipLabel.gameObject.SetActive(false);
		}
		else
		{
			dragImage.counts = 0;
			nameLabel.text = "";
		}
		
	}

	/// <summary>
	/// The special grid gets the larger 85 by 85 background and shows the tip label; the normal
	/// grid restores the default background.
	/// </summary>
	public void ResetGrid(bool special)
	{
		if(dragImage == null || imageBg == null)return;
		dragImage.ResetGrid(special);
		if(special)
		{
			imageBg.Url = UrlManager.ModuleAtlasPath("commonEquip","specialBg","uiatlas");
			imageBg.SetDimensions(85,85);
			if(tipLabel)tipLabel.gameObject.SetActive(true);
		}
		else
		{
			imageBg.Url = UrlManager.ModuleAtlasPath("toolIcon","single_grid","uiatlas");
			imageBg.SetDimensions(PackUtil.packBgSize,PackUtil.packBgSize);
		}
	}

	public override void clean ()
	{
		if(dragImage != null)
		{
			dragImage.Clean();
			dragImage = null;
		}
		if (addBtn != null)
		{
			addBtn.dispose();
			addBtn = null;
		}
		if(imageBg != null)
		{
			imageBg.Clean();
			imageBg = null;
		}
		// Releases the commonEquip atlas used by the add button.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip","uiatlas"));
		base.clean ();
	}
	
}

/// <summary>
/// Per-hole data given to setData; tranParent is handed to the drag image only when a gem is
/// present.
/// </summary>
public class InlayData
{
	public ToolVO toolVo;
	public int type;
	public int openLvl;
	public bool isOpen;
	public Transform tranParent;
}
