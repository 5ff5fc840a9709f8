/*
 * Builds and runs a settings panel for sound and display-performance options, keeping its controls
 * and the SettingData singleton's VoData in step. OnStart calls CreateChildren, which lays out the
 * audio row, the sliders and the group headings, creates a scroll container and sends an
 * "sSettingInfo" notification. When the scroll container reports completion, onContainerComplete
 * adds the shield and player-count checkboxes. setData copies a SettingVO into every checkbox,
 * including those added on completion, so both build steps must be done before it runs. Each click
 * handler writes the changed option into VoData and sends it out with "sEditSetting"; fluency mode
 * ties several shield options together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class PerformancePanel : BasePanel
{

	private UIPanel PerPanel;
	/// <summary>
	/// The music and sound checkboxes and both sliders are static, so every instance of the panel
	/// shares them, and dispose nulls them for all instances.
	/// </summary>
	private static CheckBox isMusic;
	private static CheckBox isSound_Effect;
	private	CheckBox isShowAttack;
	private static VolumeSlider volumeS;
	private static VolumeSlider sound_EffectSlider;
	private object data;
	/// <summary>
	/// Holds only the four player-count checkboxes, which EffectGruopClick treats as one group
	/// where a click leaves just the clicked box selected.
	/// </summary>
	private List<CheckBox> CheckList;

	private UIAtlasSimpleBg soundShake;
	private UISprite topBg;
	
	private UIAtlasSimpleBg gameEffect;
	private UISprite middleBg;

	private UIAtlasSimpleBg activitySetting;
	private UISprite bottomBg;
	private CheckBox openNotice;
	private UISprite rightBg;
	private CheckBox isAutoAdjust;
	
	private CheckBox isFluency; 	/// 流畅模式;
	
	private ScrollContainer shieldContainer;  
	private CheckBox isShieldWing;	/// 屏蔽翅膀;
	private CheckBox isShieldEffect;	 /// 屏蔽技能光效;
	private CheckBox isShieldPet;	///  屏蔽伙伴;
	private CheckBox isShieldTalisman; // 屏蔽法宝;
	private CheckBox isShieldIntensifyRing; // 屏蔽强化戒指;
	private CheckBox isShieldSelfEffect; // 屏蔽自身光效;
	
	private CheckBox isShieldMap;	/// 屏蔽地图;

	
	private	CheckBox isShieldRoleTitle;		/// 屏蔽角色称谓;
	private	CheckBox isShieldMonsterName;	/// 屏蔽怪物名称;
	private	CheckBox isShieldToolName;		/// 屏蔽道具名称;

	private	CheckBox isShieldAllPlayer;		/// 屏蔽所有玩家;
	private CheckBox	isShowFivePlayer;		/// 显示5个玩家;
	private	CheckBox	isShowTenPlayer;		/// 显示10个玩家;
	private CheckBox	isShowTwentyPlayer;		/// 显示20个玩家;

	/// <summary>
	/// Cleans the three heading images, destroys both sliders and the four grouped checkboxes, then
	/// drops the background references.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		if(PerPanel != null)
			PerPanel = null;
		if(soundShake != null)
		{
			soundShake.Clean();		
			soundShake = null;
		}
		if(gameEffect != null)
		{
			gameEffect.Clean();				
			gameEffect = null;
		}
		if(activitySetting != null)
		{
			activitySetting.Clean();				
			activitySetting = null;
		}
		if(volumeS!=null)
		{
			volumeS.destroy();
			volumeS = null;
		}
		
		if(sound_EffectSlider != null)
		{
			sound_EffectSlider.destroy();
			sound_EffectSlider = null;
		}
		
		if(CheckList!=null)
		{
			CheckBox item;
			int count = CheckList.Count;
			for (int i = 0; i < count; i++)
			{
				item = CheckList[i];
				UnityEngine.Object.Destroy(item);
			}			
			CheckList.Clear();
		}
		rightBg = null;
		topBg = null;
		middleBg = null;
		bottomBg = null;
	}
	
	protected override void OnStart()
	{
		transform.localPosition = new Vector3(0, 15, 0);
		CreateChildren();
	}
	
	private void CreateChildren()
	{	
		CheckList = new List<CheckBox>();		
		// The panel's UIPanel takes the BasePanel's depth, and every control hangs under the Items
		// object placed at z -0.2.
		PerPanel = gameObject.AddComponent<UIPanel> ();	
		PerPanel.depth=depth;		
		GameObject Items = new GameObject("Items");
		Items.transform.parent=PerPanel.transform;
		Items.transform.localPosition=new Vector3(0, 0, -0.2f);
		Items.transform.localScale=Vector3.one;

		rightBg = UICreate.createUISprite(Items.gameObject,"defaultBaseboard3",565,-296,null,null,0);
		rightBg.SetDimensions(800,470);
		rightBg.depth = 0;
		rightBg.name="PerformanceBg";
		
		soundShake = UICreate.createUIAtlasSimpleBg(Items,UrlManager.ModuleAtlasPath("setting","soundShake","uiatlas"),235,-78,101,28);	
		soundShake.setDepth(1);
		
		topBg = UICreate.createUISprite(Items, "defaultBaseboard6", 566, -144, null, null, 0);
		topBg.depth=1;
		topBg.SetDimensions(782, 97);
		topBg.name = "TopBg";
		
		isMusic = UICreate.createCheckBox(Items, LanUtil.getValue(107102), 208, -125);
		isMusic.name = "openMusic";
		isMusic.onClick = OnClickManager;
		
		volumeS = UICreate.CreateVolume(Items, LanUtil.getValue(107103), "Volume", 730, -130);
		volumeS.depth = 5;
		// Sliders start from the stored VoData volumes; setData does not set them.
		volumeS.value = SettingData.getInstance().VoData.Volume;
		// The added BoxCollider (160 by 45, offset 20,6) and UIEventListener let a click anywhere
		// on the slider reach OnVolumeClick.
		BoxCollider boxs = volumeS.gameObject.AddComponent<BoxCollider>();
		boxs.center = new Vector3(20, 6);
		boxs.size = new Vector3(160, 45);
		volumeS.gameObject.AddComponent<UIEventListener>().onClick = OnVolumeClick;
		
		isSound_Effect = UICreate.createCheckBox(Items, LanUtil.getValue(107104), 208, -168);
		isSound_Effect.name = "openSound_Effect";
		isSound_Effect.onClick = OnClickManager;
		
		sound_EffectSlider = UICreate.CreateVolume(Items, LanUtil.getValue(107105), "Sound_EffectSlider", 730, -172);
		sound_EffectSlider.depth = 5;
		sound_EffectSlider.value = SettingData.getInstance().VoData.Effect_Volume;
		boxs = sound_EffectSlider.gameObject.AddComponent<BoxCollider>();
		boxs.center = new Vector3(20, 6); 
		boxs.size = new Vector3(160, 45);
		sound_EffectSlider.gameObject.AddComponent<UIEventListener>().onClick = OnVolumeClick;
		
		gameEffect = UICreate.createUIAtlasSimpleBg(Items,UrlManager.ModuleAtlasPath("setting","gameEffect","uiatlas"),235,-211,102,28);
		gameEffect.setDepth(1);
		
		middleBg = UICreate.createUISprite(Items, "defaultBaseboard6", 566, -255, null, null, 0);
		middleBg.SetDimensions(782, 52);
		middleBg.name = "MiddleBg";
		middleBg.depth = 1;
		
		GameObject itemContainer = new GameObject("EffectGroup");	///表现等级;
		itemContainer.transform.parent = Items.transform;
		itemContainer.transform.localPosition = new Vector3(373,-335,-0.1f);
		itemContainer.transform.localScale = Vector3.one;
		
		isAutoAdjust = UICreate.createCheckBox(Items, LanUtil.getValue(107109), 208, -255);
		isAutoAdjust.name = "isAutoAdjust";
		isAutoAdjust.onClick = OnClickManager;
		
		isFluency = UICreate.createCheckBox(Items,LanUtil.getValue(107127),770,-255);
		isFluency.name="isFluency";
		isFluency.onClick=OnClickManager;
		
		activitySetting = UICreate.createUIAtlasSimpleBg(Items,UrlManager.ModuleAtlasPath("setting","activitySetting","uiatlas"),235,-299,102,27);
		activitySetting.setDepth(1);
		
		bottomBg = UICreate.createUISprite(Items, "defaultBaseboard6", 566, -420, null, null, 0);
		bottomBg.name = "BottomBg";
		bottomBg.depth = 1;
		bottomBg.SetDimensions(782, 203);

		// The shield checkboxes are not made here; they are added in onContainerComplete once the
		// container reports completion.
		shieldContainer = UICreate.createScrollContainer (Items);
		shieldContainer.setSize (782,200);
		shieldContainer.setLocation (100,-33,0);
		shieldContainer.dragable = true;
		shieldContainer.depth = 110;
		shieldContainer.onComplete = onContainerComplete;
	
		AppFacade.getInstance().SendNotification("sSettingInfo");

	}
		
	private void onContainerComplete(UnityEngine.GameObject obj)
	{
		// NGUI clipRange is centre x, centre y, width, height: the visible window is 782 by 200,
		// matching setSize, centred at (470, -390).
		shieldContainer.content.clipRange = new UnityEngine.Vector4 (470,-390,782,200);
		
		// Checkboxes form three columns at x 106, 389 and 674, with rows about 39 to 40 units
		// apart starting at y -310.
		isShieldWing = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107116), 106, -310);
		isShieldWing.name = "isShieldWing";
		isShieldWing.onClick = OnClickManager;

		isShieldEffect = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107117), 106, -349);
		isShieldEffect.name = "isShieldEffect";
		isShieldEffect.onClick = OnClickManager;
		
		isShieldPet = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107119), 106, -388);
		isShieldPet.name = "isShieldPet";
		isShieldPet.onClick = OnClickManager;
		
		isShieldRoleTitle = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107118), 106, -428);
		isShieldRoleTitle.name = "isShieldRoleTitle";
		isShieldRoleTitle.onClick = OnClickManager;
		
		isShieldTalisman = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107130), 106, -467);
		isShieldTalisman.name = "isShieldTalisman";
		isShieldTalisman.onClick = OnClickManager;
		
		isShieldIntensifyRing = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107131), 106, -507);
		isShieldIntensifyRing.name = "isShieldIntensifyRing";
		isShieldIntensifyRing.onClick = OnClickManager;
		
		// The four player-count boxes use EffectGruopClick and join CheckList instead of going
		// through OnClickManager.
		isShieldAllPlayer = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107122), 389, -310);     
		isShieldAllPlayer.name = "isShieldAllPlayer";
		isShieldAllPlayer.onClick = EffectGruopClick; 
		CheckList.Add(isShieldAllPlayer);
		
		isShowFivePlayer = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107124), 389, -349);     
		isShowFivePlayer.name = "isShowFivePlayer";
		isShowFivePlayer.onClick = EffectGruopClick;
		CheckList.Add(isShowFivePlayer);
		
		isShowTenPlayer = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107125), 389, -388);     
		isShowTenPlayer.name = "isShowTenPlayer";
		isShowTenPlayer.onClick =  EffectGruopClick;
		CheckList.Add(isShowTenPlayer);
		
		isShowTwentyPlayer = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107126), 389, -428);     
		isShowTwentyPlayer.name="isShowTwentyPlayer";
		isShowTwentyPlayer.onClick = EffectGruopClick;
		CheckList.Add(isShowTwentyPlayer);
			
		isShowAttack = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107111), 389, -467);     
		isShowAttack.name="isShowAttack";
		isShowAttack.onClick = OnClickManager;
	
		isShieldToolName = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107121), 674, -310);
		isShieldToolName.name = "isShieldToolName";
		isShieldToolName.onClick = OnClickManager;
		
		
		isShieldMonsterName = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107120), 674, -349);
		isShieldMonsterName.name = "isShieldMonsterName";
		isShieldMonsterName.onClick = OnClickManager;
		 
		isShieldSelfEffect = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107128), 674, -388);
		isShieldSelfEffect.name = "isShieldSelfEffect";
		isShieldSelfEffect.onClick = OnClickManager;
		
		isShieldMap = UICreate.createCheckBox(shieldContainer.content.gameObject, LanUtil.getValue(107129), 674, -428);
		isShieldMap.name="isShieldMap";
		isShieldMap.onClick = OnClickManager;

		// The content's collider stays off for 0.5 seconds; Invoke calls setBoxCollider by its
		// string name, so renaming that method silently stops the collider from turning back on.
		BoxCollider bodyCollider = shieldContainer.content.GetComponent<BoxCollider>();
		bodyCollider.enabled = false;
		Invoke ("setBoxCollider",0.5f);
	}

	private void setBoxCollider()
	{
		BoxCollider boxs =shieldContainer.content.GetComponent<BoxCollider>();
		boxs.enabled = true;
	}

	/// <summary>
	/// Dispatches on the clicked object's name, so each case string must equal the name given at
	/// creation. After any case, including an unmatched name, visibility is refreshed, settings are
	/// reapplied with SettingUtil.rSetting, and VoData is sent with "sEditSetting".
	/// </summary>
	private void OnClickManager(GameObject go)
	{
		switch(go.name)
		{
		case "openMusic":
			// Muting is the inverse of the checkbox: a ticked box means unmuted.
			AudioUtil.setAllMute(!go.GetComponent<CheckBox>().Selected);   
			SettingData.getInstance().VoData.IsMusic = isMusic.Selected;
			// Ticking music while the stored volume is 0 restores it to 0.6, so the option does
			// not come on silent; for example, Volume 0 with the box ticked gives Volume 0.6 and
			// the slider at 0.6. A nonzero volume, or unticking the box, leaves the volume alone.
			if(SettingData.getInstance().VoData.Volume != 0){
				
			}else{
				bool str = isMusic.Selected?false:true;
				if(!str){
					SettingData.getInstance().VoData.Volume = 0.6f;
					volumeS.value = 0.6f;
					volumeS.SetValue(false);
				}
			}
			volumeS.SetIconEnable(isMusic.Selected);
			break;
		case "openSound_Effect":
			SettingData.getInstance().VoData.IsSound_Effect = isSound_Effect.Selected;
			// Same rule as music, applied to the effect volume.
			if(SettingData.getInstance().VoData.Effect_Volume != 0){
				
			}else{
				bool str = isSound_Effect.Selected?false:true;
				if(!str){
					SettingData.getInstance().VoData.Effect_Volume = 0.6f;
					sound_EffectSlider.value = 0.6f;
					sound_EffectSlider.SetValue(false);
				}	
			}
			sound_EffectSlider.SetIconEnable(isSound_Effect.Selected);
			break;
		case "isAutoAdjust":
			SettingData.getInstance().VoData.IsAutoAdjustExpress = isAutoAdjust.Selected;
			break;
		case "isFluency":
			SettingData.getInstance().VoData.isFluency = isFluency.Selected;
			// Turning fluency on forces the wing, effect, pet, role title, self effect, talisman
			// and intensify ring shields on and switches the player-count group to shield-all at
			// level 1; turning it off stores false and leaves all of these as they are.
			if(SettingData.getInstance().VoData.isFluency)
			{
				isShieldWing.Selected = true;
				SettingData.getInstance().VoData.isShieldWing = true;
				
				isShieldEffect.Selected = true;
				SettingData.getInstance().VoData.isShieldEffect = true;
				
				isShieldPet.Selected = true;
				SettingData.getInstance().VoData.isShieldPet = true;
				
				isShieldRoleTitle.Selected = true;
				SettingData.getInstance().VoData.isShieldRoleTitle = true;
				
				isShieldAllPlayer.Selected = true;
				isShowFivePlayer.Selected = false;
				isShowTenPlayer.Selected = false;
				isShowTwentyPlayer.Selected = false;
				SettingData.getInstance().VoData.isShieldAllPlayer = true;
				SettingData.getInstance().VoData.isShowFivePlayer = false;
				SettingData.getInstance().VoData.isShowTenPlayer = false;
				SettingData.getInstance().VoData.isShowTwentyPlayer = false;
				SettingControl.getInstance().perpormance_level = 1;
				
				isShieldSelfEffect.Selected = true;
				SettingData.getInstance().VoData.isShieldSelfEffect = true;
				
				isShieldTalisman.Selected = true;
				SettingData.getInstance().VoData.isShieldTalisman = true;
				
				isShieldIntensifyRing.Selected = true;
				SettingData.getInstance().VoData.isShieldIntensifyRing = true;
			}
			break;
		case "isShieldWing":
			SettingData.getInstance().VoData.isShieldWing = isShieldWing.Selected;
			// Changing any shield that fluency mode forces clears fluency, even when the shield
			// was switched on.
			changeFluency();
			break;
		case "isShieldEffect":
			SettingData.getInstance().VoData.isShieldEffect = isShieldEffect.Selected;
			changeFluency();
			break;
		case "isShieldPet":
			SettingData.getInstance().VoData.isShieldPet = isShieldPet.Selected;
			changeFluency();
			break;
		case "isShieldRoleTitle":
			SettingData.getInstance().VoData.isShieldRoleTitle = isShieldRoleTitle.Selected;
			changeFluency();
			break;
		// Monster and item name shields are not part of fluency mode, so changing them leaves
		// fluency unchanged.
		case "isShieldMonsterName":
			SettingData.getInstance().VoData.isShieldMonsterName = isShieldMonsterName.Selected;
			break;
		case "isShieldToolName":
			SettingData.getInstance().VoData.isShieldToolName = isShieldToolName.Selected;
			break;

		case "isShieldTalisman":
			SettingData.getInstance().VoData.isShieldTalisman = isShieldTalisman.Selected;
			changeFluency();
			break;
		case "isShieldIntensifyRing":
			SettingData.getInstance().VoData.isShieldIntensifyRing = isShieldIntensifyRing.Selected;
			changeFluency();
			break; 
		case "isShieldMap":
			SettingData.getInstance().VoData.isShieldMap = isShieldMap.Selected;
			// After the flag is stored, the map is refreshed directly through fluencyMap.
			GlobalVar.map.fluencyMap();
			break; 
		case "isShieldSelfEffect":
			SettingData.getInstance().VoData.isShieldSelfEffect = isShieldSelfEffect.Selected;
			changeFluency();
			break; 
		case "isShowAttack":
			SettingData.getInstance().VoData.ShowAttack = isShowAttack.Selected;
			SettingControl.getInstance().activities_perpormance = isShowAttack.Selected;
			break;
		
		}
		SettingControl.getInstance().setUserVisible();
		SettingUtil.rSetting();
		AppFacade.getInstance().SendNotification("sEditSetting", SettingData.getInstance().VoData);
	}
	
	/// <summary>
	/// Unticks fluency and clears it in VoData only if it was on; it never turns fluency on.
	/// </summary>
	private void changeFluency()
	{
		if(isFluency.Selected)
		{
			isFluency.Selected = false;
			SettingData.getInstance().VoData.isFluency = false;
		}
	}
	/// <summary>
	/// Expects a SettingVO and copies each flag into its checkbox, then matches each slider's icon
	/// to its checkbox; the slider values keep what CreateChildren read from VoData.
	/// </summary>
	public override void setData(object obj)
	{
		data = obj;
		SettingVO vo = data as SettingVO;
		isMusic.Selected = vo.IsMusic;
		volumeS.SetIconEnable(isMusic.Selected);
		isSound_Effect.Selected = vo.IsSound_Effect;
		sound_EffectSlider.SetIconEnable(isSound_Effect.Selected);
		isAutoAdjust.Selected = vo.IsAutoAdjustExpress;
		isFluency.Selected = vo.isFluency;

		isShieldWing.Selected = vo.isShieldWing;
		isShieldEffect.Selected = vo.isShieldEffect;
		isShieldPet.Selected = vo.isShieldPet;
		isShieldRoleTitle.Selected = vo.isShieldRoleTitle;
		isShieldMonsterName.Selected = vo.isShieldMonsterName;
		isShieldToolName.Selected = vo.isShieldToolName;
		isShieldAllPlayer.Selected = vo.isShieldAllPlayer;
		isShowFivePlayer.Selected =vo.isShowFivePlayer;
		isShowTenPlayer.Selected =vo.isShowTenPlayer;
		isShowTwentyPlayer.Selected = vo.isShowTwentyPlayer;
		isShowAttack.Selected = vo.ShowAttack;
		isShieldMap.Selected = vo.isShieldMap;
		isShieldSelfEffect.Selected = vo.isShieldSelfEffect;
		isShieldTalisman.Selected = vo.isShieldTalisman;
		isShieldIntensifyRing.Selected = vo.isShieldIntensifyRing;
	}

	/// <summary>
	/// Works as a radio group: all four boxes are cleared and the clicked one selected, so clicking
	/// the selected box keeps it selected. Shield-all, 5, 10 and 20 players map to
	/// perpormance_level 1, 2, 3 and 4; picking any of the last three turns fluency off, while
	/// picking shield-all does not turn it on.
	/// </summary>
	private void EffectGruopClick(GameObject go)
	{
		int count = CheckList.Count;
		CheckBox item;
		for (int i = 0; i < count; i++)
		{
			item = CheckList[i];
			item.Selected = false;
		}
		CheckBox itembox = go.GetComponent<CheckBox>();
		itembox.Selected = true;
		
		switch(go.name)
		{
		case "isShieldAllPlayer":
			SettingControl.getInstance().perpormance_level = 1;
			break;
		case "isShowFivePlayer":
			SettingControl.getInstance().perpormance_level = 2;
			isFluency.Selected = false;
			SettingData.getInstance().VoData.isFluency = false;
			break;
		case "isShowTenPlayer":
			SettingControl.getInstance().perpormance_level = 3;
			isFluency.Selected = false;
			SettingData.getInstance().VoData.isFluency = false;
			break;
		case "isShowTwentyPlayer":
			SettingControl.getInstance().perpormance_level = 4;
			isFluency.Selected = false;
			SettingData.getInstance().VoData.isFluency = false;
			break;
		}
		
		// All four flags are written from the checkboxes, so VoData ends with only the clicked
		// option true.
		SettingData.getInstance().VoData.isShieldAllPlayer = isShieldAllPlayer.Selected;
		SettingData.getInstance().VoData.isShowFivePlayer = isShowFivePlayer.Selected;
		SettingData.getInstance().VoData.isShowTenPlayer = isShowTenPlayer.Selected;
		SettingData.getInstance().VoData.isShowTwentyPlayer = isShowTwentyPlayer.Selected;

		SettingControl.getInstance().setUserVisible();
		AppFacade.getInstance().SendNotification("sEditSetting", SettingData.getInstance().VoData);
	}

	/// <summary>
	/// SetValue(true) runs first on the clicked slider so its value is current before both slider
	/// values are copied into VoData.
	/// </summary>
	private void OnVolumeClick(GameObject go)
	{	
		go.transform.GetComponent<VolumeSlider>().SetValue(true);
		SettingData.getInstance().VoData.Volume = volumeS.value;
		SettingData.getInstance().VoData.Effect_Volume = sound_EffectSlider.value;
		switch (go.transform.name)
		{
		case "Volume":
			// The clicked slider's checkbox follows its level: dragging music to 0 unticks music
			// and stores IsMusic false, and any level above 0 ticks it; the other checkbox keeps
			// its state.
			isMusic.Selected = SettingData.getInstance().VoData.Volume > 0f ? true : false;
			break;
		case "Sound_EffectSlider":
			isSound_Effect.Selected = SettingData.getInstance().VoData.Effect_Volume > 0f ? true : false;
			break;

		}
		SettingData.getInstance().VoData.IsMusic = isMusic.Selected;
		SettingData.getInstance().VoData.IsSound_Effect = isSound_Effect.Selected;
		SettingUtil.rSetting();
		AppFacade.getInstance().SendNotification("sEditSetting", SettingData.getInstance().VoData);
	}
}
