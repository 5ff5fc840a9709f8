/*
 * A tab panel where the player types a name and sends an invite for it. Start adds a UIPanel and
 * builds a text input and a button. Once the name passes checks, the button posts sPeakInvite with
 * that name. A character filter is attached to the input one second after the UI is built.
 */
using UnityEngine;

using Proto;
using AssemblyCSharp;

public class InvitePanel : MonoBehaviour,ITabbed {

	private TextInput nameInput;
	private Button btnSure;

	void Start () {
		this.transform.localScale = Vector3.one;
        this.gameObject.AddComponent<UIPanel>().depth = PopupUtil.z;
		InitUI ();
	}

	void InitUI()
	{
		UISprite bg = UICreate.createUISprite(this.gameObject,"defaultBaseboard6",318f,-168.0f);
        bg.depth = -1;
		bg.SetDimensions(635,290);
		
		nameInput = UICreate.createInput(this.gameObject,217,-114,205,30);
		// The prompt is padded with spaces. changeName strips every space, so the untouched padded
		// prompt compares equal to the bare prompt and is rejected.
		nameInput.setText("        " + LanUtil.getValue("请输入玩家名"));
		nameInput.maxLines = 1;
		nameInput.maxBytes = 12;

		
		
		btnSure = UICreate.createButton(this.gameObject, LanUtil.getValue("\u9080 \u8BF7")/*邀请*/, 315, -212, 123, 57, 24);
		btnSure.onClick = new UIEventListener.VoidDelegate (changeName);

        // Until delay runs one second later, the input has no onValidate filter and accepts any
        // character.
        this.Invoke("delay", 1f);
	}

    void delay()
    {
        nameInput.GetComponent<UIInput>().onValidate = OnRoleNameValidate;
    }


    /// <summary>
    /// Keeps CJK ideographs from U+4E00 to U+9FA5, ASCII letters and digits. Returning char 0 tells
    /// NGUI's UIInput to drop the typed character.
    /// </summary>
    static char OnRoleNameValidate(string text, int charIndex, char addedChar)
    {
        if (addedChar >= 0x4E00 && addedChar <= 0x9FA5) return addedChar;
        else if (addedChar >= 'A' && addedChar <= 'Z') return addedChar;
        else if (addedChar >= 'a' && addedChar <= 'z') return addedChar;
        else if (addedChar >= '0' && addedChar <= '9') return addedChar;

        return (char)0;
    }

	void changeName(GameObject go)
	{
		// Replace removes spaces inside the name too, so "ab c" is checked and sent as "abc".
		string name = nameInput.getText ().Replace (" ", "");
		if (name.Length == 0 || name == LanUtil.getValue("请输入玩家名")) {
			OperateAlert.getInstance().show(LanUtil.getValue("请输入玩家名"));
		} else if(FilterText.GetInstance().IsInvalid(name, true) || name.Contains("\\")){
            OperateAlert.getInstance().show(Lang.getValue("100686"));
		}else
			AppFacade.getInstance().SendNotification (PushDefine.sPeakInvite,name);
			
	}
	

	public void init ()
	{
		
	}

	public void dispose ()
	{
	}

	/// <summary>
	/// The panel counts as built at all times; init and dispose do no work.
	/// </summary>
	public bool isCreated ()
	{
		return true;
	}

	public string getTitle ()
	{
		return "邀请玩家";
	}

	public string getEnglishTitle ()
	{
		return "";
	}

}
