// Written from its callers (missing from the first commit): on OpenBoxWindow's flying draw effect, the end of its iTween flight.
using UnityEngine;

/// <summary>
/// The flight's iTween "oncomplete" names SwithOutEnd: the flying effect is switched off where it
/// lands, and the window's burst effect takes its place.
/// </summary>
public class OpenBoxFly : MonoBehaviour
{
	private void SwithOutEnd()
	{
		gameObject.SetActive(false);
	}
}
