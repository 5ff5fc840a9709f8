using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// One pop-up per item (NewBieUtil.instanceList holds the open ones), named "NewBieEquip" under the
/// window layer: the item, its name and a button that wears or uses it from the bag.
/// </summary>
public class NewBieEquip : MonoBehaviour
{
	/// <summary>Id of the offered item.</summary>
	public string curId;
	private VoidCallback callback;
	private bool isUseAll;
	private UILabel titleLabel;
	private UILabel nameLabel;
	private ToolImage itemImage;
	private Button useButton;
	private GameObject closeButton;

	/// <summary>A new pop-up each time; it shows once showWindow is called.</summary>
	public static NewBieEquip getInstance()
	{
		GameObject go = UICreate.createGameObject(DataUtils.getWindowUIGo, 430, -170, -100);
		go.name = "NewBieEquip";
		NewBieEquip equip = go.AddComponent<NewBieEquip>();
		NewBieUtil.instanceList.Add(equip);
		return equip;
	}

	/// <summary>False while a pop-up for the item is open.</summary>
	public static bool IsNeedShow(string id)
	{
		foreach (NewBieEquip equip in NewBieUtil.instanceList)
		{
			if (equip != null && equip.curId == id)
				return false;
		}
		return true;
	}

	public static void disposeAll()
	{
		List<NewBieEquip> list = new List<NewBieEquip>(NewBieUtil.instanceList);
		foreach (NewBieEquip equip in list)
		{
			if (equip != null)
				equip.dispose();
		}
		NewBieUtil.instanceList.Clear();
	}

	/// <summary>
	/// title above, the item id, the button's text; callback runs after the button; isUseAll uses
	/// the whole stack; mustUse hides the close button; isGuide marks the button with the guide effect.
	/// </summary>
	public void showWindow(string title, string id, string btnText, VoidCallback callback = null, bool isUseAll = false, bool mustUse = false, bool isGuide = false)
	{
		curId = id;
		this.callback = callback;
		this.isUseAll = isUseAll;
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 0);
		bg.SetDimensions(260, 220);
		bg.depth = 0;
		titleLabel = UICreate.createLabel(gameObject, title, -100, 90, 200, 30, 22);
		titleLabel.depth = 2;
		itemImage = UICreate.create<ToolImage>(gameObject, 0, 0, 0);
		itemImage.cellType = 12;
		itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		itemImage.setLocation(0, 35, 0);
		nameLabel = UICreate.createLabel(gameObject, "", -100, -20, 200, 30, 20);
		nameLabel.depth = 2;
		useButton = UICreate.createButton(gameObject, btnText, 0, -70, 125, 60, 24);
		useButton.onClick = onUseClick;
		if (isGuide)
			useButton.setEffect(true);
		UISprite close = UICreate.createUISprite(gameObject, "closebtn_up", 115, 95, onCloseClick);
		close.gameObject.AddComponent<BoxCollider>().size = new Vector3(40, 40, 0);
		closeButton = close.gameObject;
		closeButton.SetActive(!mustUse);
		UpdateData();
	}

	/// <summary>Shows the item and how many the bag holds.</summary>
	public void UpdateData()
	{
		if (itemImage == null || curId == null)
			return;
		ToolVO vo = MoreUtil.PackVo(curId);
		itemImage.Value = vo;
		PackInfoVO info = PackListUtil.getInstance().getDragInfoVO(curId);
		int counts = info == null ? 0 : info.counts;
		nameLabel.text = ToolUtil.getItemNameWithColorById(curId) + (counts > 1 ? " x" + counts : "");
	}

	private void onUseClick(GameObject go)
	{
		ToolVO vo = PackListUtil.getInstance().getVoInBag(curId);
		if (vo != null)
		{
			if (isUseAll && !(vo is EquipVO))
				PackUtil.getInstance().useThingSendServer(vo, PackListUtil.getInstance().getDragInfoVO(curId).counts);
			else
				PackUtil.getInstance().useThing(vo);
		}
		VoidCallback call = callback;
		dispose();
		if (call != null)
			call();
	}

	private void onCloseClick(GameObject go)
	{
		dispose();
	}

	public void dispose()
	{
		NewBieUtil.instanceList.Remove(this);
		if (itemImage != null)
			itemImage.Clean();
		itemImage = null;
		Destroy(gameObject);
	}
}
