/*
 * Window for equipment quenching with four material slots. The slots are filled one by one through
 * PutIntoLeft, or all at once by the one-key button. The one-key button takes the largest
 * quenchable group that shares a color and use level. Each chosen item is added to removeEquip and
 * narrows the equipment panel list to unchosen items of the same color and level. The quench
 * button checks that every slot is filled, may ask for confirmation, and sends "sQuenchingItem"
 * with color, level and item list. rQuenchingItem then clears the slots and shows the result item
 * with effects.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using Proto;
using System;
using AssemblyCSharp;

/// <summary>
/// 装备洗炼窗口
/// </summary>
public class QuenchingWindow : Window
{
	private ButtonList buttonList;
	public PlayerEquipPanel equipPanel;

	/// <summary>
	/// Local x,y positions of the four slots; row i places equipImage_i.
	/// </summary>
	private int[,] posArr = new int[,] { { 165, -140 }, { 565, -140 }, { 165, -340 }, { 565, -340 } };
	private UISprite bgSprite;
	private Button oneKeyBtn;
	private Button handleBtn;
	/// <summary>
	/// Items already chosen as material; they are excluded from the filtered list, and AddToLeft
	/// stops adding at four.
	/// </summary>
	private List<EquipVO> removeEquip = new List<EquipVO>();
	private UIEffect cuiLianEffect;
	private UIEffect chenggongEffect;
	private UILabel ruleLabel;
	private EquipImage baseImage;
	private List<EquipImage> equipList;
	private CustomInlayButton closeBtn;
	private List<CustomInlayButton> btnList;
	private UIAtlasSimpleBg connect;
	private UILabel resultLabel;
	private List<object> newListData;
	/// <summary>
	/// Use level of the result, set in AddToLeft to the chosen item's use_lvl plus 10.
	/// </summary>
	private int resultLvl;
	/// <summary>
	/// Rebuilt by GetCanHandleList: the array index is color, the dictionary key is use_lvl, and
	/// each value holds the matching items.
	/// </summary>
	private Dictionary<int, List<EquipVO>>[] data;

	protected override void OnStart ()
	{
		base.OnStart ();
		this.setSize(974, 535);
		AppFacade.getInstance().RegisterMediator(new QuenchingMediator(this));

		// Both lists must exist before InitUI, which appends one slot and one close button for
		// each position.
		equipList = new List<EquipImage>();
		btnList = new List<CustomInlayButton>();

		InitUI();
	}

	private void InitUI()
	{
		//左右切换的按钮组
		GameObject go = new GameObject();
		this.buttonList = go.AddComponent<ButtonList>();
		go.name = "ButtonList";
		go.layer = this.content.layer;
		go.transform.parent = this.content.transform;
		buttonList.setType(4, "EquipQuenching");
		
		bgSprite = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard1", 350, -335, null, null, 0);
		bgSprite.SetDimensions(615, 470);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;
		
		connect = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath ("commonEquip", "connect", "uiatlas"), 267, -288, 155, 215, 0);
		connect.setDepth(1);
		// Second connector on the right, mirrored by the negative x scale below; the field ends up
		// referring to this one.
		connect = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath ("commonEquip", "connect", "uiatlas"), 455, -288, 155, 215, 0);
		connect.setDepth(1);
		connect.SetLocScale(-1, 1, 1);
		
		// Each close button is a child of its slot and is named closeBtn_i, so OnCloseClick can
		// read the slot index back from the name.
		for(int i=0; i<4; i++)
		{
			go = new GameObject ();
			baseImage = go.AddComponent<EquipImage> ();
			go.name = "equipImage_" + i;
			go.layer = content.layer;
			go.transform.parent = this.content.transform;
			baseImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			baseImage.setLocation(posArr[i, 0], posArr[i, 1], 0f);
			baseImage.setPackImageDepth(3);
			baseImage.cellType = 12;
			baseImage.showItemCount = false;
			equipList.Add(baseImage);

			closeBtn = UICreate.createCustomInlayButton (go, "closeBtn_" + i, "closeBtn", "closeBtn", "", 40, 40,OnCloseClick, "commonEquip", true);
			closeBtn.setSize(40, 40);
			closeBtn.setDepth(10);
			closeBtn.gameObject.SetActive(false);
			closeBtn.onClick = OnCloseClick;
			btnList.Add(closeBtn);
		}

		// Centre image that shows the quenched result; from here on the baseImage field refers to
		// it instead of the last slot.
		go = new GameObject ();
		baseImage = go.AddComponent<EquipImage> ();
		go.name = "baseImage";
		go.layer = content.layer;
		go.transform.parent = this.content.transform;
		baseImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		baseImage.setLocation(360, -240, 0f);
		baseImage.setPackImageDepth(3);
		baseImage.cellType = 12;
		baseImage.showItemCount = false;

		resultLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		resultLabel.depth = 4;
		resultLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		resultLabel.SetDimensions(80, 20);
		resultLabel.pivot = UIWidget.Pivot.Center;
		resultLabel.name = "resultLabel";
		// Placed at the same point as baseImage, so the predicted result text sits where the
		// result item will appear.
		resultLabel.transform.localPosition = new Vector3(360, -240);

		equipPanel = UICreate.create<PlayerEquipPanel> (content, 0, 0, 0);
		equipPanel.name = "PlayerequipPanel";
		equipPanel.showType = 2;
		equipPanel.selectIndex = 0;
		// type is static, so this setting reaches every PlayerEquipPanel and is copied into each
		// EquipListData built later.
		PlayerEquipPanel.type = HandleType.Quenching;
		equipPanel.transform.parent = content.transform;
		equipPanel.transform.localPosition = new Vector3 (680, -55, 0f);
		
		oneKeyBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		oneKeyBtn.setText(LanUtil.getValue("107553"));
		oneKeyBtn.name = "oneKeyBtn";
		oneKeyBtn.setSize(125, 60);
		oneKeyBtn.setLocation(205, -440, -10);
		oneKeyBtn.setDepth(2);
		oneKeyBtn.onClick = onBtnClick;
		
		handleBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		handleBtn.setText(LanUtil.getValue("107550"));
		handleBtn.name = "handleBtn";
		handleBtn.setSize(125, 60);
		handleBtn.setLocation(520, -440, -10);
		handleBtn.setDepth(2);
		// Both buttons share onBtnClick, which tells them apart by GameObject name.
		handleBtn.onClick = onBtnClick;

		ruleLabel = UICreate.CreateUnderlineLabel (content, LanUtil.getValue(100582), 70, -490, OnLabelClick, 100, 30, 20);
		ruleLabel.depth = 3;
		ruleLabel.name = "ruleLabel";

		checkNewBie ();
	}

	/// <summary>
	/// Each call reads and then increments curGuideStep. Step 0 highlights the one-key button and
	/// calls back here when it is done; step 1 highlights the quench button and ends the guide.
	/// </summary>
	private void checkNewBie(){
		
		if(NewBieUtil.IsGuiding()){
			
			switch(NewBieUtil.curGuideStep++){
			case 0:
				NewBieUtil.ShowGuiding(oneKeyBtn, checkNewBie, 1, 0.8f);
				break;
			case 1:
				NewBieUtil.ShowGuiding(handleBtn, NewBieUtil.GuideOver, 1, 0.01f);
				break;
			}
		}
	}
    
	//关闭装备时
	private void OnCloseClick(GameObject go)
	{
		// The slot index comes from the name suffix; for example, closeBtn_2 gives 2.
		int num = int.Parse(go.name.Split(new char[] { '_' })[1]);
		// Only an item recorded in removeEquip is dropped from it and triggers a refilter.
		if (removeEquip.Contains(equipList[num].Value as EquipVO))
		{
			RemoveFromLeft(equipList[num].Value as EquipVO);
		}
		equipList[num].Value = null;
		btnList[num].gameObject.SetActive(false);
		// With no slot filled, IsHasData also sends the full quenchable list and panel refresh is
		// turned back on; otherwise refresh stays off.
		PlayerEquipPanel.isRefreshData = !IsHasData();
		resultLabel.gameObject.SetActive(IsHasData());
	}
    
    //是否有数据
	private bool IsHasData()
	{
		// Counts filled slots. As a side effect, an empty selection sends "GET_EQUIP_ON_PACK" with
		// every quenchable item, so the panel list is no longer filtered.
		int num = 0;
		for(int i = 0, length = equipList.Count; i < length; i++)
		{
			if(equipList[i].Value != null)
			{
				num++;
			}
		}
		
		if(num == 0)
		{
			AppFacade.getInstance().SendNotification ("GET_EQUIP_ON_PACK", GetListData ());
		}
		return num > 0;
	}
	private void onBtnClick(GameObject go)
	{
        int len = 0;
		switch (go.name)
		{
		//一键洗炼
		case "oneKeyBtn":
            // One-key first empties every slot and the chosen-items list, then refills from the
            // best same-color, same-level group.
            len = equipList.Count;
            for (int i = 0; i < len; i++)
            {
                equipList[i].Value = null;
                btnList[i].gameObject.SetActive(false);
            }
            removeEquip.Clear();
            List<EquipVO> list = GetCanHandleList();
            // A group of fewer than four leaves the later slots empty. AddToLeft runs for each
            // item, so removeEquip and the filter follow every pick.
            for (int j = 0; j < 4; j++)
            {
                if (j > list.Count - 1)
                {
                    break;
                }
                equipList[j].Value = list[j];
                btnList[j].gameObject.SetActive(true);
                AddToLeft(list[j]);
            }
			break;

		//洗炼
		case "handleBtn":
            // One empty slot is enough to show a notice and send nothing.
            len = equipList.Count;
            for (int j = 0; j < len; j++)
            {
                if (equipList[j].Value == null)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(107554));
                    return;
                }
            }
            // Checks run in order and stop at the first hit: a result level above the player's top
            // level, then strengthening, random attributes and luck on each item. Each hit opens
            // one confirm dialog whose callback is SendMsg, so the request goes out only on
            // confirmation.
            for (int i = 0; i < len; i++)
            {
                //如果有比自己高的人物等级
                if (resultLvl > PlayerInfoUtil.GetTopLevel())
                {
                    MyAlert.getInstance().showWindow(LanUtil.getValue("107561"), SendMsg, "");
                    return;
                }

                //如果强化过
                if ((equipList[i].Value as EquipVO).intensifyLevel > 0)
                {
                    MyAlert.getInstance().showWindow(LanUtil.getValue("107558"), SendMsg, "");
                    return;
                }

                //如果随机属性
                if ((equipList[i].Value as EquipVO).isWashed())
                {
                    MyAlert.getInstance().showWindow(LanUtil.getValue("107559"), SendMsg, "");
                    return;
                }

                //如果有幸运值
                if ((equipList[i].Value as EquipVO).luckValue > 0)
                {
                    MyAlert.getInstance().showWindow(LanUtil.getValue("107560"), SendMsg, "");
                    return;
                }
            }

			// Reached only when no warning applied, so the request is sent directly.
			SendMsg ();
			break;
		}
	}

    private void SendMsg()
    {
        AppFacade.getInstance().SendNotification("sQuenchingItem", GetEquipColorAndLvl());
    }

    private Hashtable GetEquipColorAndLvl()
	{
		Hashtable hashtable = new Hashtable();
		List<ProtoPackageItem> list = new List<ProtoPackageItem>();

		// Color and level are read from slot 0 only. All four slots must hold an EquipVO, which
		// the quench button's empty-slot check ensures before SendMsg.
		hashtable["color"] = (equipList[0].Value as EquipVO).color;
        hashtable["level"] = (equipList[0].Value as EquipVO).use_lvl;

		for(int i = 0, length = equipList.Count; i < length; i++)
		{
			EquipVO item = equipList[i].Value as EquipVO;
			ProtoPackageItem packageItem = new ProtoPackageItem();
			packageItem.item_id = int.Parse(item.id);
			packageItem.item_index = item.index;
			packageItem.item_type = item.packType;
			list.Add(packageItem);
		}
		hashtable["list"] = list;
		return hashtable;
	}

	internal void PutIntoLeft(object body)
	{
		// Items that fail isCanQuenching show a notice. Otherwise the item goes into the first
		// empty slot. Only bag items (PackCategory.BAG_PACK) then update the result text and the
		// filter, and only while fewer than four are recorded.
		EquipVO vo = body as EquipVO;

		if (!isCanQuenching(vo))
		{
			OperateAlert.getInstance().show(LanUtil.getValue(107557));
			return;
		}

		for (int i = 0, length = equipList.Count; i < length; i++)
		{
			if (equipList[i].Value == null)
			{
				equipList[i].Value = vo;
				btnList[i].gameObject.SetActive(true);
				break;
			}
		}

        if (vo.packType == PackCategory.BAG_PACK && removeEquip.Count < 4)
		{
			AddToLeft(vo);
		}
	}

	private void AddToLeft(EquipVO clickVo)
	{
		resultLabel.gameObject.SetActive(true);
		// For example, use_lvl 40 gives 50. The label shows this level and the color name taken
		// from ToolUtil.colorStr by color index.
		resultLvl = clickVo.use_lvl + 10;
		resultLabel.text = string.Format(LanUtil.getValue(107556), resultLvl, ToolUtil.colorStr[clickVo.color]);

		// Clears any previous result shown in the centre.
		baseImage.Value = null;

		List<object> oldList = PackListUtil.getInstance().GetEquipOnPack();
        // Static flag; it is set back to true only when no slot is filled or the window is
        // destroyed.
        PlayerEquipPanel.isRefreshData = false;
        if (removeEquip.Count < 4) removeEquip.Add(clickVo);
		// Removing the item here and adding it to removeEquip both keep it out of the filtered
		// list.
		oldList.Remove(clickVo);
		FilterData(oldList, clickVo);
	}

	private void RemoveFromLeft(EquipVO closeVo)
	{
		// Refilters by the removed item's color and level; it is no longer in removeEquip, so it
		// shows up in the panel list again.
		List<object> oldList = PackListUtil.getInstance().GetEquipOnPack();
		removeEquip.Remove(closeVo);
		FilterData(oldList, closeVo);
	}

	/// <summary>
	/// 筛选出符合条件的物品
	/// </summary>
	private void FilterData(List<object> oldList, EquipVO clickVo)
	{
		// Keeps quenchable, unchosen items with the reference color and use level. For example,
		// picking a color-3, level-40 item lists only the other unchosen color-3, level-40 items.
		newListData = new List<object>();
		for (int i = 0, length = oldList.Count; i < length; i++)
		{
			EquipVO vo = oldList[i] as EquipVO;

            if (vo.color == clickVo.color && vo.use_lvl == clickVo.use_lvl && !removeEquip.Contains(vo) && isCanQuenching(vo))
			{
				EquipListData e = new EquipListData();
				e.equipVo = oldList[i] as EquipVO;
				e.type = PlayerEquipPanel.type;
				newListData.Add(e);
			}
		}
		AppFacade.getInstance().SendNotification("GET_EQUIP_ON_PACK", newListData);

	}

	private List<object> GetListData()
	{
		// The full quenchable list wrapped in EquipListData; used whenever the selection is empty
		// or has just been cleared.
		List<object> Result = new List<object>();
		List<object> list = PackListUtil.getInstance().GetEquipOnPack();
		
		for(int i=0, length = list.Count; i<length; i++)
		{
			if (!isCanQuenching(list[i] as EquipVO))
			{
				continue;
			}

			EquipListData Data = new EquipListData();
			Data.equipVo = list[i] as EquipVO;
			Data.type = PlayerEquipPanel.type;
			
			Result.Add(Data);
		}
		return Result;
	}

	private List<EquipVO> GetCanHandleList()
	{
		// Groups every quenchable item by color and use level. It returns the first group with
		// four or more items, scanning colors upward and levels in dictionary order. Otherwise it
		// returns the largest group, and on a tie the first one found; for example, groups of 2
		// and 3 give the 3.
		List<object> list = PackListUtil.getInstance().GetEquipOnPack();

        List<EquipVO> result = new List<EquipVO>();
        // Seven color entries; items with a color above 5 are filtered out before Check indexes
        // this array.
        data = new Dictionary<int, List<EquipVO>>[7];

        for (int i = 0; i < list.Count; i++)
        {
            if (!isCanQuenching(list[i] as EquipVO))
			{
				continue;
			}
            Check(list[i] as EquipVO);
        }
        
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null)
                continue;
            foreach (List<EquipVO> v in data[i].Values)
			{
                List<EquipVO> vList = v;
                if (vList.Count >= 4)
                {
                    // The whole group is returned even when it holds more than four; the one-key
                    // loop uses only the first four.
                    result = vList;
                    return result;
                }
			}
        }

        // Reached only when no group had four items, so result is still empty here.
        if (result.Count < 4)
        {
            int maxNum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                foreach (List<EquipVO> v in data[i].Values)
                {
                    List<EquipVO> vList = v;
                    if (vList.Count > maxNum)
                    {
                        maxNum = vList.Count;
                        result = vList;
                    }
                }
            }
        }
        return result;
	}

    private void Check(EquipVO vo)
    {
        // The color's dictionary and the level's list are created on first use, then the item is
        // appended.
        if (data[vo.color] == null)
            data[vo.color] = new Dictionary<int, List<EquipVO>>();
        Dictionary<int, List<EquipVO>> dic = data[vo.color];
        List<EquipVO> list;
        if (dic.TryGetValue(vo.use_lvl, out list))
        {
            list.Add(vo);
        }
        else
        {
            dic[vo.use_lvl] = new List<EquipVO>() { vo };
        }
    }

	/// <summary>
	/// 返回消息
	/// </summary>
	internal void rQuenchingItem(object obj)
	{
		// Expects "id" of the result item and an optional "superInfo" list in the Hashtable.
		Hashtable hashtable = obj as Hashtable;

		//清空材料数据列表
		for (int i = 0, length = equipList.Count; i < length; i++)
		{
			equipList[i].Value = null;
			btnList[i].gameObject.SetActive(false);
		}
		resultLabel.gameObject.SetActive(false);
		removeEquip.Clear();

		//刷新左侧装备列表
		AppFacade.getInstance().SendNotification ("GET_EQUIP_ON_PACK", GetListData ());
		//显示洗炼结果
		EquipVO equipVo = PackListUtil.getInstance().getVoInBag(hashtable["id"].ToString()) as EquipVO;

		if (hashtable["superInfo"] != null)
		{
			equipVo.superInfo = hashtable["superInfo"] as List<EquipWashGroupVO>;
		}
		baseImage.Value = equipVo;

		// Earlier effects are destroyed first so that repeated quenches do not stack them.
		RemoveEffect();
		cuiLianEffect = UICreate.createEffect(this.content, UrlManager.ModelPath("GUI_CLxiShou", "effects/equipEffect"), 370, -240, 0);
		cuiLianEffect.SetScale(1.15f, 1, 1);
        chenggongEffect = UICreate.createEffect(this.content, UrlManager.ModelPath("GUI_cuiLian_chenggongZITI", "effects/equipEffect"), 357, -240, 0);
	}

	private void RemoveEffect()
	{
		if (cuiLianEffect != null)
		{
			GameObject.Destroy (cuiLianEffect.gameObject);
			cuiLianEffect = null;
		}
        if (chenggongEffect != null)
        {
            GameObject.Destroy(chenggongEffect.gameObject);
            chenggongEffect = null;
        }
    }

	//规则
	private void OnLabelClick(GameObject go)
	{
		// The rule text is read from the intensify config under key "12.rule".
		string text	= JsonUtil.getString(IntensifyConfig.getConfig(), "12.rule");
		TipsPanel.getInstance().ShowWindow(text, LanUtil.getValue(107406), 350, 230);
	}

	private bool isCanQuenching(EquipVO vo)
	{
        bool isTrue = true;
        // Only color 5 or lower and use level 20 through 99 pass; for example, level 100 or color
        // 6 is rejected.
        if (vo.color > 5 || vo.use_lvl >= 100 || vo.use_lvl < 20)
            isTrue = false;
		return isTrue;
	}

	public override void destroy ()
	{
		// Releases the panel, images, buttons and connector, clears removeEquip and effects,
		// restores the static refresh flag, unloads the commonEquip atlas and removes the mediator
		// before the base teardown.
		if (equipPanel != null)
		{
			equipPanel.dispose();
			equipPanel = null;
		}

		if(baseImage != null)
		{
			baseImage.Clean();
			baseImage = null;
		}

		if(equipList != null)
		{
			int count = equipList.Count;
			for(int i=0; i<count; i++)
			{
				equipList[i].Clean();
				equipList[i] = null;
			}
			equipList.Clear();
			equipList = null;
		}

		if(closeBtn != null)
		{
			closeBtn.dispose();
			closeBtn = null;
		}


		if(btnList != null)
		{
			int count = btnList.Count;
			for(int i=0; i<count; i++)
			{
				btnList[i].dispose();
				btnList[i] = null;
			}
			btnList.Clear();
			btnList = null;
		}

		if(connect != null)
		{
			connect.Clean();
			connect = null;
		}

		if(removeEquip != null)
		{
			int count = removeEquip.Count;
			for(int i=0; i<count; i++)
			{
				removeEquip[i] = null;
			}
			removeEquip.Clear();
			removeEquip = null;
		}

		if (resultLabel != null) 
		{
			resultLabel.text = "";
			resultLabel = null;
		}

		RemoveEffect();
        // Static, so it is set back to true here; otherwise the false value set by AddToLeft would
        // outlive the window.
        PlayerEquipPanel.isRefreshData = true;
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip", "uiatlas"));
		AppFacade.getInstance().RemoveMediator("QuenchingMediator");
		base.destroy();
	}
}
