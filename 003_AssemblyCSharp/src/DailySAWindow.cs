/*
 * Lazily created singleton window for serving-activity type 4; OnStart records the instance and
 * sets type before the base start sends it.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class DailySAWindow : ServingActivityBaseWindow
{
	
	private static DailySAWindow instance;

    protected override void OnStart()
    {
		instance = this;
		type = 4;
		base.OnStart();
    }

	public static DailySAWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("dailyServerActivity").AddComponent<DailySAWindow>();
		}
		return instance;
	}
	
	public static bool isOpen()
	{
		if (instance != null) return true;
		return false;
	}
}
