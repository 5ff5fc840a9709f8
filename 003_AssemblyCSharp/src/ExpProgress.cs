/*
 * Draws the player's experience bar along the bottom of the screen: a background strip, a
 * left-pivoted foreground whose width tracks progress through the current level, an icon and ten
 * faint tick marks. Awake builds these widgets and loads the "level" table. updateData resizes the
 * foreground from PlayerData and that table. getInstance lazily creates the single instance under
 * the bottom-middle UI object.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;


public class ExpProgress : MonoBehaviour {
	private UIPanel uipanel;
	private UISprite bg;
	private GameObject geBg;
	protected UISlicedSprite pro;
	private UISprite expIcon;
	Dictionary<string, System.Object> config;
	/// <summary>
	/// Width of the foreground at 100 percent progress.
	/// </summary>
	private int FULL_EXP_WIDTH = 1090; 
	
	void Awake() {
		config = AssemblyCSharp.ConfigManager.getInstance().getMiniJson("level") as Dictionary<string, System.Object>;
		if (bg == null) {
			bg = UICreate.createUISprite (gameObject,"expBg",0,11);
			bg.SetDimensions(1136,10);
			bg.name = "expBg";
			bg.transform.localPosition = new Vector3(0,11,-10);
		}

		if (pro == null) {
			pro = NGUITools.AddWidget<UISlicedSprite>(gameObject);
			pro.name = "Foreground";
			pro.pivot = UIWidget.Pivot.Left;
			pro.atlas = MyUISettings.atlas;
			pro.spriteName = "expFg";
			// Left-pivoted 40 units in from the background's left edge, so an increase in width
			// extends the bar to the right.
			pro.transform.localPosition = new Vector3(-bg.localSize.x/2 + 40,11,0);
			pro.depth = 1;
			pro.SetDimensions(1,7);
		}
		if(expIcon == null)
		{
			expIcon = UICreate.createUISprite (gameObject,"exp",0,0);
			expIcon.pivot = UIWidget.Pivot.Left;
			expIcon.SetDimensions(50,20);
			expIcon.depth = 3;
			expIcon.name = "expIcon";
			expIcon.transform.localPosition =new Vector3(-bg.localSize.x/2,15,0);
		}
		
		if (geBg == null) {
			geBg = UICreate.createGameObject(gameObject,-450,11,0);
			geBg.name = "lineArray";
			UISprite[] spa = new UISprite[10];
			int k = 0;
			// Ten marks 100 units apart, starting at -450, so they span -450 to 450.
			for (int i=0; i<10; i++) {
				spa[i] = UICreate.createUISprite(geBg.gameObject,"exp_line",k,0);
				spa[i].transform.localScale = Vector3.one;
				spa[i].SetDimensions(3,10);
				spa[i].depth = 3;
				spa[i].color = new Color(1,1,1,0.5f);
				k+=100;
			}
			
		}
		if (uipanel == null) {
			uipanel = gameObject.AddComponent<UIPanel>();
			uipanel.depth = 15;
		}
		
	}

	public void updateData() {

		int realLvl = AssemblyCSharp.PlayerData.getInstance().data.lvl;
		// Levels above 1000 keep only the remainder; for example, 1050 becomes 50, while 1000
		// itself is unchanged.
		if(AssemblyCSharp.PlayerData.getInstance().data.lvl > 1000)
		{
			realLvl = AssemblyCSharp.PlayerData.getInstance().data.lvl%1000;
		}
		if(realLvl < System.Convert.ToInt32(config["top_level"]))
		{
			// The first value in the table entry keyed by the level string is the exp needed for
			// the next level. Progress is capped at 1. For example, 500 of 2000 gives 0.25, and
			// the width is 272 after truncation.
			List<object> minijson = AssemblyCSharp.JsonUtil.getMiniObject (config,realLvl.ToString()) as List<object>;
			long next_lvl_exp = long.Parse(minijson[0].ToString());
			float progress = (float)AssemblyCSharp.PlayerData.getInstance().data.exp/next_lvl_exp;
			float width = FULL_EXP_WIDTH*(progress>1?1:progress);
			pro.SetDimensions((int)width,7);
		}
		else
		{
			// At or above top_level the bar is always shown full.
			pro.SetDimensions(FULL_EXP_WIDTH,7);
		}
		
	}
	
	private static ExpProgress instance;
	public static ExpProgress getInstance() {
		if (instance == null) {
			GameObject go = new GameObject();
			GameObject wind = DataUtils.getBottomMiddleGo;
			instance = go.AddComponent<ExpProgress>();
			go.name = "ExpProgress";
			go.transform.parent = wind.transform;
			go.transform.localPosition = new Vector3(0,0,0);
			go.transform.localScale = new Vector3(AssemblyCSharp.GlobalVar.winScale,AssemblyCSharp.GlobalVar.winScale,AssemblyCSharp.GlobalVar.winScale);
			instance.gameObject.transform.localPosition =  new Vector3(0,-6,0);
		}
		return instance;
	}
}
