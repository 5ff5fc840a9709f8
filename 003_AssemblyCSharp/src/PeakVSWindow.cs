/*
 * Window with three tabs for my team, other teams and the vs-table, each backed by a panel at the
 * same position, with only one panel visible at a time. OnStart registers a PeakVSMediator, but
 * the tabs and panels are built only in initUI, which runs once the background image has loaded;
 * half a second later the first tab is selected. Selecting a tab restyles the three buttons, swaps
 * the visible panel and sends a notification asking for that tab's data. The public set methods
 * forward incoming data to the matching panel.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class PeakVSWindow : Window
{
	private AtlasButton btnSelft;
	private AtlasButton btnOther;
	private AtlasButton btnScheme;
	private MyTeamPanel myTeamPanel;
	private OtherTeamPanel otherTeamPanel;
	private SchemePanel schemePanel;

	private PeakVSMediator mediator;

	protected override void OnStart()
	{
		setSize (1100, 621);
		eo.gameObject.SetActive (false);
		SimpleBg bg = UICreate.createSimpleBg (gameObject, UrlManager.GetImagesPath ("peakVS/window_bg.png"), 550, -310);
		bg.depth = -1;
		// initUI runs from this load callback, so the button and panel fields stay null until the
		// background image has loaded.
		bg.loadOverFun = initUI;
		mediator = new PeakVSMediator (this);
		// Registered here and removed in destroy by the string "PeakVSMediator", so that string
		// must match the mediator's registered name.
		AppFacade.getInstance ().RegisterMediator (mediator);
	}

	private void initUI(string str)
	{
		btnClose.gameObject.SetActive (true);
		btnClose.transform.localPosition = new Vector3 (1092, -58, 0);
		btnSelft = UICreate.createAtlasBtn (content, UrlManager.ModuleAtlasPath ("peakVS", "tab_1", "uiatlas"), "", 104, -30, 147, 48);
		btnSelft.gameObject.name = "MyTeam";
		UILabel lbl1 = UICreate.createNormalLabel (btnSelft.gameObject, "[372d22]我的战队[-]", -45, 2, 150, 30, 23, 1);
		lbl1.depth = 3;
		btnSelft.onClick = onChange;
		
		btnOther = UICreate.createAtlasBtn (content, UrlManager.ModuleAtlasPath ("peakVS", "tab_1", "uiatlas"), "", 257, -30, 147, 48);
		btnOther.gameObject.name = "OtherTeam";
		UILabel lbl2 = UICreate.createNormalLabel (btnOther.gameObject, "[372d22]其他战队[-]", -45, 2, 150, 30, 23, 1);
		lbl2.depth = 3;
		btnOther.needStyle = false;
		btnOther.onClick = onChange;
		
		btnScheme = UICreate.createAtlasBtn (content, UrlManager.ModuleAtlasPath ("peakVS", "tab_1", "uiatlas"), "", 409, -30, 147, 48);
		btnScheme.gameObject.name = "Scheme";
		UILabel lbl3 = UICreate.createNormalLabel (btnScheme.gameObject, "[372d22]  对战表[-]", -45, 2, 150, 30, 23, 1);
		lbl3.depth = 3;
		btnScheme.needStyle = false;
		btnScheme.onClick = onChange;

		// All three panels share one position; only their active state tells them apart.
		myTeamPanel = UICreate.create<MyTeamPanel> (content, 550f, -301f, 0f);
		otherTeamPanel = UICreate.create<OtherTeamPanel> (content, 550f, -301f, 0f);
		schemePanel = UICreate.create<SchemePanel> (content, 550f, -301f, 0f);

		otherTeamPanel.gameObject.SetActive (false);
		schemePanel.gameObject.SetActive (false);
		// Invoke finds setSelect by name after 0.5 s, so renaming that method silently drops the
		// initial selection of the my-team tab.
		Invoke ("setSelect", 0.5f);
	}

	private void setSelect()
	{
		onChange (btnSelft.gameObject);
	}

	/// <summary>
	/// g is compared against each tab's GameObject; clicking the tab already selected still sends
	/// its data notification again.
	/// </summary>
	private void onChange(GameObject g)
	{
		setSelected (g, true);

		if (g == btnSelft.gameObject)
		{
			setSelected (btnOther.gameObject, false);
			setSelected (btnScheme.gameObject, false);
			myTeamPanel.gameObject.SetActive (true);
			otherTeamPanel.gameObject.SetActive (false);
			schemePanel.gameObject.SetActive (false);
			AppFacade.getInstance ().SendNotification ("sPeakMyTeamInfo");
		}
		if (g == btnOther.gameObject)
		{
			setSelected (btnSelft.gameObject, false);
			setSelected (btnScheme.gameObject, false);
			otherTeamPanel.gameObject.SetActive (true);
			myTeamPanel.gameObject.SetActive (false);
			schemePanel.gameObject.SetActive (false);
			// The other-teams tab requests division info with body 0.
			AppFacade.getInstance ().SendNotification ("sPeakDivisionInfo", 0);
		}

		if (g == btnScheme.gameObject)
		{
			setSelected (btnOther.gameObject, false);
			setSelected (btnSelft.gameObject, false);
			schemePanel.gameObject.SetActive (true);
			myTeamPanel.gameObject.SetActive (false);
			otherTeamPanel.gameObject.SetActive (false);
			AppFacade.getInstance ().SendNotification ("sPeakVsSchemeList");
		}
	}

	/// <summary>
	/// Expects child 0 of the button to hold a UILabel and child 1 a UIAtlasSimpleBg. A selected
	/// tab gets font 25 with the label at (-49, 7), and sprite tab_2 raised by 3. Deselecting
	/// restores the values initUI started from: font 23, label at (-45, 2) and sprite tab_1.
	/// </summary>
	private void setSelected(GameObject target, bool s)
	{
		if (s)
		{
			target.transform.GetChild (0).GetComponent<UILabel> ().fontSize = 25;
			target.transform.GetChild (0).GetComponent<UILabel> ().transform.localPosition = new Vector3 (-49, 7);
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().spriteName = "tab_2";
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().MakePixelPerfect ();
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().transform.localPosition = new Vector3 (0, 3);
		}
		else
		{
			target.transform.GetChild (0).GetComponent<UILabel> ().fontSize = 23;
			target.transform.GetChild (0).GetComponent<UILabel> ().transform.localPosition = new Vector3 (-45, 2);
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().spriteName = "tab_1";
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().MakePixelPerfect ();
			target.transform.GetChild (1).GetComponent<UIAtlasSimpleBg> ().transform.localPosition = Vector3.zero;
		}
	}

	public void setTeamInfo(Proto50101501 body)
	{
		// These setters write straight into the panels created in initUI.
		myTeamPanel.setTeamInfo (body);
	}

	public void setModelInfo(Proto50100156 data)
	{
		myTeamPanel.setModelInfo (data);
	}

	public void setOtherTeam(Proto50101509 body)
	{
		otherTeamPanel.setData (body);
	}

	public void setSchemeList(Proto50101516 body)
	{
		schemePanel.setSchemeList (body);
	}

	public override void destroy()
	{
		// Unloads the peakVS atlas before the base teardown, then removes the mediator so it stops
		// handling notifications for this window.
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("peakVS", "uiatlas"));
		base.destroy();
		AppFacade.getInstance ().RemoveMediator ("PeakVSMediator");
	}
}
