/*
 * Shows one modal tip box at a time on the top camera, with a message and one or two buttons whose
 * callbacks run after the box is destroyed. Show destroys any open box, creates a fresh component
 * and fills in its text, labels, callbacks and button count. Unity then calls Start, which builds
 * the widgets from those fields, so they must be set before Start runs. The static style, chosen
 * before Show, adds a close sprite and moves the buttons.
 */
using UnityEngine;
using AssemblyCSharp;

public class TipDialog : MonoBehaviour
{
	private static TipDialog instance;
	private const int DIALOG_W = 420;
	private const int DIALOG_H = 250;
	private UISprite dialogBg;
	private UILabel tipLbl;
	private Button btn1,btn2;
	private VoidCallback btnCallBack1,btnCallBack2;
	private string dialogTip;
	private string btnLabel1;
	private string btnLabel2;
	private int btnNum=0;
	public static int type;         //1更新资源更新时, 2更新资源下载时
	public const int WIN_UPDATE_RESOURCE_BG = 1;
	public const int WIN_UPDATE_RESOURCE = 2;
	
	private UISprite titleBg;       //标题背景
	private UISprite btnClose;      //关闭按钮
	public static int style = 0;    //样式
	void Start ()
	{
		name="TipDialog";
		UIPanel panel = gameObject.AddComponent<UIPanel> ();
		panel.depth = 1500;
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = 3510;
		BoxCollider mBoxCollider = gameObject.AddComponent<BoxCollider> ();
		// A screen-sized collider on the dialog object, under a panel at depth 1500, so presses
		// outside the box land on the dialog rather than on widgets behind it.
		mBoxCollider.size = new Vector3 (Screen.width, Screen.height, 1f);
		
		//创建背景图片
		dialogBg = UICreate.createUISprite (gameObject, "cellbg1", 0, 0, null, MyUISettings.atlasAutoUpdate);
		dialogBg.SetDimensions (DIALOG_W, DIALOG_H);
		dialogBg.depth = 0;

		//标题背景
		titleBg = UICreate.createUISprite(gameObject,"titleBg2",0,88,null,MyUISettings.atlasAutoUpdate);
		titleBg.SetDimensions(210,33);
		titleBg.depth = 1;

		//背景底板
		UISprite defaultBaseboard5 = UICreate.createUISprite(gameObject,"defaultBaseboard5",0,0,null,MyUISettings.atlasAutoUpdate);
		defaultBaseboard5.SetDimensions(400,220);

		UILabel label = UICreate.createNormalLabel(gameObject,Lang.getValue ("107479"),-45,96,100,30,20,1);
		label.fontSize = 22;
		label.depth = 2;
		if(label.bitmapFont == null){
			if(MyUISettings.HeitiFont != null){
				label.ambigiousFont = MyUISettings.HeitiFont;
			}else{
				label.ambigiousFont = MyUISettings.assetFont;
			}
		}
		//创建临时Label 以后可能要用到类似的
		tipLbl = UICreate.createBlackLabel (gameObject ,dialogTip ,0 ,0,100 ,30 ,20 );
		tipLbl.pivot = UIWidget.Pivot.Top;
		tipLbl.SetDimensions (400, DIALOG_H);
		tipLbl.overflowMethod = UILabel.Overflow.ResizeHeight;
		tipLbl.fontSize = 28;
		tipLbl.spacingY = 5;
		tipLbl.transform.localPosition = new Vector3 (0, 64, 0);
		tipLbl.depth = 1;
		tipLbl.color = new Color32 (37,41,34,255);
		if(tipLbl.bitmapFont == null){
			if(MyUISettings.HeitiFont != null){
				tipLbl.ambigiousFont = MyUISettings.HeitiFont;
			}else{
				tipLbl.ambigiousFont = MyUISettings.assetFont;
			}
		}
		
		//确定
		int offsetX = btnNum == 2 ? -70 : 0;
		btn1 = UICreate.createButton(gameObject, btnLabel1, 0, 0, 125, 60, 24);
		btn1.name="Button1";
		btn1.transform.localPosition = new Vector3 (offsetX, -70, 0);
		btn1.setDepth(2);
		btn1.onClick = OnButtonClick;
		btn1.atlas = MyUISettings.atlasAutoUpdate;
		
		if (btnNum == 2) {
			btn2=UICreate.createButton(gameObject, btnLabel2, 0, 0, 125, 60, 24);
			btn2.onClick = OnButtonClick;
			btn2.name="Button2";
			btn2.setDepth(2);
			btn2.transform.localPosition = new Vector3 (-offsetX, -70, 0);
			btn2.atlas = MyUISettings.atlasAutoUpdate;
		}

		if(style == 1){
			tipLbl.transform.localPosition = new Vector3 (0, +80, 0);
			btnClose=UICreate.createUISprite(gameObject,"close_press",210,125,OnButtonClick,MyUISettings.atlasAutoUpdate);
			btnClose.gameObject.name="close";
			btnClose.depth=2;
			btn1.setLocation(0,-10,-10);
			if(btn2!=null)
				btn2.setLocation(0,-80,-10);
		}

		// Button labels may not exist yet when Start runs, so setFont is retried every 0.1 s until
		// btn1's label is found, then cancelled. btn2 is only handled on those same ticks.
		InvokeRepeating("setFont",0.1f,0.1f);
	}

