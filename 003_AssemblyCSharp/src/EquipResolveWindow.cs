/*
 * Runs an equipment breakdown window with ten slots that the player fills from their equipment
 * list, either one at a time through PutIntoLeft or all at once with the one-key button. The
 * preview totals the expected output items from config section "12", and the handle button sends
 * the slotted items out as notification "s_ResolveEquip". removeEquip holds the index of every
 * slotted item, so RefreshList can leave those items out when it republishes the equipment list
 * through "GET_EQUIP_ON_PACK". After a successful breakdown, rResolveItem empties the slots and
 * opens ResolveResultWindow, a lazily created singleton popup that lists the returned items as
 * ResolveImage cells. A PureMVC command and mediator at the end route "s_ToOrange",
 * "TransEquipInfo" and "r_ToOrange" between a proxy and ToOrangeWindow.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Proto;
using AssemblyCSharp;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class EquipResolveWindow:Window
{
	/// <summary>
	/// Config section read from key "12" in InitUI; the four lists below are taken from it, and
	/// OnPreviewClick and OnTipsClick read text keys from it.
	/// </summary>
	private Dictionary<string,object> objData;
	private ButtonList buttonList;
	public PlayerEquipPanel equipPanel;
	private UISprite bgSprite;
	/// <summary>
	/// EquipVO.index of each item currently in a slot; RefreshList skips these indices, so a
	/// slotted item is not offered in the list again.
	/// </summary>
	private HashSet<int> removeEquip = new HashSet<int>();
	private Button oneKeyBtn;
	private Button handleBtn;
	private UIEffect cuiLianEffect;
	private UIEffect chenggongEffect;
	/// <summary>
	/// Maps output item id to predicted amount; it is rebuilt on every preview click, starting from
	/// the ids in outPuts.
	/// </summary>
	private Dictionary<int,int> resultDic = new Dictionary<int, int>();
	private UILabel ruleLabel;
	/// <summary>
	/// 产出
	/// </summary>
	private EquipImage resultImage;
	/// <summary>
	/// 预览
	/// </summary>
	private UIAtlasSimpleBg previewSprite;
	private UILabel previewLb;
	/// <summary>
	/// 装备列表
	/// </summary>
	private List<EquipImage> equipList;
	/// <summary>
	/// 关闭按钮
	/// </summary>
	private CustomInlayButton closeBtn;
	private List<CustomInlayButton> btnList;
	/// <summary>
	/// 箭头
	/// </summary>
	private UISprite arrow;
	/// <summary>
	/// Filled by SendOnMsg from the slots, split by the item's pack type.
	/// </summary>
	private List<IToolVO> packVoList;
	private List<IToolVO> bodyVoList;
	/// <summary>
	/// Static guide target assigned elsewhere; checkNewBie ends the guide when it is null, and
	/// destroy clears it.
	/// </summary>
	public static INewBieButton NonIntensifyCell;
	//洗炼和强化，潜能统计
	List<object> intensifyItems ;
	List<object> lucklyItems ;
	List<object> otherItems ;
	List<object> outPuts;
	private UILabel goForge;
	protected override void OnStart ()
	{
		base.OnStart ();
		setSize(974,535);
		AppFacade.getInstance().RegisterMediator(new EquipResolveMediator(this));
		equipList = new List<EquipImage>();
		btnList = new List<CustomInlayButton>();
		eo.depth = -2;
		InitUI();
	}

	private void InitUI()
	{
		objData =JsonUtil.getMiniObject (IntensifyConfig.getConfig (), "12") as Dictionary<string,object>;
		intensifyItems = JsonUtil.getMiniObject (objData, "refine_item") as List<object>;
		lucklyItems = JsonUtil.getMiniObject (objData, "lucky_item") as List<object>;
		otherItems = JsonUtil.getMiniObject (objData, "color_lvl_item") as List<object>;
		outPuts = JsonUtil.getMiniObject (objData, "outPuts") as List<object>;
		GameObject go = new GameObject();
		buttonList = go.AddComponent<ButtonList> ();
		go.name = "ButtonList";
		go.layer = this.content.layer;
		go.transform.parent = this.content.transform;
		buttonList.setType (3, "EquipResolve");
		bgSprite = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard1", 350, -332, null, null, 0);
		bgSprite.SetDimensions (615, 460);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;
		UISprite  defaultBaseboard2 = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard2", 350, -330, null, null, 0);
		defaultBaseboard2.SetDimensions (636, 480);
		defaultBaseboard2.depth = -1;
		// Slot counter 0–9 over two rows of five. Its value becomes the close button's name, which
		// OnCloseClick parses back into an index, so equipList and btnList must keep the same
		// order. Example: i=1, j=2 gives a=7 at (130+2*110, -120-100) = (350, -220).
		int a = 0;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 5; j++) {
				go = new GameObject();
				resultImage = go.AddComponent<EquipImage> ();
				go.name = "resultImage_"+a;
				go.layer = this.content.layer;
				go.transform.parent = this.content.transform;
				resultImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
				resultImage.setLocation (130 + j * 110, -120 - i * 100, 0);
				resultImage.setPackImageDepth (3);
				resultImage.cellType = 12;
				resultImage.showItemCount = false;
				equipList.Add(resultImage);
				closeBtn = UICreate.createCustomInlayButton(resultImage.gameObject,a.ToString(),"closeBtn","closeBtn",
				                                                             "",40,40,OnCloseClick,"commonEquip",true);
				closeBtn.setSize(40,40);
				closeBtn.setDepth(10);
				// Close buttons start hidden and are shown only while their slot holds an item.
				closeBtn.gameObject.SetActive(false);
				closeBtn.onClick = OnCloseClick;
				btnList.Add(closeBtn);
				a++;
			}
		}

		arrow = UICreate.createUISprite (content, "rightArrow", 360, -305, null, null, 0);
		arrow.transform.localEulerAngles = new Vector3 (0, 0, -90);
		arrow.SetDimensions (70, 60);
		arrow.name = "arrow";
		arrow.depth = 1;
		previewLb = UICreate.createLabel (content, LanUtil.getValue("107561"), 85, -335, 100, 30, 20);
		previewLb.depth = 3;
		previewLb.name="preview";
		// The collider and listener added below turn this sprite into the preview button.
		previewSprite = UICreate.createUIAtlasSimpleBg (content, (UrlManager.ModuleAtlasPath("toolIcon", "single_grid","uiatlas")),  360, -390, PackUtil.packBgSize,PackUtil.packBgSize, 0);
		previewSprite.setDepth (2);

		previewLb = UICreate.createLabel (previewSprite.gameObject, LanUtil.getValue("107564"), -22, -3, 100, 30, 20);
		previewLb.overflowMethod = UILabel.Overflow.ResizeHeight;
		previewLb.spacingX = 5;
		previewLb.spacingY =5;
		previewLb.SetDimensions (50, 50);
		previewLb.depth = 3;
		previewLb.name="previewLb";
		BoxCollider boxColider= previewSprite.gameObject.AddComponent<BoxCollider> ();
		boxColider.center = Vector2.zero;
		boxColider.size = new Vector3(PackUtil.packBgSize,PackUtil.packBgSize);
		UIEventListener uie = previewSprite.gameObject.AddComponent<UIEventListener>();
		uie.onClick+=OnPreviewClick;
		equipPanel = UICreate.create<PlayerEquipPanel>(content, 0, 0, 0);
		equipPanel.name = "PlayerequipPanel";
		equipPanel.showType = 2;
		equipPanel.selectIndex = 0;
		// PlayerEquipPanel.type is static; RefreshList copies it into every EquipListData it
		// builds.
		PlayerEquipPanel.type = HandleType.Resolve;
		equipPanel.transform.parent = content.transform;
		equipPanel.transform.localPosition = new Vector3 (680,-55,0);

		oneKeyBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
		oneKeyBtn.setText(LanUtil.getValue("107553"));
		oneKeyBtn.name = "oneKeyBtn";
		oneKeyBtn.setSize (125, 60);
		oneKeyBtn.setLocation (205, -440, -10);
		oneKeyBtn.setDepth (2);
		// Both buttons share onBtnClick, which switches on the GameObject names set here, so the
		// names must match its case labels.
		oneKeyBtn.onClick = onBtnClick;

		handleBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
		handleBtn.setText(LanUtil.getValue("107550"));
		handleBtn.name = "handleBtn";
		handleBtn.setSize (125, 60);
		handleBtn.setLocation (520, -440, -10);
		handleBtn.setDepth (2);
		handleBtn.onClick = onBtnClick;

		ruleLabel = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(100582), 65, -495, OnTipsClick, 100, 30, 20);
		ruleLabel.name = "ruleLabel";
		ruleLabel.depth = 3;

		goForge = UICreate.createLabel (content,LanUtil.getValue(107409),0,0,100,30,20);
		goForge.name = "goForge";
		goForge.pivot = UIWidget.Pivot.Center;
		goForge.effectStyle = UILabel.Effect.Outline;
		goForge.transform.localPosition = new Vector3 (590, -495);
		goForge.gameObject.AddComponent<HreflLabel>();
		goForge.depth = 3;
		// The guide starts after 0.7 s; destroy cancels this pending call.
		Invoke ("checkNewBie",0.7f);
	}

	/// <summary>
	/// Each call advances NewBieUtil.curGuideStep by one, and the switch sees the old value. Step 0
	/// highlights NonIntensifyCell with this method as the callback. Step 1 highlights handleBtn
	/// and stores this method in NewBieUtil.callBack, which ResolveResultWindow later passes on.
	/// Step 2 resets the step to 0 and points at the close button.
	/// </summary>
	private void checkNewBie(){
		if (NewBieUtil.IsGuiding ("EquipResolve")) {
			if(NonIntensifyCell==null){
				NewBieUtil.GuideOver();
				return;
			}
			switch (NewBieUtil.curGuideStep++) {
			case 0:
				NewBieVo vo = NewBieUtil.ShowGuiding (NonIntensifyCell,checkNewBie,NewBieMaskStyle.RingWhite);
				vo.x+=82;
				break;
			case 1:
				NewBieUtil.callBack = checkNewBie;
				NewBieUtil.ShowGuiding (this.handleBtn,null,NewBieMaskStyle.RingWhite);
				break;
			case 2:
				NewBieUtil.curGuideStep=0;
				NewBieUtil.ShowGuiding (btnClose.gameObject.GetComponent<BoxCollider>(),NewBieUtil.GuideUpgrade);
				break;
			}
		}
	}
	
	/// <summary>
	/// 预览
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnPreviewClick(GameObject go){
		// Every id that the additions below write to must already be a key seeded from outPuts,
		// including the two fixed ids used for bound and unbound items, because the code reads the
		// current value before adding to it.
		resultDic.Clear ();
		//初始化结果数组
		for(int i = 0;i<outPuts.Count;i++){
			resultDic [System.Convert.ToInt32 (outPuts [i])] = 0;
		}
		string tip = LanUtil.getValue("107565");
		int putCount = 0;
		bool needPlus = false;
		for (int i = 0; i < equipList.Count; i++) {
			if(equipList[i].Value==null){
				continue;
			}else{
				putCount ++;
				// Unbound items add their sysPrice to one fixed id and bound items add it to
				// another.
				if((equipList[i].Value as EquipVO).bind == ToolUtil.UN_BIND){
					resultDic[205910002] = resultDic[205910002]+(equipList[i].Value as EquipVO).sysPrice;
				}
				if((equipList[i].Value as EquipVO).bind == ToolUtil.BINDED){
					resultDic[205910001] = resultDic[205910001]+(equipList[i].Value as EquipVO).sysPrice;
				}
				// Each refine_item row is [intensifyLevel, itemId, amount] and rows shorter than 3
				// are skipped. Example: row [3, X, 5] adds 5 to X for an item at intensify level
				// 3.
				for(int j = 0;j<intensifyItems.Count;j++){
					List<object> d1 = intensifyItems[j] as List<object>;
					if(d1.Count<3){continue;}
					if((equipList[i].Value as EquipVO).intensifyLevel == System.Convert.ToInt32(d1[0])){
					    resultDic[System.Convert.ToInt32(d1[1])] = resultDic[System.Convert.ToInt32(d1[1])]+System.Convert.ToInt32(d1[2]);
					}
				}
				// lucky_item rows use the same layout but are matched on luckValue.
				for(int j = 0;j<lucklyItems.Count;j++){
					List<object> d1 = lucklyItems[j] as List<object>;
					if(d1.Count<3){continue;}
					if((equipList[i].Value as EquipVO).luckValue == System.Convert.ToInt32(d1[0])){
					    resultDic[System.Convert.ToInt32(d1[1])] = resultDic[System.Convert.ToInt32(d1[1])]+System.Convert.ToInt32(d1[2]);
					}
				}

				// Weapon and cloth parts count as type 1 and any other part as type 2; this is
				// compared with column 0 of the color_lvl_item rows.
				int type = 0;
				if(ToolUtil.getEquipsPart((equipList[i].Value as EquipVO).id) == ToolUtil.PART_WEAPON||ToolUtil.getEquipsPart((equipList[i].Value as EquipVO).id) == ToolUtil.PART_CLOTH)
					type = 1;
				else type = 2;
				
				////潜能拆解计算	
				// 配置文件中潜能的产出结果
				for(int j = 0;j<otherItems.Count;j++){
					List<object> d1 = otherItems[j] as List<object>;
					if(d1.Count<6){continue;}
					if((equipList[i].Value as EquipVO).color == System.Convert.ToInt32(d1[1]) && (equipList[i].Value as EquipVO).use_lvl == System.Convert.ToInt32(d1[2])){
						//d1[5]为附加属性的潜能
						if((System.Convert.ToInt32(d1[5])) >= 100 && type == System.Convert.ToInt32(d1[0])){
							resultDic[System.Convert.ToInt32(d1[3])] = resultDic[System.Convert.ToInt32(d1[3])]+System.Convert.ToInt32(d1[4]);
						}
						else if(System.Convert.ToInt32(d1[3]) == System.Convert.ToInt32(outPuts[7]) || System.Convert.ToInt32(d1[1]) == 4){
							needPlus = true;
						}
					}
				}				
			}

		}

		// With every slot empty, the config "preview" text replaces the computed list.
		if(putCount == 0)
			tip = JsonUtil.getString (objData,"preview");
		else{
			// Each positive total is appended as "name*count、". If the last key in enumeration
			// order has a total of zero or less and needPlus is set, an extra text is appended for
			// it instead. Example: totals {A:3, B:0} with needPlus false adds only "A's name*3、".
			for(int i=0 ;i<resultDic.Keys.Count;i++){
			
				// 预览结果
				int id = resultDic.Keys.ToArray()[i];
				if(i == resultDic.Keys.Count - 1 && resultDic[id] <= 0 && needPlus){
					tip = tip + LanUtil.getValue(107566) + "、";
				}		
				else if(resultDic[id] > 0){
					tip = tip + MoreUtil.getVoById(id+"").name+"*"+resultDic[id]+"、";
				}		
				
			}
			// Cuts at the last "、" to drop the trailing separator; if none is present the tip is
			// left unchanged.
			int cut = tip.LastIndexOf("、");
			if(cut >= 0)
				tip = tip.Substring(0,cut);	
			
		}
				
		TipsPanel.getInstance().ShowWindow(tip,"",340,220,20);
	}

	/// <summary>
	/// 点击显示拆解提示
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnTipsClick(GameObject go){
		// The rules popup appears only when the config "rule" text is non-empty.
		string tip = JsonUtil.getString (objData,"rule");
		if(!string.IsNullOrEmpty(tip))
			TipsPanel.getInstance().ShowWindow(tip,LanUtil.getValue(107406),380,300,20);
	}
	
	/// <summary>
	/// 关闭已选装备
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnCloseClick(GameObject go){
		// The slot still holds its EquipVO at this point, so its index is read for removeEquip
		// before the slot is cleared.
		int index = int.Parse(go.name);
		if(removeEquip.Contains((equipList[index].Value as EquipVO).index)){
			removeEquip.Remove((equipList[index].Value as EquipVO).index);
		}	
		equipList[index].Value = null;
		btnList[index].gameObject.SetActive(false);
		//是否数据刷新
		PlayerEquipPanel.isRefreshData = !IsHasData();
		RefreshList();
	}

	/// <summary>
	/// 放入左侧格子
	/// </summary>
	/// <param name="body">Body.</param>
	internal void PutIntoLeft(object body){
		// The item goes into the first empty slot; if all ten are full it is not placed and
		// removeEquip is unchanged, but RefreshList still runs.
		EquipVO vo = body as EquipVO;
		for(int i = 0,len = equipList.Count;i<len;i++){
			if(equipList[i].Value==null){
				equipList[i].Value = vo;
				btnList[i].gameObject.SetActive(true);
				removeEquip.Add(vo.index);
				break;
			}
		}
		PlayerEquipPanel.isRefreshData = false;
		RefreshList();
	}

	/// <summary>
	/// 操作按钮点击
	/// </summary>
	/// <param name="go">Go.</param>
	private void onBtnClick(GameObject go){
		// The one-key path empties every slot, sorts the equipment with EquipSort, skips mount
		// equipment and fills slots in sorted order until all ten are taken. j counts filled slots
		// separately from i because skipped items take no slot.
		int num = 0;
		switch (go.name) {
		case "oneKeyBtn":
			num = equipList.Count;
			for (int i = 0; i < num; i++) {
				equipList[i].Value = null;
				btnList[i].gameObject.SetActive(false);
			}
			removeEquip.Clear ();
			
			List<object> vos = ReSortEquip ();
			int j=0;
			for(int i = 0;i<vos.Count;i++){
				if(i>vos.Count-1)continue;
				if(ToolUtil.isMountEquip((vos[i] as EquipVO).id))continue;
				equipList [j].Value =vos[i] as EquipVO;
				btnList[j].gameObject.SetActive(true);
				removeEquip.Add ((vos[i] as EquipVO).index);
				// Pre-increment stops the loop as soon as j reaches num, for example at 10 filled
				// slots.
				if(++j>num-1){
					break;
				}
			}
			RefreshList ();
			break;
		// At least one slot must be filled. The first slotted item that is intensified, washed or
		// has luck above 0 opens one confirmation with SendOnMsg as the confirm action and ends
		// the guide. Only when no item triggers a warning is the message sent directly.
		case "handleBtn":
			num = equipList.Count;
			if (!IsHasData ()) {
				OperateAlert.getInstance ().show (LanUtil.getValue (107554));
				return;
			}
			for (int i = 0; i < num; i++) {
				if (equipList [i].Value == null) {
					continue;
				}
				if ((equipList[i].Value as EquipVO).intensifyLevel>0) {					
					MyAlert.getInstance().showWindow(LanUtil.getValue("107558"),SendOnMsg,"",null,0,false,24,400,250);
					NewBieUtil.GuideOver();
					return;
				}
				if((equipList[i].Value as EquipVO).isWashed()){
					MyAlert.getInstance().showWindow(LanUtil.getValue("107559"),SendOnMsg,"",null,0,false,24,400,250);
					NewBieUtil.GuideOver();
					return;
				}
				if ((equipList[i].Value as EquipVO).luckValue>0) {					
					MyAlert.getInstance().showWindow(LanUtil.getValue("107560"),SendOnMsg,"",null,0,false,24,400,250);
					NewBieUtil.GuideOver();
					return;
				}
			}
			SendOnMsg ();
			break;
		}
	}

	/// <summary>
	/// 发送拆解消息
	/// </summary>
	private void SendOnMsg(){
		// Both lists are rebuilt on every send; items from the equipment pack go to bodyEquip and
		// items from the bag pack go to packEquip, while other pack types are not sent.
		if(bodyVoList!=null)bodyVoList.Clear();
		if(packVoList!=null)packVoList.Clear();
		bodyVoList = new List<IToolVO>();
		packVoList = new List<IToolVO>();
		for(int i = 0;i<equipList.Count;i++){
			if(equipList[i].Value==null){
				continue;
			}else if(equipList[i].Value.packType == PackCategory.EQUIP_PACK){
				bodyVoList.Add(equipList[i].Value);
			}else if(equipList[i].Value.packType == PackCategory.BAG_PACK){
				packVoList.Add(equipList[i].Value);
			}
		}
		Hashtable Obj = new Hashtable();
		Obj["bodyEquip"] = bodyVoList;
		Obj["packEquip"] = packVoList;
		AppFacade.getInstance().SendNotification("s_ResolveEquip",Obj);
	}


	/// <summary>
	/// 刷新已装备
	/// </summary>
	private void RefreshList() {
		// Rebuilds the selectable list from the current equipment, skipping slotted indices and
		// mount equipment. Every item is cast to EquipVO before its index is read.
		List<object> data = new List<object> ();
		List<object> items = PackListUtil.getInstance ().GetEquipOnPack ();
		for (int i = 0,len = items.Count; i < len; i++) {
			EquipVO a = items [i] as EquipVO;
			if(removeEquip.Contains(a.index))continue;
			EquipListData da = new EquipListData ();
			da.equipVo = items [i] as EquipVO;
			da.type = PlayerEquipPanel.type;
			if(!ToolUtil.isMountEquip(da.equipVo.id))
				data.Add (da);
		}
		AppFacade.getInstance ().SendNotification ("GET_EQUIP_ON_PACK", data);
	}

	/// <summary>
	/// 一键装备重新排序
	/// </summary>
	/// <returns>The equip.</returns>
	private List<object> ReSortEquip(){
		// Sorts the list returned by GetEquipOnPack in place.
		List<object> items = PackListUtil.getInstance().GetEquipOnPack();
		items.Sort(EquipSort);
		return items;
	}

	/// <summary>
	/// 列表排序规则。
	/// </summary>
	/// <returns>The sort.</returns>
	/// <param name="x">The first equip.</param>
	/// <param name="y">The second equip.</param>
	private int EquipSort (object x, object y)
	{
		// Sorts ascending by color, then use_lvl, then part from ToolUtil.getEquipsPart, and
		// returns 0 when all three are equal. Example: color 3 against color 5 returns -1, so the
		// color 3 item comes first. List.Sort is not stable, so the order of fully equal items is
		// not fixed.
		if ((x as EquipVO).color != (y as EquipVO).color) {
			if ((x as EquipVO).color > (y as EquipVO).color)
				return 1;
			else if ((x as EquipVO).color == (y as EquipVO).color)
				return 0;
			else
				return -1;
		} else {
			if ((x as EquipVO).use_lvl != (y as EquipVO).use_lvl) {
				if ((x as EquipVO).use_lvl > (y as EquipVO).use_lvl)
					return 1;
				else if ((x as EquipVO).use_lvl == (y as EquipVO).use_lvl)
					return 0;
				else
					return -1;
			} else {
				if (ToolUtil.getEquipsPart((x as EquipVO).id) != ToolUtil.getEquipsPart((y as EquipVO).id)) {
					if (ToolUtil.getEquipsPart((x as EquipVO).id) > ToolUtil.getEquipsPart((y as EquipVO).id))
						return 1;
					else if (ToolUtil.getEquipsPart((x as EquipVO).id) == ToolUtil.getEquipsPart((y as EquipVO).id))
						return 0;
					else
						return -1;
				}else {
					return 0;
				}
			}
		}
	}

	/// <summary>
	/// 判断是否有装备已上架
	/// </summary>
	/// <returns><c>true</c>, if has data was ised, <c>false</c> otherwise.</returns>
	private bool IsHasData(){
		// Returns true when at least one slot holds an item.
		int num = 0;
		for(int i =0,f=equipList.Count;i<f;i++){
			if(equipList[i].Value!=null){
				num++;
			}
		}
		return num>0;
	}

	/// <summary>
	/// Besides disposing the widgets, this resets static state that outlives the window:
	/// NonIntensifyCell, the pending guide invoke and PlayerEquipPanel.isRefreshData.
	/// </summary>
	public override void destroy(){
		if(equipPanel!=null){
			equipPanel.dispose();
			equipPanel = null;
		}
		if(resultImage!=null){
			resultImage.Clean();
			resultImage = null;
		}
		if(equipList!=null){
			int num = equipList.Count;
			for(int i =0;i<num;i++){
				equipList[i].Clean();
				equipList[i] = null;
			}
			equipList.Clear();
			equipList = null;
		}
		if(closeBtn!=null){
			closeBtn.dispose();
			closeBtn = null;
		}
		if(btnList!=null){
			int num = btnList.Count;
			for(int i =0;i<num;i++){
				btnList[i].dispose();
				btnList[i] = null;
			}
			btnList.Clear();
			btnList = null;
		}
		if(arrow!=null){
			arrow = null;
		}
		if(removeEquip!=null){
			removeEquip.Clear();
			removeEquip = null;
		}
		NonIntensifyCell = null;
		CancelInvoke ("checkNewBie");
		PlayerEquipPanel.isRefreshData = true;
		AppFacade.getInstance().RemoveMediator("Mediator");
		base.destroy ();
	}


	/// <summary>
	/// 拆解成功回调
	/// </summary>
	/// <param name="obj">Object.</param>
	internal void rResolveItem(object obj){
		// Slots and removeEquip are cleared before equipPanel.RefreshData. obj is read as a
		// List<ProtoItem>, and each entry becomes a ToolVO that takes the item's amount, bind and
		// index.
		int num = equipList.Count;
		for(int i =0;i<num;i++){
			equipList[i].Value = null;
			btnList[i].gameObject.SetActive(false);
		}
		removeEquip.Clear ();
		equipPanel.RefreshData();
		List<ProtoItem> items = obj as List<ProtoItem>;
		List<object> toolVo = new List<object>();
		for(int i=0;i<items.Count;i++){
			ToolVO vo = MoreUtil.getVoById(items[i].id.ToString());
			vo.counts = items[i].amount;
			vo.bind = items[i].bind;
			vo.index = items[i].index;
			toolVo.Add(vo);
		}
		ResolveResultWindow.getInstance().showWindow(toolVo,470,270);
	}
}

/// <summary>
/// A list cell that shows a ToolImage with the item's name beneath it; setData expects a ToolVO.
/// </summary>
public class ResolveImage:DragListCell{
	private UILabel nameLabel;
	private ToolImage image;
	private ToolVO vo;
	protected override void createChildren ()
	{
		base.createChildren ();
		GameObject go = new GameObject ();
		image = go.AddComponent<ToolImage>();
		go.name = "image";
		go.transform.parent = this.gameObject.transform;
		image.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
		image.setLocation (0, 0, 0);
		image.setPackImageDepth (3);
		image.cellType = 12;
		// Attached to the image so that dragging it reaches the scrolling list.
		image.gameObject.AddComponent <UIDragPanelContents>();
		nameLabel= UICreate.createLabel(this.gameObject,"label", 0, 0, 100, 30, 20);
		nameLabel.name="nameLabel";
		nameLabel.fontSize=18;
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.transform.localPosition = new Vector3 (0, -55, -3.1f);
		nameLabel.depth = 2;
	}
	protected override void setData (object data)
	{
		base.setData (data);
		vo = data as ToolVO;
		image.Value = vo;
		nameLabel.text = vo.name;
	}
	public override void  clean(){
		base.clean();
		if(image!=null){
			image.Clean();
			image = null;
		}
	}
}

/// <summary>
/// A result popup created on first use on a new GameObject. OnStart reads width, height and
/// toolList, so showWindow must set them before OnStart runs; it assigns them immediately after
/// calling show().
/// </summary>
public class ResolveResultWindow:Window {
	private static ResolveResultWindow instance;
	List<object> toolList ;
	private UILabel label;
	private UISprite toolBg;
	private DragList dragList;
	private int width;
	private int height;
	private UIEventListener listener;
	public static ResolveResultWindow getInstance(){
		
		if(instance==null){
			GameObject obj = new GameObject();
			instance = obj.AddComponent<ResolveResultWindow>();
			obj.name = "ResolveResultWindow";
		}
		return instance;
	}
	protected override void OnStart ()
	{
		base.OnStart ();
		btnClose.gameObject.SetActive(false);
		setBGStyle("cellbg1");
		setSize(width,height);
		this.updateReaderQ (3410);
		initUI();
		// A click on the parent object closes the popup; onClick first detaches itself, then
		// destroys the popup only if it is showing.
		if(gameObject.transform.parent!=null){
			listener = UIEventListener.Get(gameObject.transform.parent.gameObject);
			listener.onClick = onClick;
		}
	}
	private void onClick(GameObject go){
		listener.onClick = null;
		if(isShow){
			destroy();
		}
	}
	private void initUI(){
		// 标题
		label = UICreate.createBlackLabel (content, LanUtil.getValue ("107562"), 30, 10, 100, 30, 20);
		label.name="title";
		label.depth =1;
		toolBg = UICreate.createUISprite (content, "defaultBaseboard6", 235, -80, null, null, 0);
		toolBg.name="toolBg";
		toolBg.SetDimensions (440, 145);
		toolBg.depth = 1;
		//道具列表
		dragList = new DragList(
			content,new Vector4(151,-24,426,128),
			DragList.Horizontal,"dragList"); 
		dragList.setCell<ResolveImage>(115,105,4,1,0,-10); 	
		dragList.setLocation(80,-58,-1);
		dragList.setBarVisible(false);
		dragList.isHorizontalPage = false;
		dragList.isNeedRePostion = true;
		dragList.depth = PopupUtil.getNewDepth();
		dragList.setListData(toolList);

		label = UICreate.createBlackLabel (content, LanUtil.getValue ("107563"), 0, 0, 100, 30, 20);
		label.pivot = UIWidget.Pivot.Center;
		label.SetDimensions (130, 45);
		label.overflowMethod= UILabel.Overflow.ShrinkContent;
		label.name = "tips";
		BoxCollider boxColider= label.gameObject.AddComponent<BoxCollider> ();
		boxColider.center = Vector3.zero;
		boxColider.size = new Vector3(label.width,label.height);
		// The collider sized to the label makes the tips text act as the close button.
		label.gameObject.AddComponent <UIEventListener>().onClick = delegate(GameObject go) {
			destroy();
		};
		label.transform.localPosition = new Vector3 (240, -180);
		label.depth = 1;
		checkNewBie ();
	}

	/// <summary>
	/// During the EquipResolve guide this highlights the tips label and passes on
	/// NewBieUtil.callBack, which EquipResolveWindow stored at guide step 1, so that closing the
	/// popup continues the guide.
	/// </summary>
	private void checkNewBie(){
		if (NewBieUtil.IsGuiding ("EquipResolve")) {
			NewBieUtil.ShowGuiding (this.label, NewBieUtil.callBack,NewBieMaskStyle.RingWhite);
		}
	}

	public void showWindow(List<object> data,int w = 470,int h =270){
		show ();
		toolList = data;
		width = w;
		height = h;
	}

	public override void destroy ()
	{
		base.destroy ();
		if(!isShow)	return;
		if (dragList != null) {
			dragList.dispose ();
			dragList = null;
		}
	}
}

/// <summary>
/// To orange command.
/// </summary>
public class ToOrangeCommand: SimpleCommand
{
	
	private ToOrangeProxy proxy;
	
	/// <summary>
	/// The proxy is fetched once, when the command is constructed.
	/// </summary>
	public ToOrangeCommand()
	{
		proxy = (Facade.RetrieveProxy(ToOrangeProxy.NAME) as ToOrangeProxy);
	}
	
	/// <summary>
	/// Only "s_ToOrange" is handled, and its body is forwarded to the proxy; any other name does
	/// nothing.
	/// </summary>
	public override void Execute(INotification notification)
	{
		object info = notification.Body;
		string name = notification.Name;
		switch (name)
		{
			
		case "s_ToOrange":
			proxy.sToOrange(info);
			break;
			
		}
	}
}

///<summary>
/// To Orange mediator.
///</summary>
public class ToOrangeMediator:Mediator { 
	public const string NAME = "ToOrangeMediator";
	
	public ToOrangeMediator(object viewComponent)
		:base(NAME,viewComponent)
	{ 
	}
	
	public ToOrangeWindow view { 
		get {return (ViewComponent as ToOrangeWindow);}
	} 
	
	/// <summary>
	/// Only these two names reach HandleNotification.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{ 
		List<string> lst = new List<string>();
		lst.Add("TransEquipInfo");
		lst.Add("r_ToOrange");
		return lst; 
	} 
	public override void HandleNotification(INotification notification)
	{ 
		string name = notification.Name; 
		object body = notification.Body; 
		switch (name) { 
		case "TransEquipInfo": 
				view.setEquipData(body);
			break;
		case "r_ToOrange": 
			// The body must be a boxed int; the unboxing cast throws InvalidCastException for any
			// other type.
			view.rToOrange((int)body);
			break;
		}
	}
}
