/*
 * Popup that lists stat bonuses as localized "name:   value" lines over a background sprite.
 * setLabel may be called right after AddComponent, before Start has run, so it creates its own
 * labels while Start adds the panel, the click-catching collider and the backgrounds. A click
 * anywhere on the popup sends a "disableProPanel" notification with false.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using AssemblyCSharp;
public class FashionProPanel : MonoBehaviour {

	/// <summary>
	/// Separator between the stat name and the value in each line.
	/// </summary>
	private const string PREFIX_CLONE = ":   ";
	private const string PREFIX_ENTER = "\n";
	
	private int count;
	
	private UISprite proBg;
	private UISprite titleBg;
	private UILabel titleLabel;
	private UILabel proLabel;
	private UIPanel uiPanel;
	private Hashtable hashData = null;
	
	
	// Use this for initialization
	void Start () {
		
		gameObject.transform.localScale = Vector3.one;
		
		uiPanel = gameObject.AddComponent<UIPanel> ();
		// A fresh popup depth and a fixed starting render queue of 3400 are used to draw this
		// popup above the screen behind it.
		uiPanel.depth = PopupUtil.getNewDepth();
		uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		uiPanel.startingRenderQueue = 3400;
		// The 2000x1000 collider, shifted 200 to the right, covers far more than the 315x262
		// background, so clicks around the popup also reach onAllclick.
		BoxCollider box = gameObject.AddComponent < BoxCollider > ();
		box.size = new Vector3(2000f, 1000f, 0f);
		box.center = new Vector3(200,0,0);
		UIEventListener.Get(gameObject).onClick = onAllclick;
		InitUI();
	}
	
	public void InitUI(){
		if(proBg == null)
		{
			proBg = UICreate.createUISprite(this.gameObject,"cellbg1",0f,0f);
			proBg.name = "proBg";
			proBg.SetDimensions(315,262);
		}
		
		if(titleBg == null)
		{
			titleBg = UICreate.createUISprite(this.gameObject,"titleBg4",0f,95f);
			titleBg.name = "titleBg";
			titleBg.SetDimensions(285,35);
		}
	}
	/// <summary>
	/// Builds one line per entry with a nonzero value and a key from 2001 to 2015; other keys and
	/// zero values are skipped. Each key maps to its own localization id. For example, {2001: 50,
	/// 2002: 0} yields a single line made of the text for 100550 followed by ":   50" and a
	/// newline. The text is rebuilt on each call, and ClampContent cuts off lines that do not fit
	/// the 280x200 area.
	/// </summary>
	public void setLabel(Dictionary<int, int> data,string title="")
	{
		count = data.Count;
		if(titleLabel == null)
		{
			titleLabel = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
			titleLabel.alignment = NGUIText.Alignment.Center;
			titleLabel.pivot = UIWidget.Pivot.Center;
			titleLabel.name = "TitleLabel";
			titleLabel.transform.localPosition = new Vector3(0f,95f,0);
			titleLabel.fontSize = 24;
			titleLabel.effectStyle = UILabel.Effect.None;
			titleLabel.color =Color.black;
		}
		titleLabel.text = title;
		
		if(proLabel == null)
		{
			proLabel = UICreate.createBlackLabel(this.gameObject,"",0,0,100,30,20);
			proLabel.pivot = UIWidget.Pivot.TopLeft;
			proLabel.SetDimensions(280,200);
			
			proLabel.overflowMethod = UILabel.Overflow.ClampContent;
			proLabel.spacingY = 3;
			proLabel.fontSize = 24;
			proLabel.effectStyle = UILabel.Effect.None;
			proLabel.transform.localPosition = new Vector3(-140,70f,0);
			proLabel.name = "proLabel";
		}
		
		string content = "";
		foreach(KeyValuePair<int,int> o in data)
		{
			if(o.Value != 0)
			{
				switch (o.Key)
				{
					case 2001:
						content += LanUtil.getValue(100550) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2002:
						content += LanUtil.getValue(100551) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2003:
						content += LanUtil.getValue(100515) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2004:
						content += LanUtil.getValue(100516) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2005:
						content += LanUtil.getValue(100513) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2006:
						content += LanUtil.getValue(100514) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2007:
						content += LanUtil.getValue(100512) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2008:
						content += LanUtil.getValue(100510) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2009:
						content += LanUtil.getValue(100511) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2010:
						content += LanUtil.getValue(101033) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2011:
						content += LanUtil.getValue(101034) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2012:
						content += LanUtil.getValue(101035) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2013:
						content += LanUtil.getValue(101036) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2014:
						content += LanUtil.getValue(101037) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
					case 2015:
						content += LanUtil.getValue(101038) + PREFIX_CLONE + o.Value + PREFIX_ENTER;
						break;
				}
			}
		}
		proLabel.text = content;
	}
	
	public void onAllclick(GameObject go){
		AppFacade.getInstance().SendNotification("disableProPanel",false);
	}
	
	/// <summary>
	/// Destroy on the UISprite removes only that component, not its GameObject or the labels.
	/// </summary>
	public void dispose()
	{
		if(proBg != null)
		{
			Destroy(proBg);   
		}
	}
}
