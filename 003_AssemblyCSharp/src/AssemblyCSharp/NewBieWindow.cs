/*
 * Builds a tutorial overlay. A full-screen tinted sprite and a collider block input to the UI
 * below, a sphere or cube "hole" with its own collider marks the spot to press, and a loaded
 * finger effect points at it. getInstance creates one shared window under the anchor UI object.
 * show stores a NewBieVo, and once Start has built the parts, updateUI places and sizes the hole
 * from the VO and an optional target GameObject. A click on the hole forwards the click to the
 * target, or to whatever a mouse raycast hits, then hides the overlay and runs the VO's overCall.
 * The static isShow, bgColor and z are shared state that hide resets.
 */
using System;
using ProtoBuf;
using UnityEngine;
using AssemblyCSharp;

public class NewBieWindow : MonoBehaviour
{

	/// <summary>
	/// Values of NewBieVo.shapeType: 0 builds a sphere hole and 1 a cube hole; the int field is
	/// compared against these floats.
	/// </summary>
	const float SHAPE_CIRLE = 0f;
	const float SHAPE_RECT = 1f;
	/// <summary>
	/// Single shared window, created lazily by getInstance and cleared by destory.
	/// </summary>
	private static NewBieWindow instance;
	private UISprite transparentBg;
    private BoxCollider panelCollider;
    private BoxCollider recColider;
    /// <summary>
    /// True from the moment show is called, including while a delayed show is waiting, until hide
    /// or destory.
    /// </summary>
    public static bool isShow = false;
	private UIPanel txtContain;

	private GameObject go;
	UIEventListener listener;
	private GameObject fingerEffects;
	private GameObject cubParent;
	private UISprite cubBg;
	private GameObject cub;
	/// <summary>
	/// VO currently displayed; updateTargetPos writes the target-resolved position back into its x
	/// and y.
	/// </summary>
	private AssemblyCSharp.NewBieVo data;
	/// <summary>
	/// 0 until show takes a new popup depth plus 30; cubBg is always kept one above it.
	/// </summary>
	private int uiPanelDepth = 0;
	/// <summary>
	/// Tint reapplied on each updateUI; hide resets its alpha to 0.2, so a change to it lasts only
	/// until the next hide.
	/// </summary>
	public static Color bgColor = new Color (2f / 255, 2f / 255, 2f / 255, 0.2f);
	/// <summary>
	/// Set at the end of Start; before that, show skips updateUI because Start will call it itself.
	/// </summary>
	private bool isInitFinish = false;
	/// <summary>
	/// Optional object the hole is positioned from and that receives the forwarded click.
	/// </summary>
	private GameObject targetGo;
	/// <summary>
	/// VO parked while a delayed show waits for showDelay.
	/// </summary>
	private AssemblyCSharp.NewBieVo nextVO;
	/// <summary>
	/// True while no window is live; show clears it and destory returns early while it is set, so a
	/// second destory call does nothing.
	/// </summary>
	public static bool isDestory = true;
	/// <summary>
	/// Z used for cubParent and the hole position; hide resets it to -1.
	/// </summary>
	public static int z = -1;

