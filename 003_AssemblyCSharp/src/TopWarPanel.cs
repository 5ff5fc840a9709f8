/*
 * Builds the side panel shown during the top war: floor progress, current target, reward tips,
 * remaining time, and buttons for the rules and the ranking window. Start lays out the widgets and
 * then asks for the current info with "sGetTopWarInfo"; the answer reaches SetData, which fills
 * the labels. GoNextFloorTip drives a separate countdown label placed on the bottom-middle UI root
 * and hides it one second after the count reaches 1. OnDestroy cancels that pending hide and
 * removes the label, since it lives outside this panel's hierarchy.
 */
using UnityEngine;
using AssemblyCSharp;

public class TopWarPanel : MonoBehaviour {

	/// <summary>
	/// Set in the constructor, so it points to the most recently constructed panel.
	/// </summary>
	public static TopWarPanel instance;
	public TopWarPanel()
	{
		instance = this;
	}

	private UISprite bg;
	private UILabel title;
	private UILabel currentInfo;
	private UISprite cutoff;

	private UILabel targetLabel;
	/// <summary>
	/// Target text built by SetData; Start passes its current value to targetLabel, which is null
	/// until SetData has run.
	/// </summary>
	private string targetStr;
	private UILabel tipsLable;
	private UILabel timeLabel;
	private Button ruleBtn;
	private Button rankBtn;
	/// <summary>
	/// Only its length is read here: OnDestroy calls RemoveBroadcast once per entry, three times.
	/// </summary>
	private string[] radio = {"5005","5006","5007"};

	/// <summary>
	/// Remaining time from the last SetData; a positive value shows a countdown, zero or less shows
	/// the ended text.
	/// </summary>
	private int leftTime;

	private UILabel goNextLabel;
	/// <summary>
	/// Last countdown value given to GoNextFloorTip; it is still 0 when Start formats the hidden
	/// label.
	/// </summary>
	private int nextTime;
	// Use this for initialization
	void Start () {
		bg = UICreate.createUISprite(gameObject, "task_bg", 0, 0, null, null, 0);
		bg.pivot = UIWidget.Pivot.TopLeft;
		bg.SetDimensions(275,350);
		bg.name = "Bg";
		bg.transform.localPosition = new Vector3(-40, 25);

		title = UICreate.createLabel(gameObject, LanUtil.getValue(107250), 0,0, 100,30, 20);
		title.pivot = UIWidget.Pivot.Center;
		title.fontSize = 20;
		title.depth = 2;
		title.transform.localPosition = new Vector3(110, -24, 0);
		title.color = new Color(20/255f, 255/255f, 255/255f);
		title.effectStyle = UILabel.Effect.Outline;
		title.name = "TitleLabel";

		currentInfo = UICreate.createLabel(gameObject, "", 15,-85, 100,30, 20);
		currentInfo.color = Color.yellow;
		currentInfo.depth = 2;
		currentInfo.name = "currentInfoLabel";

        cutoff = UICreate.createUISprite(gameObject, "cutoffRule", 115, -128, null, null, 0);
        cutoff.SetDimensions(250, 2);
		cutoff.depth = 2;
		cutoff.name = "cutoff1";

		targetLabel = UICreate.createLabel(gameObject, targetStr, 10, -165, 100, 30, 20);
		targetLabel.name = "targetLabel";
		targetLabel.depth = 2;
		targetLabel.alignment = NGUIText.Alignment.Center;
		targetLabel.spacingY = 3;

        cutoff = UICreate.createUISprite(gameObject, "cutoffRule", 115, -200, null, null, 0);
        cutoff.SetDimensions(250, 2);
		cutoff.depth = 2;
		cutoff.name = "cutoff2";

		tipsLable = UICreate.createLabel(gameObject, "", 10, -225, 100, 30, 20);
		tipsLable.name = "tipsLable";
		tipsLable.depth = 2;
		tipsLable.alignment = NGUIText.Alignment.Center;

        cutoff = UICreate.createUISprite(gameObject, "cutoffRule", 115, -250, null, null, 0);
        cutoff.SetDimensions(250, 2);
		cutoff.depth = 2;
		cutoff.name = "cutoff3";

		timeLabel = UICreate.createLabel(gameObject, "", 0,0, 100,30, 20);
		timeLabel.fontSize = 20;
		timeLabel.color = Color.red;
		timeLabel.depth = 2;
		timeLabel.pivot = UIWidget.Pivot.Center;
		timeLabel.transform.localPosition = new Vector3(110, -265);
		timeLabel.name = "timeLabel";

		ruleBtn = UICreate.createButton(gameObject, LanUtil.getValue(107256),55,-300, 80, 40, 20);
		ruleBtn.name="ruleBtn";
		ruleBtn.setDepth(2);
		ruleBtn.onClick = OnBtnClick;

		rankBtn = UICreate.createButton(gameObject, LanUtil.getValue(107257), 175, -300, 80, 40, 20);
		rankBtn.name = "rankBtn";
		rankBtn.setDepth(2);
		rankBtn.onClick = OnBtnClick;

		// Parented to the bottom-middle root instead of this panel, with its own UIPanel at depth
		// 200, so OnDestroy has to destroy it separately.
		goNextLabel = UICreate.createLabel(DataUtils.getBottomMiddleGo, "", 0, 0, 100, 30, 20);
		goNextLabel.name = "goNextLabel";
		goNextLabel.pivot = UIWidget.Pivot.Center;
		goNextLabel.effectStyle = UILabel.Effect.Outline;
		goNextLabel.fontSize = 30;
		goNextLabel.depth = 2;
		goNextLabel.gameObject.AddComponent<UIPanel>().depth = 200;
		goNextLabel.effectColor = new Color(1,0.5f,0);
		goNextLabel.text = string.Format(LanUtil.getValue(107263), nextTime);
		goNextLabel.transform.localPosition = new Vector3(0,150, -250);
		goNextLabel.gameObject.SetActive(false);
		// Requested last so the labels already exist when SetData fills them; SetData still checks
		// each one for null.
		AppFacade.getInstance ().SendNotification("sGetTopWarInfo");
	}

