/*
 * A small task-style panel that shows the remaining delivery time and progress. The constructor
 * publishes the component as the static instance. Start builds the background and both labels,
 * which show 0:0 and 0 until SetData reformats them.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DeliveryPanel : MonoBehaviour{
	private UISprite bgSprite;
	private UILabel timeLabel;
	private UILabel progressLabel;

	public static DeliveryPanel instance;
	public DeliveryPanel(){
		instance = this;
	}
	
	void Start () {
		bgSprite = UICreate.createUISprite(gameObject, "task_cell_bg", 0, 0);
		bgSprite.SetDimensions(240,80);
		bgSprite.transform.localPosition = new Vector3(159,-110,2);
		bgSprite.name = "BgSprite";

		timeLabel = UICreate.createLabel(bgSprite.gameObject,"label",0,0,100,30,20);
		// Each label takes the next free depth under the background, so it draws above it.
		timeLabel.depth = NGUITools.CalculateNextDepth(bgSprite.gameObject);
		timeLabel.name = "TimeLabel";
		timeLabel.pivot = UIWidget.Pivot.Center;
		timeLabel.transform.localPosition = new Vector3(0,10);
		timeLabel.text = string.Format (LanUtil.getValue (102425), "0:0");
		timeLabel.color = Color.white;
		progressLabel = UICreate.createLabel (bgSprite.gameObject,string.Format(LanUtil.getValue(102426),0),0,0,100,30,20);
		progressLabel.depth = NGUITools.CalculateNextDepth(bgSprite.gameObject);
		progressLabel.name = "ProgressLabel";
		progressLabel.pivot = UIWidget.Pivot.Center;
		progressLabel.transform.localPosition = new Vector3(0,-20);
		progressLabel.color = Color.white;
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="leftTime">
	/// 剩余时间
	/// </param>
	/// <param name="progerss">
	/// 剩余占比
	/// </param>
	public void SetData(int leftTime , int progerss){
		// The labels exist only after Start has run, so this must not be called earlier. leftTime
		// goes through transSeconds5 before it is formatted.
		timeLabel.text = string.Format (LanUtil.getValue (102425), TimeTransform.getInstance().transSeconds5 (leftTime));
		progressLabel.text = string.Format(LanUtil.getValue(102426),progerss);
	}
	
}
