/*
 * Shows a small modal loading panel: a lazy singleton placed under the object named "Anchor". Its
 * Start builds a localized text label, a 50x50 translucent black sprite and a 1500x1000 collider
 * that catches input behind it. showWindow activates the panel and sets the static isShow flag.
 */
using UnityEngine;

//加载界面
public class LoadingWindow : MonoBehaviour
{
	#region 变量
	private static LoadingWindow instance;
	private UILabel tipsLabel;
	private UISprite loadBg;
	private BoxCollider panelCollider;
	public static bool isShow;
	/// <summary>
	/// Alpha 0.4, so the content behind stays partly visible through the sprite.
	/// </summary>
	public static Color bgColor = new Color(0, 0, 0, 0.4f);
	#endregion
	#region 方法
	void Start()
	{
		#region 图片层
		UIPanel txtContain = NGUITools.AddChild<UIPanel>(gameObject);
		txtContain.name = "txtContain";
		// The label, sprite and collider all take their z from PopupUtil.lastGayZ.
		txtContain.transform.localPosition = new Vector3(0,0,PopupUtil.lastGayZ());
		txtContain.transform.localScale = Vector3.one;
		//加载文字提示
		tipsLabel = UICreate.createLabel(txtContain.gameObject, LanUtil.getValue(107536), 0, 0, 100, 30, 20);
		tipsLabel.pivot = UIWidget.Pivot.Center;
		tipsLabel.effectStyle = UILabel.Effect.Outline;
		tipsLabel.effectDistance = FontConfig.stroke_1;
		tipsLabel.effectColor = new Color(0.08235294f, 0.08235294f, 0.08235294f);
		#endregion
		#region 状态背景
		loadBg = UICreate.createUISprite(gameObject ,"black_bg", 480, -320, null, null);
		loadBg.name = "loadBg";
		loadBg.depth = -1;
		loadBg.color = bgColor;
		loadBg.SetDimensions(50, 50);
		loadBg.transform.localPosition = new Vector3(0, 40, PopupUtil.lastGayZ());
		#endregion
		#region 碰撞体
		//同时添加碰撞器
		panelCollider = NGUITools.AddWidgetCollider(gameObject);
		panelCollider.center = new Vector3(0, 0, PopupUtil.lastGayZ());
		// This size is fixed and does not follow the screen size, unlike the collider in
		// LoadingScreen.
		panelCollider.size = new Vector3(1500, 1000, 0);
		#endregion	
	}
	//静态方法，这里使用单例模式
	public static LoadingWindow getInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject();
			GameObject Anchor = GameObject.Find("Anchor");
			instance = go.AddComponent<LoadingWindow>();
			go.layer = Anchor.layer;
			go.name = "LoadingPanel";
			go.transform.parent = Anchor.transform;
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
			//这里要得到摄像机挂载点，以便将该对象附加到相应的摄像机上，方便设置模态化
		}
		return instance;	
	}
	
	public void showWindow()
	{
		gameObject.SetActive(true);
		isShow = true;
		
	}
	
	public void hide()
	{
	}
	#endregion
}