	void OnBtnClick(GameObject go)
	{
		switch (go.name) {
		case "ruleBtn":
			FirstTipDialog.Show(40006);
			break;
		case "rankBtn":
			// Opens the ranking window through the menu notification; TopWarMediator fills that
			// window when "rGetTopWarRank" arrives.
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TopWarRankWindow", 0, 0, null));
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Fills all labels from one info message. Example: on floor 3 with cur_kill_player 2,
	/// floor_kill_player 5, cur_bekill_amount 1 and bekill_amount 3, the target combines the kill
	/// text showing "2/5" with the be-killed text showing "1/3".
	/// </summary>
	public void SetData(Proto.Proto50401302 data)
	{
		if(currentInfo != null)currentInfo.text = string.Format(LanUtil.getValue(107251), data.cur_floor.ToString(), data.my_rank, data.my_exploit, data.total_kill);
		// Floor 1 shows only kill progress after a line break; floors 2 to 4 add be-killed
		// progress; floor 5 uses fixed texts plus be-killed progress; any other floor keeps the
		// previous targetStr.
		if(data.cur_floor == 1)
			targetStr = "\n" + string.Format(LanUtil.getValue(107252), data.cur_kill_player + "/" + data.floor_kill_player);
		else if(data.cur_floor>1 && data.cur_floor<5)
			targetStr =  LanUtil.StringProfile( string.Format(LanUtil.getValue(107252), data.cur_kill_player + "/" + data.floor_kill_player),
			                                   LanUtil.StringProfile(string.Format(LanUtil.getValue(107254), data.cur_bekill_amount + "/" + data.bekill_amount) ));
		else if(data.cur_floor == 5)
			targetStr = LanUtil.StringProfile(LanUtil.getValue(107264), LanUtil.getValue(107253),
			                                       LanUtil.StringProfile(string.Format(LanUtil.getValue(107254), data.cur_bekill_amount + "/" + data.bekill_amount) ));

		if(targetLabel != null)targetLabel.text = targetStr;
		if(tipsLable != null) tipsLable.text = string.Format(LanUtil.getValue(107255), data.per_sec, data.per_exploit);

		// A positive left_tick is shown as a formatted countdown, and zero or a negative value
		// shows the fixed ended text.
		leftTime = data.left_tick;
		if(timeLabel != null)
		{
			if(leftTime > 0)
				timeLabel.text = "" + string.Format(LanUtil.getValue(101001), TimeTransform.getInstance().transSeconds5(leftTime));
			else
				timeLabel.text = LanUtil.getValue(107261);
		}

	}

	/// <summary>
	///  显示进入下一层提示
	/// </summary>
	public void GoNextFloorTip(int time)
	{
		// Called with each countdown value, so the label is shown and updated every time. When the
		// value is 1, a single hide is scheduled one second later, unless one is already pending.
		// For 3, 2, 1 the label shows each number and disappears one second after 1.
		nextTime = time;
		if(goNextLabel != null)
		{
			goNextLabel.gameObject.SetActive(true);
			goNextLabel.text = string.Format(LanUtil.getValue(107263), nextTime);
			if(!IsInvoking("OnTimer1") && nextTime == 1)Invoke("OnTimer1", 1);
		}
	}

	void OnTimer1()
	{
		if(goNextLabel != null)goNextLabel.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// Stops any pending hide and destroys the countdown label, which is not a child of this
		// panel.
		CancelInvoke("OnTimer1");
		if(goNextLabel != null)Destroy(goNextLabel.gameObject);

		for(int i=0; i<radio.Length; i++)
		{
			Broadcast.Instance.RemoveBroadcast();
		}
	}
}
