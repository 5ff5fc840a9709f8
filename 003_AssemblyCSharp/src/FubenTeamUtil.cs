/*
 * Singleton countdown that starts at 15 and hands each tick's value to FuBenTeamWindow's button
 * while that window exists; it unregisters itself once the value reaches -10.
 */
using UnityEngine;
using AssemblyCSharp;
public class FubenTeamUtil
{
	private static FubenTeamUtil instance;
	public static FubenTeamUtil Instance{
		get{ 
			if (instance == null)
				instance = new FubenTeamUtil ();
			return instance;
		}
	}
	public void CountDown(){
		time = 15;
		FrameTimerManager.getTimer("default").remove (Count);
		FrameTimerManager.getTimer("default").add (1, 0, Count);
	}

	public void Remove(){
		time = 15;
		FrameTimerManager.getTimer("default").remove (Count);
	}
	int time = 15;
	int i = 1;
	private void Count(){
		time--;
		if (FuBenTeamWindow.instance != null) {
			FuBenTeamWindow.instance.CountDownBtn (time);
		}
		if (time <= - 10)
			Remove ();
	}
}
