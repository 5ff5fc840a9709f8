/*
 * Side panel for a dungeon that shows the scene name, how many orbs of four colours have been
 * delivered and the time left. Start loads the fuben atlas and initUI builds the widgets once it
 * arrives; a Proto80401411 message that comes before that is kept in the static data field and
 * applied at the end of initUI. SetData fills the orb text and restarts the SetTime countdown from
 * the message's left_time, and OnDestroy unhooks that tick and clears both statics.
 */
using System;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
public class GetMonyKillSoldie : MonoBehaviour
{
	public GetMonyKillSoldie()
	{
		instance = this;
	}
	UIAtlas atlas;
	void Start()
	{
		gameObject.name = "GetMonyKillSoldie";
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI, null, null, null, LoadPriority.BOTTOM);

	}
	string strHp = LanUtil.getValue("102368");
	public static Proto80401411 data;
	public static GetMonyKillSoldie instance;
	private UILabel lblName;
	private UILabel lblBallTitle;
	private UILabel lblBall;
	private UILabel lblTime;
	private UISprite titleBg;
	private UISprite bg;
	private CustomInlayButton btnChoose;
	void initUI(LoadParam param)
	{
		atlas = param.uiatlas;
		initBg();
		int sceneId = PlayerData.getInstance().data.sceneId;

		lblName = UICreate.createLabel(gameObject,"",0,0,100, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3(0,158,0);
		lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"),PlayerData.getInstance().data.sceneId+ ".name");

		lblBallTitle = UICreate.createLabel(gameObject,"",-93,88,100,30,20);
		lblBallTitle.color=Color.yellow;
		lblBallTitle.text="已交付宝珠：";


		lblBall = UICreate.createLabel(gameObject,"",-71,73,100,30,20);
		lblBall.pivot =  UIWidget.Pivot.TopLeft;
		lblBall.spacingY = 2;

		lblTime = UICreate.createLabel(gameObject,"",-93,-27,100,30,20);
		lblTime.color = Color.red;

		// The rules button only opens a tips window with texts 110814 and 110815; it sends nothing
		// to the server.
		btnChoose = UICreate.createCustomInlayButton(gameObject, "batchAdd", "batchAdd", "click_Mask","", -6, -64, (go) => {
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110814),LanUtil.getValue(110815),425,300);
		}, "mall");
		btnChoose.setText("规则", true);
		btnChoose.setSize(75, 35);
		btnChoose.setTextlabelPosition(Vector3.zero);
		btnChoose.setTextlabelColor(Color.white);
		btnChoose.setDepth(5);
		btnChoose.SetBoxSize(new Vector3(75, 35, 1));
		if (data != null)
			SetData(data);
	}

	private void initBg()
	{
		bg = UICreate.createUISprite(gameObject, "fuben_titile_bg", -6, 48, null, atlas);
		bg.SetDimensions(200, 276, 1);
		bg.depth = -1;
		titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1, 158, null, null);
		titleBg.SetDimensions(216, 31, 1);
		titleBg.type = UISprite.Type.Sliced;
	}

	public static int haveThingId = 0;

	public void SetData(Proto80401411 msg){
		// The orb text is written only when hand holds exactly four entries, read in the order
		// white, green, blue, purple, and only once the label exists.
		if(msg.hand!=null&&msg.hand.Count == 4&&lblBall!=null){
			lblBall.text = String.Format("[ffffff]白色宝珠：{0}[-]\n[00ff00]绿色宝珠：{1}[-]\n[0000ff]蓝色宝珠：{2}[-]\n[ff00ff]紫色宝珠：{3}[-]",msg.hand[0].obj_value,msg.hand[1].obj_value,msg.hand[2].obj_value,msg.hand[3].obj_value);
			lblBall.transform.localPosition = new Vector3 (-71, 73);
		}
		if(msg != null && lblTime != null){
			myTime = msg.left_time;
			// Removing before adding keeps a single SetTime registration when several messages
			// arrive.
			FrameTimerManager.getTimer("default").remove (SetTime);
			FrameTimerManager.getTimer("default").add (1, 0, SetTime);
		}
	}
	int myTime = 100;
	/// <summary>
	/// Shows myTime and then decrements it; when it is already 0 or less the tick is removed but
	/// the text is still written once, so the last value shown is 0.
	/// </summary>
	void SetTime(){
		if(myTime<=0)
			FrameTimerManager.getTimer("default").remove (SetTime);
		lblTime.text = String.Format ("剩余时间:{0}", TimeTransform.getInstance().transSeconds5(myTime));
		myTime--;
	}

	Dictionary<int,int> dic = new Dictionary<int, int>();
	public void Sort(List<ProtoPairObj> handList){
		dic.Add(1,1);
		dic.Add(3,3);
		dic.Add(2,2);
		var objDic = from obj in dic orderby obj.Value descending select obj;
		foreach(KeyValuePair<int,int> key in objDic){
			Debug.Log("key:"+key.Key);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void Destroy(){
		instance = null;
		data = null;
	}

	void OnDestroy(){
		FrameTimerManager.getTimer("default").remove (SetTime);
		Destroy();
	}
}
