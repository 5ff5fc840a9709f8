/*
 * Shown after a match, this window is built from the static PeakVSData.combatResultData. It shows
 * win or lose badges and a PeakMemberResultCell for each side, a tips label and an OK button with
 * a countdown. Two timers start in initUI: check polls PeakVSData.result every half second until
 * it is 1 or 2, and countDown closes the window when left runs out. destroy sends sPeakWaitScene,
 * unloads the peakVS atlas and clears the shared PeakVSData fields, so combatResultData must be
 * set before the window opens.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsResultWindow : Window {
	private PeakMemberResultCell cell1;
	private PeakMemberResultCell cell2;
	private Button btnOK;
	private UILabel lblTips;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2_1;
	private UISprite bg2_2;
	
	/// <summary>
	/// Seconds shown on the OK button; countDown lowers it by one each second while no loading
	/// screen is up.
	/// </summary>
	private int left = 5;
	
	protected override void OnStart (){
		initUI();
	}
	
	private void initUI (){
		setSize(890, 433);
		eo.depth = -1;
		setBGStyle("defaultBaseboard7");
		
		bg = UICreate.createUISprite(content, "defaultBaseboard2", 444, -167);
		bg.SetDimensions(867, 390);
		bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 445, -183);
		bg1.SetDimensions(858, 330);
		bg1.depth = 1;
		bg2_1 = UICreate.createUISprite(content, "defaultBaseboard1", 193, -144);
		bg2_1.SetDimensions(335, 235);
		bg2_1.depth = bg1.depth + 1;
		bg2_2 = UICreate.createUISprite(content, "defaultBaseboard1", 697, -144);
		bg2_2.SetDimensions(335, 235);
		bg2_2.depth = bg1.depth + 1;
		
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 428, 0).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "result_2"), 443, 8).depth = 3;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "opponent"), 444, -147).depth = 4;
		UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line"), 199, -140, 316, 2).depth = 3;
		UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line"), 696, -140, 316, 2).depth = 3;
		long won_team_id =  PeakVSData.combatResultData.win_team_id;
		// The left badge shows the player's result from is_winner and the right badge the
		// opposite, e.g. is_winner 1 gives win on the left and lose on the right.
		UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", PeakVSData.combatResultData.is_winner == 1 ? "win_2" : "lose_2"), 195, -84).depth = 4;
		UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", PeakVSData.combatResultData.is_winner != 1 ? "win_2" : "lose_2"), 705, -84).depth = 4;
		
		lblTips = UICreate.createNormalLabel(content, "", 0, 0, 500, 30, 24, 5);
		lblTips.pivot = UIWidget.Pivot.Center;
		lblTips.transform.localPosition = new Vector3(440, -283, 0);
		
		GameObject g = UICreate.createGameObject(content, 0, 0, 0);
		// The cells get their own UIPanel, three depth levels above the parent window's depth.
		UIPanel p = g.AddComponent<UIPanel>();
		p.depth = getParentDepth() + 3;
		
		cell1 = UICreate.create<PeakMemberResultCell>(g, 93, -196, 0);
		// cell1 on the left takes the player's result and cell2 on the right the opposite,
		// matching the badges above them.
		cell1.isWin = PeakVSData.combatResultData.is_winner == 1;
		cell2 = UICreate.create<PeakMemberResultCell>(g, 598, -196, 0);
		cell2.isWin = !(PeakVSData.combatResultData.is_winner == 1);
		
		btnOK = UICreate.createButton(content, string.Format("确 定({0}s)", left), 443, -320, 120, 50, 24);
		btnOK.setDepth(1);
		btnOK.onClick = onClose;
		
		InvokeRepeating("check", 0.5f, 0.5f);
		InvokeRepeating("countDown", 1, 1);
	}
	
	private void check (){
		// A result of 1 or 2 sets the message and stops polling; any other value keeps it running.
		if(PeakVSData.result == 1){
			lblTips.text = "恭喜您，您的战队成功进入晋级赛 16 强";
			lblTips.color = Color.green;
			CancelInvoke("check");
		}
		if(PeakVSData.result == 2){
			lblTips.text = "很遗憾，您的战队己输3场，被淘汰";
			lblTips.color = Color.red;
			CancelInvoke("check");
		}
	}
	
	private void countDown (){
		// The countdown pauses while a loading screen is showing.
		if(LoadingScreen.isShow)
			return;

		// From left 5 the button shows 5, 4, 3, 2, 1, 0 on successive ticks, and the tick that
		// shows 0 closes the window, six seconds after opening when nothing pauses it.
		btnOK.setText(string.Format("确 定{0}s", left));
		if (left <= 0)
			destroy();
		left --;
	}
	
	/// <summary>
	/// Also runs when the OK button is clicked, because initUI wires onClose to it. The shared
	/// result fields are cleared last, after base.destroy, so the next result window starts from
	/// result 0 and no combat data.
	/// </summary>
	public override void destroy (){
		AppFacade.getInstance().SendNotification("sPeakWaitScene");
		
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("peakVS", "uiatlas"));
		base.destroy();
		PeakVSData.result = 0;
		PeakVSData.combatResultData = null;
	}
}
