/*
 * Shows a paged ranking of teams by worth in a DragList of RankListCell rows. initUI requests the
 * first page with sPeakWorthRank and argument 0. refreshCallBack, registered as the list's
 * next-page callback, asks for more with argument 1. The mediator feeds each reply into setData,
 * which either fills an empty list or appends to it.
 */
using System.Collections.Generic;

using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsRankWindow : Window {
	private DragList lstRank;
	private PeakVsRankMediator mediator;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2;
	private UISprite titleBg;
	
	protected override void OnStart (){
		initUI();
		
		mediator = new PeakVsRankMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
	}
	
	private void initUI (){	
		setSize(689, 472);
		eo.depth = -1;

		setBGStyle("defaultBaseboard7");
		bg = UICreate.createUISprite(content, "defaultBaseboard2", 345, -188);
		bg.SetDimensions(640, 436);
		bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 345, -206);
		bg1.SetDimensions(624, 376);
		bg1.depth = bg.depth + 1;
		bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 345, -224);
		bg2.SetDimensions(610, 322);
		bg2.depth = bg1.depth + 1;
		
		titleBg = UICreate.createUISprite(content, "titleBg2", 307, -41);
		titleBg.SetDimensions(520, 33);
		titleBg.depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 325, 5).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "rank"), 325, 16).depth = 3;
		UICreate.createNormalLabel(content, "身价名次", 65, -33).depth = 5;
		UICreate.createNormalLabel(content, "战队", 220, -33).depth = 5;
		UICreate.createNormalLabel(content, "平均战斗力", 332, -33).depth = 5;
		UICreate.createNormalLabel(content, "身价", 496, -33).depth = 5;

		lstRank = new DragList(gameObject, new Vector4(0, -141, 600, 321), DragList.Horizontal);
		lstRank.setCell<RankListCell>(32, 562);
		lstRank.setLocation(340, -134);
		// Turns on next-page loading; the list uses autoRefreshNextPageCallBack, with its trigger
		// placed by setAutoRefreshPos.
		lstRank.isNeedToLoadNextData = true;
		lstRank.autoRefreshNextPageCallBack = refreshCallBack;
		lstRank.setAutoRefreshPos(211, -421);
		lstRank.depth = PopupUtil.z + 1;
		// Argument 0 requests the first page, while refreshCallBack sends 1 for each later page.
		AppFacade.getInstance().SendNotification("sPeakWorthRank", 0);
	}
	
	public void setData (List<ProtoTravPeakWorth> data){
		List<object> _dataList = new List<object>();
		for (int i = 0; i < data.Count; i ++)
			_dataList.Add(data[i]);
		// An empty list means this is the first page, so it replaces; later pages append. E.g. 9
		// rows followed by a reply of 5 gives 14 rows, and dragging turns on.
		if (lstRank.list.items.Count == 0)
			lstRank.setListData(_dataList);
		else
			lstRank.addNewData(_dataList);
		// Dragging is enabled only when the whole list has more than 9 rows, the number that fits
		// the view.
		lstRank.dragable(lstRank.list.items.Count > 9);
	}
	
	/// <summary>
	/// Requests the next page; the reply comes back through the mediator into setData, which
	/// appends it.
	/// </summary>
	public void refreshCallBack(){
		AppFacade.getInstance().SendNotification("sPeakWorthRank", 1);
	}

	public override void destroy (){
		base.destroy();
		AppFacade.getInstance().RemoveMediator(PeakVsRankMediator.NAME);
	}
}
