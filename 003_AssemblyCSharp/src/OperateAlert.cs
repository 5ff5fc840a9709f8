/*
 * Shows floating yellow messages that rise and fade. A message is shown at once when none is on
 * screen; otherwise it is queued and released one per ADD_DELAY timer ticks. Each message gets its
 * own UIPanel under TopCamera and is inserted at the front of txts, so index 0 is the newest.
 * onMove runs on a 2-tick timer. It moves each panel toward its slot, fades it in, counts down its
 * life and removes it, and it stops its own timer once txts is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class OperateAlert
{
	static OperateAlert instance;
	int startY;
	private float flySpeed = 0.05f;
	private int endY = 0;
	private int space = 60;
	private int DELAY = 30;
	private int MAX_TXT = 3;
    int ADD_DELAY = 10;
	List<UIPanel> txts = new List<UIPanel>();
	Dictionary<UIPanel, float> dic = new Dictionary<UIPanel, float>();    //页面字字
    List<string> msgQueen = new List<string>();
    bool _running = false;
    public OperateAlert()
    {
        // The positions come from MainPanel.topLeft, or half the screen height when that is
        // missing. For example, a y of 360 gives startY -195 and endY -145; the slot for index 1
        // is then -85.
        Vector3 topLeftPos = MainPanel.topLeft == null ? new Vector3(0, Screen.height / 2, 0) : MainPanel.topLeft.transform.localPosition;
        startY = (int)topLeftPos.y - 555;
        endY = startY+50;
    }

	public void show (string message){
        if ( string.IsNullOrEmpty(message)){
           return;
        }else
        {
            if (txts.Count == 0)
                ShowMessage(message);
            else
            {
                // The timer is added only when the queue is empty, so one registration serves the
                // whole queue.
                if (msgQueen.Count == 0 ) FrameTimerManager.getInstance("default").add(ADD_DELAY, 0, OnTimerAddMsg);
                msgQueen.Add(message);
            }
        }
	}

    private void ShowMessage(string message)
    {
        GameObject topCom = DataUtils.getAnchorUIGo;
        UIPanel uiPanel = NGUITools.AddChild<UIPanel>(DataUtils.TopCamera);
        uiPanel.name = "OperateAlert";
        uiPanel.transform.localPosition = new Vector3(0, startY, -3000);
        uiPanel.transform.localScale = Vector3.one;
        uiPanel.depth = 600;
        uiPanel.alpha = 0.0f;
        CreateOperateAlert(uiPanel.gameObject,message,false);
        // Every message lives DELAY = 30 onMove ticks.
        dic[uiPanel] = DELAY;
        txts.Insert(0, uiPanel);
        if (!_running)
        {
            FrameTimerManager.getInstance("default").add(2, 0, onMove);
            _running = true;
        }
    }


    /// <summary>
    /// The label is as wide as the screen and wraps the text in yellow markup. The optional
    /// background is 120 wider and 24 taller than the label.
    /// </summary>
    public static UILabel CreateOperateAlert(GameObject parent, string txtContent, bool isNeedBg = true)
    {
        UILabel lab = UICreate.createLabel(parent, "label", 0, 0, 100, 30, 20);
		lab.effectDistance = FontConfig.stroke_0;
		lab.width = Screen.width;
        lab.pivot = UIWidget.Pivot.Center;
        lab.text = string.Format("[ffee02]{0}[-]", txtContent);  // 文字直接黄色
        lab.fontSize = 25;

        lab.effectStyle = UILabel.Effect.Shadow;
        lab.effectDistance = new Vector2(1.6f, 1.5f);

        lab.transform.localPosition = Vector3.zero;
        lab.depth = 2;
        if (isNeedBg)
        {
            UISprite spBg = UICreate.createUISprite(parent, "piao_bg", 0f, 0f);
            spBg.pivot = UIWidget.Pivot.Center;
            spBg.name = "txtBG";
            spBg.SetDimensions(lab.width + 120, lab.height + 24);
            spBg.depth = 1;
        }

        return lab;
    }

    /// <summary>
    /// The timer removes itself once the queue has been emptied.
    /// </summary>
    private void OnTimerAddMsg()
    {
        string message = msgQueen[0];
        msgQueen.RemoveAt(0);
        ShowMessage(message);
        if (msgQueen.Count == 0)
        {
            FrameTimerManager.getInstance("default").remove(OnTimerAddMsg);
        }
    }

	void onMove(){
        Transform tran;
		for(int i = 0; i < txts.Count; i ++)
		{
			UIPanel uiPanel = txts[i]; //AlertUI
            if (uiPanel == null)
            {
                txts.RemoveAt(i);
                continue;
            }
		    tran = uiPanel.transform;
			// Each panel climbs until it reaches endY + i*space; on overshoot it snaps to that y
			// at z -300.
			if (tran.localPosition.y< endY + i*space) 
			{
				tran.Translate (uiPanel.transform.up*flySpeed);

                if (tran.localPosition.y >= endY + i * space)
				{
					txts[i].transform.localPosition = new Vector3(0f, endY + i * space, -300);
				}

			}
			// Starting from 0, the alpha reaches full after five ticks.
			if (uiPanel.alpha <1) uiPanel.alpha += 0.2f;
			float time = dic[uiPanel];   //消失倒数
			time --;
			// In the last ten ticks the alpha follows the countdown: time 9 gives 0.9 and time 0
			// gives 0.
			if (time <10)
			{
				uiPanel.alpha = (float)time*0.1f;
			}		
            // Messages beyond the third newest lose 0.5 alpha per tick, so they vanish within
            // about two ticks.
            if (i >= MAX_TXT) 
			{
				uiPanel.alpha -= 0.5f;
			}
			dic[uiPanel] = time;
			if (time <= 0 || uiPanel.alpha <= 0)
			{
                GameObject.Destroy(uiPanel.gameObject);
				dic.Remove(uiPanel);
				txts.RemoveAt(i);
				// The loop steps back one index so the element that shifted into slot i is not
				// skipped.
				i--;
				if (txts.Count == 0)
				{
					FrameTimerManager.getInstance("default").remove(onMove);
                    _running = false;
				}
			}
		}
	} 
    public static OperateAlert getInstance()
    {
        if (instance == null)
        {
            instance = new OperateAlert();
        }
        return instance;
    }
}
