/*
 * Builds the body of an item-detail tooltip for mount equipment and stacks its sections from top
 * to bottom. initComponet, called from Start, creates every widget once. setDatas then fills them
 * from an EquipVO, moving the running y cursor containMAXHeight down by each label's printed
 * height. If setDatas arrives before the widgets exist, its arguments are stored and replayed at
 * the end of initComponet. When the content is taller than defaultHeight, the inner UIPanel
 * becomes a clipped, draggable area that the up and down buttons spring-scroll, and the owning
 * ItemDetailWindow is resized to fit.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MountEquipItem: BasePanel
{
	/// <summary>
	/// Set only at the very end of initComponet; setDatas checks it to decide whether to render now
	/// or defer.
	/// </summary>
	public bool isCreate = false;
	/// <summary>
	/// Raised by setDatas when it runs before the widgets exist; initComponet clears it and replays
	/// the stored data.
	/// </summary>
	private bool isWaiting = false;
	private UISprite bgSprite;
	private UISprite nameBg; 
	private UILabel itemCareerLabel;
	private UILabel itemNameText;
	private UILabel itemPartText;
	private UILabel itemLvlText;
	private ToolImage itemImage;

	/// <summary>
	/// Holds the scrollable sections (grade, stats, wash, jewels) so clipping and dragging affect
	/// them but not the header or price.
	/// </summary>
	private UIPanel uiPanel;
	private BoxCollider bc;
	private UIDraggablePanel dragPanel;
	
	private UILabel itemGradeText;
	
	private UILabel itemProText;
	//超级属性
	private UILabel itemSuperProText;
	private UILabel itemWashLabel;
	private UILabel itemInlayLabel;
	private UILabel itemPriceText;
	private UISprite moneySprite;
	
	private UISprite separatorSprite1;
	private UISprite separatorSprite2;
	private UISprite separatorSprite3;
	private UISprite separatorSprite4;
	private UISprite separatorSprite5;
	private UISprite separatorSprite6;
	
	/// <summary>
	/// Height of the header area above the first section; setDatas subtracts it first, so the grade
	/// text starts at y = -138 on a first call.
	/// </summary>
	private int startY = 138;
	/// <summary>
	/// Content height limit; a taller cursor extent turns on clipping, the scroll buttons and
	/// dragging.
	/// </summary>
	private int defaultHeight = 490;
	/// <summary>
	/// Full content extent plus 3, set in setDatas; the down button springs the panel up by
	/// maxHeight - defaultHeight.
	/// </summary>
	private int maxHeight = 0;
	/// <summary>
	/// Running y cursor that only decreases while laying out and is never reset to zero, so each
	/// setDatas call continues from the value the previous call left.
	/// </summary>
	public int containMAXHeight = 0;

	/// <summary>
	/// thisvo and flawin are kept only for the deferred replay and are nulled at the end of
	/// setDatas.
	/// </summary>
	private ToolVO thisvo;
	private EquipVO tempVO;
	private GameObject go;
	private double equipScore = 0;
	private CustomInlayButton downBtn;
	private CustomInlayButton upBtn;
	private ItemDetailWindow flawin;
	void Start()
	{
		initComponet();
	}
	
	/// <summary>
	/// Header widgets are parented to gameObject and body widgets to uiPanel; this split decides
	/// what the later clipping cuts. Optional sections start inactive and setDatas activates only
	/// the ones the item needs.
	/// </summary>
	public void initComponet()
	{
		nameBg = UICreate.createUISprite(gameObject, "titleBg2", 175,-25);
		nameBg.SetDimensions(300, 30);
		nameBg.name = "nameBg";
		nameBg.depth = 0;
		
		bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
		bgSprite.pivot = UIWidget.Pivot.TopLeft;
		bgSprite.transform.localPosition = new Vector3(15,-42);
		bgSprite.name = "bg";
		bgSprite.depth = 0;
		
		itemNameText = UICreate.createLabel(gameObject, "",0,0,100,30,20);
		itemNameText.alignment = NGUIText.Alignment.Center;
		itemNameText.pivot = UIWidget.Pivot.Center;
		itemNameText.transform.localPosition = new Vector3(175, -25, 0);
		itemNameText.name = "itemNameText";
		itemNameText.depth = 1;
		
		//ToolImage
		go = UICreate.createGameObject(gameObject);
		itemImage = go.AddComponent<ToolImage>();
		itemImage.name = "itemImage";
		itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		itemImage.setLocation(65, -90, 0);
		itemImage.setPackImageDepth(2);
		itemImage.showItemCount = false;
		itemImage.enable = false;

		itemCareerLabel = UICreate.createLabel(gameObject, LanUtil.getValue(110290),0,0,100,30,20);
		itemCareerLabel.transform.localPosition = new Vector3(115, -70, 0);
		itemCareerLabel.name = "itemCareerLabel";
		itemCareerLabel.depth = 2;
		
		itemLvlText = UICreate.createLabel(gameObject, "",0,0,100,30,20);
		itemLvlText.transform.localPosition = new Vector3(115, -92, 0);
		itemLvlText.name = "itemLvlText";
		itemLvlText.depth = 2;
		
		itemPartText = UICreate.createLabel(gameObject, "",0,0,100,30,20);
		itemPartText.transform.localPosition = new Vector3(115,-114,0);
		itemPartText.name = "itemPartText";
		itemPartText.depth = 2;
		
		// The panel gets a fresh popup depth so it draws and clips as its own layer above the
		// header widgets.
		uiPanel = UICreate.createGameObject(gameObject).AddComponent<UIPanel>();
		uiPanel.name = "UIPanel";
		uiPanel.depth = PopupUtil.getNewDepth();
		
		itemGradeText = UICreate.createLabel(uiPanel.gameObject, "",0,0,100,30,20);
		itemGradeText.pivot = UIWidget.Pivot.TopLeft;
		itemGradeText.overflowMethod = UILabel.Overflow.ResizeHeight;
		// A fixed width of 300 with height 0 and ResizeHeight makes the label grow downward with
		// its text; setDatas reads printedSize.y from it to advance the cursor.
		itemGradeText.SetDimensions(300,0);
		itemGradeText.spacingY = 4;
		itemGradeText.name = "itemGradeText";
		
		//分割线
		separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0,0);
		separatorSprite2.SetDimensions(300,3);
		separatorSprite2.name = "separatorSprite2";
		
		//属性
		itemProText = UICreate.createLabel(uiPanel.gameObject, "",0,0,100,30,20);
		itemProText.pivot = UIWidget.Pivot.TopLeft;
		itemProText.overflowMethod = UILabel.Overflow.ResizeHeight;
		itemProText.SetDimensions(300,0);
		itemProText.spacingY = 4;
		itemProText.name = "itemProText";
		
		//大分割线
		separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0,0);
		separatorSprite3.SetDimensions(300,3);
		separatorSprite3.gameObject.SetActive(false);
		separatorSprite3.name = "separatorSprite3";
		
		//超级极品
		itemSuperProText = UICreate.createLabel(uiPanel.gameObject, "",0,0,100,30,20);
		itemSuperProText.pivot = UIWidget.Pivot.TopLeft;
		itemSuperProText.overflowMethod = UILabel.Overflow.ResizeHeight;
		itemSuperProText.SetDimensions(300,0);
		itemSuperProText.spacingY = 4;
		itemSuperProText.name = "itemSuperProText";
		itemSuperProText.gameObject.SetActive(false);
		
		//分割线
		separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0,0);
		separatorSprite6.SetDimensions(300,3);
		separatorSprite6.name = "separatorSprite6";
		separatorSprite6.gameObject.SetActive(false);
		
		//洗炼
		itemWashLabel = UICreate.createLabel(uiPanel.gameObject, "",0,0,100,30,20);
		itemWashLabel.pivot = UIWidget.Pivot.TopLeft;
		itemWashLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		itemWashLabel.SetDimensions(300,0);
		itemWashLabel.spacingY = 4;
		itemWashLabel.name = "itemWashLabel";
		itemWashLabel.gameObject.SetActive(false);
		
		//大分割线
		separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0,0);
		separatorSprite4.SetDimensions(300,3);
		separatorSprite4.name = "separatorSprite4";
		separatorSprite4.gameObject.SetActive(false);
		
		//镶嵌
		itemInlayLabel = UICreate.createLabel(uiPanel.gameObject, "",0,0,100,30,20);
		itemInlayLabel.pivot = UIWidget.Pivot.TopLeft;
		itemInlayLabel.SetDimensions(300,0);
		itemInlayLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		itemInlayLabel.spacingY = 4;
		itemInlayLabel.name = "itemInlayLabel";
		itemInlayLabel.gameObject.SetActive(false);
		
		//分割线
		separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0,0);
		separatorSprite5.SetDimensions(300,3);
		separatorSprite5.name = "separatorSprite5";
		separatorSprite5.gameObject.SetActive(false);
		
		//下拉，上拉btn
		downBtn = UICreate.createCustomInlayButton(gameObject,"downBtn","down","down","",945,-90,this.OnBtnClick,"MyUISettings",true);
		downBtn.setDepth(2);
		downBtn.gameObject.SetActive(false);
		downBtn.setSize(30,20);
		
		upBtn = UICreate.createCustomInlayButton(gameObject,"upBtn","up","up","",945,-90,this.OnBtnClick,"MyUISettings",true);
		upBtn.setDepth(2);
		upBtn.gameObject.SetActive(false);
		upBtn.setSize(30,20);
		
		//售价
		itemPriceText = UICreate.createLabel(gameObject, "",0,0,100,30,20);
		itemPriceText.pivot = UIWidget.Pivot.TopLeft;
		itemPriceText.name = "itemPriceText";
		
		// The coin icon stays hidden until setDatas finds a positive sell price.
		moneySprite = UICreate.createMoneyIcon(gameObject,1,0,0,-0.01f,0);
		moneySprite.gameObject.SetActive(false);
		
		isCreate = true;

		// Replays a setDatas call that arrived before the widgets existed; it must run after
		// isCreate is set, or it would defer again.
		if (isWaiting) {
			isWaiting = false;
			setDatas(thisvo, flawin);
		}
	}
	/// <summary>
	/// Down scrolls the panel so its bottom shows: with maxHeight 703, the panel springs to y =
	/// 213. Up returns it to 0.
	/// </summary>
	private void OnBtnClick(GameObject go)
	{
		if (go.name == "downBtn") {
			SpringPanel.Begin(uiPanel.gameObject, new Vector3(0, (maxHeight-defaultHeight), 0), 15f);
		}else {
			SpringPanel.Begin(uiPanel.gameObject, new Vector3(0, 0, 0), 15f);
		}
	}
	
	/// <summary>
	/// The cursor must be advanced after each section's text is set, because the next section is
	/// placed from printedSize. Changing the order of the blocks below moves every later widget.
	/// </summary>
	public void setDatas(ToolVO data , ItemDetailWindow fw)
	{
		thisvo = data;
		flawin = fw;
		
		// Only stores the arguments; initComponet calls back here once it finishes.
		if (!isCreate) {
			isWaiting = true;
			return;
		}
		
		containMAXHeight -= startY;
		
		// Everything below dereferences tempVO, so data is expected to be an EquipVO.
		tempVO = data as EquipVO;
		
		itemImage.Value = tempVO;
		itemCareerLabel.text = LanUtil.getValue(110921);
		// The slot name's text key is 110909 plus the part index returned by MountEquipUtil.
		itemPartText.text = LanUtil.StringProfile(LanUtil.getValue(100557), (LanUtil.getValue(110909 + MountEquipUtil.getPart(data.id))));
		
		itemNameText.text = ToolUtil.getEquipItemName(tempVO);
		itemLvlText.text = LanUtil.getValue("100546") + tempVO.use_lvl;

		//---------Grade
		itemGradeText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
		
		int tempPart = ToolUtil.getEquipsPart(tempVO.id);
		
		EquipVO tempVoNew =null;
		
		double equipDif = 0;
		equipScore = 0;
		
		// Looks up the item the player is wearing in the same slot; tempVoNew stays null when that
		// slot is empty.
		if (PlayerData.getInstance().data.equipList.TryGetValue(tempPart, out tempVoNew)) {
			equipDif = IntensifyUtil.GetForce(tempVoNew);
		}
		
		equipScore = IntensifyUtil.GetForce(tempVO);
		
		// With a worn item in the slot, the score line is appended to whatever the label already
		// holds; otherwise the label is replaced.
		if (tempVoNew!=null) {
			itemGradeText.text += LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]");
		}else {
			itemGradeText.text = LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]");
		}
		
		// Only weapons get the extra luck line.
		if (tempPart == ToolUtil.PART_WEAPON) {
			itemGradeText.text += "\n" + LanUtil.getValue(107034) + tempVO.luckValue;
		}
		
		// Moves the cursor below the grade text plus a 3-unit gap, then places the separator 5
		// units above the next section.
		containMAXHeight -= (int)itemGradeText.printedSize.y + 3;
		
		separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		containMAXHeight -= 5;
		
		//---------力量
		itemProText.text = LanUtil.getValue(107029) + "\n";
		
		// The heading assigned on the line above is overwritten here, so the label shows only the
		// stat lines from equipDetail.
		itemProText.text = equipDetail(tempVO);

		itemProText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
		separatorSprite3.gameObject.SetActive(true);
		// The cursor moves 20 less than the printed height, pulling the separator up over the
		// trailing newline that equipDetail leaves after its last stat.
		containMAXHeight -= (int)itemProText.printedSize.y - 20;

		separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		
		containMAXHeight -= 5;
		
		//~~~~超级极品
		if (tempVO.superInfo.Count > 0) {
			if(tempVO.superInfo[0].currPro !=0)
			{
				itemSuperProText.gameObject.SetActive(true);
				itemSuperProText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
				itemSuperProText.text = LanUtil.getValue(107030) + "\n";
				separatorSprite6.gameObject.SetActive(true);

				for (int i = 0; i < tempVO.superInfo.Count; i++) {
					EquipWashGroupVO proValue = tempVO.superInfo[i];
					itemSuperProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(proValue.attribute_type) + ":", "00ff00") 
						+ proValue.currPro + "（" + proValue.minPro + "-" + proValue.maxPro+ "）";
					if(i <tempVO.superInfo.Count -1)
						itemSuperProText.text +="\n";
				}
				containMAXHeight -= (int)itemSuperProText.printedSize.y + 5;
				
				separatorSprite6.transform.localPosition = new Vector3(175, containMAXHeight, 0);
				
				containMAXHeight -= 5;
			}
		}
		
		if (tempVO.isWashed()) {
			itemWashLabel.gameObject.SetActive(true);
			itemWashLabel.transform.localPosition = new Vector3(30,containMAXHeight, 0);
			
			itemWashLabel.text = LanUtil.getValue(107031) + "\n";
			
			//---------洗练属性
			for (int i = 0;i<tempVO.washInfo.currWashInfo.Count; i++) {
				EquipWashGroupVO prov = tempVO.washInfo.currWashInfo[i];

				// Skipped entries still advance i, so the two-per-row pairing below follows list
				// positions, not visible entries.
				if(prov.currPro<=0)continue;

				itemWashLabel.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(prov.attribute_type) + ":" + prov.currPro.ToString(), ToolUtil.QuasInt[prov.color]);
					
				// Odd indices end a row and even indices add padding, so values pair into two
				// columns; a 2-digit value gets the length-2 padding from getSpaceByStr.
				if (i % 2 !=0)
					itemWashLabel.text += "\n";
				else
					itemWashLabel.text += getSpaceByStr(prov.currPro.ToString());
			}
			
			// With an even count the last entry is odd-indexed and ends in a newline, leaving an
			// empty trailing line; 17 less is subtracted. For a count of 4 the text ends with
			// "\n"; for 3 it ends with padding.
			if(tempVO.washInfo.currWashInfo.Count %2==0)
				containMAXHeight -= (int)itemWashLabel.printedSize.y - 17;
			else{
				containMAXHeight -= (int)itemWashLabel.printedSize.y;
			}
			separatorSprite4.gameObject.SetActive(true);

			separatorSprite4.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}
		
		if (tempVO.jewel_list.Count > 0){
			containMAXHeight -= 5;
			itemInlayLabel.gameObject.SetActive(true);
			itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
			
			itemInlayLabel.text = LanUtil.getValue(107032) + "\n";
			
			for (int i = 0;i<tempVO.jewel_list.Count;i++){
				// Each jewel prints on its own line as its name followed by every entry of its
				// proList; each entry is a [type, value] list.
				ToolVO factoryTemp = MoreUtil.getVoById(tempVO.jewel_list[i].obj_id.ToString());
				
				itemInlayLabel.text += factoryTemp.name + "     ";
				
				for (int j = 0;j<factoryTemp.proList.Count;j++){
					
					var factoryPro = factoryTemp.proList[j] as List<object>;
					itemInlayLabel.text += IntensifyUtil.switchProStringToName(factoryPro[0].ToString())
						+"："+factoryPro[1];
				}
				
				if (i < tempVO.jewel_list.Count -1){
					itemInlayLabel.text+="\n";
				}
			}
			
			containMAXHeight -= (int)itemInlayLabel.printedSize.y ;
			separatorSprite5.gameObject.SetActive(true);
			separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}
		//显示特殊宝石
		if (tempVO.specialJewel.obj_id != 0) {
			if (tempVO.jewel_list.Count == 0) {
				containMAXHeight -= 5;
				itemInlayLabel.gameObject.SetActive(true);
				itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
				itemInlayLabel.text = LanUtil.getValue(107032);
				containMAXHeight -= (int)itemInlayLabel.printedSize.y;
			}
			ToolVO factoryTemp = MoreUtil.getVoById(tempVO.specialJewel.obj_id.ToString());
			itemInlayLabel.text += "\n"+ factoryTemp.name + "     ";
			for (int j = 0;j<factoryTemp.proList.Count;j++){
				
				var factoryPro = factoryTemp.proList[j] as List<object>;
				itemInlayLabel.text += IntensifyUtil.switchProStringToName(factoryPro[0].ToString())
						+"："+factoryPro[1];
			}
			
			containMAXHeight -= 24;
			separatorSprite5.gameObject.SetActive(true);
			separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}

		// Taken before the overflow branch clamps the cursor, so maxHeight keeps the true content
		// extent for scrolling.
		maxHeight =  DataUtils.absInt(containMAXHeight) + 3;
		//裝備包超過默認高度
		if (DataUtils.absInt(containMAXHeight) > defaultHeight) {
			downBtn.gameObject.SetActive(true);
			upBtn.gameObject.SetActive(true);
			
			uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
			
			//BoxCollider
			int tempX = fw.w / 2;
			int tempY = -(DataUtils.absInt(containMAXHeight) +startY)  / 2;
			int tempZ = DataUtils.absInt(containMAXHeight) - startY;
			int tempW = fw.w;

            bc = uiPanel.gameObject.AddComponent<BoxCollider>();
			bc.center = new Vector3(tempX, 
			                        tempY);
			
			bc.size = new Vector3(tempW - 20,tempZ);

			// Clamping the cursor makes the price line and window background sit at the visible
			// bottom, not below the hidden content.
			containMAXHeight = -defaultHeight;

			//设置裁剪
			tempX = fw.w / 2;
			// Same formula with the clamped cursor: -(490+138)/2 = -314 center and 490 - 138 = 352
			// height for the visible clip window.
			tempY = -(DataUtils.absInt(containMAXHeight) +startY)  / 2;
			tempZ = DataUtils.absInt(containMAXHeight) - startY;
			tempW = fw.w;
			uiPanel.baseClipRegion = new Vector4(tempX, 
			                                     tempY, 
			                                     tempW, tempZ);
			dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
			// A scale of (0,1,0) lets dragging move the panel only vertically.
			dragPanel.scale = Vector3.up;
			uiPanel.gameObject.AddComponent<UIDragPanelContents>();
		}
		
		// The price line and scroll buttons go 10 below the last section, or below the clipped
		// edge when scrolling.
		containMAXHeight -= 10;
		itemPriceText.transform.localPosition = new Vector3(30,containMAXHeight, 0);
		
		downBtn.setLocation(270, containMAXHeight-10, -10);
		upBtn.setLocation(305, containMAXHeight-10, -10);
		
		// The icon sprite name is built from the sell money type, and the icon is placed 10 below
		// the price text's top. A price of 0 or less shows the alternate text and hides the icon.
		if (data.sysPrice > 0) {
			itemPriceText.text = LanUtil.getValue(105501)+"    "+data.sysPrice;
			moneySprite.spriteName = "money_" + data.sellMoneyType;
			moneySprite.transform.localPosition = new Vector3(97, containMAXHeight-10, 0);
			moneySprite.gameObject.SetActive(true);
		}else {
			itemPriceText.text = LanUtil.getValue(105502);
			moneySprite.gameObject.SetActive(false);
		}
		
		containMAXHeight -= 35;
		
		// The window height is the cursor's absolute value after a 35-unit bottom margin; the
		// baseboard is 30 narrower and 50 shorter than the window.
		fw.setBGsize(DataUtils.absInt(containMAXHeight));
		
		bgSprite.SetDimensions(fw.w - 30, DataUtils.absInt(containMAXHeight) - 50);

		flawin = null;
		thisvo = null;
	}
	
	//装备描画部分，颜色处理
	private string equipDetail(ToolVO tempVO){
		
		EquipVO tempEquip = tempVO as EquipVO;
		
		string returnstr = "";
		
		if (tempEquip == null) {
			return "";
		}
		
		if (tempEquip.attack_min > 0) {
			returnstr += "[00ff00]" + IntensifyUtil.switchProStringToName("attack")+ "："
				+ "[-][ffffff]"
					+ tempEquip.attack_min + "[-]\n";
		}
		if (tempEquip.defence_min > 0) {
			returnstr += "[00ff00]" + IntensifyUtil.switchProStringToName("defence") + "："
				+ "[-][ffffff]"
						+ tempEquip.defence_min + "[-]\n";
		}
		if (tempEquip.hp > 0) {
			returnstr += "[00ff00]" +IntensifyUtil.switchProStringToName("health") + "："
				+ "[-][ffffff]"
						+ tempEquip.hp + "[-]\n";
		}
		if (tempEquip.hit > 0) {
			returnstr += "[00ff00]" +IntensifyUtil.switchProStringToName("hit") + "："
				+ "[-][ffffff]"
						+ tempEquip.hit + "[-]\n";
		}
		if (tempEquip.dodge > 0) {
			returnstr += "[00ff00]" +IntensifyUtil.switchProStringToName("dodge") + "："
				+ "[-][ffffff]"
						+ tempEquip.dodge + "[-]\n";
		}
		if (tempEquip.crit > 0) {
			returnstr += "[00ff00]" +IntensifyUtil.switchProStringToName("crit") + "："
				+ "[-][ffffff]"
						+ tempEquip.crit + "[-]\n";
		}
		if (tempEquip.toughness > 0) {
			returnstr += "[00ff00]" +IntensifyUtil.switchProStringToName("toughness") + "："
				+ "[-][ffffff]"
						+ tempEquip.toughness + "[-]\n";
		}
		
		return returnstr;
	}
	
	//符文，神精魂的差值判断
	private string equipDetail(ToolVO tempVO,string pro){
		EquipVO tempEquip = tempVO as EquipVO;
		Dictionary<string,object> config;
		
		string str = "";
		if (IntensifyConfig.getConfig() != null) {
			
			IntensifyUtil.initIntensifyProArray();
			config = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"1") as Dictionary<string,object>;
			
			int keyCount = (JsonUtil.getMiniObject(config,"refine_result")as List<object>).Count;
			
			for (int i = 0;i<keyCount;i++) {
				if (JsonUtil.getInt(config,"refine_result." + (i) + ".equip_part") == tempEquip.part) {
					
					Dictionary<string,object> config1 = JsonUtil.getMiniObject(config,"refine_result."+i) as Dictionary<string,object>;
					
					// intensifyProArray is indexed by part - 1, so parts are expected to start at
					// 1.
					List<string> proOfPart = IntensifyUtil.intensifyProArray[tempEquip.part - 1];
					for (int k = 0;k< proOfPart.Count ; k++) {
						int showNumLower;
						int showNumHigher;

						showNumLower = tempEquip.intensifyLevel != 0 ? JsonUtil.getInt(config1, proOfPart[k] + "." + (tempEquip.intensifyLevel -1) + ".0") : 0;

						showNumHigher = tempEquip.intensifyLevel != 0 ? JsonUtil.getInt(config1, proOfPart[k] + "." + (tempEquip.intensifyLevel -1)+ ".1") : 0;

						if (proOfPart[k] == pro) {
							if (DataUtils.absInt(showNumLower - showNumHigher) == 0)
							{
								break;
							}
							str += HtmlUtil.Color("+" + DataUtils.absInt(showNumLower - showNumHigher).ToString(), "609bfd");
							break;
						}
					}
				}
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// Right-pads a string from a fixed table keyed by length 1 to 10; any other length returns
	/// unchanged. A 3-character string gets the length-3 row.
	/// </summary>
	private string get3LengthStrByStr(string str){
		if (str.Length == 1) {
			return str + "                   ";
		}else if (str.Length == 2) {
			return str + "                 ";
		}else if (str.Length == 3) {
			return str + "                ";
		}else if(str.Length == 4){
			return str + "              ";
		}else if(str.Length == 5){
			return str + "            ";
		}else if(str.Length == 6){
			return str + "          ";
		}else if(str.Length == 7){
			return str + "        ";
		}else if(str.Length == 8){
			return str + "      ";
		}else if(str.Length == 9){
			return str + "   ";
		}else if(str.Length == 10){
			return str + "  ";
		}
		return str;
	}
	
	/// <summary>
	/// Gives shorter numbers more trailing spaces so the second wash column lines up. Lengths of 0
	/// or more than 5 get the default padding.
	/// </summary>
	private string getSpaceByStr(string str){
		string returnStr = "          ";

		if (str.Length == 1) {
			returnStr = "             ";
		}else if (str.Length == 2) {
			returnStr = "           ";
		}else if (str.Length == 3) {
			returnStr = "         ";
		}else if(str.Length == 4){
			returnStr = "       ";
		}else if(str.Length == 5){
			returnStr = "      ";
		}
		return returnStr;
	}
	
	//每个装备强化属性的描述字符串
	private string ProType{
		get{
			return IntensifyUtil.GetPropertyNameByPart(ToolUtil.getEquipsPart(tempVO.id));
		}
	}
	
	/// <summary>
	/// Walks slot indices from 1 and lists each slot whose strengthening property matches this
	/// item's, shown in the given quality color or in gray. For items in the equip pack, every
	/// match is colored once the suit is complete, meaning upper_is_suit is 1 or count is 6.
	/// Otherwise a slot is colored only if its worn item is color 4 or higher, at least level 20,
	/// and of the suit's color. The level must also be at least the suit level when is_min_level is
	/// non-zero, and exactly equal otherwise. Outside the equip pack only this item's own slot is
	/// colored.
	/// </summary>
	private string AllEquipSameWithThis(int color)
	{
		string str = "";
		
		for (int i =1; i < ToolUtil.partLabel.Length; i++) {
			//可穿装备是否和强化属性一致
			if (IntensifyUtil.GetPropertyNameByPart(i) == ProType) {
				if (tempVO.packType == PackCategory.EQUIP_PACK) {
					if (tempVO.suitInfo.upper_is_suit == 1 || tempVO.suitInfo.count == 6) {
						str += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
					}else {
						if(PlayerInfoUtil.equipList.ContainsKey(i) &&
							   PlayerInfoUtil.equipList[i].color >= 4 &&
							   PlayerInfoUtil.equipList[i].use_lvl >= 20 && 
							   PlayerInfoUtil.equipList[i].color == tempVO.suitInfo.color &&
							   (tempVO.suitInfo.is_min_level != 0 ? 
						                PlayerInfoUtil.equipList[i].use_lvl >= tempVO.suitInfo.level : 
						                PlayerInfoUtil.equipList[i].use_lvl == tempVO.suitInfo.level)) {
							str += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
						}else{
							str += "[7f7f7f]" + ToolUtil.partLabel[i]+"[-] ";
						}
					}
				}else {

                    if (i == ToolUtil.getEquipsPart(tempVO.id))
						str += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
					else
						str += "[7f7f7f]" + ToolUtil.partLabel[i]+"[-] ";
				}
			}
		}
		return str;
	}
	
	/// <summary>
	/// config holds [type, value] pairs, and only indices 0 (3-piece flat bonus) and 1 (6-piece
	/// percent bonus) produce text. Example: incomplete suit with count 4 shows the 3-piece line
	/// white and the 6-piece line gray. With upper_is_suit 1 the 3-piece line is gray with extra
	/// text and the 6-piece line white. When no branch matches, only the separating newlines are
	/// added.
	/// </summary>
	private string SetSuitPro(List<object> config)
	{
		string str = "";
        if (config == null) return "";
        for (int i = 0; i < config.Count; i++) {

            if (tempVO.suitInfo.upper_is_suit == 0 && tempVO.suitInfo.count < 6) {
				if (i == 0) {
					str +=(tempVO.suitInfo.count< 3 ? "[7f7f7f]" : "[ffffff]") +string.Format(LanUtil.getValue(100562),"3") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +JsonUtil.getFloat(config,i + ".1")+"[-]";
				}else if (i == 1) {
					str += (tempVO.suitInfo.count <6? "[7f7f7f]" : "[ffffff]") + string.Format(LanUtil.getValue(100562),"6") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
				}
			}else if (tempVO.suitInfo.upper_is_suit == 1) {
				if (i == 0) {
					str +=  "[7f7f7f]" +string.Format(LanUtil.getValue(100562),"3") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1")+"[-]"+LanUtil.getValue("108154");
				}else if (i == 1) {
					str += "[ffffff]" + string.Format(LanUtil.getValue(100562),"6") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
				}
			}else if (tempVO.suitInfo.count == 6) {
				if (i == 0) {
					str +=  "[ffffff]" +string.Format(LanUtil.getValue(100562),"3") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1")+"[-]";
				}else if (i == 1) {
					str += "[ffffff]" + string.Format(LanUtil.getValue(100562),"6") +"  ";
					str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
				}
			}
			if (i < config.Count - 1) str += "\n";
		}
		
		return str;
	}
	
}
