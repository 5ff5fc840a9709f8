/*
 * Lets the player pick a source equipment and a target equipment of the same part and career,
 * choose which properties to pass on, and send an inherit request. The first item given to
 * SetImageData fills the source slot and builds the candidate list shown by the equipment panel.
 * The second item fills the target slot and is removed from that list. UpdateMaterial recomputes
 * the material cost and resets the check boxes whenever a slot changes. OnBtnClick checks the
 * slots, the allowed flag and the material before SendInheritMsg posts the request; the chosen
 * items live in static fields, so destroy must clear them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ProtoBuf;
using Proto;
using System;
using AssemblyCSharp;

public class EquipInheritWindow : Window
{
	/// <summary>
	/// Config node "11" from the intensify config; it supplies the material id, the cost table and
	/// the rule text.
	/// </summary>
	private Dictionary<string,object> configData;
	private ButtonList buttonList;
	public PlayerEquipPanel equipPanel;
	/// <summary>
	/// Sum of the selected check boxes' names, sent as the operate value.
	/// </summary>
	private int operateType = 0;
	private UISprite bgSprite;
	private CustomInlayButton closeBtn;
	private List<CustomInlayButton> btnList;
	private EquipImage baseImage;
	private List<EquipImage> equipList;
	private UISprite rightArrow;
	private CheckBox checkBox;
	private UILabel materialText;


	private Button inheritBtn;
	private UILabel label;

	private CheckBox autoUseBox;
	private MoneyLabel moneylabel;
	private List<CheckBox> checkList;
	private UILabel ruleLabel;

	/// <summary>
	/// Set when the request must buy missing material with gold even though the auto-use box is
	/// off.
	/// </summary>
	private bool ISUseGold = false;

	/// <summary>
	/// Static, so the selection outlives a window instance until destroy clears it; baseVo is the
	/// source slot and inheritVo the target slot.
	/// </summary>
	public static EquipVO baseVo;
	public static EquipVO inheritVo;
	/// <summary>
	/// Candidate equipment wrapped as EquipListData, rebuilt by FilterData or replaced by
	/// SetNewListData.
	/// </summary>
	private List<object> newListData;
	private int itemCost;
	private bool isEnough;
	private string materialId;

	private UIEffect chenggongEffect;

	/// <summary>
	/// True when a selected property is present on the source item; OnBtnClick refuses to send
	/// while it is false.
	/// </summary>
	private bool isCanHandle = false;

	protected override void OnStart ()
	{
		base.OnStart ();
		configData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"11") as Dictionary<string,object>;
		// These lists must exist before InitUI runs, because InitUI fills them.
		checkList = new List<CheckBox>();
		equipList = new List<EquipImage>();
		btnList = new List<CustomInlayButton>();
	
		this.setSize (974, 535);
		AppFacade.getInstance ().RegisterMediator (new EquipInheritMediator (this));
		eo.depth = -2;
		InitUI ();
	}

	private void InitUI(){
		GameObject obj = new GameObject ();
		buttonList = obj.AddComponent<ButtonList>();
		obj.name = "ButtonList";
		obj.layer = content.layer;
		obj.transform.parent = content.transform;
		buttonList.setType(4,"EquipInherit");

		bgSprite = UICreate.createUISprite (imageContain.gameObject,"defaultBaseboard1",350,-332,null,null,0);
		bgSprite.SetDimensions(615,460);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;
		UISprite borderSprite = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard2",350,-330,null,null,0);
		borderSprite.SetDimensions(636,480);
		borderSprite.depth = -1;

		// Slot 0 holds the source item at x 200 and slot 1 the target at x 500, each with a close
		// button that stays hidden until the slot is filled.
		for(int i=0;i<2;i++){
			obj = new GameObject();
			baseImage = obj.AddComponent<EquipImage>();
			obj.name = "baseImage_"+i;
			obj.layer = content.layer;
			obj.transform.parent = content.transform;
			baseImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			baseImage.setLocation(200+i*300,-140,0);
			baseImage.setPackImageDepth(3);
			baseImage.cellType = 12;
			baseImage.showItemCount = false;
			equipList.Add(baseImage);

			// OnCloseClick tells the slots apart by comparing the clicked object's name with each
			// button's name, so the two names must differ.
			CustomInlayButton btn = UICreate.createCustomInlayButton(baseImage.gameObject,"closeBtn_"+i,"closeBtn","closeBtn","",40,40,OnCloseClick,"commonEquip",true);
			btn.setSize(40,40);
			btn.setDepth(10);
			btn.gameObject.SetActive(false);
			btnList.Add(btn);
		}
		rightArrow = UICreate.createUISprite(imageContain.gameObject,"rightArrow",355,-190,null,null,0);
		rightArrow.SetDimensions(105,60);
		rightArrow.name = "rightArrow";
		rightArrow.depth = 1;
		
		equipPanel = UICreate.create<PlayerEquipPanel>(content,0,0,0);
		equipPanel.name = "PlayerequipPanel";
		equipPanel.showType = 3;
		equipPanel.selectIndex = 1;
		// Static value, copied into every EquipListData that FilterData builds.
		PlayerEquipPanel.type = HandleType.Inherit;
		equipPanel.transform.parent = content.transform;
		equipPanel.transform.localPosition = new Vector3(680,-55,0);
		
		label = UICreate.createLabel (content,LanUtil.getValue (107671),0,0,100,30,20);
		label.name = "label";
		label.fontSize = 22;
		label.transform.localPosition = new Vector3(190,-235,0);


		// The three boxes are named 1, 2 and 4 so SendInheritMsg can add their names into a bit
		// mask; their order in checkList (intensify, wash, luck) is what UpdateCanHandle's indexes
		// rely on.
		checkBox = UICreate.createCheckBox(content,"checkbox",0,0);
		checkBox.name = "1";
		checkBox.setLocation(300,-235,0);
		checkBox.setText(LanUtil.getValue(107672));
		checkBox.onClick +=OnCheckBoxClick;
		checkBox.Selected = true;
		checkList.Add(checkBox);

		checkBox = UICreate.createCheckBox(content,"checkbox",0,0);
		checkBox.name = "2";
		checkBox.setLocation(300,-285,0);
		checkBox.onClick +=OnCheckBoxClick;
		checkBox.setText(LanUtil.getValue(107673));
		checkBox.Selected = true;
		checkList.Add(checkBox);

		checkBox = UICreate.createCheckBox(content,"checkbox",0,0);
		checkBox.name = "4";
		checkBox.setLocation(300,-335,0);
		checkBox.onClick +=OnCheckBoxClick;
		checkBox.setText(LanUtil.getValue(107674));
		checkBox.Selected = true;
		checkList.Add(checkBox);
		


		materialText = UICreate.createLabel (content,"",0,0,100,30,20);
		materialText.name = "materialText";
		materialText.fontSize = 22;
		materialText.pivot = UIWidget.Pivot.Center;
		materialText.transform.localPosition = new Vector3(355,-385,0);

		inheritBtn = UICreate.createButton (content,"button",0,0,125,60,24);
		inheritBtn.setText(LanUtil.getValue("107670"));
		inheritBtn.name = "inheritBtn";
		inheritBtn.setSize(125,60);
		inheritBtn.setLocation(350,-440,-10);
		inheritBtn.setDepth(2);
		inheritBtn.onClick = OnBtnClick;

		autoUseBox = UICreate.createCheckBox(content,"checkbox",0,0);
		autoUseBox.name = "autoUseBox";
		autoUseBox.setLocation(85,-490,0);
		autoUseBox.setText(LanUtil.getValue(100575));
		// Its handler also writes the shared don't-show-again entry that OnBtnClick reads before
		// prompting.
		autoUseBox.onStateChange =OnAutoUseChange;

		moneylabel = UICreate.createMoneyLabel(content,3,310,-490,-0.01f);
		moneylabel.setDepth(1);

		ruleLabel = UICreate.CreateUnderlineLabel (content,LanUtil.getValue(100582),545,-490,OnLabelClick,100,30,20);
		ruleLabel.depth = 3;
		ruleLabel.name = "ruleLabel";
	}

	/// <summary>
	/// With exactly one box selected, turning on a property the source lacks blocks the request
	/// even if the property check passed; with more boxes selected, UpdateCanHandle alone decides.
	/// </summary>
	private void OnCheckBoxClick(GameObject go)
	{
		if(baseVo == null)return;
		CheckBox cb = go.GetComponent<CheckBox>();
		if(GetSelectCount() == 1)
		{
			UpdateCanHandle();
			if(cb!=null && cb.Selected)
			{
				if(go.name == "1" && baseVo.intensifyLevel<=0)
				{
					isCanHandle = false;
				}
				else if(go.name == "2" && !baseVo.isWashed())
				{
					isCanHandle = false;
				}
				else if(go.name == "4" && baseVo.luckValue <= 0)
				{
					isCanHandle = false;
				}
			}
		}
		else
		{
			UpdateCanHandle();
		}
	}

	private int GetSelectCount()
	{
		int count = 0;
		for(int i=0;i<checkList.Count;i++)
		{
			if(checkList[i].Selected)count++;
		}
		return count;
	}

	/// <summary>
	/// Walks the selected boxes in order and stops at the first property the source has. For
	/// example, boxes 1 and 4 on with intensifyLevel 0 and luckValue 3 give false, then true. With
	/// no box selected, the flag keeps its previous value.
	/// </summary>
	private void UpdateCanHandle()
	{
		for(int i=0;i<checkList.Count;i++)
		{
			if(checkList[i].Selected)
			{
				if(i==0)
				{
					isCanHandle = baseVo.intensifyLevel >=1;
				}
				if(i==1)
				{
					isCanHandle = baseVo.isWashed();
				}
				if(i==2)
				{
					isCanHandle = baseVo.luckValue >= 1;
				}
				if(isCanHandle)return;
			}
		}
	}

	/// <summary>
	/// A first item becomes the source and rebuilds the candidates; a second becomes the target and
	/// is dropped from the shown list; further items are ignored until a slot is closed.
	/// </summary>
	internal void SetImageData (object body)
	{
		EquipVO vo = body as EquipVO;
		if(baseVo == null)
		{
			baseVo = vo;
			equipList[0].Value = vo;
			btnList[0].gameObject.SetActive(true);
			RefreshEquipData(vo);
		}
		else
		{
			if(inheritVo != null)return;
			equipList[1].Value = vo;
			btnList[1].gameObject.SetActive(true);
			inheritVo = vo;
			HandleInheritVoFromList(1);
		}
		materialText.gameObject.SetActive(inheritVo!=null);
		UpdateMaterial();
	}

	/// <summary>
	/// Selects exactly the boxes whose property the source has and marks the request as allowed, so
	/// every slot change undoes the user's earlier box choices.
	/// </summary>
	private void UpdateCheckBox()
	{
		if(baseVo == null)return;
		if(checkList[0])checkList[0].Selected = baseVo.intensifyLevel > 0;
		if(checkList[1])checkList[1].Selected = baseVo.isWashed();
		if(checkList[2])checkList[2].Selected = baseVo.luckValue > 0 ;

		isCanHandle = true;
	}

	private void UpdateMaterial()
	{
		if(inheritVo != null)
		{
			materialId = JsonUtil.getString(configData,"cost_item");
			int count = 0;
			if(inheritVo.use_lvl >= 20)
				count = JsonUtil.getInt(configData,"cost_num."+inheritVo.color +"."+ (inheritVo.use_lvl-20)/10);

			ToolVO toolVo = PackListUtil.getInstance().getVoInBag(materialId);
			if(toolVo.counts >= count)isEnough = true;
			else isEnough = false;

			// Gold price for the full count, shown in the money label as the auto-buy cost.
			itemCost = toolVo.goldPrice * count;
			materialText.text = LanUtil.getValue(100505)+ ToolUtil.makeMaterialString(materialId,count,materialText,2,true);
		}
		else itemCost = 0;

		materialText.gameObject.SetActive(inheritVo!=null);
		moneylabel.setText(MoneyConfig.makeMoneyString(itemCost,3,false));
		UpdateCheckBox();
	}

	/// <summary>
	/// Type 1 sends the candidate list without the target item; any other type sends it whole,
	/// which puts the target back. Does nothing without a stored list or a target.
	/// </summary>
	private void HandleInheritVoFromList(int type)
	{
		if(newListData == null || inheritVo == null)return;
		List<object> list = new List<object>();
		for(int i = 0; i < newListData.Count; i++)
		{
			EquipListData equipListData = newListData[i] as EquipListData;
			if(type == 1 && equipListData.equipVo == inheritVo)
			{

			}
			else
			{
				list.Add(equipListData);
			}
		}
		// Routes by the target's pack, so the panel listing worn or bagged equipment receives the
		// list.
		if(inheritVo.packType == PackCategory.EQUIP_PACK)
			AppFacade.getInstance().SendNotification("GET_EQUIP_ON_BODY",list);
		else if(inheritVo.packType == PackCategory.BAG_PACK)
			AppFacade.getInstance().SendNotification("GET_EQUIP_ON_PACK",list);
	}

	/// <summary>
	/// Worn equipment comes from the player's equip table and is filtered here and again in
	/// FilterData; bag equipment comes straight from the pack and is filtered only in FilterData.
	/// </summary>
	private void RefreshEquipData(EquipVO vo)
	{
		if(vo.packType == PackCategory.EQUIP_PACK)
		{
			List<object> list = new List<object>();
			foreach(EquipVO voti in PlayerData.getInstance().data.equipList.Values)
			{
				if(isCanPut(vo,voti))list.Add(voti);
			}
			FilterData(list,vo);
		}
		else if(vo.packType == PackCategory.BAG_PACK)
		{
			FilterData(PackListUtil.getInstance().GetEquipOnPack(),vo);
		}
	}

	/// <summary>
	/// Keeps the items isCanPut accepts against the clicked one, stores them in newListData and
	/// sends them to the matching panel.
	/// </summary>
	private void FilterData(List<object> oldList,EquipVO clickVo)
	{
		newListData = new List<object>();
		int len = oldList.Count;
		for(int i = 0;i<len;i++)
		{
			EquipVO tempVo = oldList[i] as EquipVO;
			if(isCanPut(clickVo,tempVo))
			{
				EquipListData data = new EquipListData();
				data.equipVo = oldList[i] as EquipVO;
				data.type = PlayerEquipPanel.type;
				newListData.Add(data);
			}
			
		}
		if(clickVo.packType == PackCategory.EQUIP_PACK)
			AppFacade.getInstance().SendNotification("GET_EQUIP_ON_BODY",newListData);
		else if(clickVo.packType == PackCategory.BAG_PACK)
			AppFacade.getInstance().SendNotification("GET_EQUIP_ON_PACK",newListData);
	}

	/// <summary>
	/// Accepts an item other than left that has the same part and career as left.
	/// </summary>
	private bool isCanPut(EquipVO left,EquipVO right)
	{

		if(right !=left && right.part == left.part && right.career == left.career)
			return true;
		else 
			return false;
	}


	private void OnAutoUseChange(bool state){
		NoMoreTipsWindow.tipsDic2 ["InheritEquip"] = autoUseBox.Selected;
		// The gold cost is shown only while buying is automatic.
		moneylabel.gameObject.SetActive(autoUseBox.Selected);
	}

	/// <summary>
	/// Closing the source clears both slots, since the target depends on it; closing the target
	/// clears only the target.
	/// </summary>
	private void OnCloseClick(GameObject go)
	{
		for(int i=0;i<btnList.Count;i++)
		{
			if(go.name == btnList[i].name)
			{
				if(i==0)
				{
					equipList[0].Value = null;
					baseVo = null;

					equipList[1].Value = null;
					inheritVo = null;
					equipPanel.RefreshData();
				}
				else
				{
					// Runs before inheritVo is cleared, because it returns early without a target
					// and reads the target's pack type.
					HandleInheritVoFromList(2);
					equipList[1].Value = null;
					inheritVo = null;
				}
			}
			// Runs for every slot, so each close button always matches whether its slot is filled.
			btnList[i].gameObject.SetActive(equipList[i].Value != null);
		}
		UpdateMaterial();
	}

	private void OnBtnClick(GameObject go)
	{
		if(baseVo == null || inheritVo == null)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(107675));
			return;
		}
		if(!isCanHandle)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(107682));
			return;
		}
		// When material is short and auto-use is off, the request is sent with gold buying turned
		// on.
		if(!autoUseBox.Selected && !isEnough)
		{
			bool state = true;
			// The gold prompt appears only while its "don't show again" entry is missing or false;
			// once set to true, the inherit is sent at once, buying what is short.
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("InheritEquip",out state) || !state )
			{
				ISUseGold = true;
				NoMoreTipsWindow.boxShow = false;
				NoMoreTipsWindow.showPopup("InheritEquip",string.Format(LanUtil.getValue("100521"),itemCost,MoneyConfig.MONEY_TYPE_ARR[3]),SendInheritMsg,null,LanUtil.getValue("100522"),LanUtil.getValue(105494));
			}
			else
			{
				ISUseGold = true;
				SendInheritMsg();
			}
			return;
		}
		// A source whose nonzero intensify level is below the target's asks for confirmation
		// first.
		if(baseVo.intensifyLevel < inheritVo.intensifyLevel && baseVo.intensifyLevel >= 1)
		{
			ISUseGold = false;
			MyAlert.getInstance().showWindow(LanUtil.getValue("107681"),SendInheritMsg);
		}
		else
		{
			ISUseGold = false;
			SendInheritMsg();
		}


	}

	/// <summary>
	/// Shared by the direct path and the confirm callbacks, so it reads the boxes at send time.
	/// </summary>
	private void SendInheritMsg()
	{
		operateType = 0;
		for(int i=0;i<checkList.Count;i++)
		{
			// For example, boxes 1 and 4 selected give operate 5; no box selected gives 0, and the
			// request is refused.
			operateType += checkList[i].Selected? Int32.Parse(checkList[i].name):0;
		}
		if(operateType == 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(107676));
			return;
		}

		Hashtable ht = new Hashtable();

		ProtoPackageItem item = new ProtoPackageItem();
		// Int32.Parse throws on an id that is not a plain integer.
		item.item_id = Int32.Parse(baseVo.id);
		item.item_index = baseVo.index;
		item.item_type = baseVo.packType;
		ht.Add("src_item",item);

		item = new ProtoPackageItem();
		item.item_id = Int32.Parse(inheritVo.id);
		item.item_index = inheritVo.index;
		item.item_type =inheritVo.packType;
		ht.Add("des_item",item);

		ht.Add("operate",operateType);
		// 1 when the auto box is on or the gold path was taken, otherwise 0.
		ht.Add("autoBuy",Convert.ToInt32(autoUseBox.Selected || ISUseGold));
		AppFacade.getInstance().SendNotification("sEquipInherit",ht);
	}

	private void OnLabelClick(GameObject go)
	{
		string str = JsonUtil.getString(configData,"rule");
		
		TipsPanel.getInstance().ShowWindow(str,LanUtil.getValue(107406),425,300);
	}

	public override void  destroy ()
	{
		if(baseImage != null)
		{
			baseImage.Clean();
			baseImage = null;
		}
		if(equipList != null)
		{
			int len = equipList.Count;
			for(int i=0;i<len;i++)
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

		if(btnList !=null)
		{
			int len = btnList.Count;
			for(int i=0;i<len;i++)
			{
				btnList[i].dispose();
				btnList[i] = null;
			}
			btnList.Clear();
			btnList = null;
		}

		RemoveEffect();

		// Drops a pending removal timer so it cannot fire after the window is gone.
		FrameTimerManager.getInstance("default").remove(RemoveEffect);

		// The static selection must be reset, or the next window opens with stale slots.
		baseVo = null;
		inheritVo = null;
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip","uiatlas"));
		AppFacade.getInstance().RemoveMediator ("EquipInheritMediator");
		base.destroy ();
	}

	/// <summary>
	/// p is matched against the target's id; on a match, both slots reload their items by index
	/// from equipment or bag so they show the updated values. The success effect plays in either
	/// case.
	/// </summary>
	internal void rInheritEquip(int p)
	{
		if(inheritVo != null && inheritVo.id ==p.ToString())
		{
			equipPanel.RefreshData();
			for(int i=0;i<equipList.Count;i++)
			{
				if(equipList[i].Value.packType == PackCategory.EQUIP_PACK)
				{
					equipList[i].Value = PlayerInfoUtil.equipList[equipList[i].Value.index];
				}
				else
				{
					equipList[i].Value = PackListUtil.getInstance().getData(equipList[i].Value.index);
				}
			}
		}
		RemoveEffect();
		// Any earlier effect is removed first so only one exists; the timer then removes this one
		// once.
		chenggongEffect = UICreate.createEffect(content,UrlManager.ModelPath("GUI_jiCheng_chenggongZITI","effects/equipEffect"),357,-240,0);
		FrameTimerManager.getInstance("default").add(110,1,this.RemoveEffect);
	}

	private void RemoveEffect()
	{
		if(chenggongEffect != null)
		{
			UnityEngine.Object.Destroy(chenggongEffect.gameObject);
			chenggongEffect = null;
		}
	}

	/// <summary>
	/// Mediator hook that replaces the candidate list used when the target is removed or restored.
	/// </summary>
	internal void SetNewListData (object body)
	{
		newListData = body as List<object>;
	}
}
