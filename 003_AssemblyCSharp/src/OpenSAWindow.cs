/*
 * Lazily created singleton window for serving-activity type 1; OnStart records the instance and
 * sets type before the base start sends it.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class OpenSAWindow : ServingActivityBaseWindow
{
	
	private static OpenSAWindow instance;

    protected override void OnStart()
    {
		instance = this;
		type = 1;
		base.OnStart();
    }

	public static OpenSAWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("openServerActivity").AddComponent<OpenSAWindow>();
		}
		return instance;
	}
	
	public static bool isOpen()
	{
		if (instance != null) return true;
		return false;
	}
}
