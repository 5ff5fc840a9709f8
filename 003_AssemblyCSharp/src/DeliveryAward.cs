/*
 * Builds a fixed-size popup listing the reward for each car tier in the delivery config. OnStart
 * reads the "cars" map once, and InitUI then draws one row per entry, each with a flag icon, a
 * coloured text line and a divider. Reward ids below 100 are named from ToolUtil.Money, and larger
 * ones through MoreUtil.getVoById. destroy releases the shared factionExpress atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;


public class DeliveryAward : Window {
	private UISprite titleBg;
	private UILabel titleLabel;
	private GameObject detailObj;
	private UISprite awardBg;
	private UIAtlasSimpleBg flagIcon;
	private UILabel awardLabel;
	private UISprite cutoff;
	private UILabel tipsLabel;
	private static DeliveryAward instance;
	private Dictionary<string,object> configData;
	private List<object> awardList;
	
	protected override void OnStart(){
		base.OnStart ();
		setSize(461,300);
		// Must run before InitUI, which loops over this map. Entries are read by path, so the keys
		// are expected to be "0" to Count-1.
		configData = JsonUtil.getMiniObject(DeliveryData.getConfig(),"cars") as Dictionary<string,object>;
		awardList = new List<object>();
		InitUI ();
		setBGStyle("defaultBaseboard7");
	}
	
	private void InitUI(){
		//title
		titleBg = UICreate.createUISprite (gameObject,"titleBg2",231,-37);
		titleBg.SetDimensions (442, 33);
		titleBg.name = "titleBg";
		titleBg.depth = 1;
		
		titleLabel = UICreate.createNormalLabel(gameObject,LanUtil.getValue(107301),204,-28,200,30,20,1);
		titleLabel.name = "title";
		titleLabel.depth = 2;
		
		detailObj = UICreate.createGameObject (content);
		detailObj.name = "detailObj";
		
		awardBg = UICreate.createUISprite (detailObj, "defaultBaseboard2",230 , -96);
		awardBg.name = "awardBg";
		awardBg.SetDimensions (441, 180);
		awardBg.depth = 2;
		
		
		// Rows sit 53 px apart, so row 0's text is at y -55 and row 2's at -161. The divider for
		// row i is at -70 - i*53, which falls between rows i and i+1, so none is drawn after the
		// last row.
		for(int i=0,j=configData.Count;i<j;i++){
			awardList = JsonUtil.getMiniObject(configData,i+".award") as List<object>;
			if(i!=j-1){
				cutoff = UICreate.createUISprite(detailObj,"cutoffRule",230,-70-i*53);
				cutoff.SetDimensions(423,3);
				cutoff.depth = 3;
			}
			flagIcon = UICreate.createUIAtlasSimpleBg(detailObj,UrlManager.ModuleAtlasPath("factionExpress",""+i,"uiatlas"),50,-45-i*53,50,52);
			flagIcon.depth = 3;
			
			// The row colour is picked from colorArray by row index. The line is NGUI colour
			// markup followed by the name and two awards, each an id (element 0) and its second
			// field (element 1).
			string str = colorArray[i];
			int money = JsonUtil.getInt(awardList,"0.0");
			int awardId = JsonUtil.getInt(awardList,"1.0");
			str += LanUtil.StringProfile (
				new string[]{
					JsonUtil.getString(configData,i+".name"),
					"：",
					money < 100 ? ToolUtil.Money[money] : MoreUtil.getVoById(money.ToString()).name,
					JsonUtil.getString(awardList,"0.1"),
					"、",
					awardId < 100 ? ToolUtil.Money[awardId] : MoreUtil.getVoById(awardId.ToString()).name,
					JsonUtil.getString(awardList,"1.1"),
					"\n",
				});
			awardLabel = UICreate.createLabel (detailObj, str ,76, -55 - i * 53, 100, 30, 20);
			awardLabel.fontSize = 20;
			awardLabel.depth = 3;
			awardLabel.name = "awardLabel_"+i;
		}
		tipsLabel = UICreate.createLabel (content, LanUtil.getValue(107302), 25, -218, 100, 30, 20);
		tipsLabel.spacingY = 8;
		tipsLabel.depth = 3;
		tipsLabel.name = "tipsLabel";
	}
	
	public override void destroy()
	{
		base.destroy ();
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("factionExpress","uiatlas"));
	}
	
	private string[] colorArray = new string[]{
		"[00FF00]",
		"[00FFFF]",
		"[FFFF00]"};
}
