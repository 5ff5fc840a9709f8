using UnityEngine;

/// <summary>
/// Builds the small reusable UI pieces that stood as prefabs.
/// </summary>
public class PrefabsUtil
{
	/// <summary>
	/// One page dot of a paged list (MailPagePrb draws its normal and selected sprites).
	/// </summary>
	public static GameObject getMailPagePrefab()
	{
		GameObject go = new GameObject("mailPage");
		go.AddComponent<MailPagePrb>();
		return go;
	}
}
