/*
 * Shows a ping and server-clock label refreshed every second, and sends a heartbeat every 2.5
 * seconds to measure ping. hert stamps lastTime before calling onHeart, and onHert turns the
 * elapsed time into the displayed ping. The server clock is derived once from the gap between
 * local Unix time and GlobalVar.server_tick.
 */
using UnityEngine;
using System;
using AssemblyCSharp;


public class PingTips : MonoBehaviour {
	
    public static PingTips instance;
    private UILabel lblTips;
    
    /// <summary>
    /// The timeDiff is nativeTime - serverTime
    /// unit is seconds
    /// </summary>
    private long timeDiff = 0;
    private Vector3 pos;
	void Start () {
		
		instance = this;
		gameObject.name = "PingTips";
        pos = transform.localPosition;
        lblTips = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 50, 20);
		lblTips.fontSize = 18;
        // Both timers start after one second; the heartbeat runs every 2.5 seconds and the label
        // every second.
        InvokeRepeating("refresh", 1, 1);
        InvokeRepeating("hert", 1, 2.5f);
    }
    private long lastTime = 0;

    private void refresh()
    {
        if (timeDiff == 0 && GlobalVar.server_tick > 10000)
        {
            // Ticks since the Unix epoch divided by 10,000,000 give local Unix seconds;
            // subtracting server_tick gives the offset. It is set only once, after server_tick
            // exceeds 10000, and the shown time is local now minus that offset.
            timeDiff = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000 - GlobalVar.server_tick;
        }

        // Ping colour is green up to 300 ms, yellow from 301 to 599 and red from 600.
        if (diff <= 300)
        {
            lblTips.text = string.Format("[fff100]Ping:[00ff00]{0}ms\n[-]" + LanUtil.getValue(110338) + ":[-][00ff00]{1}[-][-]",
                diff, DateTime.Now.AddSeconds(-timeDiff).ToString("HH:mm:ss"));
        }
        else if (diff <600)
        {
            lblTips.text = string.Format("[fff100]Ping:[fff100]{0}ms\n[-]" + LanUtil.getValue(110338) + ":[-][00ff00]{1}[-][-]",
                 diff, DateTime.Now.AddSeconds(-timeDiff).ToString("HH:mm:ss"));
        }
        else
        {
            lblTips.text = string.Format("[fff100]Ping:[ff0000]{0}ms\n[-]" + LanUtil.getValue(110338) + ":[-][00ff00]{1}[-][-]",
                 diff, DateTime.Now.AddSeconds(-timeDiff).ToString("HH:mm:ss"));
        }
	}

    public void onHert()
    {
        diff = DateDiff(DateTime.Now.Ticks, lastTime);
        // 70 ms is subtracted from the round trip with a floor of 20: 150 ms shows 80, 60 ms shows
        // 20.
        diff = Math.Max(diff - 70, 20);
		
    }
    private void hert()
    {
        // No heartbeat is sent while a tip dialog is open, so lastTime keeps its last value.
        if(TipDialog.IsOpen()){
            return;
        }
        
		lastTime = System.DateTime.Now.Ticks;
        GameLoader.Instance.onHeart();
    }
    int diff = 0;
    private int DateDiff(long ticks1, long ticks2)
    {
        TimeSpan ticks_1 = new TimeSpan(ticks1);

        TimeSpan ticks_2 = new TimeSpan(ticks2);

        // Duration makes the difference absolute, and the result is capped at int.MaxValue
        // milliseconds.
        TimeSpan ticks_3 = ticks_1.Subtract(ticks_2).Duration();
        return (int)Math.Min(ticks_3.TotalMilliseconds, int.MaxValue);
	}
	
	public void showEverything(bool s){
		// A zero saved position means Start has not run yet (or the object sits at the origin), so
		// nothing moves; hiding shifts the label 300 units on every axis.
		if(pos == Vector3.zero)
			return;
		if(s)
			transform.localPosition = pos;
		else
			transform.localPosition = pos - Vector3.one * 300;
	}
}
