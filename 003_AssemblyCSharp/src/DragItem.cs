/*
 * Builds one cell of a draggable boss list: a centred name label and four atlas sprites, all
 * placed under a single child object. createChildren must run before setData, because setData
 * writes straight into the label and sprites that createChildren makes. setData shows the boss
 * name, sets the highlight, picks which status icon is visible and swaps the background colour,
 * all from a ProtoBossVO. A click sends the stored id in a "sBossData" notification.
 */
using UnityEngine;
using AssemblyCSharp;

public class DragItem : DragListCell
{
	private UILabel nameLabel;
	//------------图标____橙

    private UIAtlasSimpleBg bg1;

    private UIAtlasSimpleBg battle;

    private UIAtlasSimpleBg lockbtn;

    private UIAtlasSimpleBg choose;

	private string m_name;
	public int id=0;

	/// <summary>
	/// The click handler is assigned before the base builds its children. Each widget is created
	/// only while its field is still null.
	/// </summary>
	protected override void createChildren ()	{
		onClick = onAllClick;
		base.createChildren ();
		
		GameObject label = UICreate.createGameObject (gameObject,0,0,0);
		label.transform.localPosition = new Vector3 (0,0,0);
		if (nameLabel == null) {
			nameLabel = UICreate.createLabel (label, "label", 0, 0, 100, 30, 20);
			nameLabel.depth = NGUITools.CalculateNextDepth (label);
			nameLabel.name = "nameLabel";
			nameLabel.pivot = UIWidget.Pivot.Center;
			nameLabel.alignment = NGUIText.Alignment.Center;
			nameLabel.depth = NGUITools.CalculateNextDepth (label);
			nameLabel.transform.localPosition = new Vector3 (0f, -2f, 0f);
		}



		// bg1 starts as the orange button. setData later replaces its Url by colour. Its depth of
		// 3 keeps it below the icons and the highlight, which use depth 4.
		if (bg1 == null)
		{
			bg1 = UICreate.createUIAtlasSimpleBg(label, UrlManager.ModuleAtlasPath("BossSystem", "btn_orange", "uiatlas"), 214, 0, 165, 60, 0);

			bg1.setLocation(0, 0, 0);

			bg1.setDepth(3);

		}
		if (battle == null)
		{
			battle = UICreate.createUIAtlasSimpleBg(label, UrlManager.ModuleAtlasPath("BossSystem", "battle", "uiatlas"), 143, 15, 30, 30, 0);

			battle.setLocation(-64, 11, 0);

			battle.setDepth(4);

		}

		if (lockbtn == null)
		{
			lockbtn = UICreate.createUIAtlasSimpleBg(label, UrlManager.ModuleAtlasPath("BossSystem", "lock", "uiatlas"), 149, 11, 22, 28, 0);

			lockbtn.setLocation(-67, 13, 0);

			lockbtn.setDepth(4);

		}

		if (choose == null)

		{

			choose = UICreate.createUIAtlasSimpleBg(label, UrlManager.ModuleAtlasPath("BossSystem", "choose", "uiatlas"), 213, 0, 171, 72, 0);

			choose.setLocation(0, 0, 0);

			choose.setDepth(4);
			
			

		}

		// The highlight starts hidden and only ShowLight turns it on.
		choose.gameObject.SetActive(false);

	}
	protected override void setData (object v){
		ProtoBossVO vo = v as ProtoBossVO;
		nameLabel.text = vo.BossName;
		// id holds BossSort. The cell is highlighted when id equals vo.now_id; for example,
		// BossSort 2 with now_id 2 shows the highlight.
		id = vo.BossSort;
		if (id == vo.now_id) {
			ShowLight(true);
		}else{
			ShowLight(false);
		}
		//------------挑战状态
		switch(vo.State)
		{
		// State 0 hides both icons, 1 shows only the battle icon and 2 shows only the lock icon.
		// Any other value leaves both icons as the previous setData left them.
		case 0:
			battle.gameObject.SetActive(false);

			lockbtn.gameObject.SetActive(false);
			break;
		case 1:
			battle.gameObject.SetActive(true);
			
			lockbtn.gameObject.SetActive(false);
			break;
		case 2:
			battle.gameObject.SetActive(false);
			
			lockbtn.gameObject.SetActive(true);
			break;
		
		}
		//------------圆颜色
		switch (vo.color)
		{
		// Colours 0 to 4 map to the blue, green, purple, orange and red backgrounds. Any other
		// value keeps the current Url.
		case 0:
			bg1.Url = UrlManager.ModuleAtlasPath("BossSystem", "btn_blue", "uiatlas");
			break;
		case 1:
			bg1.Url = UrlManager.ModuleAtlasPath("BossSystem", "btn_green", "uiatlas");
			break;
		case 2:
			bg1.Url = UrlManager.ModuleAtlasPath("BossSystem", "btn_purple", "uiatlas");
			break;
		case 3:
			bg1.Url = UrlManager.ModuleAtlasPath("BossSystem", "btn_orange", "uiatlas");
			break;
		case 4:
			bg1.Url = UrlManager.ModuleAtlasPath("BossSystem", "btn_red", "uiatlas");
			break;
		}
	}

	//------------是否选中高光
	public void ShowLight(bool is_light)
	{
		choose.gameObject.SetActive(is_light);
	}
	//------------点击响应
	void onAllClick(GameObject go)
	{
		// id is 0 until setData runs, so a click on an unfilled cell sends 0.
		AppFacade.getInstance().SendNotification("sBossData", id);
	}

	public override void clean ()
	{
		// Each sprite that exists is cleaned, and then the BossSystem atlas resource is removed
		// through LoadManager.
		base.clean();

		if(bg1 !=  null)
			bg1.Clean();

		if(battle !=  null)
			battle.Clean();
		if(lockbtn !=  null)
			lockbtn.Clean();
		if(choose !=  null)
			choose.Clean();

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("BossSystem", "uiatlas"));

	}
}
