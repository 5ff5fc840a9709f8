/*
 * Drag-list cell for one wedding record. createChildren builds the partner heads, names, intimacy
 * and wish icons once, and setData then fills them from a ProtoWeddingDetail. Clicks turn into
 * facade notifications that use the stored Data, so setData must run before any click is handled.
 * IsOwner compares both partner ids with the local role id captured in createChildren and decides
 * the name color and whether wishing is allowed.
 */
using System;
using System.Collections;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class MemoryItem : DragListCell
{
	private UISprite sp_itemBg;
	private UISprite sp_wife;
	private UISprite sp_husband;
	private UIAtlasSimpleBg sp_intimacy;
	private UIAtlasSimpleBg sp_wish;

	private UILabel lbl_intimacy;
	private UILabel lbl_name_husband;
	private UILabel lbl_name_wife;

	/// <summary>
	/// Local player's role id, read in createChildren and compared by IsOwner.
	/// </summary>
	long MyID;

	bool can_pray;

	private string str_career_husband = "u0_f";
	private string str_career_wife = "u2_f";
	/// <summary>
	/// NGUI color tag put before both names; setData switches it to green for the owner's own
	/// wedding.
	/// </summary>
	private string str_color = "[fafc2b]";

	private ProtoWeddingDetail Data;
	
	public MemoryItem()
	{
	}
	
	protected override void createChildren()
	{
		base.createChildren();
		MyID = PlayerData.getInstance().data.roleId;
		// Each widget is created only while its field is null, so a repeated createChildren call
		// adds no duplicates.
		if (sp_itemBg == null) 
		{
			sp_itemBg = UICreate.createUISprite(gameObject, "defaultBaseboard8", 168, -28);
			sp_itemBg.SetDimensions(440, 95);
			sp_itemBg.depth = NGUITools.CalculateNextDepth(gameObject);
			sp_itemBg.name = "sp_itemBg";
		}
		if (sp_wife == null) 
		{
			sp_wife = UICreate.createUISprite(gameObject, str_career_wife, -3, -27);
			sp_wife.SetDimensions(PackUtil.packImageWidth + 8, PackUtil.packImageHeight + 8);
			// onHeadImageClick tells the heads apart by this GameObject name, so the name must
			// match its switch cases.
			sp_wife.name = "sp_wife";

			// The collider takes the sprite's size so the whole head receives clicks through the
			// UIEventListener.
			BoxCollider box = sp_wife.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(sp_wife.width, sp_wife.height);
			sp_wife.gameObject.AddComponent<UIEventListener>().onClick = onHeadImageClick;
			sp_wife.depth = NGUITools.CalculateNextDepth(gameObject);
		}
		if (sp_husband == null) 
		{
			sp_husband = UICreate.createUISprite(gameObject, str_career_husband, 78, -27);
			sp_husband.SetDimensions(PackUtil.packImageWidth + 8, PackUtil.packImageHeight + 8);
			sp_husband.name = "sp_husband";

			BoxCollider box = sp_husband.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(sp_husband.width, sp_husband.height);
			sp_husband.gameObject.AddComponent<UIEventListener>().onClick = onHeadImageClick;
			sp_husband.depth = NGUITools.CalculateNextDepth(gameObject);
		}
		if (lbl_name_wife == null) 
		{
			lbl_name_wife = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
			lbl_name_wife.depth = NGUITools.CalculateNextDepth(gameObject);
			lbl_name_wife.name = "lbl_name_wife";
			lbl_name_wife.fontSize = 18;
			lbl_name_wife.overflowMethod = UILabel.Overflow.ClampContent;
			lbl_name_wife.transform.localPosition = new Vector3(120, -3, 0);
			lbl_name_wife.SetDimensions(220, 30);
		}
		if (lbl_name_husband == null) 
		{
			lbl_name_husband = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
			lbl_name_husband.depth = NGUITools.CalculateNextDepth(gameObject);
			lbl_name_husband.name = "lbl_name_husband";
			lbl_name_husband.fontSize = 18;
			lbl_name_husband.overflowMethod = UILabel.Overflow.ClampContent;
			lbl_name_husband.transform.localPosition = new Vector3(120, -50, 0);
			lbl_name_husband.SetDimensions(220, 60);
		}
		if (sp_intimacy == null) 
		{
			sp_intimacy = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wedding", "red", "uiatlas"), 290, -27, 60, 50);
			// Both icons sit one above the background and lbl_intimacy two above, so the number at
			// nearly the same spot draws over the intimacy icon.
			sp_intimacy.depth = sp_itemBg.depth + 1;
			sp_intimacy.SetDimensions(60, 50);
			sp_intimacy.name = "btn_intimacy";
			BoxCollider box = sp_intimacy.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(sp_intimacy.w, sp_intimacy.h);
			sp_intimacy.gameObject.AddComponent<UIEventListener>().onClick = onIintimacyClick;
		}
		if (sp_wish == null) 
		{
			sp_wish = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wedding", "wish", "uiatlas"), 350, -27, 56, 56);

			sp_wish.depth = sp_itemBg.depth + 1;
			sp_wish.SetDimensions(56, 56);
			sp_wish.name = "btn_wish";
			BoxCollider box = sp_wish.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(sp_wish.w, sp_wish.h);
			sp_wish.gameObject.AddComponent<UIEventListener>().onClick = onWishClick;
		}
		if (lbl_intimacy == null) 
		{
			lbl_intimacy = UICreate.createLabel(gameObject, "label", 292, -27, 100, 30, 20);
			lbl_intimacy.name = "lbl_intimacy";
			lbl_intimacy.pivot = UIWidget.Pivot.Center;
			lbl_intimacy.transform.localPosition = new Vector3(292, -27);
			lbl_intimacy.depth = sp_itemBg.depth + 2;
		}
	}

	private void onHeadImageClick(GameObject obj)
	{
		Hashtable param = new Hashtable();
		// The husband head sends partner_1's name and id and the wife head sends partner_2's; any
		// other name sends nothing.
		switch( obj.name )
		{
		case "sp_husband":
			param.Add("name",Data.partner_1_name);
			param.Add("id",Data.partner_1_id);
			AppFacade.getInstance().SendNotification( "sCoupleMenu",param);
			break;
		case "sp_wife":
			param.Add("name",Data.partner_2_name);
			param.Add("id",Data.partner_2_id);
			AppFacade.getInstance().SendNotification( "sCoupleMenu",param);
			break;
		default:break;
		}
	}
	
	private void onIintimacyClick(GameObject obj)
	{
		// Opens the wish window and then asks for the wedding's wishes; the rWishInfo reply
		// reaches WishInfoMediator, which fills the window's list.
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("WishInfoWindow", 0, 0));
		AppFacade.getInstance().SendNotification("sWishInfo", Data.wedding_id);
	}
	
	private void onWishClick(GameObject obj)
	{
		// Partners of this wedding get a message instead of the editor, and so does anyone whose
		// cached can_pray is false.
		if (IsOwner())
		{
			OperateAlert.getInstance().show(LanUtil.getValue(110587));
			return;
		}
		if (!can_pray)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(110592));
		}
		else
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EditWishWindow", 0, 0));
			// The static id is assigned right after the open notification is sent.
			EditWishWindow.id = Data.wedding_id;
		}
	}

	protected override void setData(System.Object data)
	{
		Data = data as ProtoWeddingDetail;
		// Sex values map to head sprites by subtracting one: sex 1 gives "u0_f" and sex 3 gives
		// "u2_f", the same as the default sprites.
		int wife = Data.partner_2_sex - 1;
		int husband = Data.partner_1_sex - 1;
		sp_husband.spriteName = "u" + husband + "_f";
		sp_wife.spriteName = "u" + wife + "_f";
		if(IsOwner()) str_color = "[00ff00]";
		lbl_name_wife.text = str_color + Data.partner_1_name;
		lbl_name_husband.text = str_color + Data.partner_2_name;
		lbl_intimacy.text = Data.intimacy.ToString();
		// Cached here for onWishClick.
		can_pray = Convert.ToBoolean(Data.can_pray);
	}

	private bool IsOwner()
	{
		if (Data.partner_2_id == MyID || Data.partner_1_id ==MyID) return true;
		return false;
	}
}
