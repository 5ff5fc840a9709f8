/*
 * Battle-mode selector on the main UI. It loads its atlas in Start, then builds a state label, a
 * name label, five mode icons with clickable text rows, and separator lines. Clicking the label
 * toggles the list. Clicking a row first checks the scene and level rules in IsCanChange.
 * Switching to any mode other than Peace shows a confirmation alert with a "don't warn again"
 * checkbox. Confirming sends an "sBattleMode" notification. The CurrentModel setter writes the
 * mode into PlayerData, lays out and hides the list, and is also applied at the end of initUI from
 * the stored pk_state. A static Instance points at the last started component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace AssemblyCSharp
{
	public class BattleMode : MonoBehaviour
	{
		/// <summary>
		/// One row per BattleModeEnum value 0 to 4; index i and (BattleModeEnum)i are used as the
		/// same thing throughout.
		/// </summary>
		private const int ModelsNum = 5;
		
		private BattleModeEnum currentMode = BattleModeEnum.Peace;
		private BattleModeEnum selectedMode = BattleModeEnum.Peace;
		private UISprite[] icon;
		private UISprite[] icon_text;
		private bool isActive = false;
		private UILabel stateLabel;
		private UISprite modebg;
		private UILabel name_sprite;
		private static BattleMode instance;
		
		// 位置信息
		private Vector3 firstIconPos = new Vector3(100, -163, -1);		//排在最上边的位置
		/// <summary>
		/// Vertical step between rows: starting at y = -163, the rows sit at -163, -210, -257, -304
		/// and -351.
		/// </summary>
		private float iconOffset = 47;
		private UISprite[] line;
		
		private void Start()
		{
			// Instance is set before the asynchronous atlas load, so it exists while the UI arrays
			// are still empty.
			instance = this;
			icon = new UISprite[ModelsNum];
			icon_text = new UISprite[ModelsNum];
			// Separators go only between rows, hence one fewer than the number of modes.
			line = new UISprite[ModelsNum-1];
			LoadManager.getInstance().LoadModuleResource(
				UrlManager.ModuleAtlasPath("BattleMode", "", "uiatlas").Replace("?",""), 
				initUI
			);
		}

		private void initUI(LoadParam param)
		{
			stateLabel = UICreate.createColorLabel(this.gameObject,"",0,0,100,30);
			stateLabel.pivot = UIWidget.Pivot.Center;
			stateLabel.transform.localPosition = new Vector3(55, -110);
			stateLabel.name = "stateLabel";
			stateLabel.depth = 3;
			stateLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
			stateLabel.SetDimensions(80, 35);
			BoxCollider bg_collider = stateLabel.gameObject.AddComponent<BoxCollider>();
			bg_collider.size = new Vector3(80, 35, 0);
			bg_collider.center = Vector3.zero;
			// The label gets a collider and a listener so a click on it opens or closes the mode
			// list.
			stateLabel.gameObject.AddComponent<UIEventListener>().onClick = OnStateClick;
			
			stateLabel.text = "";
			stateLabel.transform.localPosition = new Vector3(71, -104);
			stateLabel.SetDimensions(40, 20);
			bg_collider.size = new Vector3(80, 35, 0);
			bg_collider.center = Vector3.zero;
			
			name_sprite = UICreate.createLabel(this.gameObject, Lang.getValue("110940"), 51,-104,100,30);
			name_sprite.depth = 4;
			
			modebg = UICreate.createUISprite(this.gameObject, "BlackBg", 195, -256, null, param.uiatlas, 0);
			modebg.type = UIBasicSprite.Type.Sliced;
			modebg.SetDimensions(300, 246);
			this.gameObject.AddComponent<UIPanel>().depth = PopupUtil.getNewDepth();
			for (int i=0;i<ModelsNum;i++)
			{
				BattleModeEnum mode = (BattleModeEnum)i;
			    // The icon's sprite name comes from the index, and the object is named after the
			    // enum value.
			    icon[i] = UICreate.createUISprite(this.gameObject, LanUtil.StringProfile("icon_model_",i.ToString()), 0, 0,null,param.uiatlas,0);
				icon[i].depth = MainWinUtil.getMainPanelNextDepth();
				icon[i].gameObject.transform.localScale = Vector3.one;
				icon[i].gameObject.name = mode.ToString();
			}
			
			for (int i=0;i<ModelsNum;i++)
			{
				BattleModeEnum mode = (BattleModeEnum)i;
				// The text rows carry the click handler. OnClick parses the GameObject name back
				// into the enum, so these names must stay equal to the enum names.
				icon_text[i] = UICreate.createUISprite(this.gameObject, LanUtil.StringProfile("icon_",i.ToString()), 0, 0,OnClick,param.uiatlas,0);
				icon_text[i].depth = MainWinUtil.getMainPanelNextDepth();
				icon_text[i].gameObject.transform.localScale = Vector3.one;
				icon_text[i].gameObject.name = mode.ToString();
				icon_text[i].pivot = UIWidget.Pivot.Left;
				// The collider is widened and shifted right so the whole row, not just the text
				// sprite, takes clicks.
				BoxCollider bCollider = icon_text[i].gameObject.GetComponent<BoxCollider>();
				bCollider.center = new Vector3(53,0,0);
				bCollider.size = new Vector3(298,38,0);
			}
			
			for (int i = 0; i < ModelsNum-1; i++)
			{
				line[i] = UICreate.createUISprite(this.gameObject, "cutoffRule", 0, 0,null,null,0);
				line[i].SetDimensions(269, 3);
				line[i].depth = 6;
			}
			
			
			// Applying the stored mode lays out the list and hides it; the setter does nothing
			// until the UI arrays are filled.
			CurrentModel = (BattleModeEnum)PlayerData.getInstance().data.pk_state;
		}
		
		/// <summary>
		/// Static, so a "don't warn" choice lasts across BattleMode instances for the life of the
		/// process.
		/// </summary>
		private static bool isWarn = true;
		private void OnStateClick(GameObject go)
		{
			IsActive =!isActive;
		}

		// 激活列表后点击了某个模式
		public void OnClick(GameObject go)
		{
			// Blocked scenes and low levels stop any interaction, including toggling the list.
			if ( !IsCanChange())
			{
				return;
			}

			// Case-insensitive parse of the row name; a name outside the enum would throw.
			BattleModeEnum mode = (BattleModeEnum)Enum.Parse(typeof(BattleModeEnum), go.name, true);
			// Clicking the current mode only toggles the list.
			if (CurrentModel == mode)
			{
				IsActive = !isActive;
			}
			selectedMode = mode;
			if (CurrentModel != mode)
			{
				// The warning is only for non-Peace targets; it is skipped once the player has
				// ticked the checkbox.
				if(isWarn && selectedMode != BattleModeEnum.Peace){	// 当要切换到的是非和平模式时候
					MyAlert.align = NGUIText.Alignment.Left;
					MyAlert.cancelEnable = true;
					MyAlert.txtYOffset = 40;
					MyAlert.spaceY = 10;
					MyAlert.cancelEnable = true;
					MyAlert.getInstance().showWindow("[044d83]"+getTips()+"[-]"+LanUtil.getValue(107456), ClickOK);
					
					// The checkbox is added to the alert after showWindow, so it sits on the alert
					// just opened.
					CheckBox check = UICreate.createCheckBox( MyAlert.getInstance().gameObject, LanUtil.getValue(100205), 45, -155);
					check.Selected = ! isWarn;
					check.onClick = onChange;
				}else{
					ClickOK();
				}
			}
		}
		
		/// <summary>
		/// Peace, and any value without its own key, gets an empty tip.
		/// </summary>
		private string getTips(){
			if(selectedMode == BattleModeEnum.Entirety) 	return LanUtil.getValue(110013);
			else if(selectedMode == BattleModeEnum.Team) 	return LanUtil.getValue(110014);
			else if(selectedMode == BattleModeEnum.Faction) return LanUtil.getValue(110015);
			else if(selectedMode == BattleModeEnum.GoodEvil)return LanUtil.getValue(110016);
			else return "";
		}
		
		/// <summary>
		/// A ticked box turns warnings off for later switches.
		/// </summary>
		private void onChange(GameObject g){
			isWarn = ! g.GetComponent<CheckBox>().Selected;
		}
		
		public void ClickOK()
		{
			// Only sends the request with selectedMode; CurrentModel and the list are not changed
			// here.
			AppFacade.getInstance().SendNotification("sBattleMode", selectedMode);
		}
		
		public void ClickCancel()
		{
			IsActive = false;
			return;
		}

		public BattleModeEnum CurrentModel
		{
			get { return currentMode; }
			set
			{
				// The mode is stored in player data before the UI check, so it is saved even while
				// the UI isn't built.
				UsData data = PlayerData.getInstance().data;
				data.pk_state = (int)value;
				currentMode = value;
				
				// The field is set directly, not through IsActive, because the loop below hides
				// every element anyway.
				isActive = false;
				int index = (int)value;
				if (stateLabel == null || icon_text[0] == null || icon[0]== null)
					return;
				// Text keys are offsets from a base by mode index, e.g. index 2 reads 110942 for
				// the name label.
				stateLabel.text = LanUtil.getValue(110007+index);
				stateLabel.text = "";
				name_sprite.text = LanUtil.getValue(110940 + index);

				float x = firstIconPos.x;
				float y = firstIconPos.y;
				float z = firstIconPos.z;
				for (int i=0;i<ModelsNum;i++)
				{
					icon[i].gameObject.transform.localPosition = new Vector3(x,y,z);
					icon[i].gameObject.SetActive(false);
					
					icon_text[i].gameObject.transform.localPosition = new Vector3(145,y,z);
					icon_text[i].gameObject.SetActive(false);
					
					if(i < ModelsNum-1)
					{
						// Each separator sits 23 units below its row, roughly halfway to the next
						// row 47 units down.
						line[i].gameObject.transform.localPosition = new Vector3(194, y - 23,z);
						line[i].gameObject.SetActive(false);
					}
					y -= iconOffset;
					modebg.gameObject.SetActive(false);
				}
			}
		}
		
		public BattleModeEnum SelectedBattleMode
		{
			get { return selectedMode; }
		}

		public bool IsActive
		{
			get { return isActive; }
			set
			{
				// Does nothing when the value is unchanged or before initUI has built the icons.
				if (isActive == value || icon_text[0] == null || icon[0] == null)
				{
					return;
				}
				isActive = value;
				for (int i = 0; i < ModelsNum; i++)
				{
					icon[i].gameObject.SetActive(isActive);
					modebg.gameObject.SetActive(isActive);
					icon_text[i].gameObject.SetActive(isActive);
					if(i < ModelsNum-1) line[i].gameObject.SetActive(isActive);
				}
			}
		}
		
		public static BattleMode Instance {
			get {
				return instance;
			}
		}
		
		public void ShowNewbie(){
			// The step is read and then increased, so each call moves the guide one step forward.
			switch(NewBieUtil.curGuideStep ++){
			case 0:
				// If the mode is already GoodEvil, the guide resets its step and calls its
				// callback without highlighting anything.
				if(CurrentModel == BattleModeEnum.GoodEvil){
					NewBieUtil.curGuideStep = 0;
					if(NewBieUtil.callBack != null) NewBieUtil.callBack();
				}else{
					NewBieUtil.curGuideFun = "tips_ok";
					// Highlights the state label and passes ShowNewbie as the follow-up, so the
					// next call runs step 1.
					NewBieUtil.ShowGuiding(stateLabel,ShowNewbie,1,MainWinUtil.flashShowTime);
				}
				break;
			case 1:
				// Step 1 highlights the fifth mode row and enlarges the highlight box so the row's
				// wide collider fits inside it.
				NewBieVo vo = NewBieUtil.ShowGuiding(icon_text[4],null,1,0.01f);
				vo.x += 50;
				vo.h += 30;
				vo.w = 280;
				break;
			}
		}
		
		/// <summary>
		/// 判断是否可以跳切换场景战斗模式
		/// </summary>
		private bool IsCanChange()
		{
			// Scene ids are compared as strings, so config entries that are numbers or strings
			// both match.
			object _json = ConfigManager.getInstance().getMiniJson("setting");
			List<object> obj = JsonUtil.getMiniObject(_json, "cannotChangeSceneIDs") as List<object>;
			if (obj != null)
			{
				string sceneId = PlayerData.getInstance().data.sceneId.ToString();
				for (int i = 0; i < obj.Count; i++)
				{
					if (sceneId == obj[i].ToString())
					{
						string str_tip = JsonUtil.getString(_json, "tipIfChange");
						OperateAlert.getInstance().show(str_tip);
						return false;
					}
				}
			}

			// 是否满足切换场景等级要求
			if (PlayerData.getInstance().data.lvl < 25 && 
				!FuBenUtil.isNewBieFuBen(0))
			{
				OperateAlert.getInstance().show(LanUtil.getValue(107461));
				return false;
			}
			return true;
		}
	}
	
}
