/*
 * A popup asking the player to accept or refuse a trade invitation, reached through a lazily
 * created single instance. showWindow stores the inviter's name and then shows the window. OK
 * sends sRespondTradeRequest with 1; the No and close buttons send 0. Every button closes the
 * window.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class TradeRespondWindow : Window
{
	private static TradeRespondWindow instance;
	private string name="";
	
	protected override void OnStart()
	{
		initUI();		
		setBGStyle("defaultBaseboard7");
	}
	
	private void initUI()
	{	
		setSize(353,220);
		var bgGround=UICreate.createUISprite(content,"defaultBaseboard2",177,-59,null,null,0);
		bgGround.SetDimensions(325,181);					
			
		var titleBg1=UICreate.createUISprite(content,"titleBg2",177,11,null,null,0);
		titleBg1.SetDimensions(300,30);
		titleBg1.depth=1;
		
		var lblTips=UICreate.createLabel(content,LanUtil.getValue(110105),136,11,100,30,20);
		lblTips.depth=2;
		lblTips.name="lblTitle";
		lblTips.effectStyle=UILabel.Effect.None;
		
		
				
		var lblWord=UICreate.createLabel(content,"",38,-51,100,30,20);
		lblWord.name="lblRequest";
		lblWord.depth=2;
		lblWord.effectStyle=UILabel.Effect.None;
		lblWord.color=Color.black;
		// name is read when the label is built, so showWindow has to set it before show() builds
		// the window.
		lblWord.text=string.Format(LanUtil.getValue(110106),name);
		lblWord.spacingY=10;
		lblWord.overflowMethod=UILabel.Overflow.ShrinkContent;
		lblWord.SetDimensions(274,60);
		
		var btnOk=UICreate.createButton(content,LanUtil.getValue(101023),101,-118,125,60,24);		
		btnOk.setSize(105,50);
		btnOk.name="btnOK";
		btnOk.onClick=(go)=>{AppFacade.getInstance().SendNotification("sRespondTradeRequest",1);onClose(null); };
		
		var btnNo=UICreate.createButton(content,LanUtil.getValue(101024),254,-118,125,60,24);
		btnNo.setSize(105,50);
		btnNo.name="btnNO";
		btnNo.onClick=reject;
		
		// The close button uses reject, so closing the window counts as a refusal.
		btnClose.onClick=reject;
	}
	
	private void reject(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sRespondTradeRequest",0); 
		base.onClose(go);
	}
	


	public void showWindow(string name)
	{
		this.name=name;		
 		show();
	}

	public override void destroy ()
	{
		base.destroy ();
	}	
	
	
	public static TradeRespondWindow getInstance ()
	{
		// A destroyed Unity object compares equal to null, so a new GameObject is made after the
		// old one is destroyed.
		if (instance == null) {
			GameObject go = new GameObject ();
			instance = go.AddComponent<TradeRespondWindow> ();
			go.name = "TradeRespondWindow";
		}
		return instance;		
	}

}
