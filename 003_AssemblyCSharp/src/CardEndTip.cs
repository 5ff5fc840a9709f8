/*
 * Shows a single shared tip window with a portrait, a card-type image, the player's nickname and a
 * pay button. The card-type image is picked from two atlas names. The pay button opens PayWindow
 * through the menuOpen notification. getInstance creates the hosting GameObject on first use,
 * showWindow shows the window and stores the type index, and destroy releases both atlas images
 * before the base teardown.
 */
using UnityEngine;
using AssemblyCSharp;


public class CardEndTip : Window
{

	public static CardEndTip instance;
	/// <summary>
	/// Indexed by type, so type must be 0 or 1; any other value throws when initUI builds typeword.
	/// </summary>
	private string[] cardName = new string[]{"special_card","extreme_card"};
	private int type;
	Button pay ;
	UISprite baseboard;
	UIAtlasSimpleBg women;
	UIAtlasSimpleBg typeword;
	UILabel lblName;
	UILabel lblContent;
	UILabel lblTips;
	protected override void OnStart ()
	{

		setBGStyle ("cellbg1");
		initUI ();
		z = -700;
		updateReaderQ (3410);
	}

	void initUI ()
	{
	
		setSize (528, 251);
		pay = UICreate.createButton (gameObject, LanUtil.getValue (102520), 363, -187, 125, 60, 24);
		pay.setSize (125, 58);
		pay.setDepth (2);
		pay.onClick = (o)=>{AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));};
		baseboard = UICreate.createUISprite (gameObject, "defaultBaseboard5", 264, -119);
		baseboard.SetDimensions (499, 210);
		baseboard.depth = 1;
		women = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath ("fund", "women"), 119, -83, 1, 1, 0);
		women.depth = 2;
		// Reads type when initUI runs during OnStart; showWindow itself only stores the value.
		typeword = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath ("fund", cardName [type]), 365, -72, 1, 1, 0);
		typeword.depth = 2;
		// The nickname is wrapped in an NGUI colour tag that [-] closes.
		lblName = UICreate.createLabel (this.gameObject, LanUtil.getValue (102521) + "[ffbb00]" + PlayerData.getInstance ().data.nickname + "[-]", 154, -41, 100, 30, 20);
		lblName.effectStyle = UILabel.Effect.None;
		lblName.depth = 2;
	
		lblContent = UICreate.createLabel (this.gameObject, LanUtil.getValue (102522), 0, 0, 100, 30, 20);
		lblContent.pivot = UIWidget.Pivot.TopLeft;
		lblContent.transform.localPosition = new Vector3 (192, -63);
		lblContent.overflowMethod = UILabel.Overflow.ClampContent;
		lblContent.SetDimensions (304, 138);
		lblContent.spacingY = 4;
		lblContent.effectStyle = UILabel.Effect.None;
		lblContent.depth = 2;
		lblTips = UICreate.createLabel (this.gameObject, LanUtil.getValue (102523), 20, -236, 100, 30, 20);
		lblTips.fontSize = 18;
		lblTips.effectStyle = UILabel.Effect.None;
		lblTips.depth = 1;
	}

	public void showWindow (int type)
	{
		show ();
		this.type = type;
	}

	public override void destroy ()
	{
		// Each atlas image is cleaned and then nulled, so a second destroy skips it.
		if (women != null) {
			women.Clean ();
			women = null;
		}
		if (typeword != null) {
		
			typeword.Clean ();
			typeword = null;

		}
		base.destroy ();
	}

	public static CardEndTip getInstance ()
	{
		// On the first call this creates a named GameObject carrying the component; later calls
		// reuse it.
		if (instance == null) {
			GameObject go = new GameObject ();
			instance = go.AddComponent<CardEndTip> ();
			go.name = "CardEndTip";
			
		}
		return instance;
	}
}
