/*
 * Runs a two-slot pet fusion panel. init builds the UI once. setData then fills slot 1, whose
 * progress values drive the growth bar, and slot 2, and the fuse button is enabled only when both
 * slots hold a pet. Pressing it may ask for confirmation, briefly shows button and bar effects,
 * and sends "sFusePet" with combine_flag 1. playEffect and setFuseData later run a two-stage
 * animation and load the result into slot 1. Effect prefabs load asynchronously, so every use of
 * them checks for null, and dispose releases the same resource URLs and instances.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class PetFuse : MonoBehaviour, ITabbed{


	/// <summary>
	/// Panel at CutePetWindow.depth + 1 that parents both slots, their backgrounds, the bar, the
	/// label and the button.
	/// </summary>
	private GameObject content;

	/// <summary>
	/// Second panel at CutePetWindow.depth + 4, pushed slightly back on z; nothing else is parented
	/// to it here.
	/// </summary>
	private GameObject imgConteng;

	/// <summary>
	/// Slot id 1; its petID is sent as main_beast, and its conbine_value and total_value fill
	/// growUpProgress.
	/// </summary>
	public PetFuseItem fuseItem1;

	/// <summary>
	/// Slot id 2; its petID is sent as sub_beast.
	/// </summary>
	public PetFuseItem fuseItem2;
	/// <summary>
	/// Kept disabled whenever a slot is empty or a fusion request or animation is under way; only
	/// setData enables it, once both slots hold a pet.
	/// </summary>
	private CustomInlayButton fuseBtn;
	
	/// <summary>
	/// One of two copies of the absorb effect, placed at x 95 and x 275; both are destroyed and
	/// recreated on every load.
	/// </summary>
	private GameObject fuseEffectAni; 
	private GameObject fuse1EffectAni;
	private GameObject baoEffectAni; 

	/// <summary>
	/// True from the absorb effect's load until theSecondStep runs; while set, setData suppresses
	/// the "both slots full" alert.
	/// </summary>
	private bool playingEffect;

	private UILabel destLabel;

	public ProgressBar growUpProgress;
	
	//融合特效
	private GameObject rongHeEffectGo;
	
	//融合飘动特效
	private GameObject rongHeEffectMotionGo;
	
	//进度滚动特效
	private GameObject progressLoadingUpGo;
	
	//成长特效
	private GameObject chengzhangEffectGo;

	/// <summary>
	/// Loaded prefab, not an instance; it is copied ten times under each of the ten motion groups
	/// once rongHeEffectMotionGo also exists.
	/// </summary>
	private Object rongHeMoverEffectGo;

    private UIAtlasSimpleBg mainpet;

    private UIAtlasSimpleBg fupet;
	private void Start () {
		this.gameObject.name = "PetFuse";
		this.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// Stops createUI from running again when init is called repeatedly.
	/// </summary>
	private bool isCreate = false;
	/// <summary>
	/// Ensures the mover copies are attached only once, by whichever of the two motion loads
	/// finishes second.
	/// </summary>
	private bool isCreateRongHeMovers = false;
	
	/// <summary>
	/// Set in the constructor and cleared in dispose.
	/// </summary>
	public static PetFuse instance;
	
	/// <summary>
	/// Set once slot 1 receives a pet with nonzero progress; SetEffectActive(true) shows the
	/// crystal effect only when this is set.
	/// </summary>
	private bool isShowEffect=false;
	public PetFuse () {
		instance = this;
	}
	/// <summary>
	/// setData fills slot 2 only while this is true; ConfirmFuse clears it.
	/// </summary>
	public static bool isPetImageItemClicked=false;
	
	public void SetProgressData(int value,int total){
		if(growUpProgress == null)return;
		growUpProgress.setMax(total);
		growUpProgress.setValue(value);
		growUpProgress.setText(value + "/" + total);
		
		if(progressLoadingUpGo!=null&&total!=0){
			// Maps value/total onto the bar width with a 3-unit left inset and 7 units of total
			// margin. For example, value 30, total 60 and bg.width 207 give x = 3 + 0.5 × 200 =
			// 103. The total != 0 check prevents a division by zero.
			progressLoadingUpGo.transform.localPosition=new Vector3(3+1f*value/total*(growUpProgress.bg.width-7),0,0);
		}
	}
	private void createUI () {
		content = UICreate.createGameObject(this.gameObject, 0, 0, 0);
		content.AddComponent<UIPanel>();
		content.GetComponent<UIPanel>().depth = CutePetWindow.depth + 1;
		content.transform.localPosition = new Vector3(0,10.6f,0);
		content.name = "PetFuseUI";

		imgConteng = UICreate.createGameObject(this.gameObject, 0, 0, 0);
		imgConteng.AddComponent<UIPanel>();
		imgConteng.GetComponent<UIPanel>().depth = CutePetWindow.depth + 4;
		imgConteng.transform.localPosition = new Vector3(0,0,0.1f);
		imgConteng.name = "PetFuseBg";

		GameObject fuseItem1Go = UICreate.createGameObject(content, 0, 0, 0);
		fuseItem1 = fuseItem1Go.AddComponent<PetFuseItem>();
		fuseItem1.transform.localScale = Vector3.one;
		fuseItem1.transform.localPosition = new Vector3(50f, -40, -1);
		fuseItem1.id = 1;
		// Both slots share these callbacks, and the slot id tells them which background to toggle.
		fuseItem1.setCall = new PetFuseItem.setCallBack(setCall);
		fuseItem1.removeCall = new PetFuseItem.removeCallBack(removeCall);

		GameObject fuseItem2Go = UICreate.createGameObject(content, 0, 0, 0);
		fuseItem2 = fuseItem2Go.AddComponent<PetFuseItem>();
		fuseItem2.transform.localScale = Vector3.one;
		fuseItem2.transform.localPosition = new Vector3(470, -40, -1);
		fuseItem2.id = 2;
		fuseItem2.setCall = new PetFuseItem.setCallBack(setCall);
		fuseItem2.removeCall = new PetFuseItem.removeCallBack(removeCall);

		//主宠物 - 背景图
		mainpet = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("pet", "mainpet", "uiatlas"), 0, 0, 176, 176, 0f);
		mainpet.setLocation(134, -204, 0);
		mainpet.setDepth(3);
		//副宠物 - 背景图
		fupet = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("pet", "fupet", "uiatlas"), 0, 0, 176, 176, 0f);
		fupet.setLocation(558, -204, 0);
		fupet.setDepth(3);

		growUpProgress = UICreate.createProgressBar(content);
        growUpProgress.setLocation(48f, -370f);
		growUpProgress.styleName = "ProgressBarGreen";
		growUpProgress.setSize(600, 26);
		// The bar stays empty until slot 1 receives a pet.
		growUpProgress.setMax(0);
		growUpProgress.setValue(0); 
		growUpProgress.setText("");
		growUpProgress.name = "growUpProgress";

		this.destLabel = UICreate.createBlackLabel(content, LanUtil.getValue("105422"), 0, 0, 100, 30, 20);
		this.destLabel.name = "destLabel";
		this.destLabel.depth = 1;
		this.destLabel.fontSize = 20;
        this.destLabel.transform.localPosition = new Vector3(30f, -412f, 0f);
		this.destLabel.effectStyle = UILabel.Effect.None;

        fuseBtn = UICreate.createCustomInlayButton(content, "ronghe", "ronghe", "ronghe_gray", "ronghe_gray", 345, -160, new UIEventListener.VoidDelegate(fusehandler), "pet", true);
        fuseBtn.setSize(127, 128);
        fuseBtn.setEnable(false);
		fuseBtn.setDepth(1);

		//加载融合特效
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_rongHe", "effects/petMount"), loadRongHeEffectComplete, null);
		
		//加载融合飘动特效
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_rongHeMotion", "effects/petMount"), loadRongHeMotionEffectComplete, null);
		
		//晶体进度滚动
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_VIP_loadingUp", "effects/vip"), progressLoadingUpComplete, null);
		
		//加载成长特效
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_CW_chengZhang", "effects/petMount"), loadChengZhangComplete, null);
		
		//加载融合飘动特效图标
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_rongHeMover", "effects/petMount"), loadrongHeMoverEffectComplete, null);
		isCreate = true;
	}
	
	/// <summary>
	/// 设置需要隐藏的物品
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void setCall (int id) {
		if (id == 1) {
			mainpet.gameObject.SetActive (false);
		}

		if (id == 2) {
			fupet.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 激活隐藏的物品
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void removeCall (int id) {
		if (id == 1) {
			mainpet.gameObject.SetActive (true);
		}

		if (id == 2) {
			fupet.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// 宠物融合 - 协议发送
	/// </summary>
	private void fusehandler (GameObject go) {
		//对融合宠物界面进行判断
		if (this.fuseItem1.currentVO.beastAbility < this.fuseItem2.currentVO.beastAbility) {
			MyAlert.getInstance().showWindow(LanUtil.getValue("110562"), new MyAlert.ConfirmCallback(ConfirmFuse), null);
		} else
			ConfirmFuse();
	}
	private void ConfirmFuse(){
		if(rongHeEffectGo!=null){
			rongHeEffectGo.SetActive(true);
		}
		if(chengzhangEffectGo!=null){
			chengzhangEffectGo.SetActive(true);
		}
		
		// Invoke finds the method by name, so this string must match delayStopEffects, which hides
		// both effects 0.8 s later.
		Invoke("delayStopEffects",0.8f);

        // Stays disabled until setData fills both slots again, which blocks a second send of the
        // same request.
        fuseBtn.setEnable(false);
		
		Hashtable param = new Hashtable();
		// setData builds the same keys with combine_flag 0; a value of 1 is used only here, on
		// confirmation.
		param.Add("combine_flag", 1);
		//强化宠物
		param.Add("main_beast", fuseItem1.currentVO.petID);
		//食物宠
		param.Add("sub_beast", fuseItem2.currentVO.petID);

		AppFacade.getInstance().SendNotification("sFusePet", param);
		
		isPetImageItemClicked=false;
	}

	public void setFuseData(PetDetailInfoVO vo){
		this.fuseItem1.setData(vo);
		this.fuseItem2.resetData();
		this.growUpProgress.setMax(vo.total_value);
		this.growUpProgress.setValue(vo.conbine_value);
		this.growUpProgress.setText(vo.conbine_value + "/" + vo.total_value);
		// Turns progress into a motion-group index. For example, 37 of 100 gives (int)3.7 = 3,
		// which lights group 3.
		int num = (int)(1f*vo.conbine_value / vo.total_value * 10);
		// Any exception from lightUpRongHeMovers is discarded, so the slot and bar updates above
		// still stand.
		try{
			lightUpRongHeMovers(num);
		} catch(System.Exception){
		}
		MountAndPetDataCenter.currentSelectPet = 0;
	}
	
	/// <summary>
	/// 播放特效
	/// </summary>
	public void playEffect () {
        fuseBtn.setEnable(false);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongwu_xishou", "effects/petMount"), loadFuseEffectComplete, null);	
	}

	/// <summary>
	/// Second stage, run by the frame timer: it empties both slots, loads the burst effect and
	/// clears playingEffect.
	/// </summary>
	private void theSecondStep () {
        fuseItem1.resetData();
        fuseItem2.resetData();
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongwu_baofa", "effects/petMount"), loadBaoEffectComplete, null);	
		this.playingEffect = false;
	}

	private void loadFuseEffectComplete (LoadParam param) {
		if (fuseEffectAni != null) {
			Destroy(fuseEffectAni);
		}
		if (fuse1EffectAni != null) {
			Destroy(fuse1EffectAni);
		}
		fuseEffectAni = Instantiate(param.assetbundle.Load("GUI_chongwu_xishou", typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
		fuse1EffectAni = Instantiate(param.assetbundle.Load("GUI_chongwu_xishou", typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
		fuseEffectAni.transform.parent = transform;
		fuseEffectAni.transform.localScale = new Vector3(1, 1, 1);
		fuseEffectAni.transform.localPosition = new Vector3(95, -78, -20);
		fuseEffectAni.transform.eulerAngles = new Vector3(90, 0, 0);
		EffectUitl.resetShader(fuseEffectAni.transform);
		fuse1EffectAni.transform.parent = transform;
		fuse1EffectAni.transform.localScale = new Vector3(1, 1, 1);
		fuse1EffectAni.transform.localPosition = new Vector3(275, -78, -20);
		fuse1EffectAni.transform.eulerAngles = new Vector3(90, 0, 0);
		EffectUitl.resetShader(fuse1EffectAni.transform);

		playingEffect = true;
		// Runs theSecondStep once, 30 frames later; dispose removes this callback so it cannot
		// fire after teardown.
		FrameTimerManager.getInstance().add(30, 1, theSecondStep);
		// The bundle is released right after its prefab has been instantiated.
		LoadManager.getInstance().removeResource(param.url);
	}

	private void loadBaoEffectComplete (LoadParam param) {
		if (baoEffectAni != null) {
			Destroy(baoEffectAni);
		}

		baoEffectAni = Instantiate(param.assetbundle.Load("GUI_chongwu_baofa", typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
		baoEffectAni.transform.parent = transform;
		baoEffectAni.transform.localScale = new Vector3(1, 1, 1);
		baoEffectAni.transform.localPosition = new Vector3(458, -78, -20);
		baoEffectAni.transform.eulerAngles = new Vector3(90, 0, 0);
		EffectUitl.resetShader(baoEffectAni.transform);
		// The burst effect is paired with the "pet_merge" sound.
		AudioManager.play("pet_merge");

		LoadManager.getInstance().removeResource(param.url);
	}
	
	/// <summary>
	/// 加载融合飘动效果
	/// </summary>
	private void loadRongHeMotionEffectComplete(LoadParam param){
		//融合飘动效果
		
		rongHeEffectMotionGo = Instantiate(param.assetbundle.Load("GUI_rongHeMotion", typeof(GameObject))) as GameObject;
		// The motion effect is parented under the fuse button, so it moves with it.
		rongHeEffectMotionGo.transform.parent = fuseBtn.transform;
		rongHeEffectMotionGo.transform.localScale = Vector3.one;
		rongHeEffectMotionGo.transform.localPosition = Vector3.zero;
		rongHeEffectMotionGo.transform.eulerAngles = Vector3.zero;
		
		
		GameObject rongHeMoverObj = null;
		
		// Movers are attached here only if the mover prefab loaded first; otherwise
		// loadrongHeMoverEffectComplete attaches them.
		if(!isCreateRongHeMovers && rongHeMoverEffectGo !=null){
			//挂载图标
			isCreateRongHeMovers = true;
			
			
			for(int i=0; i<10; i++){
				// The group name comes from "move"+i+"1_"+(i+1)+"0", so i = 0 gives "move01_10"
				// and i = 9 gives "move91_100". Each group starts hidden, and each of its children
				// "m0" to "m9" gets one mover copy.
				string path="move"+i+"1_"+(i+1)+"0";
				
				Transform lightTra = rongHeEffectMotionGo.transform.Find(path);
				
				if(lightTra!=null){
					lightTra.gameObject.SetActive(false);
					for(int j=0; j<10; j++){
						
						Transform parTra =lightTra.Find("m"+j);
						rongHeMoverObj = Instantiate(rongHeMoverEffectGo) as GameObject;
						rongHeMoverObj.transform.parent = parTra;
						rongHeMoverObj.transform.localScale=Vector3.one;
						rongHeMoverObj.transform.localPosition=Vector3.zero;
						rongHeMoverObj.transform.eulerAngles = new Vector3(90,0,0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 延时隐藏 融合飘动图标
	/// </summary>
	private void delayStopRongHeMover(){
		// Invoked by name 1.5 s after lightUpRongHeMovers.
		if(rongHeEffectMotionGo!=null)
			rongHeEffectMotionGo.SetActive(false);
	}
	
	
	/// <summary>
	/// 融合动画 index 控制要开启制定的缩放播放
	/// </summary>
	/// <param name="index">Index.</param>
	private void lightUpRongHeMovers(int index){
		//或者图标并开启特效
		if(rongHeEffectMotionGo == null) return;
		
		// Out-of-range indices are clamped, so any progress still lights exactly one of the ten
		// groups.
		if(index <0 ) index = 0;
		if(index >9 ) index = 9;
		
		for(int i=0; i<10; i++){
			string path="move"+i+"1_"+(i+1)+"0";
			
			Transform lightTra = rongHeEffectMotionGo.transform.Find(path);
			
			// Only the chosen group stays active, so one group plays at a time.
			if(i == index)
				lightTra.gameObject.SetActive(true);
			else
				lightTra.gameObject.SetActive(false);
		}
		
		rongHeEffectMotionGo.SetActive(true);
		Invoke("delayStopRongHeMover",1.5f);
	}
	
	
	/// <summary>
	/// 加载飘动特效图标资源
	/// </summary>
	private void loadrongHeMoverEffectComplete(LoadParam param){
		rongHeMoverEffectGo = param.assetbundle.Load("GUI_rongHeMover", typeof(GameObject));
		
		GameObject rongHeMoverObj = null;
		
		// Mirrors the attach loop in loadRongHeMotionEffectComplete and runs only if the motion
		// effect loaded first.
		if(!isCreateRongHeMovers && rongHeEffectMotionGo !=null){
			//挂载图标
			isCreateRongHeMovers = true;
			
			
			for(int i=0; i<10; i++){
				string path="move"+i+"1_"+(i+1)+"0";
				
				Transform lightTra = rongHeEffectMotionGo.transform.Find(path);
				
				if(lightTra!=null){
					lightTra.gameObject.SetActive(false);
					for(int j=0; j<10; j++){
						
						Transform parTra =lightTra.Find("m"+j);
						rongHeMoverObj = Instantiate(rongHeMoverEffectGo) as GameObject;
						rongHeMoverObj.transform.parent = parTra;
						rongHeMoverObj.transform.localScale=Vector3.one;
						rongHeMoverObj.transform.localPosition=Vector3.zero;
						rongHeMoverObj.transform.eulerAngles = new Vector3(90,0,0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 加载融合特效
	/// </summary>
	private void loadRongHeEffectComplete(LoadParam param){
		//融合特效
		
		rongHeEffectGo = Instantiate(param.assetbundle.Load("GUI_rongHe", typeof(GameObject))) as GameObject;
		rongHeEffectGo.transform.parent = fuseBtn.transform;
		rongHeEffectGo.transform.localScale = Vector3.one;
		rongHeEffectGo.transform.localPosition = Vector3.zero;
		rongHeEffectGo.transform.eulerAngles = new Vector3(90,0,0);
		// Starts hidden; ConfirmFuse shows it, and delayStopEffects hides it again.
		rongHeEffectGo.SetActive(false);
	}
	
	/// <summary>
	/// 进度滚动
	/// </summary>
	private void progressLoadingUpComplete(LoadParam param){
		//晶体进度滚动
		
		progressLoadingUpGo = Instantiate(param.assetbundle.Load("GUI_VIP_loadingUp", typeof(GameObject))) as GameObject;
		progressLoadingUpGo.transform.parent = growUpProgress.transform;
		progressLoadingUpGo.transform.localScale = Vector3.one;
		progressLoadingUpGo.transform.eulerAngles=new Vector3(45,180,180);
		
		// Stays hidden until setData positions it along the bar.
		progressLoadingUpGo.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// 加载成长特效
	/// </summary>
	private void loadChengZhangComplete(LoadParam param){
		chengzhangEffectGo = Instantiate(param.assetbundle.Load("GUI_CW_chengZhang", typeof(GameObject))) as GameObject;
		chengzhangEffectGo.transform.parent = growUpProgress.transform;
		chengzhangEffectGo.transform.localScale = Vector3.one;
		chengzhangEffectGo.transform.eulerAngles=new Vector3(45,180,180);
		// Sits near the middle of the 600-wide bar and stays hidden until ConfirmFuse.
		chengzhangEffectGo.transform.localPosition=new Vector3(295,0,0);
		chengzhangEffectGo.SetActive(false);
	}


	/// <summary>
	/// 延迟隐藏特效图
	/// </summary>
	private void delayStopEffects(){
		if(chengzhangEffectGo!=null)
			chengzhangEffectGo.SetActive(false);

		if(rongHeEffectGo!=null)
			rongHeEffectGo.SetActive(false);
	}
	
	public void resetFuseData(){
        fuseBtn.setEnable(false);

		// The bar is cleared only when slot 1 is empty, so a remaining main pet keeps its progress
		// shown.
		if (!fuseItem1.isHaveValue) {
			this.growUpProgress.setMax(0);
			this.growUpProgress.setValue(0);
			this.growUpProgress.setText(""); 
		}
	}
	/// <summary>
	/// 第一个物品中晶体进度是否显示
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void SetEffectActive(bool isShow){
		if (progressLoadingUpGo != null) {
			// Showing depends on isShowEffect, while hiding always applies.
			if(isShow){
				progressLoadingUpGo.gameObject.SetActive(isShowEffect);		
			}else{
				progressLoadingUpGo.gameObject.SetActive(false);			
			}
		}
	}

	/// <summary>
	/// 把宠物信息放入物品中
	/// </summary>
	/// <param name="vo">Vo.</param>
	public void setData (PetDetailInfoVO vo) {
		if (fuseItem1 == null || fuseItem2 == null)
			return ;

		// The cases, in order: both slots full raises an alert unless an animation is playing;
		// picking slot 1's pet again clears slot 1 and the bar; picking slot 2's pet raises an
		// alert; otherwise the pet fills the first empty slot.
		if (fuseItem1.isHaveValue && fuseItem2.isHaveValue) {
			if(!playingEffect)
			OperateAlert.getInstance().show(LanUtil.getValue("105489"));
		} else if (fuseItem1.isHaveValue && vo.petID == fuseItem1.currentVO.petID) {
			fuseItem1.resetData();
			fuseBtn.setEnable(false);
			this.growUpProgress.setMax(0);
			this.growUpProgress.setValue(0);
			this.growUpProgress.setText("");
		} else if (fuseItem2.isHaveValue && vo.petID == fuseItem2.currentVO.petID) {
			OperateAlert.getInstance().show(LanUtil.getValue("105491"));
		} else {

			if (!fuseItem1.isHaveValue) {//检测是否要放在宠物1中
				fuseItem1.setData(vo);
				this.growUpProgress.setMax(vo.total_value);
				this.growUpProgress.setValue(vo.conbine_value);
				this.growUpProgress.setText(vo.conbine_value + "/" + vo.total_value);

				// The crystal appears only for nonzero progress and uses the same x mapping as
				// SetProgressData.
				if(progressLoadingUpGo!=null&&vo.total_value!=0&&vo.conbine_value!=0){
					isShowEffect=true;
					progressLoadingUpGo.gameObject.SetActive(true);
					progressLoadingUpGo.transform.localPosition=new Vector3(3+1f*vo.conbine_value/vo.total_value*(growUpProgress.bg.width-7),0,0);
				}
			} else {//检测是否要放在宠物2中
                if (isPetImageItemClicked) {
                    // Pets with actionState 1 or is_guard 1 are refused with an alert and leave
                    // slot 2 empty.
                    if (vo.actionState == 1) {
                        OperateAlert.getInstance().show(LanUtil.getValue(110802));
                        return;
                    }
                    if (vo.is_guard == 1) {
                        OperateAlert.getInstance().show(LanUtil.getValue(110803));
                        return;
                    }
                    fuseItem2.setData(vo);
                }
			}

			// After any placement, the button is enabled only if both slots are now filled.
			if (fuseItem1.isHaveValue && fuseItem2.isHaveValue) {
                fuseBtn.setEnable(true);
						
				Hashtable param = new Hashtable();
				param.Add("combine_flag",0);
				//强化宠物
				param.Add("main_beast",fuseItem1.currentVO.petID);
				//食物宠
				param.Add("sub_beast",fuseItem2.currentVO.petID);

                CheckNewbie();
			}else{
                fuseBtn.setEnable(false);
			}
		}
	}

    private void CheckNewbie() {
        if (NewBieUtil.IsGuiding()) {
            // During a running newbie guide, the guide is pointed at the fuse button.
            NewBieUtil.ShowGuiding(fuseBtn, NewBieUtil.GuideOver);
        }
    }
	/// <summary>
	/// Called each time the panel is shown: it destroys leftover animation effects, clears the
	/// slots and bar, builds the UI on the first call, then requests "sGetPetInfo" for the first
	/// pet found with action_state 1. No request is sent if there is no such pet or the dictionary
	/// is null.
	/// </summary>
	public void init () {
		if (fuseEffectAni != null) {
			Destroy(fuseEffectAni);
		}
		if (fuse1EffectAni != null) {
			Destroy(fuse1EffectAni);
		}
		if (baoEffectAni != null) {
			Destroy(baoEffectAni);
		}

		// On the first call the slots do not exist yet, so the reset is skipped.
		if (fuseItem1 != null) {
			fuseItem1.resetData();
			fuseItem2.resetData();

			if (growUpProgress != null) {
				this.growUpProgress.setMax(0);
				this.growUpProgress.setValue(0);
				this.growUpProgress.setText("");
			}
		}

		if (!isCreate) {
			createUI();
		}
		this.resetFuseData();
		
		
		long fightingPet = 0;
		if(MountAndPetDataCenter._petDetailInfoDic == null) return;
		foreach(Proto.ProtoBaseBeastInfo temp in MountAndPetDataCenter._petDetailInfoDic.Values)
		{
			if(temp.action_state == 1)
			{
				fightingPet = temp.beast_id;
				break;
			}
		}
		if(fightingPet != 0)
		{
			MountAndPetDataCenter.currentSelectPet = fightingPet;
			AppFacade.getInstance().SendNotification("sGetPetInfo");
		}
	}
	
	public void EnableEffect(bool isShow){
	}
	
	public void dispose () {
		instance = null;
		// Cancels any pending theSecondStep before the objects it touches are destroyed.
		FrameTimerManager.getInstance().remove(theSecondStep);
        if (NewBieUtil.IsGuiding("PetFuse")) NewBieUtil.GuideOver();
		if (fuseItem1 != null) {
			fuseItem1.dispose();
			fuseItem2.dispose();
		}

		if (baoEffectAni) {
			baoEffectAni.SetActive(false);
		}
		if (fuse1EffectAni) {
			fuse1EffectAni.SetActive(false);
			fuseEffectAni.SetActive(false);
		}
		
		
		// Releases every resource URL loaded by createUI and playEffect, using the same ModelPath
		// arguments.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongwu_xishou", "effects/petMount"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongwu_baofa", "effects/petMount"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_rongHe", "effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_rongHeMotion", "effects/petMount"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_VIP_loadingUp", "effects/vip"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_CW_chengZhang", "effects/petMount"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_rongHeMover", "effects/petMount"));
		
		if (fuseEffectAni != null) {
			Destroy(fuseEffectAni);
			fuseEffectAni = null;
		}
		if (fuse1EffectAni != null) {
			Destroy(fuse1EffectAni);
			fuse1EffectAni = null;
		}
		if (baoEffectAni != null) {
			Destroy(baoEffectAni);
			baoEffectAni = null;
		}
		
		if (rongHeEffectMotionGo != null) {
			Destroy(rongHeEffectMotionGo);
			rongHeEffectMotionGo = null;
		}
		
		if (chengzhangEffectGo != null) {
			Destroy(chengzhangEffectGo);
			chengzhangEffectGo = null;
		}
		
		if (progressLoadingUpGo != null) {
			Destroy(progressLoadingUpGo);
			progressLoadingUpGo = null;
		}
		
		if (rongHeEffectGo != null) {
			Destroy(rongHeEffectGo);
			rongHeEffectGo = null;
		}

        if (fuseBtn != null) {
            fuseBtn.dispose();
            fuseBtn = null;
        }
	}

	public bool isCreated () {
		// Returns true even before createUI has run.
		return true;
	}

	public string getTitle () {
		return LanUtil.getValue("105423");
	}

	public string getEnglishTitle () {
		return "PetFuse";
	}
}
