/*
 * Drives a window where five mount equipment pieces of one color are merged into one. The first
 * five of six slots hold the inputs and the sixth shows the result. packMountEquip holds the pack
 * items still available, keyed by pack index, and compoundIndexList records the indices placed in
 * the input slots; putIn, easyPutIn and putOut keep the two in step and redraw the drag list each
 * time. The compound button needs all five slots filled, may ask for one or two confirmations,
 * then sends "sEquipCompound". The mediator calls compoundFinish on the reply, which plays an
 * effect and shows the new item in slot 5.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

public class MECompoundWindow : Window
{
	private UILabel lblTitle;
	private DragList dragList;
	private Hashtable packMountEquip;

	private Button btnEasyPutIn;

	private List<UIEffect> effectList = new List<UIEffect>();
	private int compoundItemId;
	private List<int> compoundIndexList = new  List<int>();
	
	private List<EquipImage> compoundImagList = new List<EquipImage>();

	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

	/// <summary>
	/// Local x,y positions for the six slots. Rows 0 to 4 are the input slots; row 5 is the result
	/// slot and the point the effects fly to.
	/// </summary>
	private int[,] position =new int[,]{{343,-124},{186,-217},{495,-215},{216,-365},{465,-367},{342,-265}};

    private List<UILabel> lblPutInList = new List<UILabel>();

	/// <summary>
	/// initUI runs before the mediator is registered, so the slot lists exist before any
	/// notification can reach putIn or putOut. The mount model hidden here is shown again in
	/// destroy.
	/// </summary>
	protected override void OnStart ()
	{
		initUI();
		AppFacade.getInstance().RegisterMediator(new  MECompoundMediator(this));
		setSize(974,535);
		if(MountEquipWindow.instance != null)
			MountEquipWindow.instance.setModelVissible(false);
	}

	public void initUI(){
		UISprite spBg = UICreate.createUISprite(content,"defaultBaseboard1",342,-284);

		spBg.SetDimensions(624,475);


		UISprite mBg = UICreate.createUISprite(content,"defaultBaseboard2",813,-249);
		
		mBg.SetDimensions(307,406);

		UISprite title = UICreate.createUISprite(content,"titleBg2",810,-67);
		
		title.SetDimensions(250,33);
		title.depth = 1;

		btnEasyPutIn = UICreate.createButton(content,LanUtil.getValue(110907),830,-493,125,60,24);
		btnEasyPutIn.setSize(125,60);
		btnEasyPutIn.name = "btnEasyPutIn";
		btnEasyPutIn.onClick = onbtnClick;
		btnEasyPutIn.gameObject.AddComponent<ButtonAvailableUtil>();

		lblTitle = UICreate.createLabel(content,LanUtil.getValue(110902),0,0,100,30,20);
		lblTitle.effectStyle = UILabel.Effect.None;
		lblTitle.depth = 2;
		lblTitle.name = "lblTitle";
		lblTitle.pivot = UIWidget.Pivot.Center;
		lblTitle.transform.localPosition = new Vector3(818,-69);

		UIAtlasSimpleBg uAsBg = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("compound","itemsBg","uiatlas"),341,-269,1,1,0);	
		uAsBg.depth  = 1;
		
		cleanList.Add(uAsBg);

		Button btnCompound = UICreate.createButton(content,LanUtil.getValue(110902),337,-472,125,60,24);
		btnCompound.setSize(125,60);
		btnCompound.name = "btnCompound";
		btnCompound.onClick = onbtnClick;

		UILabel lblRule = UICreate.createLabel(content,LanUtil.getValue(107512),60,-497,100,30,20);
		lblRule.name = "lblRule";
		// The collider covers the label plus 10 units of padding in each direction and is centered
		// half a width across. Clicking it opens the rules tip.
		BoxCollider boxCollider = lblRule.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(lblRule.width + 10, lblRule.height + 10);
		boxCollider.center = new Vector3(lblRule.width/2, 0);
		UIEventListener.Get(boxCollider.gameObject).onClick = delegate(GameObject go) {
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110923),LanUtil.getValue(110554));
		};

		for (int i = 0; i < 6; i++) {
			GameObject obj = new GameObject();
			obj.name = "equipImage" + i;
			obj.layer = content.layer;
			obj.transform.parent = content.transform;
			EquipImage image = obj.AddComponent<EquipImage>();
			image.cellType = -1;
			image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			image.setPackImageDepth(2);
			image.showItemCount = false;
			image.ShowSingleGrid = false;

			image.showBind = false;
            UIAtlasSimpleBg uIAtlasSimpleBg = UICreate.createUIAtlasSimpleBg(image.gameObject,UrlManager.ModuleAtlasPath("otherToolIcon","single_grid","uiatlas"));
            uIAtlasSimpleBg.depth = 2;

            cleanList.Add(uIAtlasSimpleBg);

		    image.setLocation(position[i, 0], position[i,1]);
			compoundImagList.Add(image);
			// Only the five input slots get a "put in" hint label, so lblPutInList[i] matches
			// compoundImagList[i] for i from 0 to 4.
			if(i < 5){
                UILabel lblPutIn = UICreate.createLabel(image.gameObject, LanUtil.getValue(110904), -23, 0);
				lblPutIn.effectStyle = UILabel.Effect.None;
			 	lblPutIn.depth = 3;
                lblPutIn.fontSize = 24;
				lblPutInList.Add(lblPutIn);
			}
		}

	    dragList = new DragList(content,new Vector4(80,-130,286,358),DragList.Horizontal,"dragList");
		dragList.setCell<MountEquipListItem>(105, 280, 1, 1, 83, 0);
		dragList.setLocation(731, -139);
		dragList.setBarVisible(false);
		dragList.depth = getParentDepth() + 1;
		//加载所有的装备
		packMountEquip = MountEquipUtil.getPackMountEquip();
		setDragListdata();
	}

	private void setDragListdata(){
		List<object> listObj = new List<object>();
		List<object> keys = new ArrayList(packMountEquip.Keys).ToArray().ToList();
		
		// Sorts by color ascending; for equal colors, the higher bind value comes first (latter −
		// former). For example, color 3 comes before color 5, and within color 4 a bind-1 item
		// comes before a bind-0 item.
		keys.Sort(delegate(object former, object latter) {
			EquipVO formerEquip = packMountEquip[former] as EquipVO;
			EquipVO latterEquip = packMountEquip[latter] as EquipVO;
			if(formerEquip.color == latterEquip.color){
				return latterEquip.bind - formerEquip.bind;
			}else{
				return formerEquip.color - latterEquip.color;
			}
		});

		foreach(int index in keys){
			listObj.Add(packMountEquip[index]);
		}
		dragList.setListData(listObj);
		// This is the scroll limit for 105-unit rows. For example, 6 items give 65 + 105 × 2 =
		// 275, and 3 items give −40, which is clamped to 0. If the list is scrolled past the
		// limit, it springs back.
		int maxYPos = 65 + 105 * (listObj.Count-4);
		maxYPos = maxYPos < 0 ? 0 : maxYPos;
        if(dragList.myDragScrollList.transform.localPosition.y > maxYPos)
			SpringPanel.Begin(dragList.uiDPanel.gameObject, new Vector3(0,maxYPos), 15);
	}

	private void onbtnClick(GameObject go){
		switch(go.name){
			case "btnCompound":
				if(compoundIndexList.Count == 5){
					if(hashBindItem()){
						MyAlert.cancelEnable = true;
						MyAlert.align = NGUIText.Alignment.Center;
						MyAlert.getInstance().showWindow(LanUtil.getValue(110924),makeSure,LanUtil.getValue(110925));
					}else{
						StartCoroutine(sureAgain());
					}
				}else{
					OperateAlert.getInstance().show(LanUtil.getValue(110920));
				}
				break;
			case "btnEasyPutIn":
				easyPutIn();
				break;
		}
	}

	/// <summary>
	/// Reads a fresh pack table instead of packMountEquip, because putIn and easyPutIn remove
	/// placed indices from packMountEquip. Returns true as soon as one placed item is bound.
	/// </summary>
	private bool hashBindItem(){
		Hashtable dict = MountEquipUtil.getPackMountEquip();
		foreach(int index in compoundIndexList){
			EquipVO equip = dict[index] as EquipVO;
			if(equip.bind == ToolUtil.BINDED)
				return true;
		}
		return false;
	}

	private void makeSure(){
		MyAlert.getInstance().destroy();
		StartCoroutine(sureAgain());	
	}

	/// <summary>
	/// The two frame waits put the next MyAlert call at least two frames after makeSure destroyed
	/// the previous alert. An item color of 6 triggers a second confirmation before sending.
	/// </summary>
	private IEnumerator sureAgain(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if(compoundColor() == 6){
			MyAlert.cancelEnable = true;
			MyAlert.align = NGUIText.Alignment.Center;
			MyAlert.getInstance().showWindow(LanUtil.getValue(110926),sendCompound,LanUtil.getValue(110925),null,0,true);
		}else
			sendCompound();	
	}

	private void sendCompound(){
		// Sends the live compoundIndexList itself as the notification body.
		AppFacade.getInstance().SendNotification("sEquipCompound", compoundIndexList);
	}

	internal void putIn(int index){
		// A result left in slot 5 means the pack has changed, so the slot is cleared and the pack
		// table is reloaded before any new input is placed.
		if(compoundImagList[5].Value != null){
			compoundImagList[5].Value = null;
			packMountEquip = MountEquipUtil.getPackMountEquip();
		}

		if(compoundIndexList.Count == 5){
			OperateAlert.getInstance().show(LanUtil.getValue(110917));
			return;
		}
		// A Hashtable indexer returns null for a missing key, so an index that is not in the pack
		// simply returns here.
		EquipVO equip = packMountEquip[index] as EquipVO;

		if(equip == null)
			return;

		// Every input must share the first placed item's color. The check is skipped while the
		// input slots are empty, because compoundColor then returns −1.
		if(compoundColor() != equip.color && compoundIndexList.Count != 0){
			OperateAlert.getInstance().show(LanUtil.getValue(110927));
			return;
		}

		for (int i = 0; i < 5; i++){
			if(compoundImagList[i].Value == null){
				compoundImagList[i].Value = equip;
				compoundIndexList.Add(index);
				packMountEquip.Remove(index);
				lblPutInList[i].gameObject.SetActive(false);
				setDragListdata();
				break;
			}
		}
	}

	private void easyPutIn(){
		if(compoundImagList[5].Value != null){
			compoundImagList[5].Value = null;
			packMountEquip = MountEquipUtil.getPackMountEquip();
		}
		if(compoundIndexList.Count == 5){
			OperateAlert.getInstance().show(LanUtil.getValue(110917));
			return;
		}

		List<int> indexList = new List<int>();
		// If some inputs are already placed, only matching-color items are collected, just enough
		// to bring the total to 5. If none are placed, colors 1 to 6 are tried in order, and the
		// first color with 5 items wins; for example, with 3 items of color 2 and 6 of color 3,
		// five items of color 3 are chosen.
		if(compoundIndexList.Count != 0){
			foreach(int i in packMountEquip.Keys){
				EquipVO equip = packMountEquip[i] as EquipVO;
				if(equip.color == compoundColor()){
					indexList.Add(equip.index);
					if(compoundIndexList.Count + indexList.Count == 5){
						break;
					}						
				}
			}
		}else{
			for (int i = 1; i <= 6; i++){
				indexList.Clear();
				foreach(int j in packMountEquip.Keys){
					EquipVO equip = packMountEquip[j] as EquipVO;
					if(equip.color == i){
						indexList.Add(equip.index);
						if(indexList.Count == 5){
							break;
						}						
					}
				}
				if(indexList.Count == 5){
					break;
				}
			}
		}

		// If no color reaches 5, indexList is left holding only the items of the last color
		// scanned, so this check fails and a message is shown.
		if(compoundIndexList.Count + indexList.Count < 5){
			OperateAlert.getInstance().show(LanUtil.getValue(110918));
			return;
		}

		// Items are removed from packMountEquip only here, after the foreach over its Keys has
		// ended; removing them during that enumeration would throw. The empty slots are filled in
		// order, each taking the front of indexList.
		for (int i = 0; i < 5; i++){
			if(compoundImagList[i].Value == null){
				int index = indexList[0];
				compoundImagList[i].Value = packMountEquip[index] as EquipVO;
				compoundIndexList.Add(index);
				lblPutInList[i].gameObject.SetActive(false);
				packMountEquip.Remove(index);
				indexList.Remove(indexList[0]);
			}
		}
		setDragListdata();
	}

	internal void putOut(EquipVO vo){
		// Slots are matched by reference. Removing the shown result item from slot 5 also reloads
		// the pack table.
		if(compoundImagList[5].Value == vo){
			compoundImagList[5].Value = null;
			packMountEquip = MountEquipUtil.getPackMountEquip();
		}
		for (int i = 0; i < 5; i++){
			if(compoundImagList[i].Value == vo){
				compoundImagList[i].Value = null;
                compoundIndexList.Remove(vo.index);
				lblPutInList[i].gameObject.SetActive(true);
				// Hashtable.Add throws if vo.index is already a key, so an item must not go back
				// into the pack twice.
				packMountEquip.Add(vo.index,vo);
				break;
			}
		}
		setDragListdata();
	}

	/// <summary>
	/// Records the result id, then places one effect on each input slot; showCompound animates
	/// them.
	/// </summary>
	internal void compoundFinish(int id){
		compoundItemId = id;
		for (int i = 0; i < 5; i++){
            UIEffect mRotationEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_getSb","effects/pet"), position[i, 0], position[i, 1]);
			effectList.Add(mRotationEffect);
		}
		StartCoroutine(showCompound());
	}

	private IEnumerator showCompound(){
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 5; i++){
			compoundImagList[i].Value = null;
			lblPutInList[i].gameObject.SetActive(true);
		}

		compoundIndexList.Clear();
		

		// Each tween calls showCompoundItem when it ends, so that method runs five times. Its
		// guard on an empty effectList lets only the first call act.
		for (int i = 0; i < 5; i++){
				iTween.MoveTo(effectList[i].gameObject,
				              iTween.Hash("position", new Vector3(position[5, 0], position[5, 1]), "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.easeInSine, "oncomplete", "showCompoundItem", "oncompletetarget", gameObject));
		}
	}

	private void showCompoundItem(){
		if (effectList.Count == 0) return;
		// The result is looked up in the bag by the item id as a string. It goes into slot 5, and
		// the effects are destroyed 0.2 s later.
		EquipVO vo = PackListUtil.getInstance().getVoInBag(compoundItemId.ToString()) as EquipVO;
		compoundImagList[5].Value = vo;
		for (int i = 0; i < 5; i++){
			GameObject.Destroy(effectList[i].gameObject,0.2f);
		}
		effectList.Clear();
		compoundIndexList.Clear();
	}

	/// <summary>
	/// Returns the color of the first filled slot, checking slot 5 as well, or −1 when all slots
	/// are empty.
	/// </summary>
	private int compoundColor(){
		foreach(EquipImage image in compoundImagList){
			if(image.Value != null)
				return (image.Value as EquipVO).color;
		}
		return -1;
	}

	public override void destroy ()
	{
		// The name literal must equal MECompoundMediator.NAME for the mediator to be removed.
		AppFacade.getInstance().RemoveMediator("MECompoundMediator");
		for (int i = 0; i < cleanList.Count; i++){
			cleanList[i].Clean();
		}
		if(MountEquipWindow.instance != null)
			MountEquipWindow.instance.setModelVissible(true);
		cleanList.Clear();
		base.destroy ();
	}
}
