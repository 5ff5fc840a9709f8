using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Panel of the marriage NPC for a married player: pray for the marriage ("sRequestPrayer",
/// MarryCommand) or close.
/// </summary>
public class MarriageConfirmPanel : MonoBehaviour
{
	public static MarriageConfirmPanel instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 0);
		bg.depth = -1;
		bg.SetDimensions(528, 251);
		Button btnPray = UICreate.createButton(gameObject, "", -62, -60, 125, 60, 24);
		btnPray.name = "btnPray";
		btnPray.onClick = onPray;
		Button close = UICreate.createButton(gameObject, "", 258, 108, 84, 126, 24);
		close.setDepth(2);
		close.styleName = "closeButton";
		close.onClick = onClose;
	}

	private void onPray(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sRequestPrayer");
		onClose(go);
	}

	private void onClose(GameObject go)
	{
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}
}
