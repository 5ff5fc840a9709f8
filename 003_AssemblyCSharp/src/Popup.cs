/*
 * Base behaviour for dialog windows whose parent transform, usually holding a UIPanel, is scaled,
 * placed and layered for them. show registers the window with MainWinUtil and hides the main
 * panels the first time. It schedules changez to apply the z offset, and for windows in
 * MainWinUtil's exp list it closes the window opened before. destroy either shrinks the parent
 * toward targetPos with tweens and disposes when they finish, or resets the parent and disposes at
 * once. Disposing cancels a pending changez and hands the object to PopupUtil.close.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 对话框类
/// </summary>
public class Popup : MonoBehaviour
{
    public int z;
    protected bool en;

	//缩放和位置
	private static float scale;
	/// <summary>
	/// Falls back to GlobalVar.winScale until some popup's OnLaterStart stores a scale; the field
	/// is shared by all popups.
	/// </summary>
	public static  float Scale{
		get{
            return scale == 0 ? GlobalVar.winScale : scale ;
		}
	}
	public bool isShow = false;
	protected bool isDispose = true;
	public bool isModel = true;
	public bool isHaveModel = false;
	public bool isScale = true;
	public Vector3 targetPos = new Vector3(0,0,0); 

	//声明面板大小;
	private int _w = 1;
    private int _h = 1;
	protected string moduleName;

	public Popup(){}

	protected virtual void OnLaterStart(){
        Transform parent = getParent();
        if (parent != null)
        {
            resetParentScale();
            if (!isScale) return;
            // A 1136 by 640 panel uses the full-screen scale, any other size the normal window
            // scale.
            if (w == 1136 && h == 640)
            {
                scale = GlobalVar.fullScreenWinScale;
            }
            else
            {
                scale = GlobalVar.winScale;
            }
			// Exp panels opened without a target reuse the last remembered one, so they later
			// shrink toward the same point; both branches put the parent at the origin with the
			// chosen scale.
			if(MainWinUtil.isContainExpPanel(gameObject.name) && targetPos == Vector3.zero){
				targetPos = MainWinUtil.lastScaleTargetPos;
			}
			if(targetPos != Vector3.zero){
				MainWinUtil.lastScaleTargetPos = targetPos;
				parent.localPosition = Vector3.zero;
				parent.localScale = new Vector3(scale,scale,scale);
			}else{
                parent.localPosition = Vector3.zero;
                parent.localScale = new Vector3(scale, scale, scale);
            }
        }
	}

	/// <summary>
	/// Pins the parent panel's render queue to start at d (3400 by default) and pulls the parent to
	/// z -100; resetReaderQ undoes both.
	/// </summary>
	public void updateReaderQ(int d = 3400){
		Transform parent = gameObject.transform.parent;
		if(parent != null){
			UIPanel panel = parent.GetComponent<UIPanel>();
			if(panel != null){
				panel.renderQueue = UIPanel.RenderQueue.StartAt;
				panel.startingRenderQueue = d;
			}
			parent.localPosition = new Vector3(0,0,-100);
		}
	}

	public void resetReaderQ(){
		Transform parent = gameObject.transform.parent;
		if(parent != null){
			UIPanel panel = parent.GetComponent<UIPanel>();
			if(panel != null){
				panel.renderQueue = UIPanel.RenderQueue.Automatic;
			}
			parent.localPosition = Vector3.zero;
		}
	}

	public void hideWinByScale(){
		// targetPos is cleared after the tweens start so a second call does not animate again;
		// onDisposeFinish runs when the scale tween ends.
		if(targetPos != Vector3.zero){
			Transform parent = getParent();
			if(parent != null){
				TweenScale.Begin(parent.gameObject, MainWinUtil.showWinTime, new Vector3(0.1f,0.1f,0.1f)).AddOnFinished(onDisposeFinish);
                TweenPosition.Begin(parent.gameObject, MainWinUtil.showWinTime, targetPos);
			}
			targetPos = Vector3.zero;
		}
	}

	public void onDisposeFinish(){
		Transform parent = getParent();
		TweenScale ts = parent.gameObject.GetComponent<TweenScale>();
		TweenPosition tp = parent.gameObject.GetComponent<TweenPosition>();
		if(ts != null){
			GameObject.Destroy(ts);
		}
		if(tp != null){
			GameObject.Destroy(tp);
		}
        resetParentScale();
        disposeWin();
	}

	private void disposeWin(){
		MainWinUtil.removeIcon(gameObject.name);
        // Cancels a changez still pending from show.
        FrameTimerManager.getInstance("default").remove(changez);
        PopupUtil.close(gameObject, isDispose);
	}

	//将父物体重置
	public void resetParentScale()
	{
		Transform parent = getParent();
		if(parent != null){
			parent.localScale = new Vector3(1, 1, 1);
            parent.localPosition = Vector3.zero;
		}
	}

	public int w {
		get {
			return _w;
		}
		set { 
			_w = value; 
			en = true;
		}
	}

	public int h {
		get { 
			return _h;
		}
		set { 
			_h = value; 
			en = true;
		}
	}

	/**
	 * 显示面板
	 * */
	public virtual void show()
	{
		// Repeated calls do nothing until destroy clears isShow.
		if (isShow) return;
		isShow = true;
		
		AppFacade.getInstance().SendNotification("hideTaskTishi", false);
        PopupUtil.show(gameObject);

        FrameTimerManager.getInstance("default").add(2, 1, changez);
        //如果打开的单模块，加入到单模块队列中
		moduleName = JsonUtil.getString(MainWinUtil.GetModuleConfig(), gameObject.name + ".0"); 
        if (!MainWinUtil.isContainIconPanel(gameObject.name))
        {
			MainWinUtil.AddIconPanel(gameObject.name);
			AppFacade.getInstance().SendNotification("hideAllMainPanel",2);
        }

		if(MainWinUtil.isContainExpPanel(gameObject.name)){
			MainWinUtil.preWindowName = MainWinUtil.windowName;
			MainWinUtil.windowName = gameObject.name;
			MainWinUtil.AddPanel(gameObject.name);
			// When both windows are ButtonList tabs, the previous one is closed 0.02 s later
			// instead of at once.
			if(MainWinUtil.preWindowName != ""){
				if(gameObject.name != MainWinUtil.preWindowName){
					if(ButtonList.isContain(MainWinUtil.windowName) && ButtonList.isContain(MainWinUtil.preWindowName)){
						Invoke("closeWindow",0.02f);
					}else{
						closeWindow();
					}
					
				}
			}
		}
	}

	public int getParentDepth() {
        // Expects a UIPanel on the parent, while setParentDepth checks for one.
        return gameObject.transform.parent.GetComponent<UIPanel>().depth;
    }

    protected void setParentDepth(int depth) {
        UIPanel panel = gameObject.transform.parent.GetComponent<UIPanel>();
		if(panel != null)
        	panel.depth = depth;
    }

	public Transform getParent() {
		return gameObject.transform.parent;
	}
	
	public void setPanelLocation(Vector3 v) {
		gameObject.transform.parent.localPosition = v;
	}
	
	private void closeWindow(){
		// Marks the previous window as closing so its destroy skips the shrink animation, then
		// sends menuOpen for it with index -1.
		MainWinUtil.currentCloseingWindowName = MainWinUtil.preWindowName;
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(MainWinUtil.preWindowName, -1, (int)WindowType.Normal, null));
	}

	public virtual void show(int index)
	{
		show();
	}
	
	public void setTargetPos(Vector3 pos){
		targetPos = pos;
	}
	
	public virtual void destroy()
	{
		isShow = false;
		resetReaderQ();

		if(targetPos != Vector3.zero && MainWinUtil.currentCloseingWindowName != gameObject.name)
		{
			hideWinByScale();
		}else{
			resetParentScale();	
            disposeWin();
		}
	}

	private void changez(){
		gameObject.transform.parent.localPosition = new Vector3(0, 0, z);
	}

}
