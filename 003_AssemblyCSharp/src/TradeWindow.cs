/*
 * The main trade screen. Starting it copies the pack into TradeUtil.packClone, sets inTrade,
 * builds the UI and registers TradeMediator. The mediator then calls the internal methods here:
 * tradeOperate fills the upper (opposite) or lower (own) ten-cell grid and takes offered amounts
 * out of the pack copy. Lock and trade buttons raise notifications for TradeCommand. destroy sends
 * sCancelTrade, removes the mediator and disposes the pack list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class TradeWindow : Window
{
	private int PACK=29;
	private UISprite leftBg;
	
	private UISprite nameBg1;
	private UISprite nameBg2;
	private UILabel lblName1;
	private UILabel lblName2;
	private UILabel lblTips;
	private Button btnLock;
	private Button btnTrade;
	
	
	
	private UISprite lockFrame;
	private UISprite lockFrame1;
	
	private PackListContainerClone packContainer;
	
	private List<PackImage> oppositeTradeItemList=new List<PackImage>();
	private List<PackImage> myTradeItemList=new List<PackImage>();
	
	protected override void OnStart()
	{		
		// tradeOperate and sortPack later replace this copy; tradeOperate subtracts the offered
		// amounts from it.
		TradeUtil.packClone=PackListUtil.getInstance().getDataProvides(0);
		TradeUtil.inTrade=true;
		initUI();
		AppFacade.getInstance().RegisterMediator( new TradeMediator( this ) );
		TradeUtil.isLock=false;
	}

	
	private void initUI ()
	{
		setSize (974, 535);			
						
		leftBg=UICreate.createUISprite(content,"defaultBaseboard2",263,-255,null,null,0);
		leftBg.SetDimensions(460,430);
		
		nameBg1=UICreate.createUISprite(content,"titleBg2",268,-62,null,null,0);
		nameBg1.SetDimensions(300,34);
		nameBg1.depth=1;
		
		lblName1=UICreate.createLabel(nameBg1.gameObject,string.Format(LanUtil.getValue(110100),TradeUtil.traderName),0,0,100,30,20);
		lblName1.pivot=UIWidget.Pivot.Center;
		lblName1.transform.localPosition=Vector3.zero;
		lblName1.name="lblName1";
		lblName1.effectStyle=UILabel.Effect.None;
		lblName1.depth=2;
		
		nameBg2=UICreate.createUISprite(content,"titleBg2",268,-274,null,null,0);
		nameBg2.SetDimensions(300,34);
		nameBg2.depth=1;

		lblName2=UICreate.createLabel(nameBg2.gameObject,LanUtil.getValue(110101),0,0,100,30,20);
		lblName2.pivot=UIWidget.Pivot.Center;
		lblName2.transform.localPosition=Vector3.zero;
		lblName2.name="lblName2";
		lblName2.effectStyle=UILabel.Effect.None;
		lblName2.depth=2;		
		
		
		
		GameObject gridGroup=UICreate.createGameObject(content,85,-124,0);
		gridGroup.name="inviteeItems";
		for (int i=0;i<10;i++)
		{			
			// The cells form 5 columns by 2 rows, 90 units apart. For example, i=7 gives
			// x=7%5*90=180 and y=7/5*-90=-90.
			var cell=UICreate.create<PackImage>(gridGroup,i%5*90,i/5*-90,0);			
			cell.name="cell"+i;
			cell.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			cell.setPackImageDepth(1);				
			cell.cellType=12;	
			oppositeTradeItemList.Add(cell);
		}
		
		
		GameObject gridGroup2=UICreate.createGameObject(content,85,-334,0);
		gridGroup2.name="gridGroup2";
		for (int i=0;i<10;i++)
		{			
			var cell=UICreate.create<PackImage>(gridGroup2,i%5*90,i/5*-90,0);			
			cell.name="cell"+i;
			cell.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			cell.setPackImageDepth(1);				
			cell.cellType=30;
			myTradeItemList.Add(cell);
		}
		
		lblTips=UICreate.createLabel(content,LanUtil.getValue(110102),38,-503,100,30,20);
		lblTips.overflowMethod=UILabel.Overflow.ClampContent;
		lblTips.SetDimensions(202,48);
		lblTips.effectStyle=UILabel.Effect.None;
		lblTips.name="lblTips";
		lblTips.spacingY=3;
		
		btnLock=UICreate.createButton(content,LanUtil.getValue(110103),311,-502);
		btnLock.setSize(106,52);
		btnLock.onClick=(go)=>{ AppFacade.getInstance().SendNotification("sLockTrade"); };
		
		
		btnTrade=UICreate.createButton(content,LanUtil.getValue(110104),440,-502);
		btnTrade.setSize(106,52);
		btnTrade.enable=false;
		// The button starts disabled and is enabled only by ativateTradeButton. Clicking disables
		// it again, so one click sends one apply.
		btnTrade.onClick=(go)=>{ AppFacade.getInstance().SendNotification("sApplyTrade");btnTrade.enable=false; };
		
		
		
		GameObject go_gridContainer = new GameObject ();
		packContainer = go_gridContainer.AddComponent<PackListContainerClone>();
		go_gridContainer.name="packContainer";
		go_gridContainer.layer = content.layer;
		go_gridContainer.transform.parent =content.transform;
		packContainer.transform.localPosition = new Vector3 (552,-103,0);			
		packContainer.StartPositionX = -2;
		packContainer.EndPositionX = 1.3f;		
		packContainer.setDepth(getParentDepth()+2);
		packContainer.setPackItemsData(PACK,0,0);
		packContainer.setIsAllSale(false,false);	
		packContainer.setPackBg(new Vector4(180, -144, 460, 417)); 
		packContainer.setName();	
		
		lockFrame=UICreate.createUISprite(content,"cellSelect",265,-169,null,null,0);
		lockFrame.SetDimensions(454,184);
		lockFrame.depth=5;
		lockFrame.gameObject.SetActive(false);
		
		lockFrame1=UICreate.createUISprite(content,"cellSelect",265,-379,null,null,0);
		lockFrame1.SetDimensions(454,184);
		lockFrame1.depth=5;
		lockFrame1.gameObject.SetActive(false);
	}
		
	
	public override void destroy ()
	{				
		// Every destroy tells the server to cancel, however the window was closed.
		AppFacade.getInstance().SendNotification("sCancelTrade");
		AppFacade.getInstance().RemoveMediator("TradeMediator");	
		
		TradeUtil.inTrade=false;
		if (packContainer!=null)
		{
			packContainer.dispose();
			packContainer=null;
		}
		base.destroy ();
	}	


	internal void PackInitFinsh ()
	{		
		packContainer.listItemInitOver();	
	}
	
	internal void sortPack()
	{
		// tradeOperate fills slots from index 0, so an empty first slot means nothing of this
		// player's is offered. Only then is the pack copy re-read; otherwise the reduced copy is
		// kept.
		if (myTradeItemList[0].Value==null)
		TradeUtil.packClone=PackListUtil.getInstance().getDataProvides(0);
		packContainer.setPackItemsData(PACK,packContainer.currPage,0);	
		
	}
	
	internal void updateItems (UpdateVO vo)
	{
		packContainer.updateItems(vo);	
	}
	
	internal void tradeOperate(List<ToolVO> list,bool isMyOperation)
	{		
		// The pack container is told true only when this player's offer is empty.
		if (isMyOperation)
		packContainer.setTrade(list.Count==0);
		// Slots below list.Count get items and the rest are cleared. Items past the tenth are not
		// shown, though the subtraction loop below still counts them.
		for (int i=0;i<10;i++)
		{
			if (isMyOperation)
			{
				if (i<list.Count)
				myTradeItemList[i].Value=list[i];
				else 
				myTradeItemList[i].Value=null;
			}
			else
			{
				if (i<list.Count)
				oppositeTradeItemList[i].Value=list[i];
				else 
				oppositeTradeItemList[i].Value=null;
			}
		}
		if (isMyOperation) {
			// Starts from a fresh pack copy and subtracts each offered count at its pack index.
			// For example, if slot 3 holds 5 and 2 are offered, it shows 3; if all 5 are offered,
			// the slot is set to null.
			TradeUtil.packClone=PackListUtil.getInstance().getDataProvides(0);
			for (int i=0;i<list.Count;i++)
			{
				var vo=TradeUtil.packClone[list[i].index]as ToolVO;
				vo.counts-=list[i].counts;
				if (vo.counts==0)
				TradeUtil.packClone[list[i].index]=null;
			}
			AppFacade.getInstance().SendNotification("sGetPackInfo",2);
		}		
	}
	
	internal void ativateTradeButton()
	{
		btnTrade.enable=true;
	}
	
	internal void lockTrade()
	{
		// lockFrame1 sits over this player's own lower grid and lockFrame over the other party's
		// upper grid.
		btnLock.enable=false;
		lockFrame1.gameObject.SetActive(true);
	}
	
	internal void oppositeLock()
	{
		lockFrame.gameObject.SetActive(true);
	}
}