	private void setFont() {
		if(btn1!=null && btn1.label != null){
			if(btn1.label.bitmapFont == null){
				if(MyUISettings.HeitiFont != null){
					btn1.label.ambigiousFont = MyUISettings.HeitiFont;
				}else{
					btn1.label.ambigiousFont = MyUISettings.assetFont;
				}
			}
			CancelInvoke("setFont");
		}
		
		if(btn2!=null && btn2.label != null){
			if(btn2.label.bitmapFont == null){
				if(MyUISettings.HeitiFont != null){
					btn2.label.ambigiousFont = MyUISettings.HeitiFont;
				}else{
					btn2.label.ambigiousFont = MyUISettings.assetFont;
				}
			}
		}
	}
	
	/// <summary>
	/// Every click, including the close sprite, plays the sound, destroys the dialog and then runs
	/// at most one callback, so a callback may show the next dialog.
	/// </summary>
	void OnButtonClick (GameObject go) {
		AudioUtil.playClickBtnSound ();
		// style is reset before the callbacks run, so a dialog opened from a callback starts with
		// the default layout unless that callback sets style again.
		style = 0;
		destory ();
		switch (go.name) {
		case "Button1":
			if (btnCallBack1!=null)
				btnCallBack1();
			break;
		case "Button2":
			if (btnCallBack2!=null)
				btnCallBack2();
			break;
		}
	}

	/// <summary>
	/// Passing the literal defaults "Sure" or "Cancel" swaps in localized text. Two buttons are
	/// shown when a second callback is given or btnNum is 2, so a second button can exist with no
	/// callback.
	/// </summary>
	public static void Show (string tip, VoidCallback btnCallBack1, VoidCallback btnCallBack2 = null, string btnLbl1 = "Sure", string btnLbl2 = "Cancel",int btnNum=0, int t = 0)
	{
		if (btnLbl1 == "Sure")
			btnLbl1 = Lang.getValue("10008");
		if (btnLbl2 == "Cancel")
			btnLbl2 = Lang.getValue("10016");
		ActivityIndicatorPrefab.Hide ();
		destory ();
		instance = UICreate.create<TipDialog> (DataUtils.TopCamera, 0, 0, 0);
		instance.gameObject.transform.localPosition = new Vector3 (0, 0, -500);
		instance.dialogTip = tip;
		instance.btnLabel1 = btnLbl1;
		instance.btnLabel2 = btnLbl2;
		instance.btnCallBack1 = btnCallBack1;
		instance.btnCallBack2 = btnCallBack2;
		type = t;
		if (btnCallBack2!=null || btnNum==2)
			instance.btnNum=2;
	}

	public static bool IsOpen(){
		return instance != null;
	}
	
	/// <summary>
	/// Does nothing when no dialog is open. Clearing instance makes IsOpen false immediately, while
	/// Unity destroys the object at the end of the frame.
	/// </summary>
	public static void destory(){
		if (instance != null) {
			GameObject.Destroy (instance.gameObject);
			instance = null;
		}
	}
}
