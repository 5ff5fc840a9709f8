/*
 * Builds the faction join-request page and drives its paging. init builds the UI once through
 * initUI, sets the page to 1 and sends "sFactionAudit". The reply arrives in setData as a
 * Hashtable holding the current page, the total page count and the rows, which fill the DragList
 * of AuditListItem cells. The bulk accept and reject buttons collect the ids of the rows currently
 * loaded in the list and send them in one notification. rFactionOperationAudit re-requests the
 * current page after an operation. The management controls are shown only to the leader or an
 * assistant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class FactionAudit :FactionBasePanel
{
	public DragList dragList;

	private Button oneBtn;
	private Button ignoreBtn;
    private Button autoAcceptBtn;
	private UISprite bg;
	private UILabel titleLabel;
    private UILabel autoLabel;
	private UISprite line;
    private UISprite allBg;
    private UISprite titleBg;
	
	/// <summary>
	/// The UI is built lazily in initUI, called from init.
	/// </summary>
	protected override void createChildren ()
	{
		base.createChildren ();
    }

    private void initUI()
    { 
        // isInitOver makes repeated init calls reuse the widgets already built.
        if(isInitOver) return;
        isInitOver = true;
        allBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 329, -212, null, null,0);
        allBg.SetDimensions(659, 320);
        allBg.depth = NGUITools.CalculateNextDepth(gameObject);
        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 327, -31f,null,null,0);
        titleBg.SetDimensions(633, 36);
        titleBg.depth = NGUITools.CalculateNextDepth(gameObject) + 1;
        if (this.dragList == null)
        {
            this.dragList = new DragList(gameObject, new Vector4(212f, -130f, 668f, 300f), DragList.Horizontal, "dragList");
            this.dragList.setCell<AuditListItem>(50, 550, 1, 1, 215);
            dragList.setLocation(114, -79, -1);
			dragList.setBarLocation(638, -188, -2);
            this.dragList.depth = FactionUtil.dragListDepth + 3;
            // Both edge loads are enabled so that dragging past either end of the list calls the
            // page callbacks below.
            this.dragList.isNeedToLoadNextData = true;
            this.dragList.isNeedToLoadLastData = true;
            this.dragList.autoRefreshNextPageCallBack = nextPageCallBack;
            this.dragList.autoRefreshLastPageCallBack = lastPageCallBack;
			this.dragList.setAutoRefreshPos(170, -183);
        }
        if (oneBtn == null)
        {
            oneBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60,24);
            oneBtn.setText( LanUtil.getValue(100650));
            oneBtn.setLocation(96, -404, 0);
            oneBtn.name = "oneBtn";
            oneBtn.setSize(120, 50);
            oneBtn.onClick = this.onOneBtnClick;
            oneBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
            oneBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f,1));
        }
        
		
		if (ignoreBtn == null) {
            ignoreBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60,24);
            ignoreBtn.setText(LanUtil.getValue(100651));
			ignoreBtn.setLocation (249, -404, 0);
			ignoreBtn.name = "ignoreBtn";
            ignoreBtn.setSize(120, 50);
            ignoreBtn.onClick = this.ignoreBtnClick;
            ignoreBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
            ignoreBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f, 1));
		}

        if (autoAcceptBtn == null)
        {
            autoAcceptBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60,24);
            autoAcceptBtn.setText(LanUtil.getValue(100677));
            autoAcceptBtn.setLocation(402, -404, 0);
            autoAcceptBtn.name = "autoAcceptBtn";
            autoAcceptBtn.setSize(120, 50);
            autoAcceptBtn.onClick = this.acceptBtnClick;
            autoAcceptBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
            autoAcceptBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f, 1));
		}
		if (titleLabel == null) {
			titleLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
			titleLabel.depth = NGUITools.CalculateNextDepth (gameObject);
			titleLabel.name = "Titlelabel";
			titleLabel.transform.localPosition = new Vector3 (70, -31, 0);
			titleLabel.text = LanUtil.getValue(100709);
			titleLabel.color = Color.white;
			titleLabel.effectStyle = UILabel.Effect.None;
		}

        if (autoLabel == null) {
            autoLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
			autoLabel.depth = NGUITools.CalculateNextDepth (gameObject);
            autoLabel.name = "autoLabel";
            autoLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            autoLabel.alignment = NGUIText.Alignment.Left;
            autoLabel.text = "";
            autoLabel.SetDimensions(80,60);
            autoLabel.transform.localPosition = new Vector3(512, -412, 0);
        }

	    refreshFactionAuditPermission();
    }

    /// <summary>
    /// The page is 1-based: it starts at 0 before init and becomes 1 in init. The server reply in
    /// setData overwrites both values.
    /// </summary>
    private int currentPage = 0;
	private int totalPages = 1;
	private void nextPageCallBack()
	{
		// On the last page, asks for nothing and shows an alert instead; for example, page 2 of 3
		// moves to 3 and requests it, while page 3 of 3 only shows the alert.
		if(currentPage >= totalPages)
		{
			OperateAlert.getInstance().show (LanUtil.getValue(104842));
		}else{
			currentPage++;
			if(currentPage >= totalPages)
				currentPage = totalPages;
			
			AppFacade.getInstance().SendNotification("sFactionAudit", currentPage);
		}
	}
	
	private void lastPageCallBack()
	{
		// Mirrors nextPageCallBack at the low end: page 1 only shows an alert, while page 3 moves
		// to 2 and requests it.
		if(currentPage <= 1)
		{
			OperateAlert.getInstance().show (LanUtil.getValue(104827));
		}else{
			currentPage--;
			if(currentPage <= 1)
				currentPage = 1;
			AppFacade.getInstance().SendNotification("sFactionAudit", currentPage);
		}
	}

    public void refreshFactionAuditPermission()
    {
        // This runs before initUI has built the buttons as well, so the null check skips it then;
        // initUI calls it again at its end.
        if (this.oneBtn != null)
        {
            oneBtn.gameObject.SetActive(FactionUtil.isLeaderOrAssistant());
            ignoreBtn.gameObject.SetActive(FactionUtil.isLeaderOrAssistant());
            autoAcceptBtn.gameObject.SetActive(FactionUtil.isLeaderOrAssistant());
            autoLabel.gameObject.SetActive(FactionUtil.isLeaderOrAssistant());
        }
    }

    private void onOneBtnClick(GameObject go) {
        // Only the rows of the loaded page are sent, not rows on other pages; each item must be an
        // AuditItemVO.
        List<object> list = dragList.list.items;
		List<long> ids = new List<long>();
		object vo;
		int len = list.Count;
		for(int i = 0; i < len; i++){
			vo = list[i];
			ids.Add((vo as AuditItemVO).id);
		}
		// An empty page sends nothing.
		if(ids.Count > 0){
			AppFacade.getInstance().SendNotification("sAcceptFactionAudit", ids);
		}
    }


    private void acceptBtnClick(GameObject go)
    {
		// Only the leader may open the auto-accept settings; an assistant sees the button but gets
		// an alert.
		if (FactionUtil.isLeader ()) {
			AppFacade.getInstance().SendNotification("menuOpen",
	                new ModuleParam("FactionAutoAcceptWindow", 0, 0));
		} else {
			OperateAlert.getInstance().show (LanUtil.getValue("100688"));
		}
	}

	private void ignoreBtnClick(GameObject go)
	{
		List<object> list = dragList.list.items;
		List<long> ids = new List<long>();
		object vo;
		int len = list.Count;

		for (int i = 0; i < len; i++)
		{
			vo = list[i];
			ids.Add((vo as AuditItemVO).id);
		}

		if (ids.Count > 0)
		{
			AppFacade.getInstance().SendNotification("sRejectFactionAudit", ids);
		}
	}

    public void setData(Hashtable result)
    {
        // The label shows the auto-accept state even when result is null.
        if (FactionUtil.isAutoAccept)
        {
            autoLabel.text = LanUtil.getValue(100678);
        }
        else
        {
            autoLabel.text =  LanUtil.getValue(100679);
        }
        if (dragList != null && result != null)
        {
            // Both values are unboxed as int, so the Hashtable must hold boxed ints under these
            // keys.
            currentPage = (int)result["pageNow"];
            totalPages = (int)result["totalPages"];

            dragList.setListData(result["list"] as List<object>);
            dragList.refresh();
        }
    }
    public void rFactionOperationAudit(int type)
    {
        // The current page is requested again so the list matches the server after an accept or
        // reject.
        AppFacade.getInstance().SendNotification("sFactionAudit", currentPage);
        // For type 2 the visible rows are cleared at once, without waiting for the reply.
        if (type == 2)
        {
            dragList.setListData(new List<object>());
        }
    }


	public override void init ()
	{
        initUI();
        // Reopening the panel always starts again from page 1.
        currentPage = 1;
        AppFacade.getInstance().SendNotification("sFactionAudit", currentPage);

        refreshFactionAuditPermission();
        AppFacade.getInstance().SendNotification("rHideFactionMenu");
	}
	
	public override void dispose ()
	{
	}
	
	public bool isCreated ()
	{
		return true;
	}
	
	public override string getTitle ()
	{
		return LanUtil.getValue("100628");
	}
	
	public override string getEnglishTitle ()
	{
		return "FactionAudit";
	}
	
	public override void clean ()
	{
		if (this.dragList != null)
		{
			// Disposing and nulling the list lets a later initUI create a new one, since the list
			// is guarded by a null check.
			this.dragList.dispose ();
			this.dragList = null;
		}
		
		UIPool.retrunButton (oneBtn);
		UIPool.retrunButton (ignoreBtn);
        UIPool.retrunButton(autoAcceptBtn);
		UIPool.retrunUILabel (titleLabel);
        UIPool.retrunUILabel(autoLabel);
		UIPool.retrunUISprite (line);
		UIPool.retrunUISprite (bg);
	}
}
