/*
 * Builds a scrollable window that lists every configured pet skill, grouped into titled sections.
 * AllSkillPanel sets up the frame and a ScrollContainer. When the container reports completion,
 * addDetail reads the "allSkill.id" groups from the "pet" config and stacks one AllSkillPanelItem
 * per group, and each group lays out AllItem cells five to a row. Each AllItem registers itself in
 * the static AllSkillPanel.instance.itemList, which the panel uses to switch the cells' effects on
 * or off together. Opening the panel hides PetSkillPanel's effects, and destroy shows them again
 * before it clears the static instance.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using ProtoBuf;
using Proto;

/// <summary>
/// One skill cell in the list, which hosts a PetSkillCell2 and forwards effect visibility to it.
/// Init must run before SetData, because SetData uses petCell.
/// </summary>
public class AllItem : MonoBehaviour
{

	private ToolImage thingImage;

	private PetSkillCell2 petCell;
	private UIDraggablePanel content;
	private ToolVO toolVO;
	public void Init()
	{
		// The cell lives on this same GameObject, and effect creation is switched off before any
		// data is set.
		petCell = gameObject.AddComponent<PetSkillCell2> ();
		petCell.setCreateEffect (false);

		// Links drags on the cell to the UIDraggablePanel two levels up, which is the scroll
		// content holding the section item. Dragging over a skill therefore still scrolls the
		// list, and content keeps that panel for SetEffect.
		petCell.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = gameObject.transform.parent.parent.GetComponent<UIDraggablePanel> ();
		content = petCell.gameObject.GetComponent<UIDragPanelContents> ().draggablePanel;
	}
	public void SetData(object data)
	{
		// data is a skill id taken from config. Convert.ToInt32 throws on a non-numeric value.
		// Quality is read from the "<id>.skillQuality" key.
		string id = data.ToString();
		ProtoBeastSkill skillVo = new ProtoBeastSkill();
		Dictionary<string,object> petSkillData = MountEvolutionConfig.getSkillConfig();
		skillVo.skill_id = System.Convert.ToInt32(id);
		skillVo.quality = JsonUtil.getInt(petSkillData,id.ToString() + ".skillQuality");

		petCell.SetAllSKill(skillVo);

		// Registration needs AllSkillPanel.instance and its itemList. OnStart creates the list
		// before the container can call addDetail.
		AllSkillPanel.instance.itemList.Add(this);
	}

	/// <summary>
	/// Shows the effect only while the cell's background lies inside the visible band. The band
	/// starts at the content's y and spans 346 units, the same height as the clip region set in
	/// addDetail.
	/// </summary>
	public void SetEffect()
	{
		if (content == null || petCell== null || petCell.GetBg() == null) return;

		int top = (int)content.gameObject.transform.localPosition.y;
		int bottom = top + 346;
		// Example: a background at y 0 with ancestors at -75 and -154 gives bgPos 229. With
		// content at y 200 the band is 200..546, so the effect is shown. Both ends of the band are
		// exclusive.
		int bgPos = (int)(petCell.GetBg().transform.localPosition.y + System.Math.Abs(petCell.GetBg().transform.parent.transform.localPosition.y) + System.Math.Abs(petCell.GetBg().transform.parent.parent.transform.localPosition.y));

		if (top < bgPos && bgPos < bottom) petCell.SetEffectActive(true);
		else petCell.SetEffectActive(false);
	}

	public void SetEffectEnable(bool isShow)
	{
		if (petCell != null) petCell.SetEffectActive(isShow);
	}
}



/// <summary>
/// The list window. Its constructor publishes it as the static instance that AllItem uses for
/// registration.
/// </summary>
public class AllSkillPanel:Window
{
	public List<AllItem> itemList;
	public static AllSkillPanel instance;
	
	private UISprite spriteBg2;
	private UISprite spriteBg1;
	private UISprite spriteBg3;
	
	private UILabel lblTitle;
	private UnityEngine.GameObject myContent;
    private ScrollContainer scontainer;

	/// <summary>
	/// Window size, also used for the scroll container and as the clip width.
	/// </summary>
	private int w = 544;
	private int h = 444;
	
	public AllSkillPanel()
	{
		instance = this;
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		//创建全局变量
		itemList = new List<AllItem>();
		
		setBGStyle("defaultBaseboard7");
		setSize(w,h);
		
		// The content root is offset by half the width and -211. All sprites and the scroll
		// container hang from it.
		myContent = UICreate.createGameObject(gameObject, w/2, -211, 0);

		InitUI();

		if (PetSkillPanel.instance != null) PetSkillPanel.instance.SetEffect(false);
	}
	//创建UI
	private void InitUI()
	{
		
		spriteBg1 = UICreate.createUISprite(myContent,"defaultBaseboard6",0,-33);
		spriteBg1.SetDimensions(519,370);
		spriteBg1.depth = 1;
		
		spriteBg2 = UICreate.createUISprite(myContent,"defaultBaseboard6",0,-33);
		spriteBg2.SetDimensions(498,356);
		spriteBg2.depth = 2;
		
		spriteBg3 = UICreate.createUISprite(myContent,"titleBg2",0,180);
		spriteBg3.SetDimensions(498,37);
		spriteBg3.depth = 3;
		
		lblTitle = UICreate.createColorLabel(myContent,"label", 0 , 0, 100, 30, 20);
		lblTitle.pivot = UIWidget.Pivot.Center;
		lblTitle.depth = 4;
		lblTitle.text = "技能图鉴";
		lblTitle.transform.localPosition = new Vector3(0,179);
		
		
		scontainer = UICreate.createScrollContainer(myContent);
		scontainer.dragable = true;
		scontainer.setLocation(0,118,0);
		scontainer.setSize(w,h);
		// The container is filled only when it signals completion through onComplete.
		scontainer.onComplete = addDetail;
		scontainer.setDepth(getParentDepth() + 2);
	}
	void Effect()
	{
		// Re-evaluates every registered cell against the current scroll position.
		for (int i = 0; i < instance.itemList.Count; i++)
		{
			instance.itemList[i].SetEffect();
		}
	}

	/// <summary>
	/// Forces the effects of all registered cells on or off, whatever their position.
	/// </summary>
	public void SetEffect(bool isShow)
	{
		for (int i = 0; i < instance.itemList.Count; i++)
		{
			instance.itemList[i].SetEffectEnable(isShow);
		}
	}

	private void addDetail(GameObject gameobject)
	{
		// Sets a clip region centred at y -153, with height 346 and the window's width;
		// AllItem.SetEffect relies on the same 346 height. The content's own collider is disabled
		// here.
		scontainer.content.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -153, w, 346);
		scontainer.content.GetComponent<BoxCollider>().enabled = false;

		Dictionary<string,object> allSkillData = ConfigManager.getInstance().getMiniJson("pet") as Dictionary<string,object>;
		// Each entry of "allSkill.id" is one section's list of skill ids. Its position also
		// selects the matching "allSkill.title" in AllSkillPanelItem.SetData.
		List<object> content = JsonUtil.getMiniObject(allSkillData,"allSkill.id") as List<object>;
		int tempNum = 0;
		int num = 0;
		for (int i = 0; i < content.Count; i++)
		{
			int templine = GetLine(content[i] as List<object>);
            GameObject obj = UICreate.createGameObject(scontainer.content.gameObject, 0, tempNum);

			// Sections stack downward, each taking 100 per row of five plus 54 for its title
			// strip. Example: groups of 7 and 5 skills need 2 rows and 1 row, so they start at y 0
			// and -254, and a third group would start at -408.
			tempNum -= 100 * templine + 54;

			

			AllSkillPanelItem item = obj.AddComponent<AllSkillPanelItem>();
            item.gameObject.name = "cell_" + num;
			item.SetData(content[i] as List<object>,num);
			num++;
		}
	}

	/// <summary>
	/// Restores the PetSkillPanel effects hidden in OnStart before tearing down, then clears the
	/// static instance.
	/// </summary>
	public override void destroy()
	{
		if (PetSkillPanel.instance != null) PetSkillPanel.instance.SetEffect(true);
		
		//解绑
		base.destroy();

		//释放全局静态
		instance = null;
	}

	/// <summary>
	/// Counts the rows needed for five cells per row, rounded up: 0 gives 0, 5 gives 1 and 6 gives
	/// 2.
	/// </summary>
	public int GetLine(List<object> list)
	{
		int num = list.Count;
		int line = num / 5;
		int yu = num % 5;
		if (yu != 0) line++;
		return line;
	}
}


/// <summary>
/// One titled section: a title strip followed by its skill cells in rows of five.
/// </summary>
public class AllSkillPanelItem : MonoBehaviour
{
	private BoxCollider myBoxCollider;
	private bool isChange = false;
	private UILabel lblTitle;
	private UISprite spriteBg;

	public void SetData(List<object> list, int num)
	{
		// The title list is indexed by num. Titles and id groups in the config must therefore be
		// in the same order, with at least as many titles as groups.
		object titleObj = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("pet"), "allSkill.title");
		List<object> str = titleObj as List<object>;
		
		lblTitle = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
		lblTitle.text = str[num].ToString();
		lblTitle.pivot = UIWidget.Pivot.Center;
		lblTitle.transform.localPosition = Vector3.zero;
		lblTitle.depth = 5;

		spriteBg = UICreate.createUISprite(gameObject,"titleBg2",0,0);
		spriteBg.SetDimensions(498,37);
		spriteBg.depth = 2;

		// ganchang counts full rows and yu counts the cells left over.
		int all = list.Count;
		int ganchang = all / 5;
		int yu = all % 5;

		int value = 0;


		if (yu == 0)
		{
			for (int j = 0; j < ganchang; j++)
			{
				for (int i = 0; i < 5; i++)
				{
					GameObject obj = UICreate.createGameObject(gameObject, 0, 0);
					// x runs from -200 to 200 around the centre. The first row sits 75 below the
					// title, and each later row is 100 lower.
					obj.transform.localPosition = new Vector3((i - 2) * 100, -75 - j * 100);

					AllItem item = obj.AddComponent<AllItem>();
					item.Init();
					item.SetData(list[value]);
					item.gameObject.name = "item_" + value;
					value++;
				}
			}
		}
		else
		{
			int tempyu = 0;
			for (int j = 0; j < ganchang; j++)
			{
				for (int i = 0; i < 5; i++)
				{
					GameObject obj = UICreate.createGameObject(gameObject, 0, 0);
					obj.transform.localPosition = new Vector3((i - 2) * 100, -75 - j * 100);

					AllItem item = obj.AddComponent<AllItem>();
                    item.Init();
					item.SetData(list[value]);
					item.gameObject.name = "item_" + value;
					value++;
				}
			}

			tempyu = ganchang;

			// The leftover cells sit after the full rows and fill from the left edge. Example: 7
			// skills give one full row, plus two cells at x -200 and -100 with y -175.
			for (int i = 0; i < yu; i++)
			{
				GameObject obj = UICreate.createGameObject(gameObject, 0, 0);
				obj.transform.localPosition = new Vector3((i - 2) * 100, - 75 - tempyu * 100);

				AllItem item = obj.AddComponent<AllItem>();
                item.Init();
				item.SetData(list[value]);

				item.gameObject.name = "item_" + value;
				value++;
			}
		}

		// A 500×500 trigger collider is added disabled and is switched on only by Delay. Drags
		// over the section go to the parent's UIDraggablePanel.
		myBoxCollider = gameObject.AddComponent<BoxCollider>();
		myBoxCollider.size = new Vector3(500,500);
		myBoxCollider.center = new Vector3(0,0,10);
		myBoxCollider.isTrigger = true;
		myBoxCollider.enabled = false;
		gameObject.AddComponent<UIDragPanelContents>().draggablePanel = gameObject.transform.parent.GetComponent<UIDraggablePanel>();

		// Delay is registered with the default FrameTimerManager using 30 and 1, and it removes
		// itself when it runs.
		FrameTimerManager.getInstance("default").add(30, 1, Delay);
	}

	void Delay()
	{
		// The collider may already be gone if the object was destroyed before the timer fired.
		if(myBoxCollider != null) myBoxCollider.enabled = true;
		FrameTimerManager.getInstance("default").remove(Delay);
	}
}