	void Start ()
	{
		
		
		//遮罩层级
		txtContain = this.gameObject.AddComponent<UIPanel> ();
		txtContain.transform.localPosition = new Vector3 (0, 0, 0);
		txtContain.transform.localScale = Vector3.one;
		txtContain.depth = uiPanelDepth;
		txtContain.renderQueue = UIPanel.RenderQueue.StartAt;
		txtContain.startingRenderQueue = 3490;
		txtContain.transform.localPosition = new Vector3 (0, 0, 0);
		//全屏灰色背景
		transparentBg = UICreate.createUISprite (gameObject, "black_bg", 480f, -320f, null, null, 0);
		transparentBg.name = "transparentBg";
		transparentBg.atlas = MyUISettings.atlas;
		transparentBg.type = UISprite.Type.Sliced;
		transparentBg.spriteName = "black_bg";
		transparentBg.pivot = UIWidget.Pivot.TopLeft; 
		transparentBg.color = bgColor;

		transparentBg.depth = 0;
            
		// Sized 200 larger than the screen and pivoted top-left at the screen's top-left corner,
		// so it covers the screen with extra margin to the right and bottom.
		transparentBg.SetDimensions ((int)MainWinUtil.fullScreenWidth+200, (int)MainWinUtil.fullScreenHeight+200);
		transparentBg.transform.localPosition = new Vector3 (-MainWinUtil.fullScreenWidth / 2f, MainWinUtil.fullScreenHeight / 2f, 0);
        transparentBg.gameObject.SetActive(true);
		//像皮孔
		cubParent = UICreate.createGameObject (gameObject, 0, 0, z);
		cubParent.name = "cubParent";
		// Near-transparent sprite behind the hole; updateUI sizes it to w×h and shifts it by half
		// so its top-left pivot centres it on cubParent.
		cubBg = UICreate.createUISprite (cubParent, "black_bg", 0f, 0f, null, null, 0);
		cubBg.name = "cubBg";
		cubBg.atlas = MyUISettings.atlas;
		cubBg.type = UISprite.Type.Sliced;
		cubBg.spriteName = "black_bg";
		cubBg.pivot = UIWidget.Pivot.TopLeft;  		
		cubBg.color =  new Color (0.1f, 0.1f, 0.1f,0.03f);
        cubBg.depth = uiPanelDepth+1; 
		// Clicks on cubParent, whose collider updateUI sizes to the hole, run OnAllClick.
		listener = UIEventListener.Get (cubParent);
		listener.onClick = OnAllClick;
        //遮挡下层ui事件
        panelCollider = NGUITools.AddWidgetCollider(gameObject);
        // Full-screen collider on the window swallows clicks outside the hole; hide and OnAllClick
        // disable it and updateUI re-enables it.
        panelCollider.center = new Vector3(0, 0, 0);
        panelCollider.size = new Vector3(MainWinUtil.fullScreenWidth, MainWinUtil.fullScreenHeight, 0);
        panelCollider.enabled = true;
        recColider = cubParent.AddComponent<BoxCollider>();       
        float winScaleHin = MainWinUtil.calWinScale(1136, 640);
        // Effect loads asynchronously; loadEffectsCompleted attaches it whenever the load
        // finishes.
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_zhiyin", "effects"), loadEffectsCompleted, null, null, null, 2);

		isInitFinish = true;
		updateUI ();
	}

	/// <summary>
	/// 手指特效
	/// </summary>
	void loadEffectsCompleted (LoadParam param)
	{
		// A destroyed component compares equal to null through Unity's overloaded ==, so a load
		// finishing after destory is ignored.
		if (this == null)
			return;
		// Instantiated only once; a repeated load reuses the existing effect.
		if (fingerEffects == null)
			fingerEffects = Instantiate (param.assetbundle.Load ("GUI_xinshou_zhiyin")) as GameObject;
		fingerEffects.transform.parent = gameObject.transform;
		fingerEffects.name = "fingerEffects";
		fingerEffects.transform.localScale = new Vector3 (1f,1f, 1f);
		int count = fingerEffects.transform.childCount; 
		for (int i = 0; i < count; i++) {
			// Sets each direct child's material to render queue 3500, above the panel's starting
			// queue of 3490; deeper descendants are not changed.
			fingerEffects.transform.GetChild (i).renderer.material.renderQueue = 3500;
		}
		updateFingerPo ();
		// The bundle is released once the instance exists.
		LoadManager.getInstance ().removeResource (param.url);
	}

	void updateFingerPo ()
	{
        
		// fiX of 0 means local placement: fingerX and fingerY each fall back to the hole's x and y
		// when 0, at z -100. For example, x=120, y=-40, fingerX=0, fingerY=30 gives (120, 30,
		// -100). A nonzero fiX uses world position (fiX, fiY).
		if (fingerEffects != null && data != null) {
			//指导图片中心点,fingerX，y为指导图片相对于targetGo的位置
			if(data.fiX==0)fingerEffects.transform.localPosition = new Vector3 (data.fingerX==0?data.x:data.fingerX,data.fingerY==0? data.y:data.fingerY, -100f);
            else fingerEffects.transform.position = new Vector3(data.fiX, data.fiY);
		}
	}

	//点击建筑物回调
	void OnAllClick (GameObject go)
    {
        // The full-screen collider is switched off before the click is forwarded. hide runs before
        // overCall, so a callback that shows the next step is not undone by hide.
        panelCollider.enabled = false;
		clickHandler();
		hide();        
		if (data.overCall != null)
			data.overCall ();
	}

