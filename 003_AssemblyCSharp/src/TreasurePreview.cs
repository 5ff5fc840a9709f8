/*
 * Shows a window that previews treasure rewards in three categories: purple equipment for the
 * player's career, jewels and props. initData reads item ids for each category from the treasure
 * config, turns them into VOs and puts them into three TreasureListData entries. It then sets line
 * to the row count of the largest category, at six items per row. initUI sizes the drag list from
 * that line count, so initData must run first. The setData coroutine gives each category its row
 * count and indent, shows the first category, waits three frames and then appends the other two.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class TreasurePreview : Window
{
	public const int numPerLine = 6;
	private int line;
	
	private UILabel lblTitle;
	private UISprite titleBg;
	private UISprite bg;
	
	private AssemblyCSharp.DragList dragList;
	private List<string> toolTypes;
	private Dictionary<string, List<object>> toolDic;
	/// <summary>
	/// Category order, matching tempList indices 0, 1 and 2.
	/// </summary>
	private List<ToolType> typeList = new List<ToolType> { ToolType.Purple, ToolType.Jewel, ToolType.Prop };
	
	private List<TreasureListData> tempList;
	
	protected override void OnStart()
	{
		updateReaderQ(3400);
		
		initData();
		initUI();
		
		StartCoroutine(setData());
	}
	
	private void initData()
	{
		toolTypes = new List<string>();
		toolTypes.Add("purple");
		toolTypes.Add("jewel");
		toolTypes.Add("prop");
		
		toolDic = new Dictionary<string, List<object>> ();
		foreach (string type in toolTypes)
		{
			// A category missing from the config yields null and is skipped in the loop below.
			List<object> typeList = JsonUtil.getMiniObject (TreasureUtil.getConfig (), type) as List<object>;
			toolDic.Add (type, typeList);
		}
		
		tempList = new List<TreasureListData>();
		for (int i = 0; i < 3; i++)
			tempList.Add(new TreasureListData());
		
		foreach (KeyValuePair<string, List<object>> kv in toolDic)
		{
			if (kv.Value == null)
				continue;
			switch (kv.Key)
			{
			case "purple":
				foreach (object item in kv.Value)
				{
					// Purple items are grouped by use_lvl; items for another career are left out.
					EquipVO itemVO = MoreUtil.getVoById(item.ToString()) as EquipVO;
					if(itemVO.career == PlayerData.getInstance().data.career)
					{
						if(!tempList[0].voDic.ContainsKey(itemVO.use_lvl))
							tempList[0].voDic[itemVO.use_lvl] = new List<ToolVO>();
						tempList[0].voDic[itemVO.use_lvl].Add(itemVO);
					}
				}
				break;
			case "jewel":
				for(int n = 0; n < kv.Value.Count ; n++)
				{
					PropsVO itemVO = MoreUtil.getVoById(kv.Value[n].ToString()) as PropsVO;
					// Jewels and props are not grouped by level, so all of them share key 0.
					if(!tempList[1].voDic.ContainsKey(0))
						tempList[1].voDic[0] = new List<ToolVO>();
					tempList[1].voDic[0].Add(itemVO);
				}
				break;
			case "prop":
				for(int n = 0; n < kv.Value.Count ; n++)
				{
					PropsVO itemVO = MoreUtil.getVoById(kv.Value[n].ToString()) as PropsVO;
					if(!tempList[2].voDic.ContainsKey(0))
						tempList[2].voDic[0] = new List<ToolVO>();
					tempList[2].voDic[0].Add(itemVO);
				}
				break;
			}
		}
		// Ceiling division: if the largest category holds 13 items, (13 + 5) / 6 = 3 rows.
		line = (System.Math.Max( System.Math.Max( getCount(tempList[0]), getCount(tempList[1]) ), getCount(tempList[2]) ) +numPerLine-1)/numPerLine;
	}
	
	private void initUI()
    {
        setBGStyle ("defaultBaseboard7");

        setSize(718, 562);      
        lblTitle = UICreate.createLabel (content, LanUtil.getValue (110424), 343, 22, 100, 30, 20);
        lblTitle.fontSize = 24;
        lblTitle.effectStyle = UILabel.Effect.None;
        lblTitle.depth = 2;
        titleBg = UICreate.createUISprite(content, "titleBg2", 390, 24);
        titleBg.SetDimensions(314,33);
        titleBg.depth = 1;
        
        bg = UICreate.createUISprite(content, "defaultBaseboard2", 359, -246);
        bg.SetDimensions(696,500);

		dragList = new DragList (content, new UnityEngine.Vector4 (130, -144, 686, 492), DragList.Horizontal, "dragList");
		dragList.setCell<TreasureListCell>(47 + 91*line +20*(line/2-1), 600, 1, 1, 175, 77-45*line);
		dragList.setLocation (225, -101, -1);
		dragList.isHorizontalPage = false;
		dragList.setBarVisible (false);
		dragList.depth = getParentDepth () + 1;
		dragList.isNeedToLoadNextData = true;
	}
	
	public override void destroy ()
	{
		dragList.dispose();
		// Releases the treasure uiatlas resource when the window closes.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
		base.destroy ();
	}
	
	public IEnumerator setData()
	{
		List<object> aList = new List<object>();
		List<object> listData = new List<object>();
		List<IToolVO> list2 = new List<IToolVO>();
		for (int i = 0; i < 3; i++) 
		{
			listData.Add(new TreasureListData());
			(listData[i] as TreasureListData).voDic = tempList[i].voDic;
			int indent = 0;
			for(int k = i; k > 0; k--)
			{
				indent += line - (getCount((listData[k-1] as TreasureListData))+numPerLine-1)/numPerLine;
			}
			(listData[i] as TreasureListData).indent = indent;
			(listData[i] as TreasureListData).line = (getCount((listData[i] as TreasureListData))+numPerLine-1)/numPerLine;
			(listData[i] as TreasureListData).type = typeList[i];
		}
		
		aList.Add(listData[0]);
		// After this removal listData holds only the jewel and prop entries.
		listData.Remove(listData[0]);
		
		dragList.setListData (aList);
		// Three frames pass before the remaining entries are appended with addNewData.
		for(int i = 0; i < 3; i++)
		{
			yield return null;
		}
		dragList.addNewData (listData);
	}
	
	/// <summary>
	/// Totals the items across all groups of one entry; an empty voDic gives 0.
	/// </summary>
	private int getCount(object listData)
	{
		int num = 0;
		foreach (KeyValuePair<int, List<ToolVO>> kv in (listData as TreasureListData).voDic) 
		{
			num += kv.Value.Count;
		}
		return num;
	}
}
