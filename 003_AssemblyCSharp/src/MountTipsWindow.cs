/*
 * A pop-up tip window that shows a mount's name, a text for its next step, and a 3D preview model
 * with attached effects. ShowPetTipsWindow reads the mount config and derives the step and the
 * model id from the shape string. It then starts an asynchronous model load, whose callback loads
 * each configured effect and attaches it under a bone of the model. Created effects are kept in a
 * list so destroy can remove them, and the mount panel's own effects are hidden while the tip is
 * open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Ionic.Zlib;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;


	public class MountTipsWindow : Window {
		public enum Order
		{
			SecondOrder =2,
			ThirdOrder = 3
		}
	#region 成员
	private List<GameObject>	effect_list = new List<GameObject>();
	/// <summary>
	/// Lazily created singleton: getInstance builds a new GameObject with this component the first
	/// time it is called.
	/// </summary>
	private static MountTipsWindow instance = null; //实例
	private UILabel lbl_mountName; //坐骑名称
	private UILabel lbl_descMount;//坐骑升级描述
	private UISprite sp_bg;		//背景
	private GameObject MountModel;//模型
	private List<object> MountEffect;//特效
	private string str_Step;//阶级第几阶
	private string mountId;//坐骑ID 
	private string str_mountName;//坐骑名称
	private string str_descMount;//坐骑升级描述

	Dictionary<string, object> config;
	#endregion
	public static MountTipsWindow getInstance(){
		if (instance == null){ 
			GameObject go = new GameObject();
			instance = go.AddComponent<MountTipsWindow>();
			go.name = "MountTipsWindow";
		}
		return instance;
	}
	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		// This runs after the base late start, so it overrides wherever the base placed the close
		// button.
		btnClose.transform.localPosition=new Vector3(355,200,-500);
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		init ();
	}
	//初始化界面
	void init(){
		//背景 
		gameObject.transform.localScale=Vector3.one;
		sp_bg=UICreate.createUISprite(gameObject,"defaultBaseboard1" ,0,0,null,null,0);
		sp_bg.transform.localPosition=new Vector3(55,0,-500);
		sp_bg.SetDimensions(600,470);
		sp_bg.depth=1;
		//坐骑名称label
		lbl_mountName =UICreate.createLabel (gameObject ,"label" , 0, 0,100, 30, 20);
		lbl_mountName.transform.localPosition=new Vector3 (-105,210,-500);
		lbl_mountName.name="mountName";
		lbl_mountName.depth=3;
		//关闭按钮
		btnClose.onClick+=Recovery;
		eo.gameObject .SetActive (false);
		//升阶描述label
		lbl_descMount =UICreate.createLabel (gameObject ,"label" , 0, 0,100, 30, 20);
		lbl_descMount.transform.localPosition=new Vector3 (5,210,-500);
		lbl_descMount.name="descMount";
		lbl_descMount.depth=3;
		//赋值
		lbl_mountName.text=str_mountName;
		lbl_descMount.text=str_descMount;
		// The panel's effects are hidden while the tip is open, and Recovery shows them again when
		// the close button is clicked.
		if(MountPanel.instance ){
			MountPanel.instance.ShowEffect(false);
		}
	}
	//关闭窗口
	void Recovery(GameObject obj){
		if(MountPanel.instance ){
			MountPanel.instance.ShowEffect(true);
		}
	}
	//初始化数据
	public void ShowPetTipsWindow(string shape,int order){
		show ();
		config = MountEvolutionConfig.getConfig();
		this.str_mountName = JsonUtil.getString (config, shape + ".name");
		// The step is the two characters that sit four from the end of the shape, so "x0512" gives
		// "05"; the next line strips a leading zero, so "05" becomes "5".
		str_Step=shape.Substring(shape.Length-4,2);
		if(str_Step.Substring(0,1)=="0")
			str_Step=str_Step.Substring(str_Step.Length-1,1);
		// Only orders 2 and 3 set a new mountId and description; any other value keeps whatever
		// the previous call left in those fields.
		switch ((Order)order) {
		case Order.SecondOrder:
			// The model id is the shape with its last character replaced by the order digit, so
			// "x0512" becomes "x0512"[..4] + "2" = "x0512" again, and order 3 gives "x0513".
			mountId=shape.Substring (0, shape.Length - 1) + "2";
			str_descMount=string.Format(LanUtil.getValue(104933),str_Step);
			break;
		case Order.ThirdOrder:
			mountId=shape.Substring (0, shape.Length - 1) + "3";
			str_descMount=string.Format(LanUtil.getValue(104934),str_Step);
			break;
		default :
			break;
		}
		// The labels exist only after init has run; if they are still missing, init copies these
		// strings in when it builds them.
		if(lbl_mountName != null){
			lbl_mountName.text=str_mountName;
			lbl_descMount.text=str_descMount;
		}
		LoadManager.getInstance().LoadSceneUnity3d( UrlManager.ModelPath(mountId,"mounts"), new LoadRequest . DownCompleteDelegate (LoadMountComplete),null,null,null,2);
	}
	private void LoadMountComplete(LoadParam param){
		if(MountModel != null){
			UnityEngine.Object.Destroy(MountModel);
			MountModel = null;
		}
		// The bundle's asset is looked up by mountId, so the field must not change while a load is
		// pending. Any previous model is destroyed first, so only one preview exists at a time.
		MountModel = GameObject.Instantiate(param.assetbundle.Load( mountId, typeof(GameObject) )) as GameObject;
		MountModel.transform.parent = gameObject.transform;
		if(mountId=="600000903"|| mountId=="600000902")
		MountModel.transform.localPosition = new Vector3(85,-180,-700);
		else
		MountModel.transform.localPosition = new Vector3(65,-155,-700);
		// Rotation and scale come from the config entries keyed by mountId, for example
		// "<mountId>.angleX" and "<mountId>.scaleX".
		MountModel.transform.localEulerAngles = new Vector3(JsonUtil.getFloat(config,mountId + ".angleX"),JsonUtil.getFloat(config,mountId + ".angleY"),JsonUtil.getFloat(config,mountId + ".angleZ"));
		MountModel.transform.localScale = new Vector3(JsonUtil.getFloat(config,mountId + ".scaleX"),JsonUtil.getFloat(config,mountId + ".scaleY"),JsonUtil.getFloat(config,mountId + ".scaleZ"));

		loadMountEffect();
	}
	private void loadMountEffect(){
		// Each mountPoint entry is a list whose element 0 is the attach point and whose element 1
		// is the effect name; entries with an empty name are skipped.
		MountEffect = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), mountId + ".mountPoint") as List<object>;
		if(MountEffect != null){

			int len = MountEffect.Count;
			List<object> temp;
			string effectName;
			string effectPath;
			for(int i=0;i<len;i++){
				temp = MountEffect[i] as List<object>;
				effectName = temp[1].ToString();
				if(effectName != ""){
					Dictionary<string,string> openData = new Dictionary<string, string>();
					openData["effectName"] = string.Format("GUI_ZQ_{0}",effectName);
					openData["effectPoint"] = temp[0].ToString();
					effectPath = UrlManager.ModelPath(string.Format("GUI_ZQ_{0}",effectName),"mounts/effects");
					
					// Each effect loads on its own, so its name and attach point travel in
					// openData as the custom parameter for the callback.
					LoadManager.getInstance().LoadSceneUnity3d( effectPath, new LoadRequest . DownCompleteDelegate (loadMountEffectComplete),openData,null,null,2);
				}
			}
		}
	}
	private void loadMountEffectComplete(LoadParam param){
		Dictionary<string,string> openData = param.customParam as Dictionary<string,string>;
		string effectPoint = openData["effectPoint"];
		string effectName = openData["effectName"];
		Transform p;
		// An empty attach point means the model root, "rootLayer" means the "root_renwu/" child,
		// and any other value is a child found under "root_renwu/".
		if(effectPoint == ""){
			p = MountModel.transform;
		}else if(effectPoint == "rootLayer"){
			p = MountModel.transform.Find("root_renwu/");
		}else{
			p = MountModel.transform.Find("root_renwu/" + effectPoint);
		}
		// A missing attach point is logged and the effect is skipped, with nothing added to
		// effect_list.
		if(p == null){
			Debug.Log("找到不坐骑特效挂点："+effectPoint);
			return;
		}
		GameObject effectObject = GameObject.Instantiate(param.assetbundle.Load(effectName,typeof(GameObject)) as GameObject) as GameObject;
		effectObject.name = effectName;
		effectObject.transform.parent = p;
		effectObject.transform.localScale = Vector3.one;
		effectObject.transform.localPosition = Vector3.zero;
		effectObject.transform.localRotation = new Quaternion(0,0,0,0);
		// The effect is recorded here so destroy can remove it later.
		effect_list.Add( effectObject);
		EffectUitl.resetShader(effectObject.transform);
	}



	
	
	//销毁
	public override void destroy ()
	{
		// Effects are destroyed individually because they hang under model bones and are tracked
		// only in this list.
		for(int i=0;i<effect_list.Count;i++)
		{
			UnityEngine.GameObject.Destroy(effect_list[i]);
		}
		effect_list.Clear();
		effect_list = null;
		if(MountModel != null){
			MountModel = null;
			UnityEngine.Object.Destroy(MountModel);
		}
		str_Step = "";
		str_mountName = "";
		base.destroy ();
	}
}
