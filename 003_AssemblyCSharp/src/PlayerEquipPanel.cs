using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The equipment list on the right of the forge windows. Lists worn equipment (tab 0) or bag
/// equipment (tab 1) as EquipListCell rows; showType 1 shows the worn tab only, 2 the bag tab only,
/// 3 both. A window may send its own list ("GET_EQUIP_ON_BODY" / "GET_EQUIP_ON_PACK"); while
/// isRefreshData is false the panel does not replace such a list on its own.
/// </summary>
public class PlayerEquipPanel : PlayerEquipBase
{
	/// <summary>The forge operation of the open window; rows carry it.</summary>
	public static HandleType type;
	public static bool isRefreshData = true;
	public int showType = 3;
	/// <summary>The tab shown first (0 worn, 1 bag).</summary>
	public new int selectIndex = 0;
	private DragList dragList;
	private TabButton[] tabs = new TabButton[2];
	/// <summary>The panel the mediator serves.</summary>
	private static PlayerEquipPanel current;

	void Start()
	{
		if (showType == 1)
			selectIndex = 0;
		else if (showType == 2)
			selectIndex = 1;
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 82, -277);
		bg.SetDimensions(290, 500);
		bg.depth = -1;
		if (showType == 3)
		{
			for (int i = 0; i < 2; i++)
			{
				// labelled as the character and bag buttons of the main lists
				tabs[i] = UICreate.createTabButton(gameObject, i == 0 ? LanUtil.getValue(102802) : LanUtil.getValue("100200"), 20 + i * 124, 0, 120, 50);
				tabs[i].name = i.ToString();
				tabs[i].groupName = "PlayerEquipPanelTab";
				tabs[i].onClick = onTabClick;
			}
		}
		dragList = new DragList(gameObject, new Vector4(82, -290, 280, 470), DragList.Horizontal, "equipList");
		dragList.setCell<EquipListCell>(100, 270, 1, 1, 82, 0);
		dragList.setLocation(0, -55, -2);
		current = this;
		AppFacade.getInstance().RegisterMediator(new PlayerEquipPanelMediator(this));
		setTab(selectIndex);
		if (isRefreshData)
			RefreshData();
	}

	private void onTabClick(GameObject go)
	{
		int index = int.Parse(go.name);
		if (index == selectIndex)
			return;
		clearSelect();
		setTab(index);
		RefreshData();
	}

	private void setTab(int index)
	{
		selectIndex = index;
		if (tabs[index] != null)
			tabs[index].Selected = true;
	}

	/// <summary>Rebuilds the rows of the shown tab: worn equipment by slot, or the bag's equipment; mount equipment is left out.</summary>
	public void RefreshData()
	{
		if (dragList == null)
			return;
		List<object> equips = new List<object>();
		if (selectIndex == 0)
		{
			List<int> slots = new List<int>(PlayerInfoUtil.equipList.Keys);
			slots.Sort();
			foreach (int slot in slots)
			{
				if (PlayerInfoUtil.equipList[slot] != null)
					equips.Add(PlayerInfoUtil.equipList[slot]);
			}
		}
		else
		{
			equips = PackListUtil.getInstance().GetEquipOnPack();
		}
		List<object> data = new List<object>();
		foreach (object item in equips)
		{
			EquipVO vo = item as EquipVO;
			if (vo == null || ToolUtil.isMountEquip(vo.id))
				continue;
			EquipListData row = new EquipListData();
			row.equipVo = vo;
			row.type = type;
			data.Add(row);
		}
		dragList.setListData(data);
	}

	/// <summary>Shows a list of EquipListData a window built, on the given tab.</summary>
	public void showList(int tab, List<object> data)
	{
		if (dragList == null || data == null)
			return;
		if (tab != selectIndex)
		{
			clearSelect();
			setTab(tab);
		}
		dragList.setListData(data);
	}

	public void dispose()
	{
		clearSelect();
		if (dragList != null)
			dragList.dispose();
		dragList = null;
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (current != this)
			return;
		current = null;
		AppFacade.getInstance().RemoveMediator(PlayerEquipPanelMediator.NAME);
	}

	public static bool IsCanIntensify(EquipVO vo)
	{
		return vo != null && vo.intensifyLevel < IntensifyConfig.intensifyMax;
	}

	/// <summary>True when section "2" of the equipment config has an upgrade cost for the piece's level, colour and part.</summary>
	public static bool IsCanUpgrade(EquipVO vo)
	{
		return hasUprisingCost("2", vo);
	}

	/// <summary>True when section "13" of the equipment config has a to-orange cost for the piece's level, colour and part.</summary>
	public static bool isCanToOrange(EquipVO vo)
	{
		return hasUprisingCost("13", vo);
	}

	private static bool hasUprisingCost(string section, EquipVO vo)
	{
		if (vo == null || vo.color < 4 || vo.part < 1)
			return false;
		List<object> list = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), section + ".uprising_cost") as List<object>;
		if (list == null)
			return false;
		for (int i = 0; i < list.Count; i++)
		{
			if (JsonUtil.getInt(list, i + ".equip_lvl") == vo.use_lvl)
			{
				// One row of costs a colour from violet (4) up, one cell a part: a piece past them (an orange piece for to-orange) has none.
				List<object> colours = JsonUtil.getMiniObject(list, i + ".item") as List<object>;
				List<object> parts = colours != null && vo.color - 4 < colours.Count ? colours[vo.color - 4] as List<object> : null;
				return parts != null && vo.part - 1 < parts.Count && parts[vo.part - 1] != null;
			}
		}
		return false;
	}

	/// <summary>True when a socket the piece has opened (section "10", insert_hole_num: intensify level, colour, use level) holds no gem; the last socket is the special one.</summary>
	public static bool isCanInlay(EquipVO vo)
	{
		if (vo == null)
			return false;
		List<object> holes = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "10.insert_hole_num") as List<object>;
		if (holes == null || holes.Count == 0)
			return false;
		int open = 0;
		for (int i = 0; i < holes.Count - 1; i++)
		{
			if (isOpen(holes, i, vo))
				open++;
		}
		int gems = 0;
		foreach (var jewel in vo.jewel_list)
		{
			if (jewel.obj_id != 0)
				gems++;
		}
		return gems < open || (isOpen(holes, holes.Count - 1, vo) && vo.specialJewel.obj_id == 0);
	}

	private static bool isOpen(List<object> holes, int i, EquipVO vo)
	{
		return vo.intensifyLevel >= JsonUtil.getInt(holes, i + ".0") && vo.color >= JsonUtil.getInt(holes, i + ".1") && vo.use_lvl >= JsonUtil.getInt(holes, i + ".2");
	}
}
