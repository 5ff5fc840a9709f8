using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// Faction siege scene panel: a transfer button shown when the push says show_transfer is 1; it
/// opens the siege window.
/// </summary>
public class FactionSiegeActionScenePanel : MonoBehaviour
{
	public static FactionSiegeActionScenePanel Instance;

	private Button btnTransfer;

	void Awake()
	{
		Instance = this;
		btnTransfer = UICreate.createButton(gameObject, LanUtil.getValue(101122), 0, 0, 125, 60, 24);
		btnTransfer.name = "btnTransfer";
		btnTransfer.onClick = onTransfer;
		btnTransfer.gameObject.SetActive(false);
	}

	public void setData(Proto80401401 data)
	{
		btnTransfer.gameObject.SetActive(data.show_transfer == 1);
	}

	private void onTransfer(GameObject go)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionsiegeaction", 0, 1));
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}
}
