/*
 * Window that lists the wishes for one wedding. OnStart builds a header row and a drag list of
 * WishInfoCell rows, then registers a WishInfoMediator. That mediator passes the rWishInfo reply
 * to setWishInfo, and destroy unregisters it by name.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class WishInfoWindow : Window
{
	WishInfoMediator mediator;
	private AssemblyCSharp.DragList ListWishInfo;

	private UISprite sp_titleBg;
	private UISprite sp_boardBg;

	private UILabel lbl_name;
	private UILabel lbl_level;
	private UILabel lbl_wishword;

	protected override void OnStart ()
	{
		// The UI is built before the mediator is registered, so ListWishInfo already exists when
		// setWishInfo is called.
		initUI();
		mediator = new WishInfoMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
	}

	private void initUI()
	{
		setSize( 730, 450 );
		// Layers are stacked from eo's depth of -1: board at 0, title bar at 1 and header labels
		// at 2.
		eo.depth = -1;
		setBGStyle( "defaultBaseboard2" );
		
		sp_titleBg = UICreate.createUISprite(gameObject, "titleBg2", 358, -20);
		sp_titleBg.SetDimensions(680,33);
		sp_titleBg.depth = eo.depth + 2;
		sp_titleBg.name = "titleBg";
		
		sp_boardBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 365, -240);
		sp_boardBg.SetDimensions(710,400);
		sp_boardBg.depth = eo.depth + 1;

		lbl_name = UICreate.createLabel(sp_titleBg.gameObject, "label", -300, 0, 100, 30, 20);
		lbl_name.depth = sp_titleBg.depth + 1;
		lbl_name.name = "lbl_name";
		lbl_level = UICreate.createLabel(sp_titleBg.gameObject, "label", -135, 0, 100, 30, 20);
		lbl_level.depth = sp_titleBg.depth + 1;
		lbl_level.name = "lbl_level";
		lbl_wishword = UICreate.createLabel(sp_titleBg.gameObject, "label", 110, 0, 100, 30, 20);
		lbl_wishword.depth = sp_titleBg.depth + 1;
		lbl_wishword.name = "lbl_wishword";
		lbl_name.text = "名称";
		lbl_level.text = "等级";
		lbl_wishword.text = "祝愿词";

		ListWishInfo = new AssemblyCSharp.DragList(gameObject, new Vector4(14, -93, 710, 394), AssemblyCSharp.DragList.Horizontal, "dragList");
		ListWishInfo.setCell<WishInfoCell>(33,698,1,1,17,79);
		ListWishInfo.setLocation(345, -146,0);
		// The list draws one above PopupUtil.z.
		ListWishInfo.depth = PopupUtil.z + 1;
	}

	public void setWishInfo(List<object> msg)
	{
		ListWishInfo.setListData(msg);
	}

	public override void destroy()
	{
		base.destroy();
		// Removing the mediator by name frees that name, so reopening the window can register a
		// new one.
		AppFacade.getInstance().RemoveMediator("WishInfoMediator");
	}
}
