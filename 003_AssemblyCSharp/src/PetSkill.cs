/*
 * Drives a pet skill panel with a six-slot skill pack grid, a four-slot skill scheme column, and
 * lock, get-skill and auto-buy controls. The cells are filled from server lists passed to
 * setPackListData and setListData after init sends its requests. A get-skill click sends
 * "sRealizePetSkill" and disables the button. The reply reaches changePackSkill, which holds the
 * skill in addSkillVO and starts a chain of asset loads ending in SwithOutEnd, where the slot is
 * filled and the button re-enabled. isCanGrow, isGetSkillClick and addSkillVO carry that request
 * across the callbacks, and getSkillError resets them on failure.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class PetSkill : MonoBehaviour,ITabbed
{
		/// <summary>
		/// Defaults for the material item id, its count and the copper cost; Start replaces all
		/// three with the values from the skill config.
		/// </summary>
		public string needID = "201203003";
		public int needCount = 1;
		public int copperCount = 650;
		/// <summary>
		/// Static, so shared by every instance: each skill id set into a pack or scheme cell is
		/// added once (IndexOf check), and dispose uses the ids to release per-skill effect
		/// resources before clearing the list.
		/// </summary>
		public static List<int> skillList = new List<int> ();
		private GameObject content;
		private GameObject imgConteng;
		private GameObject skillPackPanel;
		private Dictionary<int,PetSkillPackCell> packDic;
		private Dictionary<int,PetSkillListCell> listDic;
		private Dictionary<string,object> objArr;
		private Button lockBtn;
		private Button devourBtn;
		private Button getSkill;
		private Button getMoreSkill;
		private bool isCreateCom = false;
		/// <summary>
		/// The first six entries are the x and the last six the y positions of the pack cells, read
		/// as pointList[i] and pointList[i + 6]; cells 0 to 2 sit at y 2 and cells 3 to 5 at y -88,
		/// so cell 0 lands at (-2, 2) and cell 4 at (93, -88).
		/// </summary>
		private List<int> pointList = new List<int> (new int[]{ -2, 93, 188, -2, 93, 188, 2, 2, 2, -88, -88, -88});
		public static Transform root;
		private UILabel desLab;
		private CheckBox buySomething;
		private MoneyLabel moneylab;
		private MoneyLabel copperLab;
		private UILabel moneyCost;
		private GameObject bookAni;
		private GameObject actionAni;
		private GameObject skillEffectAni;
		private GameObject lockEffectAni;
		private GameObject btnEffectAni;
		/// <summary>
		/// Set by a get-skill click and cleared in SwithOutEnd, getSkillError and dispose; while
		/// set, changePackSkill treats the reply as a newly learned skill and plays the learn
		/// animation instead of filling the slot at once.
		/// </summary>
		private bool isGetSkillClick=false;
		/// <summary>
		/// Blocks onGetSkill while a request or its animation runs; cleared before each send and
		/// restored in SwithOutEnd, getSkillError and OnEnable.
		/// </summary>
		private bool isCanGrow = true;
		private GameObject skillSchemeGO;
		private List<UIAtlasSimpleBg> bgList;
		private PetMaterialPanel clickDescPanel;
		/// <summary>
		/// The skill returned for the current get-skill request, held until SwithOutEnd writes it
		/// into its pack slot and nulls it.
		/// </summary>
		private ProtoBeastSkill addSkillVO;
		/// <summary>
		/// Latest cost reply; need_gold feeds the gold label and decides whether onGetSkill asks
		/// for confirmation before sending.
		/// </summary>
		private Proto51400152 needMoney;
		/// <summary>
		/// Model id of the pet instance held in actionAni; playLearnEffect compares it with the
		/// selected model to decide whether to load again.
		/// </summary>
		private int currentModel=70000001;
		private string skillEffectName;
		/// <summary>
		/// Indexed by skill quality minus one in endLearnEffect, so quality 1 selects the first
		/// name and quality 5 the last.
		/// </summary>
		private List<string> effectNameList=new List<string>(new string[]{"huoDeJingYan",
				"huoDe_bluePoint","huoDeZiYuan","huoDe_OrangePoint","huoDe_redPoint"});

		/// <summary>
		/// Loads the item id, item count and copper cost from the skill config; createUI and the
		/// cost requests use these fields.
		/// </summary>
		void Start ()
		{
				this.gameObject.name = "PetSkill";
				transform.localScale = new Vector3 (1, 1, 1);
				objArr = MountEvolutionConfig.getSkillConfig ();
				needID = JsonUtil.getString (objArr, "item_id");
				needCount = JsonUtil.getInt (objArr, "item_num");
				copperCount = JsonUtil.getInt (objArr, "copper");
				bgList = new List<UIAtlasSimpleBg>();
		}

		/// <summary>
		/// Each activation re-enables the get-skill button and the click guard, so hiding and
		/// showing the panel unlocks them.
		/// </summary>
		void OnEnable(){
				if (getSkill != null) {
						getSkill.enable = true;
				}
				isCanGrow = true;
		}

		/// <summary>
		/// Builds the controls once, when init finds isCreateCom false. Both dictionaries must
		/// exist before InitSkillScheme and InitSkillList fill them, and buySomething must exist
		/// before InitSkillList shows it and restores its state. InitSkillList also sets
		/// isCreateCom, so later init calls skip this method. devourBtn, getMoreSkill, moneyCost
		/// and moneylab start hidden; the gold cost pair is shown later according to the auto-buy
		/// state.
		/// </summary>
		private void createUI ()
		{			
				content = UICreate.createGameObject (this.gameObject, 0, 0, 0);
				content.transform.localPosition = new Vector3 (0, 0, 0);

				imgConteng = UICreate.createGameObject (this.gameObject, 0, 0, 0);
				imgConteng.transform.localPosition = new Vector3 (0, 0, 0.1f);
				root = content.transform;
				packDic = new Dictionary<int, PetSkillPackCell> ();
				listDic = new Dictionary<int,PetSkillListCell>();
				lockBtn = UICreate.createButton(content,"button",0,0,125,60,24);
				lockBtn.setText(LanUtil.getValue("105474"));
				lockBtn.setLocation(470,-245,-10);			
				lockBtn.setSize(104,52);
				lockBtn.onClick=onBtnClick;
				
				devourBtn = UICreate.createButton(content,"button",0,0,125,60,24);
				devourBtn.setText(LanUtil.getValue("105475"));
				devourBtn.setLocation(315,-233,-10);
				devourBtn.gameObject.transform.localPosition=new Vector3(310,-237,-1);
				devourBtn.setSize(97,50);
				devourBtn.onClick=onOneKeyClick;
				devourBtn.gameObject.SetActive(false);
				
				getSkill = UICreate.createButton(content,"button",0,0,125,60,24);
				getSkill.setText(LanUtil.getValue("105476"));
				getSkill.name="oneTime";
				getSkill.setLocation(470,-363,-10);
				getSkill.setSize(104,52);
				getSkill.onClick=onGetSkill;
				
				getMoreSkill = UICreate.createButton(content,"button",0,0,125,60,24);
				getMoreSkill.setText(LanUtil.getValue("105477"));
				getMoreSkill.name="tenTime";
				getMoreSkill.setLocation(479,-363,-10);
				getMoreSkill.setSize(104,44);
				getMoreSkill.onClick=onGetSkill;
				getMoreSkill.gameObject.SetActive(false);
				
				UISprite topLeftSpr=UICreate.createUISprite(imgConteng,"defaultBaseboard6",385,-145,null,null);
				topLeftSpr.SetDimensions(315,264);
				topLeftSpr.depth=1;
				UISprite belowLeftSpr=UICreate.createUISprite(imgConteng,"defaultBaseboard6",115,-202,null,null);
				belowLeftSpr.SetDimensions(214,378);
				belowLeftSpr.depth=1;
				UISprite rightSpr=UICreate.createUISprite(imgConteng,"defaultBaseboard3",385,-118,null,null);
				rightSpr.SetDimensions(305,199);
				// Three separator lines spaced 95 apart: y is -105, -200 and -295 for cutN 0, 1
				// and 2.
				for(int cutN=0;cutN<3;cutN++){
						UISprite lineSpr=UICreate.createUISprite(imgConteng,"cutoffRule2",115,-105-95*cutN,null,null);
						lineSpr.SetDimensions(230,2);
						lineSpr.depth=2;
				}
				desLab = UICreate.createLabel (content, "", 0, 0,100,30,20);
				desLab.transform.localPosition=new Vector3(240,-291,0);
				moneylab=UICreate.createMoneyLabel(content,3,300,-352);
				copperLab=UICreate.createMoneyLabel(content,0,410,-290);
				copperLab.setText(MoneyConfig.makeMoneyString(copperCount,4,true));
				moneyCost=UICreate.createLabel(content,LanUtil.getValue("105405")+"：",0,0,100,30,20);
				moneyCost.transform.localPosition=new Vector3(240,-352,0);
				moneyCost.gameObject.SetActive(false);
				moneylab.gameObject.SetActive(false);
				
				buySomething = UICreate.createCheckBox(content,"checkbox",0,0);
				buySomething.name="autoUseBox";
				buySomething.setLocation(268,-319,0);
				buySomething.setText(LanUtil.getValue("105407"));
				buySomething.gameObject.SetActive(false);
				buySomething.onStateChange = onBoxChange;

				desLab.text = LanUtil.getValue("105405") + "："+ToolUtil.makeMaterialString(needID,needCount,desLab);
				setNeedMoneyLabel();
				InitSkillScheme();
				InitSkillList ();
				clickDescPanel = this.gameObject.AddComponent<PetMaterialPanel>();
				clickDescPanel.setType(2);
				clickDescPanel.setVPositon(new Vector3(280,-380,0));
		}

		/// <summary>
		/// Creates the six pack cells keyed 0 to 5 in packDic, the same keys isSlotFull checks and
		/// the skill_index values the setters look up. It then shows the auto-buy box with the
		/// saved choice and marks the UI as created.
		/// </summary>
		public void InitSkillList ()
		{
				int length=6;
				skillPackPanel = UICreate.createGameObject (content, 0, 0, 0);
				skillPackPanel.name = "skillPanel";
				skillPackPanel.transform.localPosition = new Vector3 (290, -75, -1);
				for (int i = 0; i < length; i++) {
						GameObject go = UICreate.createGameObject (skillPackPanel, 0, 0, 0);
						PetSkillPackCell cell = go.AddComponent<PetSkillPackCell> ();
						go.name="cell"+i;
						cell.currentIndex = i;
						cell.transform.localPosition = new Vector3 (pointList [i], pointList [i + 6], 0);
						packDic [i] = cell;
				}
				buySomething.gameObject.SetActive (true);
				buySomething.Selected = MountAndPetDataCenter.petSkillAutoBuy;
				isCreateCom = true;
		}

		/// <summary>
		/// Four scheme cells keyed 0 to 3, stacked 94 apart from y 282, so cell 3 sits at y 0.
		/// </summary>
		private void InitSkillScheme(){
				skillSchemeGO=UICreate.createGameObject(content,0,0,0);
				skillSchemeGO.name="schemeGO";
				skillSchemeGO.transform.localPosition=new Vector3(-17,-340,0);
				for(int i=0;i<4;i++){
						GameObject go=UICreate.createGameObject(skillSchemeGO,0,0,0);
						PetSkillListCell cell=go.AddComponent<PetSkillListCell>();
						go.name="cell"+i;
						cell.currentIndex=i;
						cell.transform.localPosition=new Vector3(80,282-94*i,0);
						listDic[i]=cell;
				}
		}

		/// <summary>
		/// 自动购买勾选状态改变
		/// </summary>
		/// <param name="state">勾选状态</param>
		private void onBoxChange(bool state){
				// The choice is stored in MountAndPetDataCenter, so InitSkillList and
				// changePackSkill can restore it into the box; the gold cost line is visible only
				// while auto-buy is on.
				MountAndPetDataCenter.petSkillAutoBuy = state;
				setNeedMoneyLabel();
				moneyCost.gameObject.SetActive(buySomething.Selected);
				moneylab.gameObject.SetActive(buySomething.Selected);
		}

		/// <summary>
		/// 吞噬宠物技能书
		/// </summary>
		/// <param name="go">上下文</param>
		private void onOneKeyClick(GameObject go){
				// Only sends the fuse-all notification with argument 0; no local state changes
				// here.
				AppFacade.getInstance().SendNotification ("sFuseAllSkill", 0);
		}
		
		/// <summary>
		/// 键有效
		/// </summary>
		private void ActiveClick(){
				// Removes itself from the default frame timer so it acts once, then re-enables the
				// get-skill button.
				FrameTimerManager.getTimer("default").remove(ActiveClick);
				getSkill.enable=true;
		}
		
		/// <summary>
		/// 打开充值界面
		/// </summary>
		private void ShowRechargeWindow(){
				
				// Opens the pay window through a menu notification when charging is allowed,
				// otherwise shows a localized notice.
				if (MainWinUtil.isOpenCharge) {
						AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("PayWindow", 0, 0, null));
				} else {
						OperateAlert.getInstance ().show (LanUtil.getValue ("102219"));
				}
		}

		/// <summary>
		/// 获取技能格子是否已满
		/// </summary>
		/// <returns>填满状态</returns>
		private bool isSlotFull(){
				// True only when all six pack cells exist and hold data; the first missing or
				// empty cell stops the scan.
				bool isFull=true;
				PetSkillPackCell packCell;
				for(int i=0;i<6;i++){
						packCell=packDic[i];
						if(packCell==null || packCell.thisVO==null){
								isFull=false;
								break;
						}
				}
				return isFull;
		}
		
		/// <summary>
		/// 领取技能
		/// </summary>
		/// <param name="go">上下文</param>
		private void onGetSkill(GameObject go)
		{
				// Ignored while a previous request or its learn animation is still in progress.
				if (!isCanGrow)
						return;
				// When a previous result is still held in addSkillVO, its slot is first set from
				// the bag item found for needID and the skill id recorded, before the fullness
				// check below.
				if(addSkillVO!=null){
						if (packDic.ContainsKey (addSkillVO.skill_index)) {
								ToolVO vo=PackListUtil.getInstance().getVoInBag(needID.ToString());
								packDic[addSkillVO.skill_index].setData(vo);
								if(skillList.IndexOf(addSkillVO.skill_id)==-1){
										skillList.Add(addSkillVO.skill_id);
								}
						}
				}
				// A full pack only shows a notice; nothing is sent and the guards keep their
				// state.
				if(isSlotFull()){
						OperateAlert.getInstance().show(LanUtil.getValue("105496"));
				}
				else {
					isGetSkillClick=true;
					// Three paths: with auto-buy the request goes at once with argument 1; with a
					// positive need_gold and no auto-buy, a confirmation window sends with 1 only
					// if accepted; otherwise it goes with argument 0.
					if (buySomething.Selected) {
							yesHandler ();
					} else {
							if (needMoney != null && needMoney.need_gold>0) {
									// The guard stays open here, so the click can be repeated if
									// the confirmation is not accepted.
									isCanGrow = true;
									MyAlert.getInstance ().showWindow (string.Format(LanUtil.getValue ("105495"),needMoney.need_gold), yesHandler, LanUtil.getValue ("105494"));
							} else {
									isCanGrow=false;
									getSkill.enable = false;
									isGetSkillClick=true;
									AppFacade.getInstance ().SendNotification ("sRealizePetSkill", 0);
							}
					}
				}
		}
		
		/// <summary>
		/// Shared by the auto-buy path and the confirmation callback: locks the button and guard
		/// before sending, so no second request goes out until SwithOutEnd or getSkillError.
		/// </summary>
		private void yesHandler(){
				isCanGrow = false;
				getSkill.enable = false;
				isGetSkillClick=true;
				AppFacade.getInstance ().SendNotification ("sRealizePetSkill",1);
		}

		/// <summary>
		/// 按钮点击
		/// </summary>
		/// <param name="go">上下文</param>
		public void onBtnClick (GameObject go)
		{
				// The lock state is static in PetSkillDataCenter, so lockStateFun and the effect
				// load callbacks read it from there rather than from this panel.
				PetSkillDataCenter.isLockState = !PetSkillDataCenter.isLockState;
			
				lockStateFun ();
		}

		/// <summary>
		/// When locked, moves the pack grid and lock button under the window's shadow layer and
		/// gives each a UIPanel with a depth two and three above the window's, so they draw over
		/// the shadow. Unlocking destroys those panels and puts both back under content. The two
		/// effects are loaded on the first lock and only shown or hidden afterward.
		/// </summary>
		public void lockStateFun ()
		{
				if (PetSkillDataCenter.isLockState) {
						if(lockEffectAni==null){
								LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongWu_suoDing","effects/petMount"),loadLockEffectComplete,null,loadError,null,LoadPriority.HIGH);
								LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongWu_suoDingAnNiu","effects/petMount"),loadBtnEffectComplete,null,loadError,null,LoadPriority.HIGH);
						}else{
								lockEffectAni.SetActive(true);
								btnEffectAni.SetActive(true);
						}
						
						skillPackPanel.transform.parent = CutePetWindow.shadowContent.transform;
						lockBtn.transform.parent=CutePetWindow.shadowContent.transform;

						skillPackPanel.AddComponent<UIPanel>();
						skillPackPanel.GetComponent<UIPanel>().depth=CutePetWindow.depth+2;
						lockBtn.gameObject.AddComponent<UIPanel>();
						lockBtn.gameObject.GetComponent<UIPanel>().depth=CutePetWindow.depth+3;
				} else {
						if(lockEffectAni!=null){
								lockEffectAni.SetActive(false);
						}
						if(btnEffectAni!=null){
								btnEffectAni.SetActive(false);
						}	

						GameObject.Destroy(skillPackPanel.GetComponent<UIPanel>());
						GameObject.Destroy(lockBtn.gameObject.GetComponent<UIPanel>());
	
						skillPackPanel.transform.parent = content.transform;
						lockBtn.transform.parent=content.transform;
				}
				// Runs on both branches so the shadow follows the new lock state.
				CutePetWindow.setShadow();
		}

		private void setSkillCellDepth (int depth)
		{
				foreach (KeyValuePair<int, PetSkillPackCell> kvp in packDic) {
						kvp.Value.setProDepth (depth);
				}
		}

		/// <summary>
		/// Replaces any earlier instance, parents it to this panel and hides it again if the lock
		/// was released while loading; the loaded resource is then released from the load manager.
		/// </summary>
		private void loadLockEffectComplete (LoadParam param)
		{
				if(lockEffectAni!=null){
						GameObject.Destroy(lockEffectAni);
				}

				lockEffectAni = GameObject.Instantiate(param.assetbundle.Load("GUI_chongWu_suoDing",typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
				lockEffectAni.transform.parent = this.transform;
				lockEffectAni.transform.localScale = new Vector3(1, 1, 1);
				lockEffectAni.transform.localPosition = new Vector3(138, -170, -20);
				lockEffectAni.transform.eulerAngles = new Vector3(0, 0, 0);
				EffectUitl.resetShader(lockEffectAni.transform);
				if(!PetSkillDataCenter.isLockState){
						lockEffectAni.SetActive(false);
				}
				LoadManager.getInstance().removeResource(param.url);
		}
		
		private void loadError(LoadRequest request){
				btnEffectAni.SetActive(false);
				lockEffectAni.SetActive(false);
		}
		
		/// <summary>
		/// Same pattern as loadLockEffectComplete, for the lock button effect.
		/// </summary>
		private void loadBtnEffectComplete (LoadParam param)
		{
				if(btnEffectAni!=null){
						GameObject.Destroy(btnEffectAni);
				}
				btnEffectAni = GameObject.Instantiate(param.assetbundle.Load("GUI_chongWu_suoDingAnNiu",typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
				btnEffectAni.transform.parent = this.transform;
				btnEffectAni.transform.localScale = new Vector3(1, 1, 1);
				btnEffectAni.transform.localPosition = new Vector3(140, -166, -10);
				btnEffectAni.transform.eulerAngles = new Vector3(0, 0, 0);
				EffectUitl.resetShader(btnEffectAni.transform);
				if(!PetSkillDataCenter.isLockState){
						btnEffectAni.SetActive(false);
				}
				LoadManager.getInstance().removeResource(param.url);
		}

		/// <summary>
		/// 设置技能书包数据
		/// </summary>
		/// <param name="listSkill">技能书列表</param>
		public void setPackListData (List<ProtoBeastSkill> listSkill)
		{
			    // Requests the current cost of the material and copper before filling the cells;
			    // EatUtil receives the same list reference. Entries whose skill_index is not 0 to
			    // 5 are skipped.
			    petUtils.requestMoney (int.Parse (needID), needCount, copperCount);
				EatUtil.listSkill=listSkill;
				int length = listSkill.Count;
				for (int i = 0; i < length; i++) {
						if (packDic.ContainsKey (listSkill [i].skill_index)) {
								packDic [listSkill [i].skill_index].setData (listSkill [i]);
								if(skillList.IndexOf(listSkill[i].skill_id)==-1){
										skillList.Add(listSkill[i].skill_id);
								}
						}
				}
		}

		/// <summary>
		/// 设置技能框数据
		/// </summary>
		/// <param name="listSkill">技能框列表</param>
		public void setListData (List<ProtoBeastSkill> listSkill)
		{
				// All four cells are reset first, so a skill absent from the new list leaves its
				// cell empty; each skill_index must be 0 to 3 because the lookup is not guarded.
				int length = listSkill.Count;
				for(int i=0;i<4;i++){
						listDic[i].resetData();
				}
				for (int i = 0; i < length; i++) {
								listDic [listSkill [i].skill_index].setData (listSkill [i]);
						if(skillList.IndexOf(listSkill[i].skill_id)==-1){
								skillList.Add(listSkill[i].skill_id);
						}
				}
		}

		/// <summary>
		/// 吞噬技能返回
		/// </summary>
		/// <param name="vo">技能信息</param>
		public void rEatPetSkillList (PetSkillFuseVO vo)
		{
		}

		/// <summary>
		/// 吞噬图书返回
		/// </summary>
		/// <param name="vo">技能信息</param>
		public void rEatPetSkillPack (PetSkillFuseVO vo)
		{
		}

		/// <summary>
		/// 领取技能返回
		/// </summary>
		/// <param name="vo">返回信息</param>
		public void rEatPetSkill (PetSkillFuseVO vo)
		{
		}


		/// <summary>
		/// 吞噬全部技能返回
		/// </summary>
		/// <param name="vo">返回信息</param>
		public void rListEatList (ProtoSkillCombine vo)
		{
		}
		
		/// <summary>
		/// Refreshes the copper and gold labels from the values already held, without a new
		/// request.
		/// </summary>
		public void setMoney(){
				copperLab.setText(MoneyConfig.makeMoneyString(copperCount, 4, true));
				setNeedMoneyLabel();
		}
		
		/// <summary>
		/// 设置面板金钱数据
		/// </summary>
		/// <param name="data">金钱信息</param>
		public void setPanelMoney(Proto51400152 data){
				// Stores the cost reply for the gold label and for the confirmation decision in
				// onGetSkill.
				needMoney=data;
				setNeedMoneyLabel();
		}
		
		/// <summary>
		/// Leaves the gold label unchanged until a cost reply has arrived.
		/// </summary>
		private void setNeedMoneyLabel(){
				if(needMoney!=null){
						moneylab.setText(MoneyConfig.makeMoneyString(needMoney.need_gold,3,true));
				}
		}

		/// <summary>
		/// 有吞噬成功返回
		/// </summary>
		/// <param name="vo">技能信息</param>
		public void changePackSkill (ProtoBeastSkill vo)
		{
				// The material and copper labels are rebuilt on every reply.
				desLab.text = LanUtil.getValue ("105405") + "："+ToolUtil.makeMaterialString(needID,needCount,desLab);
				copperLab.setText(MoneyConfig.makeMoneyString(copperCount,4,true));
				// For a reply to a get-skill click the slot is not filled here; the skill waits in
				// addSkillVO until SwithOutEnd. Other replies fill their slot immediately when the
				// index is 0 to 5.
				if(isGetSkillClick){
						addSkillVO=vo;
						setNeedMoneyLabel();
						moneyCost.gameObject.SetActive(buySomething.Selected);
						moneylab.gameObject.SetActive(buySomething.Selected);
						playLearnEffect();
				}else{
						if (packDic.ContainsKey (vo.skill_index)) {
								packDic [vo.skill_index].setData (vo);
								if(skillList.IndexOf(vo.skill_id)==-1){
										skillList.Add(vo.skill_id);
								}
						}
				}
				buySomething.Selected = MountAndPetDataCenter.petSkillAutoBuy;
		}

		/// <summary>
		/// 技能收录成功后，播放动画
		/// </summary>
		private void playLearnEffect(){
				AudioUtil.playPetSkillGet();
				// The pet model and book are loaded when the selected model differs from
				// currentModel or no model instance exists. Otherwise the cached instances are
				// shown again and the quality effect starts directly. On the load path
				// endLearnEffect runs from loadPetModelComplete, so the effect waits for the model
				// while the book loads on its own.
				if (currentModel != MountAndPetDataCenter.currentSelectPetModel||actionAni==null) {
						currentModel = MountAndPetDataCenter.currentSelectPetModel;
						// A selected model of 0 is replaced with the default id 70000001 before
						// the load path is built.
						if (MountAndPetDataCenter.currentSelectPetModel == 0) {
								MountAndPetDataCenter.currentSelectPetModel = 70000001;
						}
						LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(MountAndPetDataCenter.currentSelectPetModel.ToString(),"mounts"),loadPetModelComplete,null,null,null,LoadPriority.HIGH);
						LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongWu_bookAni","effects/petMount"),loadBookComplete,null,null,null,LoadPriority.HIGH);
				} else {
						bookAni.SetActive(true);
						actionAni.SetActive(true);
						actionAni.animation.Play("wait");
						endLearnEffect();
				}
		}
		
		/// <summary>
		/// 播放技能效果
		/// </summary>
		private void endLearnEffect(){
				// Reads the skill's quality from the config key "<skill_id>.skillQuality"; quality
				// 3 gives index 2 and selects the third effect name. Quality must be 1 to 5 to
				// stay inside effectNameList.
				int i=JsonUtil.getInt(MountEvolutionConfig.getSkillConfig(),addSkillVO.skill_id+".skillQuality")-1;		
				skillEffectName = effectNameList [i];
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(skillEffectName,"effects/petMount"),loadSkillEffectComplete,null,loadError2,null,LoadPriority.HIGH);
		}
		
		/// <summary>
		/// If the quality effect fails to load, the learn sequence is finished at once so the
		/// button does not stay disabled.
		/// </summary>
		private void loadError2(LoadRequest request){
				SwithOutEnd();
		}
		
		/// <summary>
		/// The effect is scaled by 10, placed at (168, -188, -20) and tweened in local space over 2
		/// seconds to (384, -121, -1); SwithOutEnd is scheduled once on the default frame timer
		/// with a delay argument of 30.
		/// </summary>
		private void loadSkillEffectComplete (LoadParam param)
		{
				if (skillEffectAni != null) {
						GameObject.Destroy (skillEffectAni);
				}
				skillEffectAni = GameObject.Instantiate (
						param.assetbundle.Load (skillEffectName), 
						transform.localPosition, 
						Quaternion.identity) as GameObject;
				skillEffectAni.transform.parent = this.gameObject.transform;
				skillEffectAni.transform.localScale = new Vector3 (10, 10, 10);
				skillEffectAni.transform.localPosition = new Vector3 (168, -188, -20);
				skillEffectAni.transform.eulerAngles = new Vector3 (50, 120, 0);
				EffectUitl.resetShader(skillEffectAni.transform);
				iTween.MoveTo(skillEffectAni, iTween.Hash("position", new Vector3(384f, -121f, -1), "time", 2, "islocal", true));
				FrameTimerManager.getInstance("default").add(30,1,SwithOutEnd);

				LoadManager.getInstance().removeResource(param.url);
		}

		/// <summary>
		/// Ends the learn sequence: hides the model and book, destroys the effect, writes
		/// addSkillVO into its pack slot, requests the cost again and reopens the button and guard.
		/// addSkillVO must be set when this runs, since its fields are read without a check.
		/// </summary>
		private void SwithOutEnd(){
				if(bookAni!=null)bookAni.SetActive(false);
				if(actionAni!=null)actionAni.SetActive(false);
				isGetSkillClick=false;
				GameObject.Destroy(skillEffectAni);
				if (packDic.ContainsKey (addSkillVO.skill_index)) {
						petUtils.requestMoney (int.Parse (needID), needCount, copperCount);
						packDic [addSkillVO.skill_index].setData (addSkillVO);
						if(skillList.IndexOf(addSkillVO.skill_id)==-1){
								skillList.Add(addSkillVO.skill_id);
						}
				}
				addSkillVO=null;
				getSkill.enable = true;
				isCanGrow = true;
		}

		// 加载宠物模型完成回调
		private void loadPetModelComplete (LoadParam param)
		{
				// Each load replaces the previous model instance; the model is scaled by 120,
				// placed at z -80 and set to its "wait" animation, and only then does the quality
				// effect load start.
				if(actionAni!=null){
						GameObject.Destroy(actionAni);
				}
				actionAni = GameObject.Instantiate (param.assetbundle.Load (MountAndPetDataCenter.currentSelectPetModel.ToString ()), this.transform.localPosition, Quaternion.identity) as GameObject;
				actionAni.transform.parent = this.gameObject.transform;
				actionAni.transform.localScale = new Vector3 (120, 120, 120);
				actionAni.transform.localPosition = new Vector3 (186,- 230, -80);
				actionAni.transform.eulerAngles = new Vector3 (30, 177, 0);
				actionAni.animation.Play ("wait");
				endLearnEffect();
				LoadManager.getInstance ().removeResource (param.url);
		}

		private void loadBookComplete (LoadParam param)
		{
				// Replaced on each load; the cached branch of playLearnEffect reuses this instance
				// by reactivating it.
				if(bookAni!=null){
						GameObject.Destroy(bookAni);
				}
				bookAni = GameObject.Instantiate (param.assetbundle.Load (
						"GUI_chongWu_bookAni")) as GameObject;
				bookAni.transform.parent = this.transform;	
				bookAni.transform.localScale = new Vector3 (1, 1, 1);
				bookAni.transform.eulerAngles = new Vector3 (22, 23, 16);
				bookAni.transform.localPosition = new Vector3 (186,-250, -180);
				LoadManager.getInstance ().removeResource (param.url);
		}

		/// <summary>
		/// 吞噬成功之后数据
		/// </summary>
		/// <param name="skillIndex">槽位</param>
		public void deletePackSkill (int skillIndex)
		{
				// Clears a pack slot after a fuse; indexes outside 0 to 5 are ignored.
				if (packDic.ContainsKey (skillIndex)) {
						packDic [skillIndex].resetData ();
				}
		}

		/// <summary>
		/// 刷新领取技能后 按钮状态
		/// </summary>
		public void getSkillError ()
		{
				// Resets the get-skill guards after a failed request, leaving addSkillVO and the
				// pack cells as they are.
				isGetSkillClick=false;
				getSkill.enable = true;
				isCanGrow = true;
		}
		
		/// <summary>
		/// 刷新宠物数据
		/// </summary>
		public void init ()
		{
				// The UI is built once and later calls only refresh data. The scheme list is
				// requested only when a pet is selected, while the pack list is always requested.
				if(!isCreateCom){
						createUI ();
				}
						if (MountAndPetDataCenter.currentSelectPet != 0) {
								AppFacade.getInstance ().SendNotification ("sGetPetSkillList");
						}
				AppFacade.getInstance ().SendNotification ("sGetPetSkillPackList");
		}
		
		/// <summary>
		/// 宠物技能界面 回收资源
		/// </summary>
		public void dispose ()
		{
				// Releases loaded assets and resets state; skillList is read to free each
				// per-skill resource before it is cleared.
				FrameTimerManager.getTimer ("default").remove (ActiveClick);
				if(bgList!=null&&bgList.Count>0){
						DestoryUtil.disposeUIAtlasSimpleBg(bgList);
				}
				// listDic only has entries once the UI is built, so imgConteng limits the reset to
				// that case.
				if(imgConteng!=null){
						for(int i=0;i<4;i++){
								listDic[i].resetData();
						}
				}
				if (getSkill != null) {
						getSkill.enable = true;
				}
				isGetSkillClick=false;
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("GUI_chongWu_suoDing", "effects/petMount"));
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("GUI_chongWu_suoDingAnNiu", "effects/petMount"));
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("GUI_chongWu_bookAni", "effects/petMount"));
				 for(int n=0;n<4;n++){
				 		LoadManager.getInstance ().removeResource (UrlManager.ModelPath (effectNameList[n], "effects/petMount"));
				 }
				 skillEffectName="";
				// The model resource is released by the currently selected model id.
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath (MountAndPetDataCenter.currentSelectPetModel.ToString(), "mounts"));
				disposeObj ();
				int len=skillList.Count;
				for(int n=0;n<len;n++){
						LoadManager.getInstance().removeResource(UrlManager.ModelPath(skillList[n].ToString(),"effects/petMount"));
				}
				skillList.Clear();
				if(clickDescPanel!=null){
						clickDescPanel.dispose();
						clickDescPanel=null;
				}
				
		}

		/// <summary>
		/// Destroys each instantiated model and effect and nulls its field, so the next lock or
		/// learn sequence loads them again.
		/// </summary>
		private void disposeObj ()
		{
				if (bookAni != null) {
						GameObject.Destroy (bookAni);
						bookAni = null;
				}
				if (actionAni != null) {
						GameObject.Destroy (actionAni);
						actionAni = null;
				}
				if (skillEffectAni != null) {
						GameObject.Destroy (skillEffectAni);
						skillEffectAni = null;
				}			
				if (lockEffectAni != null) {
						GameObject.Destroy (lockEffectAni);
						lockEffectAni = null;
				}
				if (btnEffectAni != null) {
						GameObject.Destroy (btnEffectAni);
						btnEffectAni = null;
				}
		}
		
		/// <summary>
		/// Reports whether createUI has run, through the flag set at the end of InitSkillList.
		/// </summary>
		public bool isCreated(){
				return isCreateCom;
		}
		
		public string getTitle(){
				return LanUtil.getValue("105478");
		}
		
		/// <summary>
		/// Fixed identifier, unlike the localized title from getTitle.
		/// </summary>
		public string getEnglishTitle(){
				return "PetSkill";
		}

}
