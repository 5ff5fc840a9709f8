using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Gift bag dial of the module "GiftBagDial", opened with the bag index of its gift bag: asks for that
/// bag's dial ("sGetDailInfo"), lists the goods on it, and the spin button spins it ("sUseDail"); the
/// goods won ("rUseDail", its propindex) are marked.
/// </summary>
public class GiftBagDialWindow : Window
{
	private int itemIndex;
	private List<UILabel> itemLabels = new List<UILabel>();
	private List<string> itemTexts = new List<string>();

	public override void show(int index)
	{
		itemIndex = index;
		base.show(index);
	}

	protected override void OnStart()
	{
		setSize(500, 300);
		Button btnSpin = UICreate.createButton(content, LanUtil.getValue(110414), 188, -220, 125, 60, 24);
		btnSpin.name = "btnSpin";
		btnSpin.onClick = onSpin;
		AppFacade.getInstance().RegisterMediator(new GiftBagDialMediator(this));
		AppFacade.getInstance().SendNotification("sGetDailInfo", itemIndex);
	}

	/// <summary>
	/// The dial as PackProxy sends it: itemIndex, propIndex, itemList (PackUpdateVO).
	/// </summary>
	public void setDailInfo(Hashtable info)
	{
		itemIndex = (int)info["itemIndex"];
		for (int i = 0; i < itemLabels.Count; i++)
			Destroy(itemLabels[i].gameObject);
		itemLabels.Clear();
		itemTexts.Clear();
		List<PackUpdateVO> list = info["itemList"] as List<PackUpdateVO>;
		for (int i = 0; i < list.Count; i++)
		{
			ToolVO vo = MoreUtil.PackVo(list[i].id);
			itemTexts.Add((vo != null ? vo.name : list[i].id) + "*" + list[i].count);
			UILabel label = UICreate.createLabel(content, itemTexts[i], 30 + (i % 4) * 115, -40 - (i / 4) * 40, 110, 30, 20);
			label.name = "item" + i;
			itemLabels.Add(label);
		}
	}

	/// <summary>
	/// The spin's result as PackProxy sends it: id, count, propindex (0-based place on the dial).
	/// </summary>
	public void showWon(Hashtable won)
	{
		int propIndex = (int)won["propindex"];
		for (int i = 0; i < itemLabels.Count; i++)
			itemLabels[i].text = i == propIndex ? "[00ff00]" + itemTexts[i] + "[-]" : itemTexts[i];
	}

	private void onSpin(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sUseDail", itemIndex);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(GiftBagDialMediator.NAME);
		base.destroy();
	}
}
