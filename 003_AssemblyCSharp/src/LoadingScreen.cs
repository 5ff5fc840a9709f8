/*
 * Builds a full-screen loading overlay from NGUI widgets, with a background image, rotating tip
 * text, a progress bar that has a moving tip sprite, and a collider that blocks input behind it.
 * LoadingScreen is a lazy singleton placed under the object named "Anchor". Calls to show,
 * setPrgress and the bar setters can come before Start builds the widgets, so they store their
 * values in fields and Start or createChildren applies them. show starts the tip timer, sets
 * depths, hides the main UI and schedules when hiding is allowed and an optional forced hide. hide
 * fades the text panel out in 0.2 alpha steps, then deactivates the object and runs the newbie
 * check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Ionic.Zlib;

/// <summary>
/// Horizontal progress bar made of a background sprite, a filled foreground sprite and a tip sprite
/// inside a soft-clipped panel, plus a text label underneath. It can only be built once
/// MyUISettings.atlasAutoUpdate is set.
/// </summary>
public class LoadProgressBar : MonoBehaviour
{
	#region 变量
	public UISlicedSprite bg;
	protected UISprite fg;
	protected UISprite tipBg;
	protected UILabel label;
	private float scale;
	private UIPanel maskpl;
	
	/// <summary>
	/// Holds the label text while the label does not exist yet. Start seeds "label" with an empty
	/// string so that createChildren can always call ToString on it.
	/// </summary>
	Dictionary<string, System.Object> obj = new Dictionary<string, System.Object>();
	/// <summary>
	/// Used as the label width in SetDimensions, which replaces the width of 400 set just before
	/// it.
	/// </summary>
	private int _max = 500;
	/// <summary>
	/// Percent from 0 to 100. The tip x position is value * fg.width / 100 + 30 in integer math, so
	/// 50 on the 603-wide bar gives 301 + 30 = 331.
	/// </summary>
	private int value = 0;
	private int _depth;
	/// <summary>
	/// An effect passed to AddProgressEffect before the tip sprite exists is parked here and
	/// attached at the end of createChildren.
	/// </summary>
	private Transform tran;
	#endregion
	#region 方法
	void Start()
	{
		if (!obj.ContainsKey("label")) obj["label"] = "";
		if (MyUISettings.atlasAutoUpdate == null)
		{
			// Polls every 0.01 s until the atlas is available. createChildren returns early while
			// it is null, and its CancelInvoke stops the polling.
			InvokeRepeating("createChildren", 0.01f, 0.01f);
		}
		else
		{
			createChildren();
		}
	}
	
	protected void createChildren()
	{
		if (MyUISettings.atlasAutoUpdate == null) return;
		CancelInvoke();
		//防止进度条随屏幕错位
		scale = MainWinUtil.calWinScale(1136, 640, true, Screen.width, Screen.height);
		if (scale < 1) scale = 1;
		transform.localScale = Vector3.one * scale;
		
		GameObject g = gameObject;
		bg = NGUITools.AddWidget<UISlicedSprite>(g);
		bg.name = "Background";
		bg.pivot = UIWidget.Pivot.Left;
		bg.atlas = MyUISettings.atlasAutoUpdate;
		bg.spriteName = "progressBar_bg4";
		bg.transform.localPosition = Vector3.zero;
		bg.transform.localScale = Vector3.one;
		bg.SetDimensions(603, 21);
		
		fg = NGUITools.AddWidget<UISprite>(g);
		fg.name = "Foreground";  
		fg.type = UISprite.Type.Filled;
		fg.pivot = UIWidget.Pivot.Left;
		fg.fillDirection = UISprite.FillDirection.Horizontal;
		fg.atlas = MyUISettings.atlasAutoUpdate;
		fg.spriteName = "progressBar_fg4";
		fg.transform.localPosition = Vector3.zero;
		fg.transform.localScale = Vector3.one;
		fg.SetDimensions(603, 21);
		
		GameObject maskgo =UICreate.createGameObject(g,0,0,0);
		maskpl = maskgo.AddComponent<UIPanel>();
		maskpl.clipping =  UIDrawCall.Clipping.SoftClip;
		// The mask panel clips its children to a region 620 wide centred at x 308, roughly the
		// span of the 603-wide bar, so the tip sprite fades out beyond the bar ends.
		maskpl.clipRange = new Vector4(308, 0, 620, 50);
		maskpl.clipSoftness = new Vector2(2, 2);
		maskpl.clipOffset = Vector2.zero;
		tipBg = UICreate.createUISprite(maskgo,"progressBar_tip4",0,0,null,MyUISettings.atlasAutoUpdate);
		tipBg.name = "tipBg";
		tipBg.pivot = UIWidget.Pivot.Right;
		tipBg.spriteName = "progressBar_tip4";
		// Places the tip from the value already stored, in case setValue ran before the bar was
		// built.
		tipBg.transform.localPosition = new Vector3(value * fg.width/100 + 30,0,0);
		tipBg.transform.localScale = Vector3.one;
		tipBg.SetDimensions(116,58);
		tipBg.depth = 2;
		
		label = NGUITools.AddWidget<UILabel>(g);
		label.fontSize = 25;
		label.bitmapFont = MyUISettings.font;
		label.pivot = UIWidget.Pivot.Center;
		label.text = obj["label"].ToString();
		label.transform.localScale = Vector3.one;
		label.transform.localPosition = new Vector3(345,-30,-1);
		label.width = 400;
		label.SetDimensions(_max, 40);
		label.color = new Color32(165, 155, 162, 255);
		// If the shared font is missing, the label falls back to MyUISettings.assetFont.
		if (label.bitmapFont == null)
		{
			label.fontSize = 25;
			label.bitmapFont = MyUISettings.assetFont;
		}
		//对深度重新赋值
		setDepth(_depth);
		//添加进度条特效
		if (tran != null)
		AddProgressEffect(tran);
	}

	/// <summary>
	/// 设置文本内容
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void setText(String value)
	{
		// Before the label is built, the text is only cached in obj for createChildren to use.
		if (label != null)
			label.text = value;
		else
			obj["label"] = value;
	}
	
	/// <summary>
	/// 设置ui位置（屏幕坐标的原点位于正中，左上角为（-Screen.width/2,Screen.height/2））
	/// </summary>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	public void setLocation(float x, float y)
	{
		gameObject.transform.localPosition = new Vector3(x, y, 0);
	}
	
	/// <summary>
	/// 设置深度（图片与文本之间的间隔为1，建议分别占用3层深度）
	/// </summary>
	/// <param name='d'>
	/// D.
	/// </param>
	public void setDepth(int d)
	{
		// Layers are stacked upward from d: background d, fill d+1, tip d+2, label d+3 and mask
		// panel d+4. Each widget that does not exist yet is skipped, and the stored _depth is
		// reapplied later.
		_depth = d;
		//如果刚刚调用Start方法
		if (bg != null)
		{
			bg.depth = _depth;
		}
		if(fg != null )
		{
			fg.depth = _depth + 1;
		}
		if(tipBg != null)
		{
			tipBg.depth = _depth + 2;
		}
		if(label !=null)
		{
			label.depth = _depth + 3;
		}
		if(maskpl != null)
		{
			maskpl.depth = _depth + 4;
		}
	}

	
	/// <summary>
	/// Sets the value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void setValue(int value)
	{
		this.value = value;
		// Before the children are built, only the number is stored.
		if (fg)
		{
			// Maps percent to the filled sprite's 0–1 fill, so 75 gives 0.75.
			fg.fillAmount = value / 100.0f;
			tipBg.transform.localPosition = new Vector3(value * fg.width/100+30,0,0);
		}
	}

	public void AddProgressEffect(Transform t)
	{
		// If the tip exists, the effect is reparented onto it now and tran is cleared so
		// createChildren does not attach it again. Otherwise it waits in tran.
		tran = t;
		if (tipBg != null)
		{
			tran.gameObject.SetActive(true);
			tran.parent = tipBg.transform;
			tran.localScale = Vector3.one;
			//设置初始位置
			tran.localPosition = new Vector3(-35,10,-10);
			tran.localScale = Vector3.one;
			tran = null;
		}
	}

	#endregion
}

//加载界面
public class LoadingScreen : MonoBehaviour
{
	#region 变量
	/// <summary>
	/// Type codes passed to show and changeScene. Type 0 shows the bar and never auto-hides, type 2
	/// also skips the forced hide, and type 1 picks a random background.
	/// </summary>
	public const int BEGIN_LOAD = 0;
	public const int ENTER_LOAD = 1;
	public const int CODE_UPDATE = 2;
	public const int LOGIN = 3;
	
	/// <summary>
	/// In seconds: show schedules a forced hide after the maximum unless the type is 0 or 2, and
	/// allows hiding only after the minimum.
	/// </summary>
	const float MAXDELAY_TIME =13;
	const float MINDELAY_TIME = 1;
	private static LoadingScreen instance;
	private UILabel tipsLabel;
	private BoxCollider panelCollider;
	private UIPanel txtContain;
	private UIPanel effectContain;
	private UISprite transparentBg;
	private LoadProgressBar loadBar;
	private UISprite loadingIcon;
	/// <summary>
	/// Static flag that makes show return early for nonzero types while the screen is already up.
	/// </summary>
	public static bool isShow;
	private GameObject go;
	private int _type;
	private SimpleBg bg;
	public static bool isChangeScene = false;
	string[] msgArr = Lang.msgArr;
	
	int msgIndex = 0;
	int uiPanelDepth = 0;
	string barStr = "";
	public int barValue = 0;
	bool isBarVisible = false;
	bool canHide = false;
	/// <summary>
	/// Set by every hide call. If hide arrives during the minimum delay, canHideFunc sees this flag
	/// and hides then.
	/// </summary>
	bool isForBidden = false;//已经执行过隐藏操作，禁止重复执行
	bool hasBg = false;
	int bgWidth = 1136;
	int bgHeight = 640;
	public static LoadParam runParam;
	public static LoadParam winParam;
	public static Color bgColor = new Color(0,0,0,1);
	UITexture bgLoading;
	GameObject runEffect;
	UIEffect loadEffect;
	/// <summary>
	/// Maps the chosen background index to an effect name. Any index not listed, including -1 and
	/// 0, falls back to the first name.
	/// </summary>
	string EffectUrl
	{
		get{
			switch(imageIndex)
			{
			case 1:
				return "GUI_loadingPlane01";
			case 2:
				return "GUI_loadingPlane04";
			case 3:
			case 5:
				return "GUI_loadingPlane02";
			case 4:
				return "GUI_loadingPlane03";
			}
			return "GUI_loadingPlane01";
		}
	}
	
	int imageIndex = 0;
	float currentAlpla = 1;
	#endregion
	#region 方法
	void Start()
	{
		#region 图片层		
		txtContain = NGUITools.AddChild<UIPanel>(gameObject);
		txtContain.name = "mcContain";
		txtContain.transform.localPosition = new Vector3(0,0,0);
		txtContain.transform.localScale = Vector3.one;
		txtContain.depth = this.uiPanelDepth;
		txtContain.renderQueue = UIPanel.RenderQueue.StartAt;
		txtContain.startingRenderQueue = 3490;
		txtContain.transform.localPosition = new Vector3(0,0,0);
		
		//加载文字提示
		tipsLabel = UICreate.createLabel(txtContain.gameObject, "",0, -Screen.height/2, 100, 30, 20);
		tipsLabel.pivot = UIWidget.Pivot.Center;
		tipsLabel.alignment = NGUIText.Alignment.Center;
		tipsLabel.effectStyle = UILabel.Effect.None;
		tipsLabel.color = Color.green;
		tipsLabel.depth = 2;
		tipsLabel.fontSize = 25;
		if (tipsLabel.bitmapFont == null)
		{
			tipsLabel.fontSize = 25;
			tipsLabel.bitmapFont = MyUISettings.assetFont;
		}
		#endregion
		#region 背景层
		// loadBgComplete is the load callback and reactivates the background once its image has
		// loaded.
		bg = UICreate.createSimpleBg(txtContain.gameObject,"",0,0,Screen.width, Screen.height);
		bg.loadOverFun = loadBgComplete;
		bg.depth = 0;
		bg.transform.localPosition = Vector3.zero;
		// _type is the value stored by show. A result of -1 selects the login background image.
		imageIndex = imgIndex(_type);
		if (imageIndex == -1)
		bg.Url = UrlManager.GetImagesPath("loading/login_bg.jpg");
		else
		bg.Url = UrlManager.GetImagesPath("loading/loading" + imageIndex + 
			".jpg");
		#endregion
		#region 特效层
		//创建特效层,用来存放特效
		float f = 1;
		if ((float)Screen.width/Screen.height <= 1.5)
		f =	640.0f/Screen.height;
		else
		f = 1136.0f/Screen.width;
		effectContain = NGUITools.AddChild<UIPanel>(gameObject);
		effectContain.name = "effectContain";
		effectContain.transform.localPosition = new Vector3(0,0,0);
		effectContain.transform.localScale = Vector3.one;
		effectContain.depth = this.uiPanelDepth + 1;
		#endregion
		#region 状态背景
		if (MyUISettings.atlas != null)
		{
			transparentBg = UICreate.createUISprite(txtContain.gameObject,"black_bg", 480, -320, null, null);
			transparentBg.name = "transparentBg";
			transparentBg.atlas = MyUISettings.atlas;
			transparentBg.type = UISprite.Type.Sliced;
			transparentBg.spriteName = "black_bg";
			transparentBg.pivot = UIWidget.Pivot.TopLeft;
			transparentBg.color = bgColor;
			transparentBg.depth = 0;
			transparentBg.SetDimensions(Screen.width+10, Screen.height+10);
			// With a top-left pivot and size w+10 by h+10, this position covers the whole screen
			// with a 5-pixel margin on each side.
			transparentBg.transform.localPosition = new Vector3(-(5+Screen.width / 2), +(5+Screen.height/2), 0);

		}
		#endregion
		#region 进度条层
		float scale =  MainWinUtil.calWinScale(1136, 640, true, Screen.width, Screen.height) ;
		//贱顯的UI底層沙灘應該貼到最底層，這樣才能隨着寬度調整，進度條與配音濾鏡都要跟着往上移動
		float bottomY = (-Screen.height / 2)+ 55 *scale;
		loadBar = UICreate.create<LoadProgressBar>(txtContain.gameObject, (-582)*scale/2, bottomY, -80);
		loadBar.name = "loadBar";
		// Applies the visibility, text and value that show or setPrgress stored before Start ran.
		loadBar.setDepth(this.uiPanelDepth + 3);
		loadBar.setText(barStr);
		loadBar.setValue(barValue);
		loadBar.gameObject.SetActive(isBarVisible);
		#endregion		
		
		#region 碰撞体与触发事件
		//同时添加碰撞器
		panelCollider = NGUITools.AddWidgetCollider(gameObject);
		panelCollider.center = new Vector3(0, 0, 0);

		// A screen-sized collider swallows touches so the UI underneath cannot be used while
		// loading.
		panelCollider.size = new Vector3(Screen.width, Screen.height, 0);
		#endregion	
		
		bgWidth = (int)(1136*scale);
		bgHeight = (int)(640*scale);
		bg.setSize(bgWidth,Screen.height);
		tipsLabel.transform.localPosition = new Vector3(0,bottomY+30*scale,-80);
		// The clamp to 1 comes after the positions above are computed, so it only affects the tip
		// label's scale.
		if(scale < 1)
		{
			scale = 1;
		}
		tipsLabel.transform.localScale = Vector3.one*scale;
		// Shows a tip right away instead of waiting for the first timer tick.
		onFrame();
	}
	
	/// <summary>
	/// Instantiates the run effect from the loaded bundle, keeps it inactive until show activates
	/// it, and hands it to the bar to sit on the tip.
	/// </summary>
	void LoadEffectComplete(LoadParam param)
	{
		runEffect = Instantiate(param.assetbundle.Load("GUI_loading_rabbitRun",typeof(GameObject))) as GameObject;
		runEffect.SetActive(false);
		loadBar.AddProgressEffect(runEffect.transform);
	}
	
	/// <summary>
	/// Type 1 picks a random background index, and every other type returns -1.
	/// </summary>
	int imgIndex(int type)
	{
		if (type == 1)
		return NGUITools.RandomRange(1, 5);
		else
		return -1;
	}
	
	void onFrame()
	{
		// Each call shows the next tip and wraps back to the first after the last one.
		if (msgIndex == msgArr.Length)
		{
			msgIndex = 0;
		}
		if (tipsLabel != null)
		{
			tipsLabel.text = msgArr[msgIndex].ToString();
		}
		msgIndex++;
	}
	
	void loadBgComplete(String path)
	{
		bg.gameObject.SetActive(true);
	}
	
	//静态方法，这里使用单例模式
	public static LoadingScreen getInstance()
	{
		// The object is created on first use and parented to the object found by the name
		// "Anchor", taking its layer. z -500 places it in front of the other UI.
		if (instance == null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<LoadingScreen>();
			go.name = "LoadingScreen";
			go.transform.localScale = new Vector3(1, 1, 1);
			instance.go = go;
			instance.go.transform.localScale = Vector3.one;
			//这里要得到摄像机挂载点，以便将该对象附加到相应的摄像机上，方便设置模态化
			GameObject Anchor = GameObject.Find("Anchor");
			instance.go.layer = Anchor.layer;
			instance.go.transform.parent = Anchor.transform;
			go.transform.localPosition = new Vector3(0, 0, -500);
		}
		return instance;	
	}

	//设置加载进度
	public  void setPrgress(String str, int value)
	{
		isBarVisible = true;
		barStr = str;
		
		if (value > 100)
		value = 100;
		barValue = value;
		if(loadBar){
			loadBar.gameObject.SetActive(true);
			loadBar.setText(str);
			loadBar.setValue(value);
		}
		

	}
	
	public void show(int type = 1, int pro= 100)
	{
		// Type 0 always re-runs, which lets changeScene reapply the bar setup even while the
		// screen is already showing.
		if (isShow && type != 0) return;
		// Registers the tip rotation on the "default" timer. hide removes it.
		FrameTimerManager.getInstance("default").add(150, -1, onFrame);
		onFrame();
		imageIndex = imgIndex(type);
		//轮换图片，防止闪烁
		if (bg != null)
		{
			if(imageIndex==-1)
			{
				bg.Url = UrlManager.GetImagesPath("loading/login_bg.jpg");
			}else if(bg.Url != UrlManager.GetImagesPath("loading/loading"+imageIndex+".jpg")){
				bg.gameObject.SetActive(false);
				bg.Url = UrlManager.GetImagesPath("loading/loading" + imageIndex + ".jpg");
			}
		}
		//切換不同界面時，請刷新特效
		if (loadEffect != null) loadEffect.url = UrlManager.ModelPath(EffectUrl, "effects/loading");
		
		SetIsHideMainUI(true);
		
		gameObject.SetActive(true);
		if(runEffect != null)
		 runEffect.SetActive(true);
		isShow = true;
		currentAlpla = 1;
		_type = type;
		//在不同分辨率下的缩放
		float f = 1;
		// Wide screens scale by height/640 and others by width/960, and the root is scaled by 1/f.
		// For example, 1920x1080 has a ratio of about 1.78, so f = 1.6875 and the scale is about
		// 0.59.
		if ((float)Screen.width/Screen.height >= 1.5)
		{
			f = (float)Screen.height/640;
		}else{
			f = (float)Screen.width/960;
		}

 		if (type == 0)
		{
			uiPanelDepth = 0;
			setPrgress(LanUtil.getValue(107534), pro);
		}
		else
		{
			// Non-zero types sit above the current popups, 150 depth above the value
			// PopupUtil.getNewDepth returns.
			uiPanelDepth = PopupUtil.getNewDepth()+150;
		}	
		instance.go.transform.localScale=new Vector3(1/f,1/f,1/f);
        if (txtContain != null)
        {
            txtContain.alpha = currentAlpla;
			txtContain.depth = uiPanelDepth;
			effectContain.depth = uiPanelDepth + 1;
			if (loadBar != null)
			{
				loadBar.setDepth(this.uiPanelDepth+3);
			}
        }
		canHide = false;
		//最多显示 13s
		isForBidden = false;
		// Clears timers left from an earlier show so that a stale hide or fade cannot cut this one
		// short.
		CancelInvoke("canHideFunc");
		CancelInvoke("hide");
		CancelInvoke("downAlpla");
		if (type != 0 && type != 2 ) 
		{
			Invoke("hide", MAXDELAY_TIME);
		}
 		Invoke("canHideFunc", MINDELAY_TIME);
		specialCheck();
	}
	
	void specialCheck()
	{
		// In the listed scene ids, any automatic pathing of the player is cancelled.
		if(PlayerData.getInstance().data != null && (PlayerData.getInstance().data.sceneId == 30102 || PlayerData.getInstance().data.sceneId == 50001))
		{
			if(GlobalVar.player != null)
			{
				GlobalVar.player.cancelAutoPath();
			}
		}
	}
	
	/// <summary>
	/// Moves the loading screen under the anchor of the UI that is taking over, then shows or hides
	/// it and destroys the leftover roots of the old UI. Old type 2 shows the screen with a full
	/// bar and removes "codeUpdate"/"CodeUpdate". Old type 0 hides it and removes
	/// "autoUpdate"/"AutoUpdate". Old type 3 shows it with type 1 and destroys the four static
	/// login objects.
	/// </summary>
	public void changeScene(int oldType, int newType)
	{
		GameObject obj ;
		if(oldType == 2)
		{
			obj= GameObject.Find("AutoUpdate/Camera/Anchor");
			if(obj != null && instance !=null)
			{
				instance.go.layer = obj.layer;
				instance.go.transform.parent = obj.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0, 0, -500);
			}
			LoadingScreen.getInstance().show(0,100);
			GameObject codeUpdateObj =  GameObject.Find("codeUpdate");
			GameObject codeUpdateObj2 =  GameObject.Find("CodeUpdate");
			if(codeUpdateObj !=null)
			{
				Destroy(codeUpdateObj);
			}
			if(codeUpdateObj2 !=null)
			{
				Destroy(codeUpdateObj2);
			}
		}
		if(oldType ==0)
		{
			obj= GameObject.Find("UI Root (2D)/Camera/Anchor");
			if(obj != null && instance !=null)
			{
				instance.go.layer = obj.layer;
				instance.go.transform.parent = obj.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0, 0, -500);
			}
			LoadingScreen.getInstance().hide();
			
			GameObject autoUpdateObj =  GameObject.Find("autoUpdate");
			GameObject autoUpdateObj2 =  GameObject.Find("AutoUpdate");
			if(autoUpdateObj !=null)
			{
				Destroy(autoUpdateObj);
			}
			if(autoUpdateObj2 !=null)
			{
				Destroy(autoUpdateObj2);
			}
		}
		if(oldType == 3)
		{
			obj= GameObject.Find("UI Root (2D)/Camera/Anchor");
			if(obj != null && instance !=null)
			{
				instance.go.layer = obj.layer;
				instance.go.transform.parent = obj.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0, 0, -500);
			}
			LoadingScreen.getInstance().show(1,0);
			
			if(login_bgPanel !=null)
			{
				Destroy(login_bgPanel);
			}
			if(login_cam !=null)
			{
				Destroy(login_cam);
			}
			if(login_model !=null)
			{
				Destroy(login_model);
			}
			if(login_Root !=null)
			{
				Destroy(login_Root);
			}
		}
	}
	
	/// <summary>
	/// Static so that changeScene can destroy these when leaving type 3.
	/// </summary>
	static GameObject login_bgPanel;
	static GameObject login_cam;
	static GameObject login_model;
	static GameObject login_Root;
	void canHideFunc()
	{
		CancelInvoke("canHideFunc");
		canHide = true;
		// Completes a hide that was requested before the minimum delay ended.
		if (isForBidden) hide();
	}
	
	//loading界面不模态
	public void hide()
	{
		// These steps run on every call, even when the fade is not allowed yet: the tip timer
		// stops, the main UI returns and the effect turns off.
		FrameTimerManager.getInstance("default").remove(onFrame);
		SetIsHideMainUI(false);
		if(runEffect != null)
		runEffect.SetActive(false);
		isForBidden = true;
		isBarVisible = false;
		// During the minimum delay, or when not showing, nothing else happens. canHideFunc later
		// finishes the hide because isForBidden is now set.
		if (canHide == false || isShow == false)
		{
			return;
		}
		//相机需要移动才能显示出地面
		if(PlayerData.getInstance().data!=null && (PlayerData.getInstance ().data.sceneId == 50002 || PlayerData.getInstance ().data.sceneId == 50001 || PlayerData.getInstance ().data.sceneId == 30102)){
			AreaUtil.moveCam();
		}

		isShow = false;
		CancelInvoke("hide");
		CancelInvoke("downAlpla");
		// The fade starts from the current alpha at 0.2 per 0.1 s, so a full fade takes about half
		// a second.
		InvokeRepeating("downAlpla", 0.1f, 0.1f);
	}
	
	void downAlpla()
	{
		currentAlpla -= 0.2f;
		if (currentAlpla <= 0)
		{	
			// At zero the object is deactivated, the fade timer stops and the newbie check runs.
			gameObject.SetActive(false);
			currentAlpla = 0;
			CancelInvoke("downAlpla");
			checkNewBie();
		}
		txtContain.alpha = currentAlpla;
	}
	
	void checkNewBie()
	{
		NewBieUtil.CheckNewbieAfterFuben();
	}
	
	GameObject mainUI;
	private Vector3 pos;
	void SetIsHideMainUI(bool isHide)
	{
		// The main UI object and its original position are cached the first time it is found.
		// Hiding moves it to x 1500, and showing puts it back at the cached position.
		if(mainUI == null){
			mainUI =  DataUtils.getMainUIGo;
			if(mainUI != null)
				pos = mainUI.transform.localPosition;
		}
		if(mainUI!= null)	
		{
			if(isHide)
				mainUI.transform .localPosition = new Vector3(1500, 0, 0);
			else{
				mainUI.transform.localPosition= pos;
			}
		}
	}
	
	public void dispose()
	{
		// hide marks isForBidden, which stops a pending canHideFunc from hiding again. The fade
		// timer is then cancelled before the object is destroyed.
		hide();
		isShow = false;
		CancelInvoke("hide");
		CancelInvoke("downAlpla");
		if (transparentBg != null)
		{
			Destroy(transparentBg);
			transparentBg = null;
		}
		if (loadBar != null)
		{
			Destroy(loadBar);
			loadBar = null;
		}
		if (bg != null)
		{
			bg.Unload();
			Destroy(bg);
			bg = null;
		}
		
		if (bgLoading != null)
		{
			Destroy(bgLoading);
			bgLoading = null;
		}
		
		if (runEffect != null)
		{
			Destroy(runEffect);
			runEffect = null;
		}
		// Clearing the singleton makes the next getInstance build a fresh object.
		instance = null;
		Destroy(gameObject);

	}
	#endregion
}
