/*
 * Shows a newbie tip window with a title, a tip line, an item icon and a button that opens the
 * shop. One shared instance comes from the Instance property. OnStart builds the widgets, and
 * showWindow stores the item id and tip text. The data is written to the widgets a moment later by
 * SetData.
 */
using UnityEngine;
using AssemblyCSharp;

public class NewBieTips : Window
{
	private UISprite titlebg;

	private UILabel m_label;

	private UISprite all_bg;

	private Button m_button;

	private UILabel m_tips_text;

	protected ToolImage award;

	private UISprite bg;

	public static string ID = "";

	public static string TIP = "";

	private string id;

	private string tip;

	private static NewBieTips m_instance;

	/// <summary>
	/// Creates a bare GameObject carrying this component the first time it is read, and returns
	/// that same object after that.
	/// </summary>
	public static NewBieTips Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject new_obj = new GameObject();
				m_instance = new_obj.AddComponent<NewBieTips>();
			}
			return m_instance;
		}
	}

	protected override void OnStart()
	{
		this.InitUI();
	}

	/// <summary>
	/// Sets depths so the backdrop (eo, -2) and the framed board (-1) draw under the other widgets,
	/// which keep the default depth.
	/// </summary>
	private void InitUI()
	{
		this.setSize(482, 270);
		if (this.eo)
		{
			this.eo.depth = -2;
		}
		this.bg = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 239f, -136f, null, null, 0);
		this.bg.SetDimensions(450, 225);
		this.bg.depth = -1;
		this.titlebg = UICreate.createUISprite(this.gameObject, "titleBg2", 0f, 0f, null, null, 0);
		this.titlebg.SetDimensions(268, 33);
		this.titlebg.transform.localPosition = new Vector3(233f, -40f, 0f);
		this.setBGStyle("defaultBaseboard7");
		this.m_label = UICreate.createLabel(this.gameObject, LanUtil.getValue(110345), 154, -38, 100, 30, 20);
		this.m_label.fontSize = 28;
		this.m_label.effectStyle = UILabel.Effect.None;
		// Starts with the static TIP text. SetData later replaces it with the tip passed to
		// showWindow.
		this.m_tips_text = UICreate.createLabel(this.gameObject, TIP, 53, -164, 100, 30, 20);
		this.m_tips_text.fontSize = 24;
		this.m_tips_text.effectStyle = UILabel.Effect.None;

		this.award = UICreate.create<ToolImage>(this.gameObject, 0f, 0f, 0f);
		this.award.cellType = 12;
		this.award.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.award.setLocation(232f, -102f, 0f);
		
		this.all_bg = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 0f, 0f, null, null, 0);
		this.all_bg.SetDimensions(430, 134);
		this.all_bg.transform.localPosition = new Vector3(240f, -123f, 0f);

		this.m_button = UICreate.createButton(this.gameObject, LanUtil.getValue(110346), 235, -220, 125, 60, 24);
		this.m_button.setSize(90, 52);
		this.m_button.onClick = new UIEventListener.VoidDelegate(this.Click);
		this.m_button.effectStyle(UILabel.Effect.None, new Color(0f, 0f, 0f));
	}

	/// <summary>
	/// Sends the open request for the shop module before this window destroys itself.
	/// </summary>
	private void Click(GameObject go)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("shop", 0, 0, null));
		this.destroy();
	}

	public void showWindow(string _id, string _tip)
	{
		this.show();
		this.id = _id;
		this.tip = _tip;
		// SetData writes to m_tips_text and award with no null checks, so it is delayed by 0.1
		// seconds instead of running inside this call.
		this.Invoke("SetData", 0.1f);
	}

	private void SetData()
	{
		this.m_tips_text.text = this.tip;
		ToolVO vo = new ToolVO();
		// PackVo builds the item data from the id, and the ToolImage uses it to show the item.
		vo = MoreUtil.PackVo(this.id);
		this.award.Value = vo;
	}

	public override void destroy()
	{
		base.destroy();
	}
}
