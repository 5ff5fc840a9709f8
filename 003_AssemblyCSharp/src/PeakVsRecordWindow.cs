/*
 * Shows the player's match record: a header row, a DragList of RecordListCell rows taken from
 * military_exploits_list, and a red label for a knocked-out team. initUI sends sPeakMyRecord, and
 * the mediator registered after it hands the Proto50101520 reply to setData. destroy unregisters
 * that mediator.
 */
using System.Collections.Generic;

using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsRecordWindow : Window {
	private DragList lblRecord;
	private UILabel lblResult;
	private PeakVsRecordMediator mediator;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2;
	private UISprite titleBg;
	
	protected override void OnStart (){
		initUI();
		
		mediator = new PeakVsRecordMediator(this);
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
		bg1.depth = bg.depth + 1;
		bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 345, -194);
		bg2.SetDimensions(610, 260);
		bg2.depth = bg1.depth + 1;
		
		titleBg = UICreate.createUISprite(content, "titleBg2", 345, -43);
		titleBg.SetDimensions(580, 33);
		titleBg.depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 350, 5).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "my_score"), 350, 16).depth = 3;
		UICreate.createNormalLabel(content, "场次", 83, -35).depth = 5;
		UICreate.createNormalLabel(content, "对手", 222, -35).depth = 5;
		UICreate.createNormalLabel(content, "比分", 352, -35).depth = 5;
		UICreate.createNormalLabel(content, "结果", 490, -35).depth = 5;

		// Hidden at build time; setData shows it only when is_knockout equals 1.
		lblResult = UICreate.createNormalLabel(content, "您的战队已被淘汰", 207, -302, 230, 30, 24, 1);
		lblResult.color = Color.red;
		lblResult.gameObject.SetActive(false);

		lblRecord = new DragList(gameObject, new Vector4(0, -100, 605, 250), DragList.Horizontal);
		lblRecord.setCell<RecordListCell>(33, 562);
		lblRecord.setLocation(345, -146);
		lblRecord.depth = PopupUtil.z + 1;

		// The mediator is registered only after this returns, in OnStart.
		AppFacade.getInstance().SendNotification("sPeakMyRecord");
	}
	
	/// <summary>
	/// Replaces the list with every entry of military_exploits_list, so each reply overwrites the
	/// last.
	/// </summary>
	public void setData (Proto50101520 data){
		List<object> _dataList = new List<object>();
		for (int i = 0; i < data.military_exploits_list.Count; i ++)
			_dataList.Add(data.military_exploits_list[i]);
    	lblRecord.setListData(_dataList);
		// Dragging is enabled only above 6 rows: 7 entries can be dragged, 6 cannot.
		lblRecord.dragable(_dataList.Count > 6);

		// Follows is_knockout on every reply, so a later reply with another value hides the label
		// again.
		lblResult.gameObject.SetActive(data.is_knockout == 1);
	}

	public override void destroy (){
		base.destroy();
		AppFacade.getInstance().RemoveMediator(PeakVsRecordMediator.NAME);
	}
}
