using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// One flower to give: its icon, name and gold price, and a button that gives one to the
/// player chosen before the window opened (MarryUtil.selectedUserId).
/// </summary>
public class GiveFlowerCell : MonoBehaviour
{
	/// <summary>Gold price of one flower; set after setValue, shown from Start.</summary>
	public int price;
	private int itemId;
	private ToolImage image;
	private UILabel nameLabel;
	private UILabel priceLabel;

	public void setValue(int id)
	{
		itemId = id;
		if (image == null)
		{
			image = UICreate.create<ToolImage>(gameObject, 0f, 40f, 0f);
			image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			image.cellType = Constant.Pack_Cell_Type_12;
			nameLabel = UICreate.createLabel(gameObject, "", 0, -30, 200, 30, 20);
			nameLabel.pivot = UIWidget.Pivot.Center;
			UICreate.createMoneyIcon(gameObject, 3, -30f, -65f);
			priceLabel = UICreate.createLabel(gameObject, "", -10, -65, 100, 30, 20);
			Button btn = UICreate.createButton(gameObject, MyAlert.OK_STR, -62, -100, 125, 60, 24);
			btn.onClick = onGive;
		}
		ToolVO vo = MoreUtil.PackVo(id.ToString());
		image.Value = vo;
		nameLabel.text = ToolUtil.getItemNameWithColor(vo);
	}

	void Start()
	{
		if (priceLabel != null)
			priceLabel.text = price.ToString();
	}

	private void onGive(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sGiveFlower", new List<string> { MarryUtil.selectedUserId.ToString(), itemId.ToString(), "1" });
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseFlowerWindow", -1));
	}
}
