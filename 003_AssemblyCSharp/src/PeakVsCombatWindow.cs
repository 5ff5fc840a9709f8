/*
 * Pre-battle window that shows both matched teams and counts down to combat, built entirely from
 * PeakVSData.pairData, which must already be set when it starts. initUI layers framed backgrounds
 * by depth, then adds the two team titles and up to three member cells per side, and ticks a
 * countdown every second. destroy releases the atlas and clears the shared pair data.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class PeakVsCombatWindow : Window
{
	private UILabel lblLeftTimes;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2_1;
	private UISprite bg2_2;

	protected override void OnStart()
	{
		initUI ();
	}

	private void initUI()
	{
		z = -500;
		setSize (890, 514);
		eo.depth = -1;
		setBGStyle ("defaultBaseboard7");

		bg = bg1 = UICreate.createUISprite (content, "defaultBaseboard2", 445, -207);
		bg.SetDimensions (870, 470);
		
		bg1 = UICreate.createUISprite (content, "defaultBaseboard3", 445, -224);
		bg1.SetDimensions (858, 420);
		bg1.depth = 1;
		
		bg2_1 = UICreate.createUISprite (content, "defaultBaseboard1", 193, -254, null, null);
		bg2_1.SetDimensions (335, 350);
		bg2_1.depth = bg1.depth + 1;
		
		bg2_2 = UICreate.createUISprite (content, "defaultBaseboard1", 697, -254);
		bg2_2.SetDimensions (335, 350);
		bg2_2.depth = bg1.depth + 1;

		UISprite sprite1 = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("peakVS", "title_bg", "uiatlas"), 428, 5, 1, 1);
		sprite1.depth = 2;
		UISprite sprite2 = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("peakVS", "battleInfo", "uiatlas"), 443, 16, 1, 1);
		sprite2.depth = 3;

		UISprite sprite3 = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("peakVS", "opponent", "uiatlas"), 444, -261, 1, 1);
		sprite3.depth = 1;

        UISprite sprite4 = UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 196, -174, 316, 2);
        sprite4.depth = 3;

        UISprite sprite5 = UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 696, -174, 316, 2);
        sprite5.depth = 3;

		UILabel lbl1 = UICreate.createNormalLabel (content, "已方战队", 128, -50, 150, 30, 24, 5);
		lbl1.color = Color.green;
		UILabel lbl2 = UICreate.createNormalLabel (content, "对方战队", 645, -50, 150, 30, 24, 5);
		lbl2.color = Color.red;

		lblLeftTimes = UICreate.createNormalLabel (content, "", 33, -21, 500, 30, 24, 5);

		GameObject target = UICreate.createGameObject (content, 0, -58);
		// Titles and member cells sit under their own UIPanel three depths above the parent, so
		// they draw over the background sprites created on content.
		target.AddComponent<UIPanel> ().depth = getParentDepth () + 3;
		UICreate.create<PeakTeamTitle> (target, 86, -71).setData (PeakVSData.pairData.self_team);
		UICreate.create<PeakTeamTitle> (target, 590, -71).setData (PeakVSData.pairData.attack_team);

		PeakMemberCell cell;
		cell = UICreate.create<PeakMemberCell> (target, 86, -162);
		cell.isLeader = true;
		// The own side's first member is read without a count check, so self_teamer_list needs at
		// least one entry; the opposing side checks its count first. On each side the first cell
		// is the leader, and rows sit 84 units apart at -162, -246 and -330.
		cell.setData (PeakVSData.pairData.self_teamer_list [0]);
		if (PeakVSData.pairData.self_teamer_list.Count > 1)UICreate.create<PeakMemberCell> (target, 86, -246).setData (PeakVSData.pairData.self_teamer_list [1]);
		if (PeakVSData.pairData.self_teamer_list.Count > 2)UICreate.create<PeakMemberCell> (target, 86, -330).setData (PeakVSData.pairData.self_teamer_list [2]);

		if (PeakVSData.pairData.attack_teamer_list.Count > 0)
		{
			cell = UICreate.create<PeakMemberCell> (target, 590, -162);
			cell.isLeader = true;
			cell.setData (PeakVSData.pairData.attack_teamer_list [0]);
		}
		if (PeakVSData.pairData.attack_teamer_list.Count > 1)UICreate.create<PeakMemberCell> (target, 590, -246).setData (PeakVSData.pairData.attack_teamer_list [1]);
		if (PeakVSData.pairData.attack_teamer_list.Count > 2)UICreate.create<PeakMemberCell> (target, 590, -330).setData (PeakVSData.pairData.attack_teamer_list [2]);
	
		// The first tick runs at once and then every second. Each call prints left_tick before
		// lowering it, so a value of 10 shows 10, then 9 a second later.
		InvokeRepeating ("countDown", 1, 1);
		countDown ();
	}

	private void countDown()
	{
		lblLeftTimes.text = string.Format ("[1b241b]对战战队匹配成功，进入战斗倒计时：[ff0000]{0}s[-][-]", PeakVSData.pairData.left_tick);
		PeakVSData.pairData.left_tick --;
	}

	public override void destroy()
	{
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("peakVS", "uiatlas"));
        base.destroy();
		// Clearing the shared pair means this window cannot be built again until onPairSuccess
		// stores a new pair.
		PeakVSData.pairData = null;
	}
}