	public static NewBieWindow getInstance ()
	{
		// Creation adds the component to a new GameObject on the anchor's layer, which queues
		// Start to build the parts.
		if (instance == null) {
			GameObject go = new GameObject ();
			instance = go.AddComponent<NewBieWindow> ();
			go.name = "NewBieWindow";
			go.transform.localPosition = new Vector3 (0, 0, 0);
			go.transform.localScale = new Vector3 (1, 1, 1);
			instance.go = go;
			instance.go.transform.localScale = Vector3.one;
			GameObject root = DataUtils.getAnchorUIGo;
			instance.go.layer = root.layer;
			instance.go.transform.parent = root.transform;
		}
		return instance;
	}

	void showDelay ()
	{
		// Invoked after the delay: closes NewBieNothingWindow if it is showing, then re-enters
		// show with zero delay using the parked VO and target.
		if (NewBieNothingWindow.isShow)
			NewBieNothingWindow.getInstance ().hide ();
		show (nextVO, 0, targetGo);
	}

	public void show (AssemblyCSharp.NewBieVo vo, float delayTime = 0, GameObject targetG = null)
	{
		nextVO = vo;
		isShow = true;
		targetGo = targetG;
		// A positive delay parks the VO and target and deactivates the object until showDelay;
		// otherwise the VO becomes data at once.
		if (delayTime > 0) {
			gameObject.SetActive (false);
			Invoke ("showDelay", delayTime);
		} else {
			data = vo;
			nextVO = null;
			isDestory = false ;
			AppFacade.getInstance().SendNotification("hideTaskTishi", false);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk",-1,2));

			gameObject.SetActive (true);
			// Before Start runs, txtContain is null; Start then applies uiPanelDepth to the panel
			// and cubBg itself.
			uiPanelDepth = PopupUtil.getNewDepth () + 30;
			//遮罩层级
			if (txtContain != null) {
				txtContain.depth = uiPanelDepth;
                cubBg.depth = uiPanelDepth+1; 
			}
			if (isInitFinish) {
				updateUI ();
			}		
			NewBieUtil.closeOtherWin ();
		}
	}

	void updateTargetPos ()
	{
		// The VO's x and y act as an offset. With a target, the target's position in this window's
		// local space is added; for example, x=0, y=20 with a target at local (100, 50) gives
		// (100, 70, z).
		Vector3 posLocal = new Vector3 (data.x, data.y, z);

		if (targetGo != null) {
			if (!data.isBox) {
				posLocal += this.transform.InverseTransformPoint (targetGo.transform.position);
			} else {
                
				// For isBox, the target's local position plus its BoxCollider centre is used, each
				// part truncated first: x 10.7 plus centre 5.6 gives 15.
				int tdx = (int)targetGo.transform.localPosition.x + (int)targetGo.transform.GetComponent<BoxCollider> ().center.x;
				int tdy = (int)targetGo.transform.localPosition.y + (int)targetGo.transform.GetComponent<BoxCollider> ().center.y;
				// A temporary child of the target's parent converts that point to world space;
				// Destroy removes it at the end of the frame, after its position is read.
				GameObject temp = UICreate.createGameObject (targetGo.transform.parent.gameObject, tdx, tdy, 0);
				Vector3 clPos = temp.transform.position;
				posLocal += this.transform.InverseTransformPoint (clPos);
                GameObject.Destroy(temp);
			}
            
			posLocal.z = z;
			data.x = (int)posLocal.x;
			data.y = (int)posLocal.y;    
		}
		//遮罩位置
		cubParent.transform.localPosition = posLocal;

	}

	void updateUI ()
	{
		// Positioning comes first so data.x and data.y hold resolved values when updateFingerPo
		// runs at the end.
		updateTargetPos ();
		cubBg.SetDimensions (data.w , data.h);
		cubBg.transform.localPosition = new Vector3 (-data.w / 2f, data.h / 2f, 0);
		// The previous hole primitive is replaced each time; the new one sits at cubParent's
		// origin, scaled to w×h×1.
		if (cub != null) {
			Destroy (cub);
		}
		if (data.shapeType == NewBieWindow.SHAPE_CIRLE) {
			cub = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		} else if (data.shapeType == NewBieWindow.SHAPE_RECT) {
			cub = GameObject.CreatePrimitive (PrimitiveType.Cube);
		}
		cub.gameObject.transform.parent = cubParent.transform;
		cub.gameObject.transform.localPosition = Vector3.zero;
		cub.gameObject.transform.localScale = new Vector3 (data.w, data.h, 1);
        cub.renderer.material = Resources.Load("shader/NewBieMaterial") as Material;
        cub.renderer.material.shader = Shader.Find("ty/NewBieMask");
        // The hole collider is matched to w×h, and both colliders are re-enabled because hide and
        // OnAllClick turn them off.
        recColider.center = new Vector3(0, 0, 0);
        recColider.size = new Vector3(data.w, data.h, 0);
        recColider.enabled = true;
        panelCollider.enabled = true;
		transparentBg.color = bgColor;
		updateFingerPo ();
	}

