/*
 * Runs a scrolling news ticker across the top of the main UI. The Instance property builds the
 * ticker object on first use: a dark background bar, a left-pivoted label and a soft-clipped
 * panel, plus this component. AddBroadcast queues messages and shows the bar. Update moves the
 * label leftward from the bar's right edge. Once the label has fully passed the left edge, the
 * message either runs again or is dropped. The object hides itself when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;

public class BroadcastData
{
    public BroadcastData(string text = null, int time = 1, string tag = null)
    {
        this.text = text;
        this.time = time;
        this.tag = tag;
    }

    public string text;
    public int time;
    public string tag;
}

public class Broadcast : MonoBehaviour
{
    public float moveSpeed = 0.3f;
    /// <summary>
    /// W and H are the bar size in pixels; the clip area uses W - 165 = 615 wide by 30 high.
    /// </summary>
    const int W = 780, H = 30;
    static Broadcast instance;
    List<BroadcastData> broadcastList;

    UILabel label;
    UISprite sprite;
    Transform lblTran;
    Vector3 leftPos, rightPos;

    public static Broadcast Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("broadcast");
                obj.transform.parent = DataUtils.getMainUIGo.transform;
                var posy = MainPanel.topLeft.transform.localPosition.y - 85f;
                obj.transform.localPosition = new Vector3(0, posy, 0);
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                var bg = UICreate.createUISprite(obj, "black_bg", 70, 0f, null, null, 0);
                bg.SetDimensions(W, H);
                bg.color = new Color(0f, 0f, 0f, 174f / 255);
                var lbl = UICreate.createLabel(obj, "", 0, 0, 100, H);
                lbl.pivot = UIWidget.Pivot.Left;
                lbl.depth = 1;

                UIPanel panel = obj.AddComponent<UIPanel>();
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                panel.depth = 20;
                panel.clipRange = new Vector4(0, 0, W - 165, H);
                instance = obj.AddComponent<Broadcast>();
            }
            return instance;
        }
    }

    public List<BroadcastData> BroadcastList
    {
        get
        {
            if (broadcastList == null)
                broadcastList = new List<BroadcastData>();
            return broadcastList;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
            lblTran = label.transform;
            label.text = null;
        }
        if (sprite == null)
        {
            sprite = GetComponentInChildren<UISprite>();
        }

        //计算Broadcar的范围
        Vector3 adjustPos = sprite.transform.localPosition;
        // drawingDimensions x and z are the left and right edges of the background sprite, so
        // leftPos and rightPos mark where scrolling ends and begins.
        this.leftPos = adjustPos + new Vector3(sprite.drawingDimensions.x, 0);
        this.rightPos = adjustPos + new Vector3(sprite.drawingDimensions.z, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (BroadcastList.Count < 1)
            return;
        // An empty label means no message is scrolling yet, so the head of the queue is loaded and
        // placed at the right edge.
        if (string.IsNullOrEmpty(label.text))
        {
            label.text = BroadcastList[0].text;
            label.transform.localPosition = rightPos;
        }
        // With the Left pivot, x + width is the label's right end; once that end is left of
        // leftPos, the text is fully gone.
        if (lblTran.localPosition.x + label.width < leftPos.x)
        {
            BroadcastData data = BroadcastList[0];
            // time counts passes: with time 2, the first pass lowers it to 1 and restarts the
            // message; the second pass lowers it to 0 and removes it. With time 0 or less, the
            // message still shows once.
            if (--data.time > 0)
            {
                label.transform.localPosition = rightPos;
            }
            else
            {
                BroadcastList.RemoveAt(0);
                label.text = null;
                if (BroadcastList.Count < 1)
                    gameObject.SetActive(false);
            }
        }
        else {
            // Scaling by deltaTime makes moveSpeed a rate per second, not per frame.
            label.transform.Translate(-label.transform.right * moveSpeed * Time.deltaTime);
        }
    }

    public void AddBroadcast(string text, int time = 1, string tag = null)
    {
        gameObject.SetActive(true);
        // The text is wrapped in NGUI colour tags, so it shows in yellow and the tag closes after
        // it.
        BroadcastList.Add(new BroadcastData("[fcff09]" + text + "[-]", time, tag));
        // When the icon row is hidden, the bar moves up to 30 below the top-left anchor instead of
        // 85.
        if (!MainPanel.isShowIconState)
        {
            var posy = MainPanel.topLeft.transform.localPosition.y - 30f;
            transform.localPosition = new Vector3(0, posy, 0);
        }
    }


    /// <summary>
    /// 清除所有走马灯
    /// </summary>
    public void RemoveBroadcast() {
        BroadcastList.Clear();
        if (label != null)
            label.text = null;
        gameObject.SetActive(false);
    }

    public static void Show(bool isShow)
    {
        if (instance == null)
            return;
        // Uses offset 85 when shown and H (30) when not; the position changes only while the
        // ticker is active.
        Vector3 hideOrShow = new Vector3(0, MainPanel.topLeft.transform.localPosition.y - (isShow ? 85 : H));
        if (instance.gameObject.activeSelf)
            instance.transform.localPosition = hideOrShow;
    }
}
