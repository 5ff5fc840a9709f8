/*
 * Draws one row of a draggable pet list and handles selecting it. createChildren builds the
 * highlight, head image, status badges, labels and backgrounds, and sizes the row's collider.
 * setData stores the incoming beast info, and setDataTrue routes it by beast_sort to a limit slot,
 * a blank slot or a real pet. Selection state is shared through static fields of
 * MountAndPetDataCenter and PetFuse: a click hides the previously highlighted row, records the new
 * pet and its model, and sends "selectePet". Data that arrives before the widgets exist is held
 * and applied at the end of createChildren.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class PetImageItem : DragListCell {
	public  string thisItemFrom = "PetPanelList";
	public Proto.ProtoBaseBeastInfo itemVO;
	bool mIsDragging = false;
	
	/// <summary>
	/// Selection highlight. It is stored in MountAndPetDataCenter.lastSelectetPetImage so that
	/// another row can hide it later.
	/// </summary>
	public UIAtlasSimpleBg shadeSprite;
	
	private Transform mTrans;
	private Transform mParent;
	private UILabel petNameLabel;
	private UILabel demageLabel;
	private UILabel limitLabel;
	private UIAtlasSimpleBg headImage;
	private UIAtlasSimpleBg isFightBG;
	private UIAtlasSimpleBg isProtect;
	private Vector3 drapPosition;
	private bool _isLongPress;
	/// <summary>
	/// Set when setDataTrue runs before createChildren has built headImage; createChildren then
	/// replays itemVO.
	/// </summary>
	private bool iswaiting = false;
	
	private UISprite itemBG;
	private UIAtlasSimpleBg imageBG;
	private List<object> growUpData;
	private readonly string[] nameColor = new string[]{"[ffffff]", "[07ff01]","[00deff]", "[cc00ff]","[ffb400]", "[ff0000]"};
	/// <summary>
	/// The "petNumberLimit" section of the pet config, holding the parallel lists numberArr and
	/// lvlArr that otherconditionSetData reads.
	/// </summary>
	private Dictionary<string, object> petlimitData;
	 
	void Awake() {
		mTrans = base.transform;
	}
	/// <summary>
	/// Cleans each atlas image that exists, clears imageBG to null, then hands over to the base
	/// cell's clean.
	/// </summary>
	public override void clean() {
		if(shadeSprite != null)
			shadeSprite.Clean();
		if(headImage != null)
			headImage.Clean();
		if(isFightBG != null)
			isFightBG.Clean();
		if (imageBG != null)
        {
            imageBG.Clean();
            imageBG = null;
        }
		if(isProtect != null)
			isProtect.Clean();
        base.clean();
    }
	
    protected override void createChildren()
    {
		// Both config sections are read on every createChildren call, before the headImage guard.
		growUpData = JsonUtil.getMiniObject(MountEvolutionConfig.getGrowUpConfig(),"aptitude") as List<object>;
		petlimitData = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(),"petNumberLimit") as Dictionary<string, object>;
        // Routes clicks on the cell to onAllClick.
        onClick = onAllClick;
        base.createChildren();
        if (headImage == null) {        
		shadeSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "PetItemBg_selected", "uiatlas"), 93, -10,240,104);
		shadeSprite.gameObject.SetActive(false);
		shadeSprite.setDepth(1);
		headImage = UICreate.createUIAtlasSimpleBg(gameObject, "", 0, -10,70,70);
			headImage.setLocation(24, -9, -1);
			headImage.setDepth(3);
			isFightBG = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "petFighting", "uiatlas"), 0, 0, 42, 44);
			isFightBG.setLocation(175, 15, 0f);
			isFightBG.gameObject.SetActive(false);
			isFightBG.setDepth(4);
			isProtect = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "protect", "uiatlas"), 0, 0, 50, 54);
			isProtect.setLocation(175, 15, 0f);
			isProtect.gameObject.SetActive(false);
			isProtect.setDepth(4);
			petNameLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
			petNameLabel.depth = 2;
			petNameLabel.name = "petNameLabel";
			petNameLabel.transform.localPosition = new Vector3(70, -12, 0);
			petNameLabel.text = "";
			demageLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
			demageLabel.depth = 2;
			demageLabel.name = "demageLabel";
			demageLabel.transform.localPosition = new Vector3(70, -35, -1);
			demageLabel.text = "";
			
			limitLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
			limitLabel.depth = 2;
			limitLabel.name = "demageLabel";
			limitLabel.transform.localPosition = new Vector3(70, -20, -1);
			limitLabel.text = LanUtil.getValue("105450");
				
				itemBG = UICreate.createUISprite(gameObject,"defaultBaseboard3",93,-10);
				itemBG.transform.localScale = new Vector3(1,1,1);
				itemBG.name = "petItemBg";
				itemBG.SetDimensions(230,95);
				itemBG.depth = 0;
				
				itemBG.transform.localPosition = new Vector3(93,-10,0);
				
				//head 头像框
				imageBG = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("pet", "petHeadGrid", "uiatlas"),35,-10,76,76);
				imageBG.name = "petHeadGrid";
				imageBG.transform.localScale = new Vector3(1,1,1);
				imageBG.transform.localPosition = new Vector3(25,-10,0);
				
				imageBG.setDepth(2);
				
				// Expects the cell to already carry a BoxCollider. It is sized to the 230x95
				// background and centred near the background's position, so the whole row takes
				// clicks.
				BoxCollider collider = this.gameObject.GetComponent<BoxCollider>();
				collider.size = new Vector3(230,95,0f);
				collider.center = new Vector3(90,-10,-1.3f);
			// Applies data that arrived before the widgets existed.
			if(iswaiting){
				iswaiting = false;
				setDataTrue(itemVO);
			}
		}
    }
	
	public void onAllClick(GameObject go) {
		// Rows with beast_sort below 10 ignore clicks; this includes the limit slot (1) and the
		// blank slot (2).
		if(itemVO.beast_sort < 10) return;
		
		// Only one row is highlighted at a time: the shared reference to the last highlight is
		// hidden before this row's highlight is shown.
		if(MountAndPetDataCenter.lastSelectetPetImage != null)
			MountAndPetDataCenter.lastSelectetPetImage.gameObject.SetActive(false);
		
		
		PetFuse.isPetImageItemClicked = true;
		
		MountAndPetDataCenter.currentSelectPet = itemVO.beast_id;
		// The model ID is looked up in the pet config by beast_sort; for example, sort 15 reads
		// "15.modelID".
		int currentSelectPetModel = JsonUtil.getInt( MountEvolutionConfig.getPetConfig(),itemVO.beast_sort + ".modelID");
		MountAndPetDataCenter.currentSelectPetModel =currentSelectPetModel;
		MountAndPetDataCenter.lastSelectetPetImage = shadeSprite;
		shadeSprite.gameObject.SetActive(true);
		AppFacade.getInstance().SendNotification("selectePet");
	}
	/// <summary>
	/// Values that are not ProtoBaseBeastInfo are ignored, and the previous itemVO is kept.
	/// </summary>
	protected override void setData(object v) {
		
		Proto.ProtoBaseBeastInfo vo = v as Proto.ProtoBaseBeastInfo;
		if (vo == null) return;
        itemVO = vo;
		setDataTrue(itemVO);
    }
	private void setDataTrue(Proto.ProtoBaseBeastInfo vo){
		if(headImage == null){
			iswaiting = true;
			return;
		}
		headImage.gameObject.SetActive(true);
		// Removes any collider found on the head image, so the head image itself does not take
		// input.
		BoxCollider bBox = headImage.GetComponent<BoxCollider>();
		if(bBox != null) {
			bBox.isTrigger = false;
			Destroy(bBox);
		}
		// Sort 1 shows a number-limit slot and sort 2 a blank slot; every other sort is shown as a
		// real pet.
		switch(vo.beast_sort){
		case 1:
			otherconditionSetData(vo.beast_sort,vo.beast_id);
			break;
		case 2:
			otherconditionSetData(vo.beast_sort,vo.beast_id);
			break;
		default:
			normalSetData(vo);
			break;
		}
	}
	/// <summary>
	/// index is the beast_id; for a limit slot it is compared against numberArr.
	/// </summary>
	private void otherconditionSetData(int type,long index){
		demageLabel.text = "";
		petNameLabel.text = "";
		if (type == 1) {
			List<object>  numberLimit = JsonUtil.getMiniObject(petlimitData,"lvlArr") as List<object>;
			int petLength = numberLimit.Count;
			// Walks numberArr from the end. An exact match shows lvlArr at the same index;
			// otherwise the first entry that index exceeds shows the next lvlArr entry. If
			// numberArr were 3, 5, 8 and index 6, then i=2 passes neither test, and at i=1 the
			// test 6 > 5 holds, so lvlArr.2 is shown. With no hit, the label keeps its previous
			// text.
			for(int i=  petLength -1 ;i>=0;i--){
				if(index == JsonUtil.getInt(petlimitData,"numberArr." + i)){
					limitLabel.text = "≥"+ JsonUtil.getInt(petlimitData,"lvlArr." + i) + LanUtil.getValue("105451");
					break;
				}
				if(index>JsonUtil.getInt(petlimitData,"numberArr." + i)){
					limitLabel.text = "≥"+ JsonUtil.getInt(petlimitData,"lvlArr." + (i+1)) + LanUtil.getValue("105451");
					break;
				}
			}
			
			headImage.Url = UrlManager.ModuleAtlasPath("pet","petLimit", "uiatlas");
			headImage.setSize(50, 51);
			isFightBG.gameObject.SetActive(false);
			isProtect.gameObject.SetActive(false);
			shadeSprite.gameObject.SetActive(false);
		}else{
			isFightBG.gameObject.SetActive(false);
			isProtect.gameObject.SetActive(false);
			limitLabel.text = "";
			headImage.gameObject.SetActive(false);
			shadeSprite.gameObject.SetActive(false);
		};
	}
	/// <summary>
	/// Same threshold scan as in PetGrowUpItem: it returns the highest aptitude index whose
	/// threshold lvl reaches, or -1 when lvl is below all of them.
	/// </summary>
	int nameColorValue(int lvl){
		for(int a= 5;a>=0;a--){
			int id = JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(),"aptitude." + a);
			if(lvl >= id){
				return a;
			}
		}
		return -1;
	}
	private void normalSetData(Proto.ProtoBaseBeastInfo vo){
		
		limitLabel.text = "";
		// The icon name comes from the pet config, keyed by beast_sort.
		string headPortrait =  JsonUtil.getString(MountEvolutionConfig.getPetConfig(), vo.beast_sort +".headPortrait");
		headImage.Url = UrlManager.ModuleAtlasPath("petIcon", headPortrait,"uiatlas");
		headImage.setSize(64, 64);
		demageLabel.text = LanUtil.getValue("105452") + vo.beast_force;
		
		// The fighting and guard badges sit at the same position and are toggled independently by
		// action_state and guard.
		isFightBG.gameObject.SetActive(vo.action_state == 1);
		isProtect.gameObject.SetActive(vo.guard == 1);
		petNameLabel.text = vo.beast_name;
		// firstOpen is a shared one-shot flag: the first real pet bound while it is set sends
		// "selectePet" once and clears the flag.
		if(MountAndPetDataCenter.firstOpen){
			MountAndPetDataCenter.firstOpen = false;
			AppFacade.getInstance().SendNotification("selectePet");
		}
		// The row bound to the currently selected pet shows its highlight and becomes the shared
		// lastSelectetPetImage; every other row hides its highlight.
		if(MountAndPetDataCenter.currentSelectPet == vo.beast_id) {
			MountAndPetDataCenter.lastSelectetPetImage = shadeSprite;
			shadeSprite.gameObject.SetActive(true);
		} else {
			shadeSprite.gameObject.SetActive(false);
		}
		// Overwrites the plain name set above with one wrapped in the colour tag for vo.ability.
		petNameLabel.text = nameColor[nameColorValue(vo.ability)] + vo.beast_name + "[-]";
	}
}
