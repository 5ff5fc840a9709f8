/*
 * Lets the player set gems into one piece of equipment by dragging images between eight socket
 * cells and a paged list of gem items from the pack. initUI reads the socket rules from section
 * "10" of IntensifyConfig and builds the cells and the list. It then shows the lowest filled
 * equipment slot and fills the gem list half a second later through SetListData. Each drop goes to
 * DragImageEnd, which chooses add, remove or replace from the drop height and the image's
 * inlayType. It sends a Hashtable notification for that choice and then puts the image back with
 * PutImageBack. rInlayEquip redraws the sockets for the equipment id it is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class InlayWindow : Window
{
	public PlayerEquipPanel equipPanel;
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed window.
	/// </summary>
	public static InlayWindow instance;

	private Dictionary<string, object> objData;
	private UISprite bgSprite;
	private ButtonList buttonList;
	private UILabel ruleLabel;
	private UILabel getMaterial;
	private InlayCell cell;
	private List<InlayCell> cellList;
	private UISprite downSprite;
	private DragList dragList;
	private List<object> openList;
	private List<object> typeConfig;
	public static Transform dragParent;
	public static EquipVO currentVo;
	private CustomInlayButton btn;
	private int pageIndex;//当前页
	private int pageCount;//总页数
	private UILabel pageLabel;
	private UILabel tipsLabel;
	/// <summary>
	/// 1 when the current request targets the last (special) socket, else 0; DragImageEnd resets it
	/// at the start of every drop.
	/// </summary>
	public static int isSpecial;
	public static bool isInlayWating = false;
	
	public InlayWindow()
	{
		instance = this;
	}

	protected override void OnStart()
	{
		base.OnStart();
		cellList = new List<InlayCell>();
		this.setSize(974, 535);
		AppFacade.getInstance().RegisterMediator(new InlayMediator(this));
		initUI();
		eo.depth = -2;
	}
	
	private void initUI()
	{
		// Without the config the window stays bare: no cells, gem list or delayed SetListData are
		// created.
		if (IntensifyConfig.getConfig() == null)
		{
			return;
		}
		objData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "10") as Dictionary<string, object>;
		// Entry i describes socket i; SetEquipData reads its fields .0, .1 and .2 as intensify
		// level, color and use level thresholds.
		openList = JsonUtil.getMiniObject(objData, "insert_hole_num") as List<object>;
		typeConfig = JsonUtil.getMiniObject(objData, "attr_type") as List<object>;
		dragParent = content.transform;
		
		bgSprite = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard1", 350f, -332f);
		bgSprite.SetDimensions(615, 460);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;
		
		UISprite bgSprite1 = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 350f, -330f);
		bgSprite1.SetDimensions(636, 480);
		bgSprite1.depth = -1;
		
		GameObject equipPanelObject = new GameObject();
		equipPanel = equipPanelObject.AddComponent<PlayerEquipPanel>();
		equipPanel.name = "PlayerequipPanel";
		equipPanel.showType = 1;
		PlayerEquipPanel.type = HandleType.Inlay;
		equipPanel.transform.parent = content.transform;
		equipPanel.transform.localPosition = new Vector3(680, -55, 0);
		
		// Two rows of four give eight sockets indexed i*4+j; for example row 1, column 2 is index
		// 6 at (420, -250). Index 7, the last, is the special socket.
		for(int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				cell = UICreate.create<InlayCell>(content, 120 + j * 150, -130 - i * 120, 0);
				cell.w = 80;
				cell.h = 80;
				cell.cellSeqIndex = i * 4 + j;
				cell.name = "inlayCell_" + (i * 4 + j).ToString();
				cellList.Add(cell);
			}
		}
		
		downSprite = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard3", 350f, -453f);
		downSprite.SetDimensions(598, 138);
		downSprite.name = "downSprite";
		downSprite.depth = 1;
		
		btn = UICreate.createCustomInlayButton(content, "leftArrow", "leftArrow", "leftArrow", "", 70, -400, OnLeftRightClick, "commonEquip");
		btn.setDepth(2);
		btn.setSize(50, 58);
		
		dragList = new DragList(content, new Vector4(208f, -19f, 528f, 116f), DragList.Vertical, "dragList");//水平列表
		dragList.setCell<InlayCell>(115, 105, 1, 5, 0f, -10);//设置列表体数据
		dragList.setLocation(140, -390, -1);
		dragList.setBarVisible(false);
		// The list viewport is 528 wide, the same step jumpToPage scrolls for each page.
		dragList.depth = PopupUtil.getNewDepth();
		
		// 向右翻页
		btn = UICreate.createCustomInlayButton(content, "rightArrow", "rightArrow", "rightArrow", "", 625, -400, OnLeftRightClick, "commonEquip");
		btn.setDepth(2);
		btn.setSize(50, 58);
		
		//页数
		pageLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		pageLabel.name = "pageLabel";
		pageLabel.pivot = UIWidget.Pivot.Center;
		pageLabel.transform.localPosition = new Vector3(350, -490, 0);
		pageLabel.depth = 3;
		
		// 按钮框
		GameObject buttonListObject = new GameObject();
		buttonList = buttonListObject.AddComponent<ButtonList>();
		buttonListObject.name = "ButtonList";
		buttonListObject.layer = content.layer;
		buttonListObject.transform.parent = content.transform;
		buttonList.setType(4, "EquipInlay");//与要插入宝石现状相匹配
		
		//镶嵌规则
		ruleLabel = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(100582), 65, -490, OnTipsClick, 100, 30, 20);
		ruleLabel.name = "ruleLabel";
		ruleLabel.depth = 3;
		
		//获取宝石
		getMaterial = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(100574), 545, -490, OnTipsClick, 100, 30, 20);
		getMaterial.name = "getMaterial";
		getMaterial.depth = 3;
		
		tipsLabel = UICreate.createColorLabel(content, LanUtil.getValue("107656"), 85, -70, 100, 30, 20);
		tipsLabel.name = "tipsLabel";
		tipsLabel.depth = 3;

		//默认显示第一个装备
		for (int i = 1; i <= 12; i++)
		{
			if (PlayerInfoUtil.equipList.ContainsKey(i))
			{
				SetEquipData(PlayerInfoUtil.equipList[i]);
				break;
			}
		}
		// Delayed by 0.5 s; destroy cancels it if the window closes first.
		Invoke("SetListData", 0.5f);
	}

	private void OnLeftRightClick(GameObject go)
	{
		// The button's name picks the direction, and pageIndex is kept within 0..pageCount-1.
		// jumpToPage runs even when the index did not change.
		switch (go.name)
		{
			case "leftArrow":
				if (pageIndex > 0)
				{
					pageIndex -= 1;
				}
				
				break;
			
			case "rightArrow":
				if (pageIndex < pageCount - 1)
				{
					pageIndex += 1;
				}
				
				break;
		}
		
		jumpToPage();
	}
	
	private void jumpToPage()
	{
		// Scrolls the list panel left 528 units per page; for example pageIndex 2 moves it to x =
		// -1056.
		SpringPanel.Begin(dragList.uiPanel.gameObject, new Vector3(-528 * pageIndex, 0, 0), 15f);
		
		pageLabel.text = (pageIndex + 1) + " / " + pageCount;
	}
	
	//镶嵌操作
	public void SetEquipData(EquipVO vo)
	{
		// Rebuilds all eight socket cells from vo, and later drops act on this item through the
		// static currentVo.
		currentVo = vo;
		int cellCount = cellList.Count;
		int j = 0;
		for (int i = 0; i < cellCount; i++)
		{
			InlayData inlayData = new InlayData();
			inlayData.type = 1;
			// A socket opens only when all three thresholds are met; for example, with thresholds
			// [3, 2, 40] an item at intensify 5, color 2 and use level 30 stays closed because 30
			// < 40.
			inlayData.isOpen = vo.intensifyLevel >= JsonUtil.getInt(openList, i + ".0") && (vo.color >= JsonUtil.getInt(openList, i + ".1") && vo.use_lvl >= JsonUtil.getInt(openList, i + ".2"));
			// The displayed opening level uses the color threshold for socket 5, the use level for
			// socket 6 and the intensify level for the others.
			if (i == 5)
				inlayData.openLvl = JsonUtil.getInt(openList, i + ".1");
			else if (i == 6)
				inlayData.openLvl = JsonUtil.getInt(openList, i + ".2");
			else
				inlayData.openLvl = JsonUtil.getInt(openList, i + ".0");
			// Gems are packed into open sockets in jewel_list order: j advances for every entry,
			// so an empty jewel_list entry leaves only this socket empty.
			if (inlayData.isOpen)
			{
				if (j < vo.jewel_list.Count)
				{
					if (vo.jewel_list[j].obj_id != 0)
					{
						inlayData.toolVo = MoreUtil.getVoById(vo.jewel_list[j].obj_id+"");
						inlayData.toolVo.bind = vo.jewel_list[j].obj_value;
					}
					j++;
				}
			}
			else
				inlayData.toolVo = null;

			// The last cell's gem always comes from specialJewel, replacing whatever the
			// jewel_list pass put there.
			if (i == cellList.Count - 1)//此时为特殊宝石
			{
				if (inlayData.isOpen && vo.specialJewel.obj_id != 0) {
					inlayData.toolVo = MoreUtil.getVoById(vo.specialJewel.obj_id+"");
					inlayData.toolVo.bind = vo.specialJewel.obj_value;
				} else {
					inlayData.toolVo = null;
				}
			}

			
			inlayData.tranParent = content.transform;
			
			cellList[i].setValue(inlayData);
			// ResetGrid receives true only for the special socket.
			cellList[i].ResetGrid(i == cellList.Count - 1);
		}
	}

	//拖放到格子后的结果
	internal void DragImageEnd(DragImage go)
	{
		
		// The drop's local y decides the action. At or above -290 with inlayType 2 it is an add or
		// a replace. Below -290 with inlayType 1 it is a removal. Any other drop sends nothing.
		float px = go.transform.localPosition.y;
		ToolVO vo = go.Value as ToolVO;
		isSpecial = 0;
		if (currentVo == null)
		{
			PutImageBack(go);
			return;
		}
		
		if (px >= -290 && go.inlayType == 2)
		{
			// isInlay checks the socket nearest the drop: empty gives operate 1 (add), filled
			// gives operate 3 (replace).
			if (isInlay(go))
			{
				var ht = new Hashtable();
				ht["operate"] = 1;
				// A source id of 0 means no gem is being taken out.
				ht["jewel_src_id"] = 0;
				ht["jewel_des_id"] = int.Parse(vo.id);
				ht["des_bind"] = vo.bind;
				ht["id"] = int.Parse(currentVo.id);
				ht["type"] = currentVo.packType;
				ht["index"] = currentVo.index;
				ht["isSpecial"] = isSpecial;
				AppFacade.getInstance().SendNotification("sAddJewel", ht);
			}
			else
			{
				Hashtable hs = new Hashtable();
				hs["operate"] = 3;
				int srcId = 0;
				int srcBind = 0;
				var listCount = cellList.Count;
				var distane = 99999f;
				for (var i = 0; i < listCount; i++)
				{
					var dis = Vector3.Distance(cellList[i].transform.localPosition, go.transform.localPosition);
					if (dis < distane)
					{
						distane = dis;
						InlayData data = cellList[i].data as InlayData;
						if (data.toolVo != null)
						{
							if (i == cellList.Count - 1) isSpecial = 1;
							srcId = int.Parse(data.toolVo.id);
							srcBind = data.toolVo.bind;
						}
					}
				}
				hs["jewel_src_id"] = srcId;
				hs["src_bind"] = srcBind;
				hs["jewel_des_id"] = int.Parse(vo.id);
				hs["des_bind"] = vo.bind;
				hs["id"] = int.Parse(currentVo.id);
				hs["type"] = currentVo.packType;
				hs["index"] = currentVo.index;
				hs["isSpecial"] = isSpecial;
				AppFacade.getInstance().SendNotification("sReplaceJewel", hs);
			}
		}
		else if (px < -290 && go.inlayType == 1)
		{
			Hashtable hs = new Hashtable();
			// Operate 2 removes the gem; the destination id is 0 because nothing goes in.
			hs["operate"] = 2;
			hs["jewel_src_id"] = int.Parse(vo.id);
			hs["src_bind"] = vo.bind;
			hs["jewel_des_id"] = 0;
			hs["id"] = int.Parse(currentVo.id);
			hs["index"] = currentVo.index;
			hs["type"] = currentVo.packType;
			// The dragged image has already left its cell, so if the special cell holds a gem but
			// has no dragImage, the gem came from the special socket.
			if ((cellList[cellList.Count - 1].data as InlayData).toolVo != null && cellList[cellList.Count - 1].transform.FindChild("dragImage") == null)
				isSpecial = 1;
			hs["isSpecial"] = isSpecial;
			AppFacade.getInstance().SendNotification("sRemoveJewel", hs);
		}
		
		// Runs whether or not a request was sent; the sockets change only when SetEquipData
		// redraws them.
		PutImageBack(go);
	}

	//最后都要放回原来位置
	private void PutImageBack(DragImage go)
	{
		// Images from sockets go back to the first socket cell with no "dragImage" child, and list
		// images go to the first such list cell. Any UIPanel on the image is destroyed and NGUI is
		// told the parent changed so the image redraws under the cell.
		if (go.inlayType == 1)
		{
			var x = cellList.Count;
			for (var i = 0; i < x; i++)
			{
				cell = cellList[i];
				if (cell.transform.FindChild("dragImage") == null)
				{
					go.transform.parent = cell.transform;
					go.setLocation(0, 0, 0);
					UIPanel panel = go.GetComponent<UIPanel>();
					if(panel != null)UnityEngine.Object.Destroy(panel);
					NGUITools.MarkParentAsChanged(go.gameObject);
					break;
				}
			}
		}
		else
		{
			var y = dragList.getTileList.cellList.Count;
			for (var i = 0; i < y; i++)
			{
				cell = dragList.getTileList.cellList[i] as InlayCell;
				if (cell.transform.FindChild("dragImage") == null)
				{
					go.transform.parent = cell.transform;
					go.setLocation(0, 0, 0);
					UIPanel panel = go.GetComponent<UIPanel>();
					if(panel != null)UnityEngine.Object.Destroy(panel);
					NGUITools.MarkParentAsChanged(go.gameObject);
					break;
				}
			}
		}
	}

	//查找包含list里面的符是否属于此类型
	private bool isInlay(DragImage go)
	{
		// Only the closest cell so far sets flag, so the result is true only when the nearest
		// socket is empty. The last cell is checked last, so isSpecial becomes 1 only when that
		// cell ends up nearest and empty.
		var flag = false;
		var distane = 99999f;
		for (var i = 0; i < cellList.Count; i++)
		{
			var dis = Vector3.Distance(cellList[i].transform.localPosition, go.transform.localPosition);
			if (dis < distane)
			{
				distane = dis;
				InlayData data = cellList[i].data as InlayData;
				if (data.toolVo == null)
				{
					if (i == cellList.Count - 1)
					{
						isSpecial = 1;
					}
					flag = true;
				}
				else
					flag = false;
			}
		}
		return flag;
	}
	
	//设置拖放列表数据
	public void SetListData()
	{
		dragList.dragable(false);
		var list = new List<PropsVO>();
		Hashtable htbl = PackListUtil.getInstance().getDataProvides(0);
		var em1 = htbl.Values.GetEnumerator ();
		while (em1.MoveNext ()) {
			if (em1.Current is PropsVO)
			{
				// Only pack items whose id starts with "2011" are listed as gems.
				if((em1.Current as PropsVO).id.Substring(0,4) == "2011")
				{
					list.Add(em1.Current as PropsVO);
				}
			}
		}
		// For example, 11 gems give ceil(2.2) = 3 pages, and 0 gems give 0 pages with the label "1
		// / 0".
		pageCount = Mathf.CeilToInt(list.Count / 5F);
		pageIndex = 0;
		RefreshList(list);

		// During the "EquipInlay" guide, the first socket's addBtn is highlighted and NextGuide
		// then points at the first gem in the list. With no equipment shown, an alert appears and
		// the guide ends.
		if (NewBieUtil.IsGuiding("EquipInlay"))
		{
			if (cellList[0].addBtn != null)
			{
				if (currentVo == null)
				{
					OperateAlert.getInstance().show(LanUtil.getValue(107655));
					NewBieUtil.GuideOver();
				}
				else
					NewBieUtil.ShowGuiding(cellList[0].addBtn, NextGuide, 1);
			}
		}
	}

	void NextGuide()
	{
		if (NewBieUtil.IsGuiding())
		{
			if (dragList.getTileList.cellList.Count > 0)
			{
				if ((dragList.getTileList.cellList[0] as InlayCell).dragImage != null)
					NewBieUtil.ShowGuiding((dragList.getTileList.cellList[0] as InlayCell).dragImage, NewBieUtil.GuideOver, 1);
			}
		}
	}

	//更新table列表的方法
	private void RefreshList(List<PropsVO> list)
	{
		// Sorts, then wraps each item as list data of type 2, copying its count and bind onto the
		// config ToolVO.
		list.Sort(ReSort);
		var tmpList = new List<object>();
		for (var i = 0; i < list.Count; i++)
		{
			InlayData data = new InlayData();
			data.type = 2;
			data.toolVo = MoreUtil.getVoById(list[i].id);
			data.toolVo.counts = list[i].counts;
			data.toolVo.bind = list[i].bind;
			data.tranParent = content.transform;
			tmpList.Add(data);
		}
		dragList.setListData(tmpList);

		pageLabel.text = (pageIndex + 1) + " / " + pageCount;
	}
	
	private int ReSort(System.Object x, System.Object y)
	{
		// Ids must have at least nine digits. Digit index 8 is compared as a level (higher first),
		// digit index 5 as a style (lower first), then bind (higher first). For example, 201101003
		// sorts before 201102001 because its level digit 3 is greater than 1.
		int id1 = System.Convert.ToInt32((x as PropsVO).id);
		int id2 = System.Convert.ToInt32((y as PropsVO).id);
		int lvl1 = System.Convert.ToInt32(id1.ToString().Substring(8, 1));
		int lvl2 = System.Convert.ToInt32(id2.ToString().Substring(8, 1));
		int style1 = System.Convert.ToInt32(id1.ToString().Substring(5, 1));
		int style2 = System.Convert.ToInt32(id2.ToString().Substring(5, 1));
		if (lvl1 != lvl2)
		{
			return lvl1 > lvl2 ? -1 : 1;
		}
		else
		{
			if (style1 != style2)
			{
				return style1 > style2 ? 1 : -1;
			}
			else
			{
				if ((x as PropsVO).bind > (y as PropsVO).bind)
					return -1;
				else if ((x as PropsVO).bind == (y as PropsVO).bind)
					return 0;
				else
					return 1;
			}
		}
	}

	//镶嵌
	internal void rInlayEquip(object body)
	{
		// A body of "0" means the equipment already shown. The slot is found by id in
		// PlayerInfoUtil.equipList, but the cells are drawn from PlayerData's equipList at that
		// same slot.
		string id = body.ToString();
		if (id == "0")
			id = currentVo.id;
		for (int i = 1; i <= 12; i++)
		{
			if (PlayerInfoUtil.equipList.ContainsKey(i) && PlayerInfoUtil.equipList[i].id == id)
			{
				SetEquipData(PlayerData.getInstance().data.equipList[i]);
				break;
			}
		}
		if (equipPanel != null)
		{
			equipPanel.RefreshData();
		}
	}

	//----------------------规则----------------------
	
	//镶嵌规则
	private void OnTipsClick(GameObject go)
	{
		// The rule label shows the config's "rule" text; any other label, here getMaterial, shows
		// the output description of item 201101001.
		if (go.name == "ruleLabel")
		{
			string str = JsonUtil.getString(objData, "rule");
			TipsPanel.getInstance().ShowWindow(str, LanUtil.getValue(107406), 360, 280, 20, 0, 0, true);
		}
		else
		{
			string outStr = MoreUtil.getVoById("201101001").outputDes;
			TipsPanel.getInstance().ShowWindow(outStr, "", 185, 150, 22, 20, -40, true);
		}
	}
	
	//镶嵌时没保存，不能移动背包物品
	internal void UpdateImageType(bool p)
	{
		// p sets can_click on every gem image in the list; cells without an image are skipped.
		for (var i = 0; i < dragList.getTileList.cellList.Count; i++)
		{
			cell = dragList.getTileList.cellList[i] as InlayCell;
			if (cell.dragImage != null)
				cell.dragImage.can_click = p;
		}
	}

	//是否是倒数第一个孔
	public int isLastHole()
	{
		// Returns 1 only when the first open, empty socket is the last cell, and 0 otherwise,
		// including when no socket is open and empty.
		for(int i = 0; i < cellList.Count; i++)
		{
			if ((cellList[i].data as InlayData).toolVo == null && (cellList[i].data as InlayData).isOpen)
			{
				if (i == cellList.Count - 1)
					return 1;
				else
					return 0;
			}
		}
		return 0;
	}

	public override void destroy()
	{
		// Teardown removes the mediator by name and disposes the panel, cells, btn and list. It
		// then cancels the pending SetListData, clears isInlayWating and unloads the commonEquip
		// atlas after the base teardown.
		AppFacade.getInstance().RemoveMediator("InlayMediator");
		if(equipPanel != null)
		{
			equipPanel.dispose();
			equipPanel = null;
		}
		if (cell != null)
		{
			cell.clean();
			cell = null;
		}
		if (cellList != null && cellList.Count > 0)
		{
			var len = cellList.Count;
			for (int i = 0; i < len; i++)
			{
				cellList[i].clean();
				cellList[i] = null;
			}
			cellList.Clear();
			cellList = null;
		}
		if (btn != null)
		{
			btn.dispose();
			btn = null;
		}
		if (dragList != null)
		{
			dragList.dispose();
			dragList = null;
		}
		CancelInvoke("SetListData");
		isInlayWating = false;
		base.destroy();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip", "uiatlas"));
	}
}
