/*
 * Shows one customer-service record as a cell in a draggable list. createChildren builds the
 * widgets once, setData fills them from the record, and a click makes this cell the ReplyPanel's
 * current selection and has the panel read its record. setData also selects the first cell filled
 * while the panel has no selection, so a record is shown without a click. ReplyPanel.instance must
 * exist before either of these runs.
 */
using UnityEngine;
using System.Collections;
using System;
using Proto;
using AssemblyCSharp;

public class FeedBackItem : DragListCell
{
	private UISprite bg;
	private UISprite titleBg;
	private UILabel timeLabel;
	private UILabel titleLabel;
	private UILabel typeLabel;
	private UIDragPanelContents uidPanel;

	public ProtoCustomerSVCRecord vo;

	protected override void createChildren ()
	{
		onClick = OnThisClick;

		base.createChildren ();

		// Starts with an empty record, so a click before setData passes the panel a non-null
		// record with default field values.
		vo = new ProtoCustomerSVCRecord();

		// Each widget is created only when its field is null, so repeated createChildren calls
		// reuse the existing widgets.
		if (bg == null) {
			bg = UICreate.createUISprite (gameObject, "defaultBaseboard8");
			bg.SetDimensions (251, 134);
			bg.name = "bg";
		}

		if (titleBg == null) {
			titleBg = UICreate.createUISprite (gameObject, "titleBg2", 0, 40);
			titleBg.SetDimensions(220, 33);
			titleBg.depth = 1;
			titleBg.name = "TitleBg";
		}

		if (timeLabel==null)
		{
			timeLabel = UICreate.createLabel(gameObject,
			                                    System.DateTime.Today.ToShortDateString(),-100, 40, 100, 30);
			timeLabel.pivot = UIWidget.Pivot.Left;
			timeLabel.name = "timeLabel";
			timeLabel.depth = 3;
		}
		
		if (titleLabel==null)
		{
			titleLabel = UICreate.createBlackLabel(gameObject,"",-112 ,12,100,30);
			titleLabel.pivot = UIWidget.Pivot.TopLeft;
			titleLabel.name = "titleLabel";
			// A top-left pivot with ResizeHeight and a 10-pixel starting height lets long titles
			// grow downward rather than be cut off.
			titleLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
			titleLabel.SetDimensions(230,10);
			titleLabel.depth = 3;
		}
		
		if (typeLabel==null)
		{
			typeLabel = UICreate.createBlackLabel(gameObject , LanUtil.getValue(106688) ,-112, -40, 100, 30);
			typeLabel.name = "typeLabel";
			typeLabel.depth = 3;
		}
	}

	private void OnThisClick(GameObject go)
	{
		Hashtable temp = new Hashtable ();
		temp ["type"] = vo.record_type;
		temp ["content"] = vo.content;
		temp ["reply"] = vo.replay_content;
		temp ["isReply"] = vo.record_status;
		temp ["id"] = vo.record_id;

		ReplyPanel.instance.currentSelect = this;
		ReplyPanel.instance.ReadData ( ReplyPanel.instance.currentSelect.vo );
	}

	protected override void setData (object data)
	{
		vo =data as ProtoCustomerSVCRecord;

		// Only the first cell filled while nothing is selected claims the selection, and later
		// cells leave it alone.
		if (ReplyPanel.instance.currentSelect == null) {
			ReplyPanel.instance.currentSelect = this;
			ReplyPanel.instance.ReadData ( ReplyPanel.instance.currentSelect.vo );
		}

		timeLabel.text = TimeTransform.GetNoralTime ( vo.send_tick.ToString () );

		titleLabel.text = LanUtil.getValue (106690) + vo.title;

		// A record_status of 1 gives text 106688, which is also the text set at creation, and any
		// other status gives 106689.
		typeLabel.text = vo.record_status==1?LanUtil.getValue (106688):LanUtil.getValue (106689);
	}

	
}
