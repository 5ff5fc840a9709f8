using UnityEngine;

/// <summary>
/// Sits on OpenBoxWindow's flying draw effect. The flight's iTween "oncomplete" names SwithOutEnd:
/// the flying effect is switched off where it lands, and the window's burst effect takes its place.
/// </summary>
public class OpenBoxFly : MonoBehaviour
{
	private void SwithOutEnd()
	{
		gameObject.SetActive(false);
	}
}
