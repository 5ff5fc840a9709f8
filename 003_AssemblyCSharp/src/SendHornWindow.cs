using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Server-wide horn message window; players below level 20 get an alert and the window closes.
/// </summary>
public class SendHornWindow : Window
{
	private static SendHornWindow instance;
	private UISprite titleBg;
	private UISprite inputBg;
	private UILabel title;
	private UIInput input;
	private UILabel hornNum;
	private UILabel inputLeftNum;
	private Button btnSend;
	private ToolVO data;
	private TextArea contentInput;
	private int leftNum=30;

	protected override void OnStart ()
	{
		if(PlayerData.getInstance ().data.lvl < 20){
			OperateAlert.getInstance ().show (LanUtil.getValue (110241));
			destroy();
		}else{
			setBGStyle ("cellbg1");
			initUI ();
			z = -500;
			updateReaderQ (3410);
		}
	}
	
	private void initUI ()
	{
		setSize (528, 263);
		
		titleBg = UICreate.createUISprite (content, "titleBg2", 271, 24, null, null, 0);
		titleBg.SetDimensions (200, 33);
		
		title = UICreate.createLabel (content, LanUtil.getValue (110242), 225, 22, 100, 30, 20);
		title.fontSize = 28;
		title.effectStyle = UILabel.Effect.None;
		title.depth = 2;
		
		hornNum = UICreate.createLabel (content, "", 16, -132, 100, 30, 20);
		hornNum.fontSize = 24;
		hornNum.color = Color.black;
		hornNum.effectStyle = UILabel.Effect.None;

		inputLeftNum = UICreate.createLabel (content, "", 353, -132, 100, 30, 20);
		inputLeftNum.color = Color.black;
		inputLeftNum.fontSize = 24;
		inputLeftNum.effectStyle = UILabel.Effect.None;

		
		btnSend = UICreate.createButton (content, LanUtil.getValue (110243), 270, -173, 125, 60, 24);
		btnSend.onClick = sendHorn;

		GameObject go = UICreate.createGameObject (content, 26, -13, 0);

		contentInput = UICreate.createArea (content, 0, 0, 100, 30);
		contentInput.name = "contentInput";
		contentInput.transform.localPosition=new Vector3(20,2,-1);
		contentInput.setSize(486,108);
		contentInput.setText(LanUtil.getValue (110244));
		contentInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
		contentInput.maxBytes = 120;
		contentInput.maxLines = 10;
		contentInput.fontSize = 24;
		contentInput.onTextChange += onTextChange;


		// The validator is attached after a delay, presumably once the input is fully built.
		Invoke ("delay", 0.5f);
		setUI ();
	}

	void delay(){
		contentInput.uiInput.onValidate = OnRoleNameValidate;
	}

	/// <summary>
	/// Rejects every typed character once the budget reaches zero.
	/// </summary>
	private char OnRoleNameValidate (string text, int charIndex, char addedChar)
	{
		return leftNum == 0 ? '\0' : addedChar;
	}

	/// <summary>
	/// The budget is 30 units; CJK characters cost one unit and other characters half a unit, with
	/// the total rounded down. For example, 10 CJK characters and 5 letters give 25 half-units, so
	/// 30-12 leaves 18.
	/// </summary>
	private void onTextChange(){
		char[] chs = contentInput.label.text.ToCharArray ();
		int num = 0;
		foreach(char ch in chs){
			if(ch>0x4E00 && ch<0x9FBB)num+=2;
			else num++;
		}

		leftNum  = 30- num/2;
		if (!(leftNum > 0)) {
			leftNum = 0;
			// At zero the limit is pinned to the current length so no more characters can be
			// entered; 0 removes the limit.
			contentInput.uiInput.characterLimit = contentInput.label.text.Length;
		} else {
			contentInput.uiInput.characterLimit = 0;
		}
		setUI ();
	}
	
	private void sendHorn (GameObject go)
	{	
		if (contentInput.label.text == "" || contentInput.label.text == LanUtil.getValue (110244)) {
			OperateAlert.getInstance ().show (LanUtil.getValue (110245));
		} else {		
			// With no horns left, the buy window opens instead of sending.
			if (data.counts == 0) {
				BuyHornWidnow.getInstance ().showWindow ();			
			} else {		
				AppFacade.getInstance ().SendNotification ("sSendHorn", contentInput.label.text);
				destroy ();
			}
		}
	}
	
	/// <summary>
	/// data must be set before setUI reads data.counts.
	/// </summary>
	public void showWindow (ToolVO Value)
	{
		show ();
		data = Value;
	}
	
	private void setUI ()
	{
		hornNum.text = string.Format(LanUtil.getValue (110246),data.counts);

		inputLeftNum.text = string.Format(LanUtil.getValue (110247), leftNum);
	}
	
	public override void destroy ()
	{
		base.destroy ();
	}
	
	public static SendHornWindow getInstance ()
	{
		if (instance == null) {
			instance = new GameObject ("HornWindow").AddComponent<SendHornWindow> ();
		}
		return instance;
	}
	
	public void refreshCount ()
	{
		data.counts = PackListUtil.getInstance ().getVoInBag (data.id).counts;
		setUI ();
	}
}
