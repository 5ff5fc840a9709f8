/*
 * Shows a popup that previews three tiers of one talisman model side by side, each with an effect
 * attached at a named point. A caller gets the singleton through GetInstance and must call
 * ShowPanel before the panel starts, because ShowPanel sets the model id, the three source ids and
 * the scale that InitUI and the loaders read. InitUI builds the frame and three parent objects,
 * then a coroutine requests the three model bundles. Each model callback instantiates its model
 * and requests its effect bundle, and that effect's callback attaches the effect and records its
 * load parameters. Closing runs dispose, which releases the requested bundles, destroys the models
 * and the panel, and re-activates the object passed to ShowPanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TalismanViewPanel : BasePanel {

	/// <summary>
	/// Single panel handed out by GetInstance.
	/// </summary>
	private static TalismanViewPanel instance;
	
	private UISprite panelBg;
	private UISprite titleBg;
	private UILabel titlelabel;
	private Button btnClose;
	private UISprite modelBg;
	private UISprite rankTitleBg;
	private UILabel rankTitle;

	private List<string> modelUrl;
	/// <summary>
	/// Talisman id from ShowPanel, which picks the config keys, the parent positions and the scale;
	/// only ids 1 and 2 get positions and scales in this class.
	/// </summary>
	private int modelId = 0;
	private string srcId1;
	private string srcId2;
	private string srcId3;
	private GameObject model1;
	private GameObject model2;
	private GameObject model3;
	private int scale;
	/// <summary>
	/// Object passed to ShowPanel; dispose sets it active again when the panel closes.
	/// </summary>
	private GameObject behindModel;

	/// <summary>
	/// Three parents, one per tier, filled in InitUI; indexes 0, 1 and 2 receive model1, model2 and
	/// model3.
	/// </summary>
	private List<GameObject> parentList;

	/// <summary>
	/// Load parameters of each effect bundle, stored only once that effect has finished loading;
	/// dispose reads their customParam to release the effect bundle and skips any that is still
	/// null.
	/// </summary>
	private LoadParam Res_model1;
	private LoadParam Res_model2;
	private LoadParam Res_model3;
	protected override void OnStart ()
	{
		base.OnStart ();
		gameObject.name = "TalismanViewPanel";
		setLocation(0, 0 , -250);
		parentList = new List<GameObject>();
		InitUI ();
	}


	private void InitUI(){
		panelBg = UICreate.createUISprite (gameObject, "defaultBaseboard7", 36, -11, null, null, 0);
		panelBg.SetDimensions(732, 440);
		panelBg.name = "panelBg";
		panelBg.depth = 0;

		titleBg = UICreate.createUISprite (gameObject, "titleBg2", 40, 180, null, null, 0);
		titleBg.SetDimensions (420, 40);
		titleBg.name = "titleBg";
		titleBg.depth = 1;

		titlelabel = UICreate.createLabel (gameObject, LanUtil.getValue ("108417"), -25, 177, 100, 30, 20);
		titlelabel.name = "titlelabel";
		titlelabel.fontSize = 30;
		titlelabel.depth = 2;

		btnClose = UICreate.createButton (gameObject, "", 398, 172, 84, 128, 24);
		btnClose.name = "closeButton";
		btnClose.styleName = "closeButton";
		btnClose.setDepth (5);
		btnClose.setColliderSize (60, 60);
		btnClose.setColliderCenter (-12, 35);

		UIEventListener listener = UIEventListener.Get(btnClose.gameObject);
		listener.onClick = onClose;

		modelBg = UICreate.createUISprite (gameObject, "defaultBaseboard2", 35, -31, null, null, 0);
		modelBg.SetDimensions(702, 374);
		modelBg.name = "modelBg";
		modelBg.depth = 1;

		rankTitleBg = UICreate.createUISprite (gameObject, "titleBg2", 35, 130, null, null, 0);
		rankTitleBg.SetDimensions (630, 35);
		rankTitleBg.name = "rankTitleBg";
		rankTitleBg.depth = 2;

		rankTitle = UICreate.createColorLabel (gameObject, LanUtil.getValue ("108418"), -250, 127, 100, 30, 20);
		rankTitle.name = "rankTitle";
		rankTitle.fontSize = 24;
		rankTitle.effectStyle = UILabel.Effect.Outline;
		rankTitle.depth = 3;

		rankTitle = UICreate.createColorLabel (gameObject, LanUtil.getValue ("108419"), 0, 127, 100, 30, 20);
		rankTitle.name = "rankTitle2";
		rankTitle.fontSize = 24;
		rankTitle.effectStyle = UILabel.Effect.Outline;
		rankTitle.depth = 3;
		
		rankTitle = UICreate.createColorLabel (gameObject, LanUtil.getValue ("108420"), 230, 127, 100, 30, 20);
		rankTitle.name = "rankTitle3";
		rankTitle.fontSize = 24;
		rankTitle.effectStyle = UILabel.Effect.Outline;
		rankTitle.depth = 3;

		modelBg = UICreate.createUISprite (gameObject, "defaultBaseboard3", 35, -50, null, null, 0);
		modelBg.SetDimensions(685, 315);
		modelBg.name = "modelBg2";
		modelBg.depth = 2;

		// Positions depend on modelId, so ShowPanel must have run before this. For id 1 the
		// parents sit at x = -430, -200, 30 on y -742; for id 2 at x = -350, -100, 150 on y -450;
		// other ids leave them at the origin.
		for(int i=0;i<3;i++){
			GameObject theParent = UICreate.createGameObject(gameObject,0,0,0);
			if(modelId == 1)theParent.transform.localPosition = new Vector3(-430 + i*230,-742,-100);
			else if(modelId == 2)theParent.transform.localPosition = new Vector3(-350+i*250,-450,-100);
			theParent.name = "model_"+i;
			// Gives each tier parent its own NGUI panel under the popup.
			theParent.AddComponent<UIPanel>();
			parentList.Add(theParent);
		}


		// Loading starts only after parentList holds all three parents, because the model
		// callbacks index into it.
		StartCoroutine (setData());
	}

	/// <summary>
	/// Requests the three model bundles, waiting one frame between requests; each result arrives in
	/// its own callback, LoadModel1 to LoadModel3.
	/// </summary>
	private IEnumerator setData(){
		LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(srcId1,"roles"),new LoadRequest.DownCompleteDelegate (LoadModel1));
		yield return 1;
		LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(srcId2,"roles"),new LoadRequest.DownCompleteDelegate (LoadModel2));
		yield return 1;
		LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(srcId3,"roles"),new LoadRequest.DownCompleteDelegate (LoadModel3));

	}

	/// <summary>
	/// Stores the id and the object to restore, then reads the three tier source ids from the
	/// talisman config, for id 1 under keys such as "1.srcId.3", "1.srcId.5" and "1.srcId.7".
	/// </summary>
	public void ShowPanel(int id,GameObject obj){
		this.modelId = id;
		behindModel = obj;
		srcId1 = JsonUtil.getString (TalismanData.getConfig (), modelId+".srcId.3");
		srcId2 = JsonUtil.getString (TalismanData.getConfig (), modelId+".srcId.5");
		srcId3 = JsonUtil.getString (TalismanData.getConfig (), modelId+".srcId.7");

		// Id 1 scales models by 5 and id 2 by 3; any other id leaves scale at its default of 0.
		if(modelId == 1)scale = 5;
		else if(modelId == 2)scale = 3;
	}

	/// <summary>
	/// Handles the third tier, config tier 7: instantiates the asset named srcId3 under parent 2,
	/// scales it, then requests its effect bundle. The effect name, "GUI_" plus the config value at
	/// effect.7.1, is passed as the custom parameter so the effect callback loads the asset by that
	/// name and dispose can release the same path.
	/// </summary>
	private void LoadModel3(LoadParam param)
	{
		model3 = Instantiate (param.assetbundle.Load (srcId3, typeof(GameObject))) as GameObject;
		model3.transform.parent = parentList[2].transform;
		// Keeps the Animator updating even when Unity treats the model as not visible.
		model3.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
		model3.transform.localScale = Vector3.one * scale;
		model3.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model3.transform); 
		string model_url = "GUI_" + JsonUtil.getString (TalismanData.getConfig (),modelId+".effect.7.1");
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (model_url,"effects/talismanEffect"), new LoadRequest.DownCompleteDelegate (InitModelEffectComplete3), model_url);
	}
	
	/// <summary>
	/// Attaches the tier-7 effect under the child of model3 named by effect.7.0 and zeroes its
	/// local transform so it sits on that point; model3 already exists because this load is only
	/// requested from LoadModel3.
	/// </summary>
	private void InitModelEffectComplete3(LoadParam param)
	{
		string attachpoint = JsonUtil.getString (TalismanData.getConfig (), modelId+".effect.7.0");
		GameObject model = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
		model.transform.parent = model3.transform.FindChild (attachpoint);
		model.transform.localScale = Vector3.one;
		model.transform.localEulerAngles = Vector3.zero;
		model.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model.transform); 
		// Saving the param marks this effect bundle for release in dispose.
		Res_model3 = param;
	}

	/// <summary>
	/// Same steps as LoadModel3 for the second tier, config tier 5, using parent 1 and the effect.5
	/// keys.
	/// </summary>
	private void LoadModel2(LoadParam param)
	{
		model2 = Instantiate (param.assetbundle.Load (srcId2, typeof(GameObject))) as GameObject;
		model2.transform.parent = parentList[1].transform;
		model2.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
		model2.transform.localScale = Vector3.one * scale;
		model2.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model2.transform); 
		string model_url = "GUI_" + JsonUtil.getString (TalismanData.getConfig (),modelId+".effect.5.1");
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (model_url,"effects/talismanEffect"), new LoadRequest.DownCompleteDelegate (InitModelEffectComplete2), model_url);
	}
	
	/// <summary>
	/// Attaches the tier-5 effect under the child of model2 named by effect.5.0, as
	/// InitModelEffectComplete3 does for model3.
	/// </summary>
	private void InitModelEffectComplete2(LoadParam param)
	{
		string attachpoint = JsonUtil.getString (TalismanData.getConfig (), modelId+".effect.5.0");
		GameObject model = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
		model.transform.parent = model2.transform.FindChild (attachpoint);
		model.transform.localScale = Vector3.one;
		model.transform.localEulerAngles = Vector3.zero;
		model.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model.transform); 
		Res_model2 = param;
	}
	
	/// <summary>
	/// Same steps for the first tier, config tier 3, using parent 0 and the effect.3 keys.
	/// </summary>
	private void LoadModel1(LoadParam param)
	{
		model1 = Instantiate (param.assetbundle.Load (srcId1, typeof(GameObject))) as GameObject;
		model1.transform.parent = parentList[0].transform;
		model1.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
		model1.transform.localScale = Vector3.one * scale;
		model1.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model1.transform); 
		string model_url = "GUI_" + JsonUtil.getString (TalismanData.getConfig (),modelId+".effect.3.1");
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (model_url,"effects/talismanEffect"), new LoadRequest.DownCompleteDelegate (InitModelEffectComplete1), model_url);
	}

	/// <summary>
	/// Attaches the tier-3 effect under the child of model1 named by effect.3.0.
	/// </summary>
	private void InitModelEffectComplete1(LoadParam param)
	{
		string attachpoint = JsonUtil.getString (TalismanData.getConfig (), modelId+".effect.3.0");
		GameObject model = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof(GameObject))) as GameObject;
		model.transform.parent = model1.transform.FindChild (attachpoint);
		model.transform.localScale = Vector3.one;
		model.transform.localEulerAngles = Vector3.zero;
		model.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader (model.transform); 
		Res_model1 = param;
	}

	/// <summary>
	/// Creates the panel lazily under the window UI root. After dispose destroys it, Unity's
	/// overloaded null check makes the stored reference compare equal to null, so the next call
	/// builds a fresh panel.
	/// </summary>
	public static TalismanViewPanel GetInstance()
	{
		if(TalismanViewPanel.instance == null)
		{
			TalismanViewPanel.instance = NGUITools.AddChild<TalismanViewPanel>(DataUtils.getWindowUIGo);
			TalismanViewPanel.instance.name = "TalismanViewPanel";
			TalismanViewPanel.instance.transform.localScale = Vector3.one;
			TalismanViewPanel.instance.transform.localPosition = Vector3.zero;
			
			// Adds its own UIPanel with a depth from PopupUtil and a box collider sized to the
			// full screen.
			UIPanel _panel = TalismanViewPanel.instance.gameObject.AddComponent<UIPanel>();
			_panel.depth = PopupUtil.getNewDepth ();
			BoxCollider collider = TalismanViewPanel.instance.gameObject.AddComponent<BoxCollider> ();
			collider.center = Vector3.zero;
			collider.size = new Vector3 (MainWinUtil.fullScreenWidth, MainWinUtil.fullScreenHeight);
		}
		return TalismanViewPanel.instance;
	}


	private void onClose(GameObject go)
	{
		dispose ();
	}
	

	/// <summary>
	/// Runs base cleanup and re-activates the object given to ShowPanel. It then releases the three
	/// model bundles by the same paths setData requested and each effect bundle whose load
	/// finished. Last it destroys the three models and the panel's own GameObject.
	/// </summary>
	public override void dispose ()
	{
		base.dispose ();
		if(behindModel)behindModel.gameObject.SetActive (true);
		StopCoroutine ("setData");
		LoadManager.getInstance().removeResource (UrlManager.ModelPath(srcId1,"roles"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath(srcId2,"roles"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath(srcId3,"roles"));
		// An effect still loading at close has no Res_model param recorded, so its bundle is not
		// released here.
		if(Res_model1 != null) LoadManager.getInstance().removeResource (UrlManager.ModelPath(Res_model1.customParam.ToString (), "effects/talismanEffect"));
		if(Res_model2 != null) LoadManager.getInstance().removeResource (UrlManager.ModelPath(Res_model2.customParam.ToString (), "effects/talismanEffect"));
		if(Res_model3 != null) LoadManager.getInstance().removeResource (UrlManager.ModelPath(Res_model3.customParam.ToString (), "effects/talismanEffect"));
		if (model1 != null) {
			UnityEngine.Object.Destroy (model1.gameObject);
			model1 = null;
		}
		if (model2 != null) {
			UnityEngine.Object.Destroy (model2.gameObject);
			model2 = null;
		}
		if (model3 != null) {
			UnityEngine.Object.Destroy (model3.gameObject);
			model3 = null;
		}
		if (this != null)
			Destroy (gameObject);
	}
	
}
