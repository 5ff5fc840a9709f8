/*
 * Lazily created singleton window for serving-activity type 2; OnStart records the instance and
 * sets type before the base start sends it.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class CombineSAWindow : ServingActivityBaseWindow
{
	
	private static CombineSAWindow instance;

    protected override void OnStart()
    {
		instance = this;
		type = 2;
		base.OnStart();
    }

	public static CombineSAWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("combineServerActivity").AddComponent<CombineSAWindow>();
		}
		return instance;
	}
	
	public static bool isOpen()
	{
		if (instance != null) return true;
		return false;
	}
}
