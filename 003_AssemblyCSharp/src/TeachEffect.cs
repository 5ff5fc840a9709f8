/*
 * Attaches a guide effect above one entity's name label. Init creates an anchor under the label
 * and starts an async load, and LoadComplete parents the instantiated effect to that anchor.
 */
using UnityEngine;
using AssemblyCSharp;

public class TeachEffect
{
	public long selectId = 0;

	private GameObject targetObj;
	public void Init()
	{
		ThingPlayer tThingPlayer = ThingUtil.getThingById(selectId);
		// If the entity is not initialized, no anchor is created and no load starts, so this
		// effect stays empty.
		if (!tThingPlayer.isInitComplete)
			return;
		// The anchor sits at offset (7, -50, 0) under the entity's name label.
		targetObj = UICreate.createGameObject(tThingPlayer.self.transform.Find("root/root_zhixing/name/Label").gameObject, 7, -50, 0);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_zhiyin", "effects"), LoadComplete);
	}

	private void LoadComplete(LoadParam loadParam)
	{
		GameObject prefeb = loadParam.assetbundle.Load("GUI_xinshou_zhiyin", typeof(GameObject)) as GameObject;
		prefeb = GameObject.Instantiate(prefeb) as GameObject;
		prefeb.transform.parent = targetObj.transform;
		prefeb.transform.localPosition = Vector3.zero;
		prefeb.transform.localScale = Vector3.one;
		prefeb.transform.localEulerAngles = Vector3.zero;

		int len = prefeb.transform.childCount;
		for (int i = 0; i < len; i++)
		{
			// Render queue 3500 is set on each direct child of the effect, so it draws late in the
			// transparent range.
			prefeb.transform.GetChild(i).renderer.material.renderQueue = 3500;
		}

		// Releases the loaded bundle after instantiating from it.
		LoadManager.getInstance().removeResource(loadParam.url);
	}

	/// <summary>
	/// Destroying the anchor also removes the instantiated effect, since the effect is its child.
	/// </summary>
	public void Destroy()
	{
		if (targetObj != null)
			GameObject.Destroy(targetObj.gameObject);
	}
}
