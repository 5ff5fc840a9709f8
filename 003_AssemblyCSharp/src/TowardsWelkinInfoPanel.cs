/*
 * Draws an overlay with three attacker slots, showing each attacker's name and state, plus the
 * current defence setting, all read from static TowardsWelkinVO data. The constructor publishes
 * the component through the static instance. Start creates the two label lists before InitUI runs,
 * because InitUI adds each name and state label to its list by slot. InitUI hides the panel when
 * attackInfoList is null and otherwise calls UpdateInfo, which can be called again later to show
 * the panel and refresh its texts.
 */
using UnityEngine;
using AssemblyCSharp;

public class TowardsWelkinInfoPanel : MonoBehaviour
{
	public static TowardsWelkinInfoPanel instance;
	private UISprite infoBg;
	private UISprite titleSprite;
	private UILabel fighterLabel1;
	private UILabel statueLabel1;
	private UILabel fighterLabel2;
	private UILabel statueLabel2;
	private UILabel fighterLabel3;
	private UILabel statueLabel3;
	private UILabel currentLabel;

	private System.Collections.Generic.List<UILabel> fighterList;
	private System.Collections.Generic.List<UILabel> statueList;
	/// <summary>
	/// This array holds the state names from a comma-separated localized string. UpdateInfo indexes
	/// it with the state minus one.
	/// </summary>
	private string[] statue = LanUtil.getValue(107585).Split(',');
	public UILabel watchLabel;
	public TowardsWelkinInfoPanel (){
		instance = this;
	}

	void Start () {
		fighterList = new System.Collections.Generic.List<UILabel>();
		statueList = new System.Collections.Generic.List<UILabel>();
		InitUI();
	}

	/************************管理UI***********************/
	private void InitUI()
	{
		infoBg = UICreate.createUISprite(gameObject,"black_bg",600,155,null,null,0);
		infoBg.type = UISprite.Type.Sliced;
		infoBg.alpha = 0.5f;
		infoBg.depth = 0;
		infoBg.SetDimensions(428,100);
		infoBg.name = "infoBg";

		titleSprite = UICreate.createUISprite(gameObject,"attacker",475,180,null,null,0);
		titleSprite.depth = 1;
		titleSprite.SetDimensions(155,50);
		titleSprite.name = "titleSprite";

		fighterLabel1 = UICreate.createLabel(gameObject,"",0,0,100,30,20);	
		fighterLabel1.name = "fighterLabel1";
		fighterLabel1.depth = 2;
		fighterLabel1.color = Color.green;
		fighterLabel1.pivot = UIWidget.Pivot.Center;
		fighterList.Add(fighterLabel1);
		// Slots sit at x 457, 605 and 745, with the name label at y 145 and the state label at y
		// 120.
		fighterLabel1.transform.localPosition = new Vector3(457,145);

		statueLabel1 = UICreate.createLabel(gameObject,"",0,0,100,30,20);		
		statueLabel1.name = "statueLabel1";
		statueLabel1.depth = 2;
		statueLabel1.pivot = UIWidget.Pivot.Center;
		statueList.Add(statueLabel1);
		statueLabel1.transform.localPosition = new Vector3(457,120);


		fighterLabel2 = UICreate.createLabel(gameObject,"",0,0,100,30,20);	
		fighterLabel2.name = "fighterLabel2";
		fighterLabel2.depth = 2;
		fighterLabel2.color = Color.green;
		fighterLabel2.pivot = UIWidget.Pivot.Center;
		fighterList.Add(fighterLabel2);
		fighterLabel2.transform.localPosition = new Vector3(605,145);

		statueLabel2 = UICreate.createLabel(gameObject,"",0,0,100,30,20);		
		statueLabel2.name = "statueLabel2";
		statueLabel2.depth = 2;
		statueLabel2.pivot = UIWidget.Pivot.Center;
		statueList.Add(statueLabel2);
		statueLabel2.transform.localPosition = new Vector3(605,120);
		
		fighterLabel3 = UICreate.createLabel(gameObject,"",0,0,100,30,20);	
		fighterLabel3.name = "fighterLabel3";
		fighterLabel3.depth = 2;
		fighterLabel3.color = Color.green;
		fighterLabel3.pivot = UIWidget.Pivot.Center;
		fighterList.Add(fighterLabel3);
		fighterLabel3.transform.localPosition = new Vector3(745,145);
		
		statueLabel3 = UICreate.createLabel(gameObject,"",0,0,100,30,20);		
		statueLabel3.name = "statueLabel3";
		statueLabel3.depth = 2;
		statueLabel3.pivot = UIWidget.Pivot.Center;
		statueList.Add(statueLabel3);
		statueLabel3.transform.localPosition = new Vector3(745,120);
		
		currentLabel = UICreate.createLabel(gameObject,"",0,0,100,30,20);		
		currentLabel.name = "currentLabel";
		currentLabel.depth = 2;
		currentLabel.pivot = UIWidget.Pivot.Center;
		currentLabel.fontSize = 22;
		currentLabel.color = Color.red;

		currentLabel.transform.localPosition = new Vector3(680,175);
		if(TowardsWelkinVO.attackInfoList != null)
		{
			UpdateInfo();
		}else{SetVisible(false);}


	}

	public void SetVisible(bool b)
	{
		gameObject.SetActive(b);
	}

	
	public void UpdateInfo()
	{
		SetVisible(true);
		// Entry i of attackInfoList fills label pair i, so entries map onto the slots by index.
		int len = TowardsWelkinVO.attackInfoList.Count;
		for(int i=0;i<len;i++)
		{
			fighterList[i].text = TowardsWelkinVO.attackInfoList[i].name;
			// Only states 1 to 4 are written; for example, state 2 shows statue[1]. Any other
			// state leaves the label's previous text in place.
			if(TowardsWelkinVO.attackInfoList[i].state > 0 &&TowardsWelkinVO.attackInfoList[i].state < 5)statueList[i].text = statue[TowardsWelkinVO.attackInfoList[i].state-1];
		}
		// Example: with defenceCount 3, the config string under the key "3" is shown, followed by
		// "（1V3）".
		currentLabel.text = JsonUtil.getString(TwConfig.getConfig(),TowardsWelkinVO.defenceCount.ToString())+"（1V"+TowardsWelkinVO.defenceCount+"）";
	}

}
