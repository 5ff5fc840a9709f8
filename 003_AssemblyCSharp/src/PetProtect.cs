/*
 * Shows one pet in a "guard" tab: its name, aptitude, stat conversion, skills and a rotating 3D
 * model, plus a button that toggles whether the pet guards. The first init call builds every NGUI
 * widget once and then calls setData. Later init calls only send "sGetPetInfo" when a pet is
 * selected. setData reads MountAndPetDataCenter.currentVO and fills the skill list, the labels and
 * the model in that order. The model and its bone effects load asynchronously through LoadManager
 * callbacks. The static skillList collects skill ids across refreshes so dispose can release their
 * effect resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// Implements ITabbed with fixed titles. The constructor stores itself in the static instance, and
/// dispose clears it.
/// </summary>
public class PetProtect : MonoBehaviour  , ITabbed   {
	private DragList dragList;
	/// <summary>
	/// Zero-based page of the skill strip; one page is 525 px wide and holds five cells, and
	/// OnLeftRightClick keeps it within the page count.
	/// </summary>
	private int pageIndex = 0;
	/// <summary>
	/// Count of cells after SetSkill's id filter, not of all the pet's skills; it drives the page
	/// count.
	/// </summary>
	private int skillCount = 0;
	/// <summary>
	/// Static, so it is shared by every PetProtect; it holds distinct skill ids that are kept until
	/// dispose clears them.
	/// </summary>
	private static List<int> skillList;
	public static PetProtect instance;
	private Dictionary<string, object> config;
	/// <summary>
	/// Set only at the end of the first build and never reset here, so later init calls take the
	/// refresh branch.
	/// </summary>
	private bool isCreate =false;
	/// <summary>
	/// Used both as the bundle asset name and as the load's custom parameter, which
	/// loadMountsComplete compares to spot stale loads.
	/// </summary>
	private  string  petModelName ;
	private GameObject myContent;
	private 	 UILabel lblBeastAbility;
	private   UILabel  lblActtack;
	private   UILabel  lblNextAttack;
	private   UILabel  lblChange;
	private   UILabel  lblPetName;
	private   UILabel  lblTips;
	private   PetDetailInfoVO  currentPetVO ;
	private  Button btnProtect;
	private GameObject  petModel;
	private	UISprite	spriteBg;
	private	UISprite	spriteLblBg;
	private	UISprite	spriteName;
	private	UISprite	spriteScroll;  
	private	UISprite	spritePetBg;
	private	UISprite	spritePetBgCircle;
	//新加命名
	private UIAtlasSimpleBg bgPetInfo;
	private UIAtlasSimpleBg bgCanUseTitle;
	private UIAtlasSimpleBg bgLeftArrow;
	private UIAtlasSimpleBg bgRightArrow;
	private UIAtlasSimpleBg bgTitlePeo;
	private UIAtlasSimpleBg bgTitlePet;
	private UIAtlasSimpleBg bgText;

	/// <summary>
	/// NGUI colour codes indexed by the tier from nameColorValue (0 to 5); the name text is closed
	/// with "[-]".
	/// </summary>
	private	string[] nameColor = {"[ffffff]" ,"[07ff01]" , "[00deff]" ,"[cc00ff]" ,"[ffb400]" , "[ff0000]"};

	private CustomInlayButton btnLeft;
	private	CustomInlayButton btnRight;
	/// <summary>
	/// Name of the model last requested; SetModel skips reloading while it matches petModelName,
	/// and CleanData resets it so the same pet reloads.
	/// </summary>
	private string currentName = "";
	public PetProtect(){
		instance = this;
	}
	public void init() {
		if(isCreate){
			// The refresh path does not call setData itself; it only sends a notification, and
			// only for a nonzero selected pet.
			if(MountAndPetDataCenter.currentSelectPet != 0)
				AppFacade.getInstance().SendNotification("sGetPetInfo");
		}else{
			this.gameObject.name = "PetProtect";
			this.transform.localScale = Vector3.one;
			myContent = UICreate.createGameObject(this.gameObject, 0, 0, 0);
			myContent.transform.localPosition = new Vector3(0,0, 0.1f);
			myContent.gameObject.name = "myContent";

			spritePetBg = UICreate.createUISprite(myContent, "defaultBaseboard1", 145, -151);
			spritePetBg.SetDimensions(284 ,280);
			spritePetBg.gameObject.name = "petBg";
			spritePetBgCircle = UICreate.createUISprite(myContent, "petBg", 145, -184);
			spritePetBgCircle.SetDimensions(261 , 141);
			spritePetBgCircle.depth = 1;
			spritePetBgCircle.gameObject.name = "petBgCircle";
			spriteScroll= UICreate.createUISprite(myContent, "scroll", 315, -119);
			spriteScroll.SetDimensions(40 ,222);
			spriteScroll.gameObject.name = "scroll";

			//仙灵、坐骑的属性
			bgPetInfo = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","petInfoPro","uiatlas"),505,-119,360,218,0);

			spriteBg = UICreate.createUISprite(myContent, "defaultBaseboard6", 345, -360);
			spriteBg.SetDimensions(680, 125);
			spriteBg.gameObject.name = "bgs3";

			//canuse
			bgCanUseTitle  = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","canUseTitle","uiatlas"),350,-319,1,1,0);
			bgCanUseTitle.setDepth(4);
			//图标
			bgLeftArrow = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","leftFigure","uiatlas"),40,-360,1,1,0);
			bgLeftArrow.gameObject.name = "leftfigure";
			bgRightArrow = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","rightFigure","uiatlas"),650,-360,1,1,0);
			bgRightArrow.gameObject.name = "rightfigure";


			spriteLblBg = UICreate.createUISprite(myContent, "titleBg2", 345, -319);
			spriteLblBg.SetDimensions(314, 33);
			spriteLblBg.gameObject.name = "labelProBg"; 
			spriteName = UICreate.createUISprite(myContent, "titleBg2",  143, -39);
			spriteName.SetDimensions(259, 33);
			spriteName.gameObject.name = "spriteName"; 
			lblPetName = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
			lblPetName.pivot = UIWidget.Pivot.Center; 
			lblPetName.transform.localPosition = new Vector3(143, -40);
			// Assigning a new list here drops any ids a previous panel left in the static field.
			skillList = new List<int> ();	
			//技能
			if(dragList == null) {   
				// The 525 px viewport width matches the page step used by jumpToPage.
				dragList = new DragList(this.gameObject, new Vector4 (210, 0, 525, 105), DragList.Vertical, "dragList" );
				dragList.setCell<PetSkillCell2>(100, 105, 1, 1, 83);
				dragList.setLocation(130, - 375);
				dragList.setBarVisible(false);
				dragList.depth = PopupUtil.getNewDepth();
				dragList.autoShowAndHideEffect(50 , 40);
			}
//三个文本框
			//1
			if(lblBeastAbility == null){
				lblBeastAbility = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
				lblBeastAbility.gameObject.name = "lblBeastAbility";
				lblBeastAbility.gameObject.transform.localPosition = new Vector3(405 , -36);
				lblBeastAbility.effectStyle  = UILabel.Effect.None;
			}
			//2
			
			if(lblChange == null){	
				lblChange = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
				lblChange.gameObject.name = "lblChange";
				lblChange.gameObject.transform.localPosition = new Vector3(344 , -64);
				lblChange.effectStyle  = UILabel.Effect.None;
			}


			bgTitlePeo = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","peolepTitle","uiatlas"),600,-103,1,1,0);
			bgTitlePet = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","petTitle","uiatlas"),448,-103,1,1,0);


			// Three stat rows spaced 33 px apart (y = -136, -169, -202), one for each line of the
			// attack and next-attack labels.
			for (int i = 0; i < 3; i++)
			{	
				UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","textbg","uiatlas"),507,-136 - 33 * i,330,29,0);
				bg.type = UISprite.Type.Sliced;
				bg.alpha = 0.6784314f;
				bg.depth = 1;
			
				UIAtlasSimpleBg bg1 = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","arrowGreen","uiatlas"),523,-136 - 33 * i,40,28,0);
				bg1.setDepth(3);
			}
			bgText = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("pet","textbg","uiatlas"),507,-83,330,3,0);

			lblTips = UICreate.createLabel(this.gameObject, "label" , 0 , 0 , 100 , 30 , 20);;
			lblTips.text = "最多拥有2个守护灵兽";
			lblTips.transform.localPosition = new Vector3(337 , -259);
			lblTips.effectStyle = UILabel.Effect.None;
			lblTips.color = Color.black;



			if(lblActtack == null){
				lblActtack = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
				lblActtack.gameObject.name = "lblActtack";
				lblActtack.pivot = UIWidget.Pivot.Left;
				lblActtack.gameObject.transform.localPosition = new Vector3(348 , -176);
				lblActtack.spacingY = 13;
				lblActtack.effectStyle  = UILabel.Effect.None;
			}
			if(lblNextAttack == null){
				lblNextAttack = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
				lblNextAttack.gameObject.name = "lblNextAttack";
				lblNextAttack.pivot = UIWidget.Pivot.Left;
				lblNextAttack.gameObject.transform.localPosition = new Vector3(568 , -176);
				lblNextAttack.spacingY = 13;
				lblNextAttack.effectStyle  = UILabel.Effect.None;
			}

			btnProtect = UICreate.createButton(this.gameObject, "", 0, 0, 125, 60, 24);
			btnProtect.transform.localPosition = new Vector3(619, -260);
			// The button's own text holds the state: "取消守护" (cancel guard) sends action 0 and any
			// other text sends 1, for the pet shown by the last setData.
			btnProtect.onClick = delegate(GameObject go) {
				if(MountAndPetDataCenter.currentVO == null)return;
				Proto11400523 vo = new Proto11400523();
				vo.action = btnProtect.getText().Equals("取消守护")?0:1;
				vo.beast = currentPetVO.petID;
				AppFacade.getInstance().SendNotification("sSendProtect" , vo);
			};
			//下一页上一页
			btnLeft = UICreate.createCustomInlayButton(this.gameObject,"leftArrow","leftArrow","leftArrow","",57,-379,OnLeftRightClick,"commonEquip",true);
			btnLeft.setDepth(2);
			btnRight = UICreate.createCustomInlayButton(this.gameObject, "rightArrow","rightArrow","rightArrow","",630,-379,OnLeftRightClick, "commonEquip",true);
			btnRight.setDepth(2);
			// Runs before isCreate is set, so the first build is filled immediately.
			setData();
			isCreate = true;
		}
	}
	/// <summary>
	/// Needs the widgets from init. It updates petModelName even when no pet is current, then
	/// returns without touching the view. The pet's id must be a key in _petDetailInfoDic, because
	/// the indexer is used directly.
	/// </summary>
	public void setData(){
		currentPetVO = MountAndPetDataCenter.currentVO;
		petModelName= MountAndPetDataCenter.currentSelectPetModel.ToString();
		if(currentPetVO == null)return;
		config = ConfigManager.getInstance().getMiniJson("pet") as Dictionary<string , object>;	
		ProtoBaseBeastInfo proto = MountAndPetDataCenter._petDetailInfoDic[currentPetVO.petID];
		
		// guard equal to 1 means the pet already guards, so the button offers to cancel.
		if(proto.guard == 1){
			btnProtect.setText("取消守护");
		}
		else
		{
			btnProtect.setText("守护");
		}
		SetSkill();
		SetText();
		SetModel();
	}
	/// <summary>
	/// Skill ids at or below 418100050 are skipped. currentIndex stores the position in the pet's
	/// full skill list, not in the filtered list, so indexes can have gaps.
	/// </summary>
	private void SetSkill(){
		List<object>lists = new List<object>();
		for(int i = 0 ; i<currentPetVO.skillList.Count ; i++){
			if(currentPetVO.skillList[i].skill_id <= 418100050)continue;
			Hashtable hash = new Hashtable();  
			hash["listdata"] = currentPetVO.skillList[i];
			hash["beastLvl"] = currentPetVO.beastLevel;
			hash["currentIndex"] = i;
			lists.Add(hash);
			if(skillList.IndexOf (currentPetVO.skillList[i].skill_id) == -1){ 

				skillList.Add(currentPetVO.skillList[i].skill_id);
			}
		}
		dragList.setListData(lists);
		skillCount = lists.Count;
	}
	/// <summary>
	/// The skill conversion sum includes every skill, even those SetSkill hides.
	/// </summary>
	private void SetText(){
		int skillTransValue = 0;
		for(int i = 0; i<currentPetVO.skillList.Count ; i++)
			skillTransValue +=  currentPetVO.skillList[i].transform;
		
		float beastTrans = currentPetVO.ability_trans_rate;
		lblBeastAbility.gameObject.SetActive(true);
		lblChange.gameObject.SetActive(true);
		lblActtack.gameObject.SetActive(true);
		lblNextAttack.gameObject.SetActive(true);
		lblPetName.gameObject.SetActive(true);
		lblPetName.text = nameColor[nameColorValue(currentPetVO.beastAbility)] + currentPetVO.petName + "[-]";  
		lblBeastAbility.text = string.Format("资质:{0}" , currentPetVO.beastAbility);
		lblChange.text = string.Format("属性转化率:{0}%(资质)+{1}%(技能)", Mathf.CeilToInt(beastTrans) , skillTransValue);
		lblActtack.text = string.Format("攻击:     {0}\n暴击:     {1}\n命中:     {2}", currentPetVO.attack, currentPetVO.crite, currentPetVO.hit);
		
		
		// Uses the unrounded rate, while the label above shows it rounded up. For example, rate
		// 12.4 and skills 8 give ban 0.204 and a label of "13%+8%"; attack 300 then shows
		// ceil(61.2) = 62.
		float ban=(beastTrans+skillTransValue)/100;
		lblNextAttack.text = string.Format("{0}\n{1}\n{2}", Mathf.CeilToInt(currentPetVO.attack*ban),Mathf.CeilToInt(currentPetVO.crite*ban),Mathf.CeilToInt(currentPetVO.hit*ban));
	}

	/// <summary>
	/// Destroys the old model and starts an async load only when the name changes; placement
	/// happens in loadMountsComplete.
	/// </summary>
	private void SetModel()
	{
		if(currentName != petModelName){
			currentName = petModelName;
			if(petModel != null)
				Destroy(petModel);
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(petModelName,"mounts"), loadMountsComplete, petModelName, null, null, 2);
		}
	}

	/// <summary>
	/// Does nothing before the first build; otherwise it hides the labels, destroys the model and
	/// forgets the model name so the next SetModel reloads it.
	/// </summary>
	public void CleanData(){
		if(lblBeastAbility == null)return;
		lblBeastAbility.gameObject.SetActive(false);
		lblChange.gameObject.SetActive(false);
		lblActtack.gameObject.SetActive(false);
		lblNextAttack.gameObject.SetActive(false);
		lblPetName.gameObject.SetActive(false);
		Destroy(petModel);
		currentName = "";
	}
	/// <summary>
	/// Scans the "aptitude.i" thresholds from tier 5 down and returns the first tier whose
	/// threshold lvl reaches. For example, with thresholds 80 at tier 3 and 90 at tier 4, lvl 85
	/// gives 3; below every threshold it gives -1.
	/// </summary>
	private int nameColorValue(int lvl) {
		for (int i = 5; i >= 0; i --) {
			if (lvl >= JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(), "aptitude." + i)) {
				return  i;
			}
		}
		return  - 1;
	}

	public void SetPetEnable(bool isShow){
		if (petModel != null)
			petModel.gameObject.SetActive(isShow);
	}

	private void OnLeftRightClick(GameObject go){
		// 12 skills give ceil(2.4) = 3 pages (indexes 0 to 2); with 0 skills the page count is 0
		// and the right arrow never advances.
		int pageCount = Mathf.CeilToInt(skillCount / 5f);
		// Relies on the clicked object's name; any other name leaves pageIndex unchanged but still
		// springs to the current page.
		switch (go.name) {
		case "leftArrow":
			if (pageIndex > 0) {
				pageIndex --;
			}
			break;
		case "rightArrow":
			if (pageIndex < pageCount - 1) {
				pageIndex ++;
			}
			break;
		}
		jumpToPage();
	}
	private void jumpToPage(){
		// Springs the panel to x = -525 * pageIndex with strength 15; page 2 goes to -1050.
		SpringPanel.Begin(dragList.uiPanel.gameObject, new Vector3(- 525 * pageIndex, 0, 0), 15);
	}
	
	/// <summary>
	/// Ignores the result while a MountWindow exists. A load whose name no longer matches
	/// petModelName is released and dropped, so quick pet switches show only the latest model.
	/// </summary>
	private void loadMountsComplete(LoadParam param){
		if(MountWindow.instance != null)return;
		if(this.gameObject == null) return;
		if((param.customParam as string) != petModelName){
			LoadManager.getInstance().removeResource(param.url);
			return;
		}
		if(petModel != null)
			Destroy(petModel);
		Object[]o = param.assetbundle.LoadAll();
		petModel = Instantiate(param.assetbundle.Load(petModelName, typeof(GameObject)), this.transform.localPosition, Quaternion.identity) as GameObject;
		petModel.transform.parent = this.gameObject.transform;
		petModel.transform.localScale = new Vector3(1f,1f,1f) ; 
		petModel.transform.localPosition = new Vector3( 145 , -215  , -40);
		petModel.transform.eulerAngles = new Vector3(0,120,0);
		// The prefab must carry an Animator, because GetComponent's result is used directly.
		petModel.GetComponent<Animator>().SetInteger("action",0);
		// Per-model overrides of the default scale, position and rotation set above. The first two
		// are separate ifs and the rest one else-if chain; the names differ, so at most one
		// applies.
		if(petModelName == "70000003"){
			petModel.transform.localScale = new Vector3(1.3f , 1.3f , 1.3f) ; 
			petModel.transform.localPosition = new Vector3(142 , -226  , -40);
			petModel.transform.eulerAngles = new Vector3(0 , -180, 0);
	   	}
		if(petModelName == "70000005"){
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f) ; 
			petModel.transform.localPosition = new Vector3( 135 , -229  , -104);
			petModel.transform.eulerAngles = new Vector3(0,180,0);
		}
		if(petModelName == "70000004"){
			petModel.transform.localPosition = new Vector3( 143 ,-263  , -95);
			petModel.transform.localEulerAngles = new Vector3(0,-180, 0);
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f) ; 
		}else if(petModelName == "70000002"){
			petModel.transform.localPosition = new Vector3( 149 ,-224  , -40);
			petModel.transform.localScale = new Vector3(1.6f,1.6f,1.6f) ; 
			petModel.transform.eulerAngles = new Vector3(0,150,0);
		}else if(petModelName == "70000001"){
			petModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f) ; 
			petModel.transform.localPosition = new Vector3( 145 ,-223  , -200);
			petModel.transform.eulerAngles = new Vector3(0,120,0);
		}else if(petModelName == "70000006"){
			petModel.transform.localScale = new Vector3(1.5f , 1.5f ,1.5f);
			petModel.transform.localPosition = new Vector3(137 , -227 , -200);
			petModel.transform.eulerAngles = new Vector3(10 , 180 , 0);
		}
		// Effects are requested after placement because their callback parents them under bones of
		// petModel; the model bundle is released afterwards.
		LoadMountEffects(petModelName);
		LoadManager.getInstance().removeResource(param.url);
	}
	/// <summary>
	/// Reads "&lt;model&gt;.petPoint" as a list of [bone point, effect name] pairs. Each effect
	/// name gets a "GUI_" prefix and loads separately, with its EffectVO passed as the custom
	/// parameter.
	/// </summary>
	private void LoadMountEffects(string petModelName){
		Dictionary<string, object> dic = MountEvolutionConfig.getPetConfig();
		if(dic == null)return;
		List<object> effectsList = JsonUtil.getMiniObject(dic , petModelName + ".petPoint") as List<object>;
		if(effectsList == null)return;
		for(int i = 0 ; i < effectsList.Count ; i++){
			EffectVO effectVo = new EffectVO();
			var list = effectsList[i] as List<object>;
			effectVo.point = list[0].ToString();
			effectVo.effect ="GUI_" +  list[1].ToString();
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectVo.effect,"mounts/effects"), LoadMountEffectsCompelete,effectVo , null, null, 2);
		}
	}
	/// <summary>
	/// Attaches the effect under root/root_renwu/&lt;point&gt; with a zero local offset and
	/// rotation and a unit scale; if the bone is missing, the effect is not created.
	/// </summary>
	private void LoadMountEffectsCompelete(LoadParam param){
		EffectVO effectVo = param.customParam as EffectVO;
		string point = effectVo.point;
		string effect = effectVo.effect;
		Transform parent = petModel .transform.FindChild("root/root_renwu/" + effectVo.point);
		if(parent == null)return;
		GameObject effloat = Instantiate(param.assetbundle.Load(effectVo.effect , typeof(GameObject))) as GameObject;
		effloat.transform.parent = parent;
		effloat.transform.localPosition = Vector3.zero;
		effloat.transform.localEulerAngles = Vector3.zero;
		effloat.transform.localScale = Vector3.one;
		EffectUitl.resetShader(effloat.transform);
	}

	/// <summary>
	/// Clears the static instance, disposes the skill list and releases one petMount effect
	/// resource per collected skill id.
	/// </summary>
	public void dispose(){
		instance = null;
		if(dragList != null) {
			dragList.dispose(); 
			dragList = null;
		}
		if(skillList != null){
			for(int i = 0 ; i < skillList.Count; i++){
				LoadManager.getInstance().removeResource(UrlManager.ModelPath(skillList[i].ToString(),"effects/petMount"));
			} 
			skillList.Clear();
		}
	}

	/// <summary>
	/// Returns true whether or not init has built the panel.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}

	public string getTitle()
	{
		return "守护";
	}

	public string getEnglishTitle()
	{
		return "PetProtect";
	}
}
/// <summary>
/// Carries a bone point and an effect asset name from LoadMountEffects to its load callback.
/// </summary>
class EffectVO{
	public string point;
	public string effect;
	public EffectVO(){}
}
