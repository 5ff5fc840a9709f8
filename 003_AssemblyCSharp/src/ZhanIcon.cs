using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Kill mark shown for a moment in the middle of the screen, then removed.
/// </summary>
public class ZhanIcon : MonoBehaviour
{
	private int leftTime = 2;

	void Start()
	{
		UISprite icon = UICreate.createUISprite(gameObject, "zhan_icon", 0, 150);
		icon.name = "zhanIcon";
		icon.depth = 10;
		TimeManager.add(onSec);
	}

	private void onSec()
	{
		if (--leftTime > 0) return;
		TimeManager.remove(onSec);
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		TimeManager.remove(onSec);
	}
}
