/*
 * Makes a clickable drop-down for picking a chat channel. Start adds a small collider to this
 * object, builds a hidden panel with four labels named "0" to "3", and finds ChatWindow five
 * parents up. showOrHide toggles the panel and enlarges the collider to 1280x1000 while it is
 * open, so a click almost anywhere lands on it and closes the panel. Picking a label sets
 * ChatUtil.isHorn for index 0, stores the index in the static currSelectIndex, opens the channel
 * mapped through chIndexs and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// 频道聊天切换
/// </summary>
public class ChannelChange : MonoBehaviour 
{
	/// <summary>
	/// Maps a label index to the value passed to OpenOtherChatWindow; indexes 0 and 1 both give 1,
	/// and only 0 also sets isHorn.
	/// </summary>
	public static int[] chIndexs = new int[]{1,1,2,3};
	/// <summary>
	/// Stays -1 until a label is picked.
	/// </summary>
	public static int currSelectIndex = -1;	//当前选中角
	/// <summary>
	/// The split text must give at least four names, because Start reads chNames[0] to chNames[3].
	/// </summary>
	private string[] chNames = LanUtil.getValue(110239).Split(',');
	private List<UILabel> labelList;
	private GameObject content;
	private ChatWindow chatWindow;
	private BoxCollider bc;
	private UISlicedSprite sp;
	private int basedepth = 1;
	void Start () 
	{
		sp = this.gameObject.GetComponent<UISlicedSprite>();
		bc = this.gameObject.AddComponent<BoxCollider>();
		bc.center = new Vector3(sp.width/2f,0);
		bc.size = new Vector3(80,50);
		UIEventListener.Get(this.gameObject).onClick = showOrHide;
		content = UICreate.createGameObject(this.gameObject,40,107);
		UIPanel mp =content.AddComponent<UIPanel>();
		mp.depth = 10;
		content.SetActive(false);
		UISprite bg = UICreate.createUISprite(content,"defaultBaseboard6",0,0);
		bg.SetDimensions(108,155);
		bg.depth = basedepth;
		for(int i=0;i<3;i++)
		{
			UISprite sp2 = UICreate.createUISprite(content,"cutoffRule2",0,39-i*38);
			sp2.SetDimensions(130,10);
			sp2.depth = basedepth+1;
		}
		for(int i=0;i<4;i++)
		{
			UILabel la = UICreate.createLabel(content,chNames[i],0,0,100,30,20);
			la.pivot = UIWidget.Pivot.Center;
			// Rows sit 38 units apart, so the labels land at y = 57, 19, -19 and -57.
			la.transform.localPosition = new Vector3(0,57-i*38);
			la.depth = basedepth+1;
			la.text = chNames[i];
			// The index is kept as the name so that channelChange can parse it back with
			// int.Parse.
			la.name = i+"";
			la.applyGradient = true;
			la.gradientBottom = new Color32(255,174,24,255);
			la.effectStyle = UILabel.Effect.Outline;
			BoxCollider b = la.gameObject.AddComponent<BoxCollider>();
			b.size = new Vector3(108,39);
			b.center = new Vector3(0,0);
			UIEventListener.Get(b.gameObject).onClick = channelChange;
		}
		Transform t = this.transform;
		//找到ChatWindow对象上的ChatWindow组件
		for(int i=0;i<5;i++)
			t = t.parent;
		chatWindow = t.gameObject.GetComponent<ChatWindow>();
		
	}
	private void showOrHide(GameObject go)
	{
		// The toggle is ignored while either FuBenUtil check returns true.
		if(FuBenUtil.isPeakPromot() || FuBenUtil.isPeakEliminate()) return;
		content.SetActive(!content.activeSelf);
		if(content.activeSelf)
		{
			bc.size = new Vector3(1280,1000);
		}
		else
		{
			bc.size = new Vector3(80,50);
		}
	}
	/// <summary>
	/// 频道切换
	/// </summary>
	private void channelChange(GameObject go)
	{
		ChatUtil.isHorn = int.Parse(go.name) == 0?true:false;
		currSelectIndex = int.Parse(go.name);
		chatWindow.OpenOtherChatWindow(ChannelChange.chIndexs[int.Parse(go.name)]);
		showOrHide(go);
	}
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		// Closing on disable also shrinks the collider back to 80x50 before the object returns.
		if(content.gameObject.activeSelf)showOrHide(null);
	}
	
}
