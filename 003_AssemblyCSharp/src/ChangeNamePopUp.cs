/*
 * Shows a rename popup and sends the entered name as a notification, either for the role or for
 * the faction, depending on the item in data. Start checks preconditions before building the UI. A
 * faction rename needs a faction and leadership. Leadership is checked by asking for faction info
 * and reading the leader state a short while later. After the UI is built, a character validator
 * is attached to the input. The confirm button filters the text and chooses the notification.
 * getInstance and destroy together keep at most one live instance in the static field.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class ChangeNamePopUp : Popup
{
	 
	private static ChangeNamePopUp instance;
	 
	private Button btnSure;
	 
	private TextInput nameInput;
	
	/// <summary>
	/// Must be assigned before Unity calls Start, which reads data.id straight away.
	/// </summary>
	public ToolVO data;

	private void Start () {
		if (data.id == "204000026") {
			if (PlayerData.getInstance().data.factionVo.index == 0) {
				OperateAlert.getInstance().show(LanUtil.getValue("102432"));
				// Faction index 0 is treated as having no faction: the alert shows and the popup
				// removes itself two seconds later without building any UI.
				Invoke("destroy", 2f); 
			} else {
				AppFacade.getInstance().SendNotification("sMyFactionInfo");
				// check reads FactionUtil.isLeader 0.3 s after the request is sent, so it uses
				// whatever faction state is present at that moment.
				Invoke("check", 0.3f);
			}
		} else {
			initUI();
		}
	}
	
	private void check () {
		if (!FactionUtil.isLeader()) {
			OperateAlert.getInstance().show(LanUtil.getValue("102433"));
			Invoke("destroy", 1f); 
		} else {
			initUI();
		}
	}
	
	private void initUI () {
		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(0, 0, -500f);
		
		// The panel depth comes from the parent, and the render queue starts at 4500, so this
		// popup draws over the UI beneath it.
		gameObject.AddComponent<UIPanel>().depth = getParentDepth();
		gameObject.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		gameObject.GetComponent<UIPanel>().startingRenderQueue = 4500;
		
		UISprite topBg = UICreate.createUISprite(gameObject, "cellbg1", 0, 15);
		topBg.depth = -1;
		topBg.SetDimensions(350, 290);
		
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 48);
		bg.SetDimensions(322, 189);
	
		UISprite barBg = UICreate.createUISprite(gameObject, "titleBg4", 0, 118);
		barBg.SetDimensions(320, 33);
		if (data.id == "204000025") {
			UILabel titleBar = UICreate.createNormalLabel(gameObject, LanUtil.getValue("102434"), -45, 126, 100, 30, 21, 1);
			titleBar.depth = 2;
		} else {
			UILabel titleBar = UICreate.createNormalLabel(gameObject, LanUtil.getValue("102435"), -65, 126, 150, 30, 21, 1);
			titleBar.depth = 2;
		}
		
		UILabel inputTitle = UICreate.createNormalLabel(gameObject, "[1b241b]" + LanUtil.getValue("102436") + "[-]", -102, 10, 200, 30, 20, 1);
		inputTitle.depth = 2;
		
		nameInput = UICreate.createInput(gameObject, -105, 74, 200, 30);
		nameInput.setText(LanUtil.getValue("102437"));
		nameInput.maxLines = 1;
		nameInput.maxBytes = 12;
		
		btnSure = UICreate.createButton(gameObject, LanUtil.getValue("102438"), -9, -87, 123, 59, 24);
		btnSure.onClick = changeName;

		Button closeBtn = UICreate.createButton(gameObject, "", 165, 148, 73, 73, 24);
		closeBtn.styleName = "closeButton";
		closeBtn.onClick = onClose;
		
		// The validator is attached one second after the input is created, so characters entered
		// before then are not filtered.
		Invoke("delay", 1f);
	}

	private void delay () {
		nameInput.GetComponent<UIInput>().onValidate = OnRoleNameValidate;
	}
	
    /// <summary>
    /// Keeps only CJK ideographs, ASCII letters and digits; returning '\0' makes the input drop the
    /// typed character, so spaces and punctuation never appear.
    /// </summary>
    private char OnRoleNameValidate(string text, int charIndex, char addedChar)  
    {
        //判断汉字
        if (addedChar >= '\u4e00' && addedChar <= '\u9fa5')
            return addedChar  ;
         
        //判断大写字母
        if (addedChar >= 'A' && addedChar <= 'Z')
            return addedChar  ;
         
        //判断小写字母
        if (addedChar >= 'a' && addedChar <= 'z')
            return addedChar ;

        //判断数字
        if (addedChar >= '0' && addedChar <= '9')
            return addedChar ;
        return '\0';
		
    }
	
	private void changeName (GameObject go) {
		// Spaces are removed before any check, so an input of only spaces counts as empty.
		string name = nameInput.getText().Replace(" ", "");
		if (name.Length == 0 || name == LanUtil.getValue("102439")) {
			OperateAlert.getInstance().show(LanUtil.getValue("102440"));
		} else if (FilterText.GetInstance().IsInvalid(name, true, 0) || name.Contains("\\")) {
			OperateAlert.getInstance().show(Lang.getValue("100686"));
		}
		else {
			if (data.id == "204000025") {
				AppFacade.getInstance().SendNotification("sChangeRoleNameByCard",new List<string>(){data.index.ToString(),name});
			} else {
				AppFacade.getInstance().SendNotification("sRenameFaction",new List<string>(){data.index.ToString(),name});
			}
		}
	}
	
	private void onClose (GameObject go) {
		destroy();
	}
	
	public override void destroy () {
		base.destroy();
		// Clearing the static reference lets the next getInstance call build a new GameObject
		// instead of returning a destroyed one.
		instance = null;
	}
 
	public static ChangeNamePopUp getInstance() {
		if (instance == null) {
			GameObject go = new GameObject();
			instance	=  go.AddComponent<ChangeNamePopUp>();
		}
		return instance;
	}
	
}
