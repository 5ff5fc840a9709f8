using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// Holy-crystal dungeon panel, in the place of the task panel: the dungeon's name from the
/// scene config. Push 80401501 carries no field the code reads.
/// </summary>
public class ShengShenJingShi : MonoBehaviour
{
	public static ShengShenJingShi instance;

	private UILabel lblName;

	void Start()
	{
		lblName = UICreate.createLabel(gameObject, "", 0, 0, 200, 30, 20);
		lblName.name = "lblName";
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");
	}

	public void setData(Proto80401501 data)
	{
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}
}
