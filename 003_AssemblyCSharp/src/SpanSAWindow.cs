// Span-server activity window, the type 3 sibling of OpenSAWindow/CombineSAWindow (ServingActivityProxy priority 3, module "spanServerActivity").
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SpanSAWindow : ServingActivityBaseWindow
{
	
	private static SpanSAWindow instance;

    /// <summary>
    /// type is set before base.OnStart runs, so the base setup already sees 3.
    /// </summary>
    protected override void OnStart()
    {
		instance = this;
		type = 3;
		base.OnStart();
    }

	/// <summary>
	/// A GameObject is created when no instance exists. OnStart sets instance again.
	/// </summary>
	public static SpanSAWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("spanServerActivity").AddComponent<SpanSAWindow>();
		}
		return instance;
	}
	
	/// <summary>
	/// True whenever instance is set, either by getInstance or by OnStart.
	/// </summary>
	public static bool isOpen()
	{
		if (instance != null) return true;
		return false;
	}
}
