/*
 * Shows a small popup describing the skill currently held in SkillVO.Instance: icon, name,
 * ownership text, level, magic and description. OnStart builds the widgets, then setData fills
 * them from SkillVO. The window closes when the parent object is clicked. Closing clears the icon,
 * releases the skill atlas resource and destroys the window. Instance creates the window lazily on
 * a new GameObject.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class ChangeLifeSkillWindow : Window
{
	private UIAtlasSimpleBg skill_sprite;
	private UIAtlasSimpleBg skill_sprite_bg;
	private UILabel lbl_name;
	private UILabel lbl_my;
	private UILabel lbl_level;
	private UILabel lbl_magic;
	private UILabel lbl_skill_detail;
	
	private UIEventListener listener;
	
	protected override void OnStart()
	{
		initUI();
	}
	
	/// <summary>
	/// The handler is removed first, so a second click cannot run the teardown again. The teardown
	/// itself runs only while the window is shown.
	/// </summary>
	private void onClick(GameObject go)
	{
		listener.onClick = null;
		if(isShow)
		{	if(skill_sprite!= null)skill_sprite.Clean();
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("skill", "uiatlas"));
			destroy();
		}
	}
	private void initUI()
	{
		setSize(350, 350);
		
		// Closing is wired to the parent object; with no parent, no click closes the window,
		// because the close button is hidden below.
		if(this.gameObject.transform.parent!= null)
		{
			listener = UIEventListener.Get(this.gameObject.transform.parent.gameObject);
			listener.onClick = onClick;
		}
		
		btnClose.gameObject.SetActive(false);
		
		eo.spriteName = "defaultBaseboard5";
		
		// The icon starts with a fixed atlas entry; setData then replaces its sprite name and URL
		// with the current skill's ID.
		skill_sprite = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("skill", "411100004", "uiatlas"), 90, -97, 75, 75);
		skill_sprite.setLocation(93.4f, -111, 0);
		skill_sprite.depth = 2;
		
		skill_sprite_bg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("skill", "itemBg", "uiatlas"), 90, -97, 86, 86);
		skill_sprite_bg.setLocation(93.4f, -111, 0);
		skill_sprite_bg.depth = 1;
		
		// Labels are stacked 30 units apart at x 172, to the right of the icon.
		lbl_name = UICreate.createLabel(content, "", 172, -17, 100, 30);
		lbl_name.name = "lbl_name";
		lbl_name.color = Color.blue;
		lbl_name.effectStyle = UILabel.Effect.None;
		lbl_my = UICreate.createLabel(content, "", 172, -47, 100, 30);
		lbl_my.name = "lbl_my";
		lbl_my.effectStyle = UILabel.Effect.None;
		lbl_my.color = Color.green;
		lbl_level = UICreate.createLabel(content, "", 172, -77, 100, 30);
		lbl_level.name = "lbl_level";
		lbl_level.effectStyle = UILabel.Effect.None;
		lbl_magic = UICreate.createLabel(content, "", 172, -107, 100, 30);
		lbl_magic.name = "lbl_magic";
		lbl_magic.effectStyle = UILabel.Effect.None;
		
		lbl_skill_detail = UICreate.createLabel(content, "", 50, -136, 100, 30);
		lbl_skill_detail.name = "skill_detail";
		// The detail label keeps a fixed width and grows in height to fit long text, anchored at
		// its top-left corner.
		lbl_skill_detail.overflowMethod = UILabel.Overflow.ResizeHeight;
		lbl_skill_detail.pivot = UIWidget.Pivot.TopLeft;
		lbl_skill_detail.SetDimensions(259, 142);
		lbl_skill_detail.transform.localPosition = new Vector3(50, -136, 0);
		lbl_skill_detail.effectStyle = UILabel.Effect.None;
		setData();
	}
	
	private void setData()
	{
		lbl_name.text = SkillVO.Instance.Name;
		// An ownership value of 1 selects language text 107503; any other value selects 107504.
		if(Convert.ToInt32(SkillVO.Instance.My) == 1){
		lbl_my.text = LanUtil.getValue(107503);
		}else{
				lbl_my.text = LanUtil.getValue(107504);
		}
		// Level and magic are inserted into format strings taken from the language table.
		lbl_level.text = string.Format(LanUtil.getValue(107505), SkillVO.Instance.Level);
		lbl_magic.text = string.Format(LanUtil.getValue(107506), SkillVO.Instance.Magic);
		lbl_skill_detail.text = SkillVO.Instance.Detail;
		
		// The sprite name and atlas URL are both built from the skill ID, so the icon follows
		// whichever skill SkillVO holds when the window starts.
		skill_sprite.spriteName = SkillVO.Instance.ID.ToString();
		skill_sprite.Url = UrlManager.ModuleAtlasPath("skill", SkillVO.Instance.ID.ToString(), "uiatlas");
		
	}
	
	
	private static ChangeLifeSkillWindow instance;
	public static ChangeLifeSkillWindow Instance
	{
		get{
			if(instance == null)
			{
				GameObject go = new GameObject();
				instance =	go.AddComponent<ChangeLifeSkillWindow>();		
			}
			return instance;
		}
	}
	
}
