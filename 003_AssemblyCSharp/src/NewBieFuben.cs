using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Small pop-up on the window layer, offered by NewBieUtil when the player's power is ahead of the
/// next demon dungeon: a text and a button that opens the dungeon list ("fuBenList"); mustGo hides
/// the close button.
/// </summary>
public class NewBieFuben : MonoBehaviour
{
	public static NewBieFuben Instance;

	private UILabel textLabel;
	private Button closeButton;

	public static NewBieFuben getInstance()
	{
		if (Instance == null)
		{
			GameObject go = UICreate.createGameObject(DataUtils.getWindowUIGo, 430, -170, -100);
			go.name = "NewBieFuben";
			Instance = go.AddComponent<NewBieFuben>();
			UISprite bg = UICreate.createUISprite(go, "defaultBaseboard7", 0, 0);
			bg.depth = -1;
			bg.SetDimensions(300, 180);
			Instance.textLabel = UICreate.createNormalLabel(go, "", -130, 60, 260, 60, 20);
			Button btnGo = UICreate.createButton(go, LanUtil.getValue(101122), -62, -30, 125, 60, 24);
			btnGo.name = "btnGo";
			btnGo.onClick = Instance.onGo;
			Instance.closeButton = UICreate.createButton(go, "", 140, 80, 84, 126, 24);
			Instance.closeButton.styleName = "closeButton";
			Instance.closeButton.onClick = Instance.onClose;
		}
		return Instance;
	}

	public void showWindow(string text, bool mustGo)
	{
		textLabel.text = text;
		closeButton.gameObject.SetActive(!mustGo);
		gameObject.SetActive(true);
	}

	private void onGo(GameObject go)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
		destroy();
	}

	private void onClose(GameObject go)
	{
		destroy();
	}

	public void destroy()
	{
		Destroy(gameObject);
		Instance = null;
	}
}
