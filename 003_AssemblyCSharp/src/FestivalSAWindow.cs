/*
 * Lazily created singleton window for serving-activity type 5; OnStart records the instance and
 * sets type before the base start sends it in its request.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FestivalSAWindow : ServingActivityBaseWindow
{
	
	private static FestivalSAWindow instance;

    protected override void OnStart()
    {
		instance = this;
		type = 5;
		base.OnStart();
    }

	public static FestivalSAWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("festivalServerActivity").AddComponent<FestivalSAWindow>();
		}
		return instance;
	}
	
	public static bool isOpen()
	{
		if (instance != null) return true;
		return false;
	}
}
