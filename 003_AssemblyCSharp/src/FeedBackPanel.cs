/*
 * Runs a feedback form tab with four mutually exclusive type checkboxes, a title input, a content
 * area, contact text and a submit button. init builds the widgets once, guarded by isFinish, and
 * sends "sOpenFeedBack", and setData then fills the form from a 1-based type, a title, a content
 * and a contact. OnSubmit checks both inputs, sends "sSubmitFb" with isSubmit 1 and then rebuilds
 * the inputs empty. dispose sends the same notification with isSubmit 0 when anything was typed,
 * then destroys the checkboxes and inputs so that the next init rebuilds them. setData relies on
 * contactConfig, which Start loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

public class FeedBackPanel : BasePanel, ITabbed {

	/// <summary>
	/// Set true once CreateUI has built the widgets and cleared again by dispose, so init rebuilds
	/// only after a dispose.
	/// </summary>
	private bool isFinish;
	
	private UILabel typeLabel;
	private CheckBox bugCk;
	private CheckBox suggestCk;
	private CheckBox feedCK;
	private CheckBox otherCk;
	private List<CheckBox> ckList;

	private UISprite backFrame;
	private UILabel titleLabel;
	private TextInput titleInput;
	private UILabel contentLabel;
	private TextArea contentInput;
	private UILabel introLabel;
	private Button submitBtn;
	private UILabel contactLabel;
	
	/// <summary>
	/// Parsed "sdkContact" config, looked up by ServerConfig.channel with an "other" entry as the
	/// fallback in setData.
	/// </summary>
	Dictionary<string, object> contactConfig;
	
	void Start () {
		gameObject.name = "FeedBackPanel";
		transform.localScale = Vector3.one;
		ckList = new List<CheckBox>();
        contactConfig = ConfigManager.getInstance().getMiniJson("sdkContact") as Dictionary<string, object>;
	}
	
	private void CreateUI()
	{
		// Recreated here because dispose sets ckList to null.
		if (ckList == null) ckList = new List<CheckBox>();
		if (typeLabel==null)
		{
			typeLabel = UICreate.createNormalLabel(gameObject , LanUtil.getValue(106652) ,30, -30, 100, 30);
			typeLabel.name = "typeLabel";
		}
		
		if (bugCk == null)
		{
			bugCk = UICreate.createCheckBox(gameObject , LanUtil.getValue(106653) ,135, -35);
			bugCk.onClick = OnCheckClick;
			bugCk.name = "BUGCk";
			// The order of adding to ckList fixes the type index (bug 0, feed 1, suggest 2, other
			// 3), and GetType and SetCheckSelect both depend on it.
			ckList.Add(bugCk);
		}
		
		if (feedCK == null)
		{
			feedCK = UICreate.createCheckBox(gameObject , LanUtil.getValue(106654) ,285, -35);
			feedCK.name = "feedCK";
			feedCK.onClick = OnCheckClick;
			ckList.Add(feedCK);
		}
		
		if (suggestCk == null)
		{
			suggestCk = UICreate.createCheckBox(gameObject , LanUtil.getValue(106655) ,435, -35);
			suggestCk.name = "suggestCk";
			suggestCk.onClick = OnCheckClick;
			ckList.Add(suggestCk);
		}
		
		if (otherCk == null)
		{
			otherCk = UICreate.createCheckBox(gameObject , LanUtil.getValue(106656) ,585, -35);
			otherCk.name = "otherCk";
			otherCk.onClick = OnCheckClick;
			ckList.Add(otherCk);
		}

		if (backFrame == null)
		{
			backFrame = UICreate.createUISprite(gameObject , "defaultBaseboard3" ,390, -202);
			backFrame.SetDimensions(790,400);
			backFrame.name = "backFrame";
			backFrame.depth = 0;
		}
		
		if (titleLabel==null)
		{
			titleLabel = UICreate.createNormalLabel(gameObject , LanUtil.getValue(106657) ,30, -84, 100, 30);
			titleLabel.name = "titleLabel";
		}

		if (titleInput == null)
		{
			titleInput = UICreate.createInput(gameObject , 80, -75, 100, 30);
			titleInput.setSize(440,27);
			// The title is held to a single line of at most 40 characters and 40 bytes.
			titleInput.maxBytes = 40;
			titleInput.maxChars = 40;
			titleInput.maxLines = 1;
			titleInput.setText("");
			titleInput.name = "titleInput";
		}
		
		if (contentLabel==null)
		{
			contentLabel = UICreate.createNormalLabel(gameObject , LanUtil.getValue(106658) ,30, -130, 100, 30);
			contentLabel.name = "contentLabel";
		}

		if (contentInput == null)
		{
			contentInput = UICreate.createArea(gameObject , 80, -123, 440, 231);
			contentInput.name = "contentInput";
			// Content is capped at 200 characters, 400 bytes and 10 lines, so multi-byte text
			// reaches the byte limit first.
			contentInput.maxBytes = 400;
			contentInput.maxChars = 200;
			contentInput.maxLines = 10;
			contentInput.setText("");
			contentInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
		}
		
		if (introLabel==null)
		{
			introLabel = UICreate.createNormalLabel(gameObject , LanUtil.getValue(106659) ,80, -373, 400, 30);
			introLabel.pivot = UIWidget.Pivot.TopLeft;
			introLabel.spacingY = 3;
			introLabel.name = "introLabel";
		}
		
		if (contactLabel==null)
		{
			// Stays empty until setData puts in the contact from the data or from the config.
			contactLabel = UICreate.createLabel(gameObject , "" ,530, -190,100, 30);
			contactLabel.spacingY = 10;
			contactLabel.name = "contactLabel";
		}
		
		if (submitBtn == null)
		{
			submitBtn = UICreate.createButton(gameObject , LanUtil.getValue(106670) , 605 ,-331 ,104 ,52 ,24);
			submitBtn.onClick = OnSubmit;
			submitBtn.name = "submitBtn";
		}
		
		isFinish = true;
	}

	private void OnSubmit(GameObject go)
	{
		// An empty title or an empty content shows an alert and sends nothing.
		if ( (titleInput.getText()==null) || string.IsNullOrEmpty(titleInput.getText()) )
		{
			OperateAlert.getInstance().show(LanUtil.getValue(106671));
			return;
		}

		if ((contentInput.getText()==null) || string.IsNullOrEmpty(contentInput.getText()))
		{
			OperateAlert.getInstance().show(LanUtil.getValue(106672));
			return;
		}
		
		Hashtable temp = new Hashtable();
		// The checkbox index is shifted to 1-based, so with suggestCk selected (index 2) the type
		// sent is 3.
		temp ["type"] = (GetType () + 1);
		temp ["title"] = titleInput.getText();
		temp ["content"] = contentInput.getText();
		temp ["isSubmit"] = 1;
		AppFacade.getInstance ().SendNotification ("sSubmitFb" , temp);

		//清空输入
		Destroy(titleInput.gameObject);
		Destroy(contentInput.gameObject);
		titleInput = null;
		contentInput = null;
			
		if (titleInput == null)
		{
			titleInput = UICreate.createInput(gameObject , 80, -75, 100, 30);
			titleInput.setSize(440,27);
			titleInput.maxBytes = 40;
			titleInput.maxChars = 40;
			titleInput.maxLines = 1;
			titleInput.setText("");
			titleInput.name = "titleInput";

		}

		if (contentInput == null)
		{
			contentInput = UICreate.createArea(gameObject , 90, -117, 440, 231);
			contentInput.name = "contentInput";
			contentInput.maxBytes = 400;
			contentInput.maxChars = 200;
			contentInput.maxLines = 10;
			contentInput.setText("");
			contentInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
			
		}
		
	}
	
	/// <summary>
	/// Works like a radio group: every box is cleared and then the clicked one is selected, so go
	/// must carry a CheckBox.
	/// </summary>
	private void OnCheckClick(GameObject go) 
	{
		CheckBox temp;
		int l = ckList.Count;
		for (int i = 0; i < l; i++) {
			temp = ckList [i];
			temp.Selected = false;
		}
		go.GetComponent<CheckBox> ().Selected = true;
	}

	/// <summary>
	/// 获取选中类型（从上到下 0开始）
	/// </summary>
	private int GetType()
	{
		// The last selected box wins, and with none selected the result stays 0, the same as the
		// bug type.
		int result = 0;
		CheckBox temp;
		int l = ckList.Count;
		for (int i = 0; i < l; i++) {
			temp = ckList [i];
			if(temp.Selected) result = ckList.IndexOf(temp) ;
		}

		return result;
	}
	
	public void init () 
	{
		if (!isFinish)	CreateUI();

		AppFacade.getInstance().SendNotification("sOpenFeedBack");
	}
	public void dispose ()
	{
		// A draft is sent only when at least one of title or content is non-empty, and it is
		// marked with isSubmit 0 to tell it apart from a real submit.
		if ((titleInput.getText()==null && contentInput.getText()==null ) || (string.IsNullOrEmpty(titleInput.getText()) && string.IsNullOrEmpty(contentInput.getText())) )
		{
		}
		else{
			Hashtable temp = new Hashtable();
			temp ["type"] = (GetType () + 1);
			temp ["title"] = titleInput.getText();
			temp ["content"] = contentInput.getText();
			temp ["isSubmit"] = 0;
			AppFacade.getInstance().SendNotification("sSubmitFb" , temp);

		}
		
			
	    	// The checkboxes are destroyed and their fields nulled so that CreateUI creates all of
	    	// them again on the next init.
	    	if (ckList!=null && ckList.Count>0)
		{
			CheckBox temp;
			int l = ckList.Count;
			for (int i = 0; i < l; i++) {
				temp = ckList[i];
				Destroy(temp.gameObject);
				temp = null;
			}
			ckList.Clear();
			// ckList is left null; the next init rebuilds it together with these widgets.
			ckList = null;
			bugCk = null;
			feedCK = null;
			suggestCk = null;
			otherCk = null;
		}	
		if (titleInput!=null)
		{
			Destroy(titleInput.gameObject);
			titleInput =null;
		}
		if (contentInput != null)
		{
			Destroy(contentInput.gameObject);
			contentInput = null;
		}
		// Makes the next init call CreateUI again.
		isFinish = false;
	}
	public bool isCreated ()
	{
		// Returns true whether or not the widgets have been built.
		return true;
	}
	public string getTitle ()
	{
		return LanUtil.getValue(106651);
	}

	public string getEnglishTitle ()
	{
		return "FeedBack";
	}


	/// <summary>
	///  设置属性 （默认）
	/// </summary>
	private void SetCheckSelect(int type){
		CheckBox temp;
		int l = ckList.Count;
		for (int i = 0; i < l; i++) {
			temp = ckList [i];
			temp.Selected = false;
		}
		// type must be a valid ckList index, 0 to 3; a larger value throws.
		ckList[type].Selected=true;
	}
	
	/// <summary>
	///  初始化面板
	/// </summary>
	internal void setData (Hashtable data)
	{
		// data["type"] is 1-based like submissions, so it is shifted back to an index.
		if (data == null || Convert.ToInt32(data ["type"]) <= 0)
			SetCheckSelect (0);
		else
			SetCheckSelect (Convert.ToInt32(data ["type"]) - 1);

		// When data is given it must contain "title" and "content" keys, and "contact" as well
		// further down.
		titleInput.Value = data == null ? "" : data ["title"].ToString ();
		contentInput.Value = data == null ? "" : data ["content"].ToString ();

		// A non-empty contact in the data wins; otherwise the config entry for the current channel
		// is used, and the "other" entry when the channel has none.
		if (data != null && data ["contact"].ToString () != "") {
			contactLabel.text = data ["contact"].ToString ();
		} else {
			if (contactConfig.Keys.Contains (ServerConfig.channel)) {
				// Contains has already confirmed the key, so this scan always finds it and reads
				// the path channel + ".contact".
				for (int i = 0; i < contactConfig.Keys.Count; i++) {
					if(contactConfig.Keys.ToArray()[i].ToString() == ServerConfig.channel)
					{
						contactLabel.text = JsonUtil.getString(contactConfig,ServerConfig.channel+".contact");
						break;
					}
				}
			} else {
				contactLabel.text = JsonUtil.getString(contactConfig,"other.contact");
			}
		}
	}
	
	/// <summary>
	/// 投诉反馈结果
	/// </summary>
	internal void rSubmit (object body)
	{
		// body must be a boxed int; only a result of 1 shows alert 106673, and other results show
		// nothing.
		int result = (int)body;
		if (result == 1) {
			OperateAlert.getInstance ().show (LanUtil.getValue (106673));
		}
	}
}
