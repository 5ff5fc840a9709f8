/*
 * Renders one reusable row of the activity list. createChildren builds the background, icon and
 * labels once. setData fills them from an ActivityListVO and from that activity's entry in
 * ActivityConfig, looked up by the VO's index. From that entry it sets the icon's atlas, the state
 * text and colour, the opening-time text, the first entry condition and the times count. Clicking
 * the row stores its index in ActivityWindow.activityId and sends "clickActivityList"; showLightBg
 * swaps the background sprite to mark the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

// 活动列表
public class ActivityListCell : DragListCell
{
	//文本列表列表标签
	private UILabel stateText;
	private UILabel openText;
	private UILabel openDayText;
	private UILabel conditionText;
	private UILabel conditionsText;
	private UILabel timesText;
	private UISprite bgImage;
	private UISlicedSprite actImage;

	private ActivityListVO vo;
	private Dictionary<string, System.Object> config;
	private Dictionary<string, System.Object> currConfig;
	private List<System.Object> startTime;
	private List<System.Object> endTime;
	private List<System.Object> condition;
	/// <summary>
	/// Atlas for the icon. It stays null until setData finds the sprite in one of the three
	/// MyUISettings atlases, and it keeps its previous value when none of them holds the sprite.
	/// </summary>
	UIAtlas _uiAtlas = null;
	public override void clean()
	{
		base.clean();	
		if (actImage != null)
		actImage = null;
	}
	protected override void createChildren()
	{
		this.onClick = onAllClick;
		base.createChildren();	
		// Whole activity config, read once per cell; setData picks one entry from it by the VO's
		// index.
		config = ActivityConfig.getConfig();

		bgImage = UICreate.createUISprite(gameObject, "defaultBaseboard6", 184, -45,null,null);
		bgImage.SetDimensions(424,100);
		bgImage.type = UISprite.Type.Sliced;
		bgImage.depth = 0;

		//标签
		stateText = UICreate.createLabel(gameObject,"",321,-65,100,30);
		stateText.name = "stateText";
		stateText.pivot = UIWidget.Pivot.Left;
		stateText.depth = 2;

		openText = UICreate.createLabel(gameObject,"",140,-5,100,30);
		openText.name = "openText";
		openText.pivot = UIWidget.Pivot.Left;
		openText.transform.localPosition = new Vector3(100,-5,0);
		openText.effectStyle = UILabel.Effect.None;

		openDayText = UICreate.createLabel(gameObject,"",210,-5,100,30);
		openDayText.name = "openDayText";
		openDayText.pivot = UIWidget.Pivot.Left;
		openDayText.multiLine = true;
		openDayText.effectStyle = UILabel.Effect.None;

		conditionText = UICreate.createLabel(gameObject,"",100, -53,100,30);
		conditionText.name = "conditionText";
		conditionText.pivot = UIWidget.Pivot.TopRight;
		conditionText.effectStyle = UILabel.Effect.None;

		conditionsText = UICreate.createLabel(gameObject,"",180, -45,100,30);
		conditionsText.name = "conditionsText";
		conditionsText.pivot = UIWidget.Pivot.Left;
		conditionsText.transform.localPosition = new Vector3(188,-43,0);
		conditionsText.multiLine = false;
		conditionsText.effectStyle = UILabel.Effect.None;

		timesText = UICreate.createLabel(gameObject,"",100, -75,100,30);
		timesText.name = "timesText";
		timesText.pivot = UIWidget.Pivot.TopRight;
		timesText.effectStyle = UILabel.Effect.None;

		actImage = NGUITools.AddWidget<UISlicedSprite>(gameObject);
		actImage.name = "actImage";
		actImage.transform.localScale = Vector3.one;
		actImage.atlas = _uiAtlas;
		actImage.transform.localPosition = new Vector3(29,-45,0);
		actImage.SetDimensions(76,74);
	}

	//全部按钮事件监听
	void onAllClick(GameObject gameObject){
		AudioUtil.playClickBtnSound();
		// Clicks that come before any data is set are ignored.
		if(vo == null) return;
		ActivityWindow.activityId = index;
		AppFacade.getInstance ().SendNotification ("clickActivityList", index);
	}
	
	protected override void setData(object v)
	{
		vo = v as ActivityListVO;
		// Config entries are keyed by the index as a string, e.g. index 5 reads entry "5".
		currConfig = JsonUtil.getMiniObject(config,vo.index.ToString()) as Dictionary<string, object>;
		actImage.spriteName = "icon_" + JsonUtil.getInt(currConfig,"activity_id");
		//设置图标显示内容
		if(JsonUtil.getInt(currConfig,"activity_id") == 100000038)
		{
			actImage.spriteName = "icon_bosssystem";
		}
				
		// The atlases are checked in order, and the first one that holds the sprite name is used.
		if(MyUISettings.atlas.GetSprite(actImage.spriteName) != null)
			_uiAtlas = MyUISettings.atlas;
		else if(MyUISettings.atlas2.GetSprite(actImage.spriteName) != null)
			_uiAtlas = MyUISettings.atlas2;
		else if(MyUISettings.atlas3.GetSprite(actImage.spriteName) != null)
			_uiAtlas = MyUISettings.atlas3;

		actImage.atlas = _uiAtlas;
		// States 0 and 1 share the red text. States outside 0 to 3 leave the text and colour from
		// whatever data this cell showed before.
		if(vo.state == 1 || vo.state == 0){
			stateText.text = LanUtil.getValue(110231);
			stateText.color = Color.red;
			if(JsonUtil.getInt(currConfig,"activity_id") == 100000031){
				stateText.text = LanUtil.getValue(110232);
				stateText.transform.localPosition = new Vector3(289,-55,0);
			}
		}
		else if(vo.state == 2){
			stateText.text = LanUtil.getValue(110233);
			stateText.color = Color.green;
		}
		else if(vo.state == 3){
			stateText.text = LanUtil.getValue(110234);
			stateText.color = Color.gray;
			if(JsonUtil.getInt(currConfig,"activity_id") == 100000031){
				stateText.text = LanUtil.getValue(110232);
				stateText.transform.localPosition = new Vector3(289,-55,0);
			}
		}
		//文本设置
		openText.text = LanUtil.getValue("101113");
		openDayText.text = "";
		startTime = JsonUtil.getMiniObject(currConfig,"start_time") as List<System.Object>;
		endTime = JsonUtil.getMiniObject(currConfig,"end_time") as List<System.Object>;
		
		// Type 1 puts every start/end pair on its own line, and each element of startTime and
		// endTime is [hour, minute]. For example, start [9,0] and end [11,30] give "9:" +
		// secondFill(0) + "-11:" + secondFill(30).
		if(JsonUtil.getInt(currConfig,"activityType") == 1){//每日活动
			openDayText.transform.localPosition = new Vector3(228,-5,0);
			openText.text += LanUtil.getValue("101104");

			for (int i = 0; i < startTime.Count; i++)
			{
				openDayText.text += (JsonUtil.getInt(startTime,i+".0")+":"+TimeTransform.getInstance().secondFill(JsonUtil.getInt(startTime,i+".1")) +"-"
				                     +JsonUtil.getInt(endTime,i+".0")+":"+TimeTransform.getInstance().secondFill(JsonUtil.getInt(endTime,i+".1")) + "\n");
			}
		}else if(JsonUtil.getInt(currConfig,"activityType") == 2){
			openDayText.transform.localPosition = new Vector3(187,-5,0);
			openDayText.text += LanUtil.getValue("101112");
			for (int i = 0; i < startTime.Count;i++)
			{
				openDayText.text += ActivityUtil.switchNumToDay(JsonUtil.getInt(startTime,i+".0"));
				if(i != startTime.Count - 1)
					openDayText.text += "、";
			}
			openDayText.text += "\n" + (JsonUtil.getInt(startTime,0+".1")+":"+TimeTransform.getInstance().secondFill(JsonUtil.getInt(startTime,0+".2")) +"-"
			                            +JsonUtil.getInt(endTime,0+".1")+":"+TimeTransform.getInstance().secondFill(JsonUtil.getInt(endTime,0+".2")));
		}else{
			openDayText.transform.localPosition = new Vector3(187,-5,0);
			openDayText.text = JsonUtil.getString(currConfig,"openDayText");
		}
		
		conditionText.text = LanUtil.getValue("101114");
		conditionsText.text = "";
		condition = JsonUtil.getMiniObject(currConfig,"condition") as List<System.Object>;
		// Only the first condition, under key "0", is shown.
		Dictionary<string, System.Object> _condition = JsonUtil.getMiniObject(condition,"0") as Dictionary<string, System.Object>;
		string _type = JsonUtil.getString(_condition,"type");
		int _min = JsonUtil.getInt(_condition,"minimum");
		int _max = JsonUtil.getInt(_condition,"maximum");
		// The condition is wrapped in NGUI colour markup as [rrggbb]...[-]. It is white when
		// switchConditionEnough accepts the type, minimum and maximum, and red otherwise; the
		// minimum fills the {0} slot of the format string.
		string _str = "ffffff";
		if(!ActivityUtil.switchConditionEnough(_type,_min,_max))
			_str = "ff0000";
		conditionsText.text += "["+_str+"]"+string.Format(ActivityUtil.switchConditionToString(_type),_min.ToString())+"[-]";

		// A finish_times of zero or less is shown as the text of key 101119 in place of a count,
		// and later checks compare ts with that text. Otherwise the limit is finish_times plus
		// vo.vip_time: with finish_times 5 and vip_time 2, currTimes -1 shows "5/7" and currTimes
		// 3 shows "3/7".
		string ts = Convert.ToInt32(currConfig["finish_times"]) <= 0 ? LanUtil.getValue(101119) : currConfig["finish_times"].ToString();
		if(vo.currTimes == -1){
			if(ts != LanUtil.getValue(101119))
				timesText.text = LanUtil.getValue("101115")+ts+"/"+(Convert.ToInt32(ts)+ vo.vip_time);
		}else{
			if(ts != LanUtil.getValue(101119))
				timesText.text = LanUtil.getValue("101115") + vo.currTimes + "/"+(Convert.ToInt32(ts)+ vo.vip_time);
		}
		if(ts == LanUtil.getValue(101119))
			timesText.text = LanUtil.getValue("101115") + ts;
		// Only the first setData after isFirstOpen is raised acts here. If activityId still holds
		// 99999999, this row's index becomes the selected activity.
		if(ActivityUtil.isFirstOpen){
            ActivityUtil.isFirstOpen = false;
			if(ActivityWindow.activityId == 99999999)//第一次打开选择最上面的显示
            {
				ActivityWindow.activityId = index;
            }
		}

		if(JsonUtil.getInt(currConfig,"activity_id") == 100000031){
			openText.text = LanUtil.getValue(110235);
			openDayText.transform.localPosition = new Vector3(265,-5,0);
		}

		// Only this activity hides its labels. The rows are reused cells, so any other data
		// shows the labels again.
		if(JsonUtil.getInt(currConfig,"activity_id") == 100000044){
			openText.text = JsonUtil.getString(currConfig,"customText");
			openDayText.gameObject.SetActive(false);
			conditionText.gameObject.SetActive(false);
			conditionsText.gameObject.SetActive(false);
			timesText.gameObject.SetActive(false);
			stateText.gameObject.transform.localPosition = new Vector3(321,-68);
		}else{
			openDayText.gameObject.SetActive(true);
			conditionText.gameObject.SetActive(true);
			conditionsText.gameObject.SetActive(true);
			timesText.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Index of the bound VO, or 0 while no data is set.
	/// </summary>
	public int index
	{
		get{
			if(vo != null){
				return vo.index;
			}
			return 0;
		}
	}
	
	//显示选中框
	public void showLightBg(bool show){
		bgImage.spriteName = show ? "cellSelect" : "defaultBaseboard6";
	}
}
