/*
 * Shows a guide popup for one wing id: a background, a name image, the wing's model effect and an
 * action button. The button's label, tips text and click action depend on the id, and only ids
 * 1001 and 1 get specific content. Show creates the window only when none exists, stops the player
 * and sets GlobalVar.isDramaing. OnDestroy clears that flag and the instance and unloads the
 * images. Id 1 also gets a close sprite, a skill icon, and the skill's name and remark.
 */
using UnityEngine;

namespace AssemblyCSharp{
public class NewBieWingWindow : MonoBehaviour {
	static NewBieWingWindow instance;
	int wingID;
	GameObject wing;
	SimpleBg bg;
	SimpleBg wingName;
	SimpleBg none;
	UIAtlasSimpleBg skillIcon;

	public static void Show(int wingId)
	{
		if(instance == null)
		{
			instance = UICreate.create<NewBieWingWindow>(DataUtils.getAnchorUIGo,0,0,0);
			// wingID is set only on creation; a Show call while a window exists keeps the old id
			// but still stops the player.
			instance.wingID = wingId;
		}
		if(GlobalVar.player != null)
			GlobalVar.player.stopMove();
		GlobalVar.isDramaing = true;
	}

	void Start(){
		UIPanel panel = gameObject.AddComponent<UIPanel>();
		panel.depth = PopupUtil.getNewDepth();

        bg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("newbie/wingGuideBg.png"), 0, 0, 0, 0, 0);
		wingName = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("newbie/wing_"+wingID+".png"),0,183,0,0,0);
		wingName.depth = 1;
		
		Button btn = UICreate.createButton(gameObject, "", 0, -100, 125, 60, 24);
		btn.FontSize = 20;
		btn.setSize(110, 55);
		btn.setDepth(1);
		// Id 1001 sends S_ChangeWing and id 1 opens the FirstCharge module. Any click destroys the
		// window, which runs OnDestroy's cleanup.
		btn.onClick = delegate (GameObject go) {
			AudioUtil.playClickBtnSound ();
			switch(wingID)
			{
			case 1001:
				AppFacade.getInstance().SendNotification("S_ChangeWing", 1001);
				break;
			case 1:
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("FirstCharge",0,0));
				break;
			}
			Destroy(gameObject);
		};


		// The model path comes from the "<wingID>.srcId" entry of the wing config.
		string wingUrl = JsonUtil.getString (WingConfig.getConfig (),wingID+".srcId");
		UIEffect ef = UICreate.createEffect (gameObject, UrlManager.ModelPath ("" + wingUrl, "roles"), 0, 0, 0);
		ef.transform.localPosition += new Vector3 (0, 0, -100f);

		UILabel wingTips = UICreate.createLabel(gameObject, "", 88, -165, 100, 30, 20);
		switch(wingID)
        {
		case 1001:
			none = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("newbie/wingSkill_none.png"),-160,-165,0,0,0);
			none.depth = 1;
			wingTips.text = LanUtil.getValue(106010);	
            btn.setText(LanUtil.getValue(106008));
            break;
		case 1:	
			wingTips.text = LanUtil.getValue(106011);
            btn.setText(LanUtil.getValue(106009));
			UISprite ui = UICreate.createUISprite(gameObject,"close_up",240, 178,  OnClose, null, 0);
			ui.depth = 1;
			skillIcon = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("skill",420000001+"","uiatlas"),-185,-165,60,60,0);
			skillIcon.depth = 1;
			// For id 1, wingTips is pointed at a new label beside the skill icon; the first label
			// keeps the text set just above.
			wingTips = UICreate.createLabel(gameObject, "", -155, -165, 100, 30, 20);
			wingTips.depth = 1;
			wingTips.overflowMethod = UILabel.Overflow.ShrinkContent;
			wingTips.SetDimensions(225, 60);
			object skillItem = JsonUtil.getMiniObject(SkillConfig.getConfig(), "420000001");   
			wingTips.text = JsonUtil.getString (skillItem, "name")+":"+JsonUtil.getString (skillItem, "reMark");
			break;
		}
	}

	void OnClose(GameObject go){      
		Destroy (gameObject);
	}

	void OnDestroy() {
		GlobalVar.isDramaing = false;
		instance = null;
		if (bg != null) {
			bg.Unload ();
			bg = null;
		}
		if (wingName != null) {
			wingName.Unload();
			wingName = null;
		}
		if (none != null) {
			none.Unload();
			none = null;
		}
		if(skillIcon != null){
			skillIcon.Clean();
			skillIcon = null;
		}
	}
}

}