	public void hide ()
	{
        // Resets the shared alpha and z for the next showing. Only the hole primitive is
        // destroyed; the background, colliders and finger effect stay for reuse.
        bgColor.a = 0.2f;
		z = -1;
        panelCollider.enabled = false;
        recColider.enabled = false;
		gameObject.SetActive (false);
        isShow = false;
		if (cub != null) {
			Destroy (cub);
            cub = null;
		}
	}

	public static void destory ()
	{
		// go and gameObject are the same object when getInstance created it; clearing instance
		// makes the next getInstance build a fresh window.
		if (isDestory)	return;
		isDestory = true;
		isShow = false;
		if (instance != null) {
			if (instance.go != null) {				
				Destroy (instance.go);
			}
			if (instance.gameObject != null) {				
				Destroy (instance.gameObject);
			}
			instance = null;
		}
	}

	public void clickHandler ()
	{
        // Map clicks are disabled here; resetMapClick, scheduled on the default FrameTimerManager,
        // turns them back on.
        GlobalVar.mapClickCollider.enabled = false;
        FrameTimerManager.getInstance("default").add(5, 1, resetMapClick);
		// With a target the click goes straight to it; otherwise a ray from the UI camera through
		// the mouse position, up to 500 units, picks the first collider hit.
		if (targetGo != null) {
			SendMessageTo (targetGo);
		} else {
			// Construct a ray from the current mouse coordinates
			RaycastHit hit;
			Ray ray = UICamera.mainCamera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit,500))
			{
				if (hit.collider != null)
				{
					SendMessageTo (hit.collider.gameObject);
				}
			}
		}
	}

	private void SendMessageTo (GameObject go)
	{
		// Only objects with both a collider and a UIEventListener are handled. Listener delegates
		// are called directly: onPress true then false, followed by onClick. If neither delegate
		// is set, OnClick and OnPress(true) messages go to the object's components instead.
		if (go.collider != null) {	
			UIEventListener uil = go.GetComponent<UIEventListener> ();
			if (uil != null) {
				if (uil.onPress != null || uil.onClick != null) {
					if (uil.onPress != null) {
						uil.onPress (go, true);
                        uil.onPress(go, false);
					}	
					if (uil.onClick != null)
						uil.onClick (go);
				} else {
					go.SendMessage ("OnClick", go, SendMessageOptions.DontRequireReceiver);
					go.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

    private void resetMapClick()
    {
        GlobalVar.mapClickCollider.enabled = true;
    }
}

namespace AssemblyCSharp
{
	/// <summary>
	/// Plain data holder for a task id, map coordinates and map id and name.
	/// </summary>
	public class NewBieMapVo
	{
		public int taskId;
		public int x;
		public int y;
		public int mapId;
		public string mapName;
	}

	/// <summary>
	/// One tutorial step for NewBieWindow: hole shape, size and offset, finger placement, and a
	/// callback run after the hole is clicked.
	/// </summary>
	public class NewBieVo
	{
		public VoidCallback overCall ;
		public int shapeType =0;

		//提示图标坐标

		public int fingerX = 0;

		/// <summary>
		/// fingerX and fingerY of 0 each fall back separately to the hole's x or y.
		/// </summary>
		public int fingerY = 0;
	    //绝对坐标
	    public int fiX = 0;
	    public int fiY = 0;

		//遮罩大小
		public int w = 0;

		/// <summary>
		/// w and h size the hole primitive, cubBg and the hole collider alike.
		/// </summary>
		public int h = 0;

		//遮罩位置
		public int x = 0;

		/// <summary>
		/// With a target, x and y are added to the target position and then overwritten with the
		/// result.
		/// </summary>
		public int y = 0;
		/// <summary>
		/// When true and a target is given, the target's BoxCollider centre is used instead of its
		/// transform position.
		/// </summary>
		public bool isBox = false;
	}
}
