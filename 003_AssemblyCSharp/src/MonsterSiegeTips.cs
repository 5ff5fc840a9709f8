/*
 * Shows a once-per-second countdown to the next monster wave and removes itself when the count
 * runs out or the player's scene is not among the listed ones. init, called before Start, stores
 * the seconds and scene ids. Start places the label and schedules refresh to run after 0.1 s and
 * then every second.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class MonsterSiegeTips : MonoBehaviour
{
	public static MonsterSiegeTips instance;
    public List<int> sceneId = new List<int>();
    public int leftTime;
    private UILabel lblLeftTimes;
    
    public void init(int leftTime, params int[] sceneId) {
        this.leftTime = leftTime;
        this.sceneId.Clear();
        for (int i = 0; i < sceneId.Length; i++) {
            this.sceneId.Add(sceneId[i]);
        }
    }

    void Start() {
        instance = this;
        gameObject.AddComponent<UIPanel>().depth = 5;
        this.transform.localPosition = MainPanel.topRight.transform.localPosition - new Vector3(570, 105, 0);
        lblLeftTimes = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30);
        lblLeftTimes.pivot = UIWidget.Pivot.Center;
        lblLeftTimes.effectStyle = UILabel.Effect.Outline;
        lblLeftTimes.fontSize = 24;
        lblLeftTimes.effectDistance = FontConfig.stroke_1;
        lblLeftTimes.effectColor = Color.black;
        lblLeftTimes.color = new Color32(0xff, 0x9b, 0x00, 0xff);
        InvokeRepeating("refresh", 0.1f, 1);
    }
    private void refresh() {
        lblLeftTimes.text = string.Format("[b]下波怪物刷新时间：{0}秒[-]", leftTime);
        leftTime--;
        int sceneId = PlayerData.getInstance().data.sceneId;
        // With leftTime 3, the ticks show 3, 2 and 1; the tick that writes 0 also drops the value
        // to -1 and destroys the object.
        if (leftTime < 0 || !this.sceneId.Contains(sceneId)) {
            GameObject.Destroy(this.gameObject);
            instance = null;
        }
    }
}
