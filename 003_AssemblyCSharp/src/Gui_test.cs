/*
 * Test screen that shows a prompt, the screen size and two counters. Start registers two per-frame
 * callbacks on the "default" timer, one obtained through getTimer and one through getInstance.
 * Each callback raises its own counter, and OnGUI redraws the values on every GUI pass.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class Gui_test : MonoBehaviour
{
    private string str;

    private int count = 0;
    private int count2 = 0;

    // Use this for initialization
    void Start()
    {
        str = "please click button";
        System.Collections.ArrayList ls = new System.Collections.ArrayList();
        ls.Add("aaa");
        ls.Add("bbb");
        FrameTimerManager.getTimer("default").add(1, -1, this.onTick, null);
        FrameTimerManager.getInstance("default").add(1, -1, this.onTick2, null);

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void onTick()
    {
        // Raised by the timer registered through getTimer and shown on the second button.
        count+=1;
    }

    private void onTick2()
    {
       // Raised by the timer registered through getInstance and shown on the first button.
       count2+=1;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(100, 10, 200, 30), str);

        GUI.Label(new Rect(100, 40, 100, 30), "当前屏幕宽:" + Screen.width);
        GUI.Label(new Rect(100, 80, 100, 30), "当前屏幕高:" + Screen.height);

        // The button bodies are empty, so the buttons only display the counts.
        if (GUI.Button(new Rect(100, 120, 100, 60), "帧频计时:" + count2))
        {
        }

        if (GUI.Button(new Rect(100, 250, 100, 60), "时间计时:" + count))
        {
        }

    }
}
