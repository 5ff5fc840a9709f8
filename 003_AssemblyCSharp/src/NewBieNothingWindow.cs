using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Full-screen, see-through layer over the UI whose collider takes every tap while it is shown,
/// so nothing can be touched during a guide effect.
/// </summary>
public class NewBieNothingWindow : MonoBehaviour
{
	private static NewBieNothingWindow instance;
	public static bool isShow = false;

	public static NewBieNothingWindow getInstance()
	{
		if (instance == null)
		{
			GameObject go = UICreate.createGameObject(DataUtils.getAnchorUIGo, 0, 0, -500);
			go.name = "NewBieNothingWindow";
			instance = go.AddComponent<NewBieNothingWindow>();
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(3000, 3000, 0);
			go.SetActive(false);
		}
		return instance;
	}

	public void show()
	{
		isShow = true;
		gameObject.SetActive(true);
	}

	public void hide()
	{
		isShow = false;
		gameObject.SetActive(false);
	}
}
