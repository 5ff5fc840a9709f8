/*
 * Shows a single tooltip-style panel with refine properties: a title, the current level, the
 * active percentage bonuses, and the requirements and bonuses for the next level. setLabel has to
 * run before Unity calls Start, because InitUI lays out labels from the strings, proHeight and
 * bgWidth that setLabel fills in. A screen-wide collider closes the panel on any click. dispose
 * clears the static instance, so the next getInstance call builds a new panel.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
public class ProPanel : MonoBehaviour {
	public UISprite proBg;
	public UILabel titleLabel;
	public UILabel proLabel;
	private UILabel levelLabel;
	private UILabel nextLabel;
	private UILabel nextProLabel;
	private UIPanel uiPanel;
	private static ProPanel instance;
	string title;
	string proStr;
	string nextProStr;
	string levelStr;
	string nextStr;
	int proHeight;
	int bgWidth;
	int proFontSize = 18;
	int proSpaceY = 5;

	//锻造界面定制全局变量
	Dictionary<string,object> configData;
	/// <summary>
	/// Creates the panel lazily under the window UI root. Start, and with it InitUI, only runs on a
	/// later frame, which leaves the caller time to call setLabel.
	/// </summary>
	public static ProPanel getInstance(){
		if(instance == null){
			GameObject go = UICreate.createGameObject(DataUtils.getWindowUIGo,0,0,0);
			instance = go.AddComponent<ProPanel>();
			go.name = "ProPanel";
		}
		return instance;
	}
	void Start () {
		gameObject.transform.localScale=Vector3.one;
		uiPanel = gameObject.AddComponent<UIPanel>();
		uiPanel.depth = PopupUtil.getNewDepth();
		uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		// The panel's depth comes from PopupUtil, and rendering starts at queue 3400.
		uiPanel.startingRenderQueue = 3400;
		
		BoxCollider bc = gameObject.AddComponent<BoxCollider>();
		// The 2000x1000 collider covers the screen, so a click anywhere calls onAllclick and
		// closes the panel.
		bc.size = new Vector3(2000,1000,0);
		bc.center = new Vector3(200,0,0);
		UIEventListener.Get(gameObject).onClick = onAllclick;
		
		
		InitUI();
	}
	/// <summary>
	/// Each label is created only if it is still null. proHeight is a running y cursor that moves
	/// down by the printed height of each block it places.
	/// </summary>
	public void InitUI(){
		if(titleLabel==null){
			titleLabel = UICreate.createColorLabel(gameObject,title,0,0,100,30,20);
			titleLabel.alignment = NGUIText.Alignment.Center;
			titleLabel.pivot = UIWidget.Pivot.Center;
			titleLabel.name="titleLabel";
			titleLabel.transform.localPosition = new Vector3(bgWidth/2,-28,0);
		}
		if(levelLabel==null){
			levelLabel = UICreate.createLabel(gameObject,levelStr,0,0,100,30,20);
			levelLabel.name="levelLabel";
			levelLabel.effectStyle = UILabel.Effect.None;
			levelLabel.transform.localPosition = new Vector3(21,-60,0);
		}
		if(proLabel==null){
			proLabel = UICreate.createLabel(gameObject,proStr,0,0,100,30,20);
			proLabel.name="proLabel";
			proLabel.fontSize = proFontSize;
			proLabel.pivot = UIWidget.Pivot.TopLeft;
			proLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
			proLabel.spacingY = proSpaceY;
			proLabel.effectStyle = UILabel.Effect.None;
			proLabel.SetDimensions(250,18);
			proLabel.transform.localPosition = new Vector3(25,proHeight,0);
			// Trace: proHeight starts at -90. If the property text prints 60 high, proHeight
			// becomes -150 and nextLabel goes at -140. If nextLabel prints 40 high, proHeight
			// becomes -190, which is where nextProLabel goes.
			proHeight-=(int)proLabel.printedSize.y;
		}

		if(nextLabel==null){
			nextLabel = UICreate.createLabel(gameObject,nextStr,0,0,100,30,20);
			nextLabel.name="nextLabel";
			nextLabel.pivot = UIWidget.Pivot.TopLeft;
			nextLabel.effectStyle = UILabel.Effect.None;
			nextLabel.spacingY = proSpaceY;
			nextLabel.transform.localPosition = new Vector3(21,proHeight+10,0);
			
			proHeight-=(int)nextLabel.printedSize.y;
		}
		if(nextProLabel==null){
			nextProLabel = UICreate.createLabel(gameObject,nextProStr,0,0,100,30,20);
			nextProLabel.name="nextProLabel";
			nextProLabel.fontSize = proFontSize;
			nextProLabel.pivot = UIWidget.Pivot.TopLeft;
			nextProLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
			nextProLabel.spacingY = proSpaceY;
			nextProLabel.effectStyle = UILabel.Effect.None;
			nextProLabel.SetDimensions(250,18);
			nextProLabel.transform.localPosition = new Vector3(25,proHeight,0);
			// With no next-level properties, the cursor moves back up by 30, so the background is
			// 30 shorter.
			if(string.IsNullOrEmpty(nextProStr))proHeight+=30;
		}

		if(proBg==null){
			proBg = UICreate.createUISprite(gameObject,"cellbg1",0,0);
			proBg.name="proBg";
			proBg.pivot = UIWidget.Pivot.TopLeft;
			proBg.depth = 0;
			proBg.transform.localPosition = new Vector3(0,0,1);
			// In the trace above, the background is 190+80 = 270 high.
			proBg.SetDimensions(bgWidth,Mathf.Abs(proHeight)+80);
		}
		// proLabel always starts at y -90, so the panel's y works out to 90.
		gameObject.transform.localPosition = new Vector3(-360,Mathf.Abs((int)proLabel.transform.localPosition.y),-450);
	}
	/// <summary>
	/// Resets every string and the layout cursor, then fills them only for ProType.intensify. For
	/// any other type the labels are empty and the background width is 0. title is not reset here.
	/// </summary>
	public void setLabel(ProData data){
		proStr="";
		nextProStr="";
		levelStr="";
		nextStr="";
		proHeight = -90;
		bgWidth = 0;
		if (data.type == ProType.intensify) {
			//刷新配置数据
			configData = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("equipProperty"),"8.refine_lvl") as Dictionary<string,object>;
			Dictionary<string,object> subConfigData = JsonUtil.getMiniObject(configData,data.currentLevel.ToString()) as Dictionary<string,object>;
			nextStr+="[606060]";
			// The suit's activation state picks the colour tag: blue when active, grey otherwise.
			// Each [RRGGBB] tag is closed by a later [-].
			if(PlayerInfoUtil.refineSuit.is_activity == 1){
				proStr+="[0050FF]";
				levelStr+="[0050FF]";
			} else {
				proStr+="[606060]";
				levelStr+="[606060]";
			}
			
			title=LanUtil.getValue("100552");
			
			//洗炼激活属性，是一个dic	
			//key:属性名 : value:数值
			//遍历所有激活的洗炼属性
			Dictionary<string,object>percentData = JsonUtil.getMiniObject(subConfigData,"percent") as Dictionary<string,object>;
			if(percentData != null){
				foreach ( KeyValuePair<string,object> kvp in percentData ){
					// Entries with a percentage of 0 are skipped. Every other entry adds one line
					// in the form name + value%.
					KeyValuePair<string,object> p = kvp;
					//只有为0的才不显示
					if(System.Convert.ToInt32(p.Value) == 0)continue;
					proStr += LanUtil.StringProfile(new string[5]{
						IntensifyUtil.switchProStringToName(p.Key),LanUtil.getValue("100556")," + ",(p.Value).ToString(),"%\n"});
				}
			}
			//设置下一次属性
			
			if(PlayerInfoUtil.refineSuit.is_activity == 1){
				// An active suit shows the level followed by a red note. An inactive one shows its
				// progress as currentCount/12.
				levelStr+=LanUtil.StringProfile(new string[3] {
					LanUtil.getValue("100553"),data.currentLevel.ToString(),"[-][FF0000]（"+LanUtil.getValue(100563)+"）[-]"});
			} else {
			levelStr += LanUtil.StringProfile(new string[5]{
					LanUtil.getValue("100553"),data.currentLevel.ToString(),"[-][FF0000]（",data.currentCount.ToString(),"/12）[-]"
				});
			}
			proStr+="[-]";
			
			// nextLevel 0 means there is no next level, so the maximum-level text is shown instead
			// of next-level requirements.
			if(data.nextLevel != 0){

				nextStr += LanUtil.StringProfile(new string[7]{
						LanUtil.getValue("100554"),"[-][FF0000]（",data.nextCount.ToString(),"/12）[-]\n[606060]",LanUtil.getValue("100553"),data.nextLevel.ToString(),"[-]"
					});

				nextProStr+="[606060]";


				Dictionary<string,object> subConfigData1 = JsonUtil.getMiniObject(configData,data.nextLevel.ToString()) as Dictionary<string,object>;
				percentData = JsonUtil.getMiniObject(subConfigData1,"percent") as Dictionary<string,object>;
				if(percentData != null){
					foreach ( KeyValuePair<string,object> kvp in percentData ){
						KeyValuePair<string,object> p = kvp;
						if(System.Convert.ToInt32(p.Value) == 0)continue;
						nextProStr += LanUtil.StringProfile(new string[5]{
							IntensifyUtil.switchProStringToName(p.Key),LanUtil.getValue("100556")," + ",(p.Value).ToString(),"%\n"});
					}
					// The closing colour tag is added only when the next level has a percent
					// table.
					nextProStr+="[-]";
				}
			}else{
				nextStr+=LanUtil.StringProfile(new string[2] {LanUtil.getValue("100555"),"[-]\n[FF0000]（"+LanUtil.getValue(100563)+"）[-]"});
			}
			// The tooltip's fixed width for refine data.
			bgWidth = 310;
		}
	}
	public void onAllclick(GameObject go){
		dispose();
	}
	/// <summary>
	/// Destroys the background sprite, clears the title and property labels, then destroys the
	/// whole panel and forgets the singleton.
	/// </summary>
	public void dispose(){
		if(proBg != null){
			Destroy(proBg);
		}
		if(titleLabel != null){
			titleLabel.text="";
			titleLabel = null;
		}
		if(proLabel != null){
			proLabel.text = "";
			proLabel = null;
		}
		instance = null;
		Destroy(gameObject);
	}
}
