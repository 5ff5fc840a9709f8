/*
 * Faction window that registers FactionMediator and builds the left-hand info and intro
 * backgrounds and titles. A frame later it adds a FactionMainPanel and requests the player's
 * faction info. The r-prefixed methods and hideFactionMenu forward replies to that panel. destroy
 * cleans the panel, returns the pooled background sprites, releases the faction atlas and removes
 * the mediator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class FactionWindow: Window
{
	AppFacade appFacade;
	FactionMainPanel mainPanel;
	private UISprite leftUpBg;
	private UISprite leftDownBg;
	private UISprite factionInfo; 
	private UILabel lblfactionInfo ;
	private UISprite factionIntro;
	private UILabel lblfactionIntro ;
	public static int mydepth;
	protected override void OnStart ()
	{
		setSize (974 , 535);
		appFacade= AssemblyCSharp.AppFacade.getInstance ();
		AssemblyCSharp.AppFacade.getInstance ().RegisterMediator (new FactionMediator(this));
		mydepth = getParentDepth ();
		StartCoroutine (initUI ());
	}

	IEnumerator initUI(){
		leftUpBg = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard1",150,-202,null,null, 0);
		leftUpBg.SetDimensions(251,212);
		factionInfo = UICreate.createUISprite(imageContain.gameObject,"titleBg2",150,-121,null,null, 0);
		factionInfo.SetDimensions(196,35);
		lblfactionInfo = UICreate.createColorLabel (content, LanUtil.getValue ("100716"), 140, -70, 100, 30, 20);
		lblfactionInfo.pivot = UIWidget.Pivot.Center;
		lblfactionInfo.transform.localPosition = new Vector3 (149f ,-71);
		lblfactionInfo.fontSize = 24;
		lblfactionInfo.gameObject.name = "factioninfo";
		
		leftDownBg = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard1",150,-472,null,null, 0);
		leftDownBg.SetDimensions(251,167);
		factionIntro = UICreate.createUISprite(imageContain.gameObject,"titleBg2",150,-416,null,null, 0);
		factionIntro.SetDimensions(196,35);
		factionIntro .depth = 1;
		lblfactionIntro = UICreate.createColorLabel (content, LanUtil.getValue ("100717"), 140, -323, 100, 30, 20);
		lblfactionIntro.pivot = UIWidget.Pivot.Center;
		lblfactionIntro.transform.localPosition = new Vector3 (145f ,-366);
		lblfactionIntro.fontSize = 24;
		lblfactionIntro.gameObject.name = "factionintro";
		// Yields one frame between building the side panels and creating the main panel.
		yield return 1;

		// mainPanel is assigned only here, so the forwarding methods below rely on this part of
		// the coroutine having run.
		GameObject factionMainPanel = new GameObject ();
		mainPanel = factionMainPanel.AddComponent<FactionMainPanel> ();
		factionMainPanel.transform.parent = content.transform;
		mainPanel.setLocation (6.0f, -9.0f, 0.0f);
		mainPanel.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		factionMainPanel.SetActive (true);
		factionMainPanel.name = "mainPanel";
		
		// FactionUtil.dragListDepth takes the same parent depth as mydepth and is set before the
		// info request goes out.
		FactionUtil.dragListDepth = getParentDepth ();
		AppFacade.getInstance ().SendNotification ("sMyFactionInfo");
	}
	public void rMemberList(Hashtable ht){
		mainPanel.rMemberList (ht);
	}

	public void rUpdateFactionInfo(){
		// Redraws the panel from the factionVo already stored on PlayerData rather than from a
		// passed value.
		mainPanel.setData (PlayerData.getInstance ().data.factionVo);
	}
	public void rShowFactionMenu(MemberItemVO vo){
		mainPanel.showMenu (vo);
	}
	public void hideFactionMenu(){
		mainPanel.hideMenu ();
	}
	public void rFactionLog(Hashtable ht)
	{
		mainPanel.rLog (ht);
	}
	public void rFactionAudit(Hashtable result) 
	{
		mainPanel.rFactionAudit(result);
	}
	//军团战报名
	public void rFactionOperationAudit(int type)
	{
		mainPanel.rFactionOperationAudit (type);
	}
	//军团战状态查询
	public void rGetFactionFightingState(int state)
	{
		mainPanel.rGetFactionFightingState (state);
	}
	public void rSalary(int hasSalary){
		mainPanel.rSalary (hasSalary);
	}
	public override void destroy(){
		// The panel is cleaned and dropped before the two background sprites go back to the pool
		// and the faction atlas is released.
		mainPanel.clean ();
		mainPanel = null;
		UIPool.retrunUISprite (leftUpBg);
		UIPool.retrunUISprite (leftDownBg);
		AssemblyCSharp.LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("faction", "uiatlas"));
		// Removes the mediator under the name FactionMediator, pairing with the registration in
		// OnStart, before the base destroy runs.
		AppFacade.getInstance ().RemoveMediator ("FactionMediator");
		base.destroy ();
	}
	
}
