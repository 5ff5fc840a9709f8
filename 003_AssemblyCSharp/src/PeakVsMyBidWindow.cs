/*
 * Shows the player's bets, one row per ProtoTravelPeakBet, in a DragList of MyBidListCell cells.
 * OnStart builds the layout, which ends by sending sPeakMyBidInfo. It then registers the mediator
 * that routes the rPeakMyBidInfo reply into setData, and destroy unregisters it.
 */
using System.Collections.Generic;

using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsMyBidWindow : Window {
	private DragList lstRound;
	private PeakVsMyBidMediator mediator;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2;
	private UISprite titleBg;
	
	protected override void OnStart (){
		initUI();
		
		// initUI has already sent sPeakMyBidInfo at this point, so setData only receives replies
		// that arrive after this registration.
		mediator = new PeakVsMyBidMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
	}
	
	private void initUI (){	
		setSize(689, 408);
		eo.depth = -1;

		setBGStyle("defaultBaseboard7");
		bg = UICreate.createUISprite(content, "defaultBaseboard2", 345, -155);
		bg.SetDimensions(640, 375);
		bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 345, -176);
		bg1.SetDimensions(624, 308);
		// Each baseboard layer sits one depth above the previous one, so the three layers stack in
		// creation order.
		bg1.depth = bg.depth + 1;
		bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 345, -194);
		bg2.SetDimensions(610, 260);
		bg2.depth = bg1.depth + 1;
		
		titleBg = UICreate.createUISprite(content, "titleBg2", 345, -41);
		titleBg.SetDimensions(580, 33);
		titleBg.depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 325, 5).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "my_bid"), 325, 16).depth = 3;
		UICreate.createNormalLabel(content, "场次", 85, -33).depth = 5;
		UICreate.createNormalLabel(content, "下注详情", 345, -33).depth = 5;

		lstRound = new DragList(gameObject, new Vector4(0, -78, 605, 250), DragList.Horizontal);
		lstRound.setCell<MyBidListCell>(32, 562);
		lstRound.setLocation(345, -170);
		lstRound.depth = PopupUtil.z + 1;

		AppFacade.getInstance().SendNotification("sPeakMyBidInfo");
	}
	
	/// <summary>
	/// Copies the bets into a List&lt;object&gt; for setListData; each reply replaces the whole
	/// list rather than appending to it.
	/// </summary>
	public void setData (List<ProtoTravelPeakBet> data){
		List<object> _dataList = new List<object>();
		for (int i = 0; i < data.Count; i ++)
			_dataList.Add(data[i]);
    	lstRound.setListData(_dataList);
	}

	public override void destroy (){
		base.destroy();
		AppFacade.getInstance().RemoveMediator(PeakVsMyBidMediator.NAME);
	}
}
