using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The notice that a VIP card or fashion ran out, with its renewal price. A Popup (not a Window) so
/// that the instance ShopProxy reaches may exist before it is shown: the content is built on
/// show(), and rPrice keeps the last price for it.
/// </summary>
public class VipAndFashionOutDateWindow : Popup
{
	private static VipAndFashionOutDateWindow instance;

	private MallItemVO item;
	private UILabel priceLabel;

	void Awake()
	{
		instance = this;
	}

	public static VipAndFashionOutDateWindow GetInstance()
	{
		if (instance == null)
		{
			new GameObject("VipAndFashionOutDateWindow").AddComponent<VipAndFashionOutDateWindow>();
		}
		return instance;
	}

	public override void show()
	{
		base.show();
		if (priceLabel != null) return;
		UISprite sprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard7", 0, 0);
		sprite.depth = -1;
		sprite.SetDimensions(528, 251);
		priceLabel = UICreate.createNormalLabel(this.gameObject, "", -200, 20, 400, 30, 22);
		priceLabel.name = "priceLabel";
		Button close = UICreate.createButton(this.gameObject, "", 258, 108, 84, 126, 24);
		close.setDepth(2);
		close.styleName = "closeButton";
		close.onClick = onClose;
		showPrice();
	}

	public void rPrice(MallItemVO item)
	{
		this.item = item;
		showPrice();
	}

	private void showPrice()
	{
		if (priceLabel == null || item == null) return;
		priceLabel.text = item.curr_price.ToString();
	}

	private void onClose(GameObject go)
	{
		destroy();
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
