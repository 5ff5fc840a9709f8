/*
 * Plays a 3-2-1 number countdown when a dungeon starts, unless FuBenUtil.dramaEffect is set. Start
 * polls check every 0.1s after a 2s delay until the loading screen is gone. initUI then shows
 * sprite "fb3" behind a full-screen blocking collider and ticks countDown once per second. At zero
 * it starts the run and destroys itself.
 */
using UnityEngine;

using AssemblyCSharp;

public class FubenCountDownPanel2:MonoBehaviour {

	public static FubenCountDownPanel2 instance;

	private UISprite num;
	//开始倒数计时
	private int count = 3;

	/// <summary>
	/// The constructor publishes the static instance, and OnDestroy clears it.
	/// </summary>
	public FubenCountDownPanel2(){
		instance = this;
	}
	
	void Start () {
//副本界面显示倒数计时器					
		if(FuBenUtil.dramaEffect != null ) {
			Destroy (this.gameObject);
		} else {
			InvokeRepeating("check",2.0f,0.1f);
		}


	}
	
	private void check(){
		if(!LoadingScreen.isShow){
			FrameTimerManager.getInstance("default").remove(check);
			initUI();
		}
	}
	
	private void initUI(){
		// Stops the repeating check before countDown starts repeating.
		CancelInvoke ();
		UIAtlas atlas = MyUISettings.number;
		num = UICreate.createUISprite (this.gameObject, "fb3", 0, 0, null, atlas);
		num.gameObject.AddComponent<UIPanel> ().depth = 1;
		BoxCollider box = num.gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3(GlobalVar.fullScreenWidth,GlobalVar.fullScreenHeight,1);
		InvokeRepeating ("countDown", 1.0f, 1.0f);
	}
	
	private void countDown(){
		// count steps 3→2 (shows fb2), 2→1 (fb1), then 1→0, which takes the else branch.
		count -= 1;
		if(count > 0)
			num.spriteName = "fb" + count;
		else{
			if(!FuBenUtil.isFightingFuBen()){
				if(FubenStarPanel.instance == null)
					UICreate.create<FubenStarPanel>(MainPanel.topRight,-160,-10-38-10,0);
				AppFacade.getInstance().SendNotification("sStartFuben");
			}
			Destroy (this.gameObject);
		}
		// Leaving every dungeon and area mode stops the ticks and removes the panel early.
		if(!FuBenUtil.isFuben () && !FuBenUtil.isArea () && ! FuBenUtil.isFightingFuBen() ){
			this.CancelInvoke();
			Destroy (this.gameObject);
		}
	}
	
	void OnDestroy(){
		instance = null;
	}
}
