/*
 * Shows a sworn-bond attribute table of eight rows, each a caption plus the current level's value
 * and, in green, the next level's value. getInstance creates the single window on a new
 * GameObject. showWindow stores the level before calling show, and OnStart builds the rows in
 * initUI before setData fills them from the sworn config. destroy calls Clean on the atlas images
 * gathered in cleanList before the base teardown.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class EmotionWindow : Window{
	private static EmotionWindow instance;
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private List<UILabel> nowPropList = new List<UILabel>();
	private List<UILabel> nextPropList = new List<UILabel>();
	private UILabel lblNext;
	/// <summary>
	/// Row count; the last row (index maxLevel-1 = 7) is shown as a percentage, and its caption
	/// sits further left at x 35 instead of 67.
	/// </summary>
	int maxLevel = 8;
	int level;
	protected override void OnStart()
	{
		initUI ();
		setData ();
	}
	
	private void initUI()
	{	
		setSize (422, 457);
		
		setBGStyle ("defaultBaseboard7");
		
		UISprite bg = UICreate.createUISprite (content, "defaultBaseboard2", 210, -190);
		bg.SetDimensions (395, 406);
		
		UIAtlasSimpleBg titleBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("sworn", "buff", "uiatlas"), 212, 30);
		cleanList.Add (titleBg);
		
		UISprite listBg = UICreate.createUISprite (content, "defaultBaseboard6", 210, -207);
		listBg.SetDimensions (374, 354);
		listBg.depth = 1;
		
		for (int i=0; i<maxLevel; i++) {
			UIAtlasSimpleBg arrow = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("sworn", "arrow", "uiatlas"), 226, -49-45*i);
			arrow.depth=2;
			cleanList.Add (arrow);
			// Caption ids are consecutive: row 0 uses 110714 and row 7 uses 110721.
			UILabel nowProp = UICreate.createLabel(content, LanUtil.getValue (110714 + i), i == maxLevel-1 ? 35 : 67, -49-45*i);
			nowProp.name = "lblNowProp" + i;
			nowProp.effectStyle = UILabel.Effect.None;
			nowProp.depth = 2;
			nowPropList.Add (nowProp);
			UILabel nextProp = UICreate.createLabel(content, "", 284, -49-45*i);
			nextProp.name = "lblNextProp" + i;
			nextProp.effectStyle = UILabel.Effect.None;
			nextProp.depth = 2;
			nextProp.color = Color.green;
			nextPropList.Add (nextProp);
			if(i<maxLevel-1){
				UISprite rule = UICreate.createUISprite(content, "cutoffRule2", 209, -68-45.6f*i);
				rule.depth=2; 
				rule.SetDimensions(350,3);
			}
		}
		
		UISprite titleBg2 = UICreate.createUISprite (content, "titleBg2", 210, -10);
		titleBg2.SetDimensions (392, 33);
		titleBg2.depth = 1;
		
		UILabel lblNow = UICreate.createLabel(content, LanUtil.getValue (110712), 96, -11);
		lblNow.name="lblNow";
		lblNow.effectStyle = UILabel.Effect.None;
		lblNow.depth=2;
		lblNext = UICreate.createLabel(content, LanUtil.getValue (110713), 284, -11);
		lblNext.name = "lblNext";
		lblNext.effectStyle = UILabel.Effect.None;
		lblNext.depth = 2;
	}

	private void setData(){
		if (level == 0)
				return;
		// The config is keyed by the level as a string and holds a list with at least one value
		// per row, so level 5 reads key "5" here and key "6" below.
		List<object> now = JsonUtil.getMiniObject (SwornUtil.getSwornConfig (), level.ToString ()) as List<object>;
		List<object> next = null;

		// Levels 20 and above have no next column: the arrows and the header are hidden, and the
		// green labels stay empty, so no "%" is added to them.
		if (level < 20)
			next = JsonUtil.getMiniObject (SwornUtil.getSwornConfig (), (level + 1).ToString ()) as List<object>;
		else {
			for(int i=0; i<cleanList.Count; i++){
				if(cleanList[i].name=="arrow"){
					cleanList[i].gameObject.SetActive(false);
				}
			}
			lblNext.gameObject.SetActive(false);
		}
		for (int i=0; i<nowPropList.Count; i++) {
			// Appends to the caption set in initUI, so the row reads as the caption followed by
			// the value.
			nowPropList[i].text +=now[i].ToString();
			if(next!=null)
				nextPropList[i].text = next[i].ToString();
			if(i==maxLevel-1){
				nowPropList[i].text +="%";
				if(next!=null)
					nextPropList[i].text += "%";
			}
		}
	}
	internal void setSwornPanel (Proto50101702 data)
	{
	}

	internal void setSwornMissionPanel (Proto50100807 msg)
	{
	}

	public override void destroy()
	{	
		for (int i = 0; i < cleanList.Count; i++) {
			cleanList [i].Clean ();
		}
		cleanList.Clear ();

		base.destroy ();
	}

	public void showWindow(int level)
	{
		// level has to be set before OnStart reads it in setData; with level 0 the rows show only
		// their captions.
		this.level = level;
		show ();
	}


	public static EmotionWindow getInstance()
	{
		if (instance == null)
		{
			GameObject gameObject = new GameObject();
			instance = gameObject.AddComponent<EmotionWindow>();
			gameObject.name = "EmotionWindow";
		}
		return instance;
	}
}
