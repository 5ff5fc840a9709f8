/*
 * Singleton window that renames either the player (data.id 204000014) or a faction, using the
 * rename item held in data. OnStart builds the input and buttons, then attaches a six-character
 * validator half a second later. onSubmit cleans and checks the name and sends a rename
 * notification with the item index. closeWindow reports the result, applies it locally for a
 * player rename, and destroys the window, which clears the singleton.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
public class RenamePanel : Window
{
	private static RenamePanel instance;
	
	private UILabel lblTitle;
	private TextInput input;
	private UILabel lblTip;
	private Button btnValidate, btnSubmit, btnCancel;

    public IToolVO data;
	string name;
	/// <summary>
	/// data must be assigned before OnStart runs, because the title and the submit path both branch
	/// on data.id.
	/// </summary>
	protected override void OnStart()
	{
		z = -500;
        setSize(465, 365);
		transform.localScale = Vector3.one*1.25f;
		input = UICreate.createInput(gameObject, 0, 0, 100, 30);
		input.setText(LanUtil.getValue(107540));
		input.setSize(156, 25);
		input.setLocation(140, -133, 0);
		input.maxLines = 1;
		
		UISprite titleSprite = UICreate.createUISprite(gameObject, "titleBg4",236,-29,null,null,0);
		titleSprite.SetDimensions(438,38);
		UILabel lblPlease = UICreate.createLabel(gameObject, LanUtil.getValue(107541), 112, -183, 100, 30, 20);
		lblPlease.color = new Color(14 / 255f, 94 / 255f, 154 / 255f);
		lblPlease.effectStyle = UILabel.Effect.None;
		
        if (data.id == "204000014")
            lblTitle = UICreate.createLabel(gameObject, LanUtil.getValue(107542), 0, 0, 100, 30, 20);
        else
            lblTitle = UICreate.createLabel(gameObject, LanUtil.getValue(107543), 0, 0, 100, 30, 20);
		lblTitle.depth = 2;
		lblTitle.applyGradient = true;
		lblTitle.gradientBottom = new Color(1f, 183 / 255f, 43 / 255f);
		lblTitle.effectStyle = UILabel.Effect.Shadow;
		lblTitle.pivot = UIWidget.Pivot.Center;
		lblTitle.transform.localPosition = new Vector3(235, -28);
		lblTip = UICreate.createLabel(gameObject, LanUtil.getValue(107544), 154, -115, 100, 30, 20);
		lblTip.gameObject.SetActive(false);
		btnValidate = UICreate.createButton(gameObject, LanUtil.getValue(107545), 358, -146, 125, 60, 24);
		btnValidate.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.1411765f, 0.0f, 1.0f));
		btnValidate.gameObject.SetActive(false);
		
		btnSubmit = UICreate.createButton(gameObject, LanUtil.getValue(107546), 147, -278, 125, 60, 24);
		btnSubmit.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.1411765f, 0.0f, 1.0f));
		btnSubmit.onClick = onSubmit;

		btnCancel = UICreate.createButton(gameObject, LanUtil.getValue(101211), 316, -278, 125, 60, 24);
		btnCancel.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.1411765f, 0.0f, 1.0f));
		btnCancel.onClick = onClose;

		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 0));
	    // The validator hookup is delayed 0.5 s through Invoke, which finds addEvent by its name
	    // string, so renaming that method breaks it.
	    Invoke("addEvent", 0.5f);
	}
    void addEvent()
    {
        input.uiInput.characterLimit = 6;
        input.uiInput.onValidate = OnRoleNameValidate;
    }

    /// <summary>
    /// Keeps a typed character only if it is a CJK Unified Ideograph (U+4E00 to U+9FA5), an ASCII
    /// letter or a digit. Returning '\0' makes UIInput drop it, so 'a' and '中' pass while '_' and '
    /// ' are rejected.
    /// </summary>
    char OnRoleNameValidate(string text, int charIndex, char addedChar)
	{
        if (addedChar >= 0x4E00 && addedChar <= 0x9FA5)
            return addedChar;
        else if (addedChar >= 'A' && addedChar <= 'Z')
            return addedChar;
        else if (addedChar >= 'a' && addedChar <= 'z')
            return addedChar;
        else if (addedChar >= '0' && addedChar <= '9')
            return addedChar;
        else
            return '\0';
	}

	private void onSubmit(GameObject g)
	{
        // Color codes and every space are stripped first; if the placeholder text is still there,
        // nothing is sent.
        name = ChatUtil.filterColor(input.getText());
		name = name.Replace (" ", "");
		if( name == LanUtil.getValue(107540)) return;

		// Names flagged by FilterText or containing a backslash show alert 100686 and are not
		// sent.
		if(FilterText.GetInstance().IsInvalid(name,true,0)||name.Contains(@"\"))
        {
				OperateAlert.getInstance().show(LanUtil.getValue(100686));
            return;
        }
        if (data.id == "204000014") AppFacade.getInstance().SendNotification("sChangeRoleNameByCard", new List<string>() { data.index.ToString(), name });
        else AppFacade.getInstance().SendNotification("sRenameFaction", new List<string>() { data.index.ToString(), name });
	}
    /// <summary>
    /// For a player rename it copies the name stored by onSubmit into PlayerData and refreshes the
    /// role data and the in-world name, so onSubmit must have run first.
    /// </summary>
    public void closeWindow()
    {
        if (data.id == "204000014")
        {
            OperateAlert.getInstance().show(LanUtil.getValue(107547));
            PlayerData.getInstance().data.nickname = name;
            AppFacade.getInstance().SendNotification("refreshRoleData");
            GlobalVar.player.updateDisplayName(name);
        }
        else
            OperateAlert.getInstance().show(LanUtil.getValue(107548));
        destroy();
    }

    public static RenamePanel getInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<RenamePanel>();
			go.name = "RenamePanel";
		}
		return instance;
	}
    public override void destroy()
    {
        // Clearing instance makes getInstance build a fresh window next time; menuOpen for pack is
        // sent again, as it was on open.
        base.destroy();
        instance = null;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("pack", 0, 0));
    }
	
}
