/*
 * Shows the level rewards in a horizontal drag list. OnStart registers the mediator, builds the UI
 * and requests the data. SetData fills the list, and when the list finishes building,
 * AutoToCurrent scrolls to the most relevant cell. rGetAward marks the claimed cell.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class LevelAwardWindow : Window
{
	private LevelAwardMediator mediator;
	private List<ProtoLvlReward> awardList;
	private DragList draglist;
	private UISprite bg;
	
	protected override void OnStart ()
	{
		awardList = new List<ProtoLvlReward>();
		mediator = new LevelAwardMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		setSize(488,480);
		setBGStyle("defaultBaseboard7");
		InItUI();
		AppFacade.getInstance().SendNotification("s_GetLvAwardInfo");	
	}
	
	private void InItUI()
	{
		if(draglist == null)
		{
			// Cells are 130 wide, which AutoToCurrent relies on when it turns a cell index into a
			// scroll offset.
			draglist = new DragList(content, new Vector4(111, -140, 472, 400), DragList.Horizontal,"dragList");
			draglist.setCell<LevelAwardItem>(130,310,1,1,40,15);
			draglist.setBarVisible(false);
			draglist.setLocation(130, -50);
			draglist.depth = PopupUtil.getNewDepth();

			draglist.onComplete = AutoToCurrent;
		}
		
		if(bg == null)
		{
			bg = UICreate.createUISprite(GetBgPanelTrans().gameObject,"defaultBaseboard2",245,-234, null, null,0);
			bg.SetDimensions(466,438);
			bg.depth = 0;			
		}
	}
	
	public override void show ()
	{
		base.show ();
	}
	
	/// <summary>
	/// Does nothing when the window is not shown, so a second call does not remove the mediator
	/// twice.
	/// </summary>
	public override void destroy ()
	{
		if(!isShow) return;

		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		if(draglist != null)
		{
			draglist.dispose();
			draglist = null;
		}

		if(bg != null)
		{
			bg = null;
		}
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("shizhuang","uiatlas"));

		base.destroy ();
	}

	internal void SetData(object body)
	{
		awardList = body as List<ProtoLvlReward>;
		int len = awardList.Count;
		List<object> objList = new List<object>();
		for(int i = 0; i < len;i++)
		{
			objList.Add(awardList[i]);
		}
		draglist.setListData(objList);
	}

	/// <summary>
	/// Picks the first cell that is either claimable at the player's level (level &lt;= lvl,
	/// validate 1) or not yet reached (level &gt;= lvl, validate 0). A cell without data stops the
	/// method with no scroll. An index of 7 or more is clamped to offset 866; otherwise the offset
	/// is index * 130, so index 3 scrolls to 390.
	/// </summary>
	private void AutoToCurrent(GameObject go)
	{
		int lvl = PlayerData.getInstance().data.lvl;
		int tileLen = draglist.getTileList.cellList.Count;
		int teleportedIndex= 0;
		for(int i = 0; i < tileLen; i++)
		{
			LevelAwardItem item = draglist.getTileList.cellList[i] as LevelAwardItem;
			if(item == null || item.bc == null) return;
			if(item.bc.level <= lvl && item.bc.validate == 1)
			{
				teleportedIndex = i;
				break;
			}else if(item.bc.level >= lvl && item.bc.validate == 0)
			{
				teleportedIndex = i;
				break;
			}
		}
		if(teleportedIndex >= 7)
			SpringPanel.Begin(draglist.uiPanel.gameObject,new Vector3(1,866,0),25);
		else
			SpringPanel.Begin(draglist.uiPanel.gameObject,new Vector3(1,teleportedIndex * 130,0),15);
	}

	/// <summary>
	/// Every cell whose level matches the claimed level switches to the claimed state.
	/// </summary>
	internal void rGetAward(int p)
	{
		int len = draglist.getTileList.cellList.Count;
		for(int i = 0; i < len; i++)
		{
			LevelAwardItem item = draglist.getTileList.cellList[i] as LevelAwardItem;
			if(item.bc.level == p)
				item.rGetAward();
		}
	}
}
