/*
 * Shows another player's details in a window with two vertical tabs: the player panel first and
 * the pet panel second. OnStart sizes and centres the window, builds the tabs and creates the
 * mediator. show can arrive before the tabs exist; in that case the tab index is held and replayed
 * once initUI finishes. The mediator, registered on show, hands server replies to setPlayerData
 * and setPetMountData, which look up the tab panels on first use. destroy restores the windows and
 * effects hidden while it was open and resets OtherPlayerData to its defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;


public class OtherPlayerInfoWinodw : Window
{

    private VerticalTabbedPane tabbed;
    public OtherPlayerPanel playerPanel;
    public OtherCutePanel petsPanel;
    private bool isHaveCreated = false;
    private bool isWaiting = false;
    private OtherPlayerInfoMediator mediator;
    private int tempIndex;
    //3D模型
    public RankModelPanel rankModel;

    protected override void OnStart()
    {
        isModel = true;
        if (TreasureWindow.centerFrameEffect != null) TreasureWindow.centerFrameEffect.gameObject.SetActive(false);
        setSize(974, 535);
        StartCoroutine(setWindowCenter());
        gameObject.name = "otherPlayerInfo";
        mediator = new OtherPlayerInfoMediator(this);
        initUI();
		// The rank model is hidden after 0.2 seconds and shown again in destroy.
		this.Invoke("hideRankModel",0.2f);
    }
	private void hideRankModel()
	{
		if (RankModelPanel.instance!=null)
			RankModelPanel.instance.SetModelVisible(false);
	}
    /// <summary>
    /// Pins the parent at (41, 5) for at most two frames. If x still reads 41 after one frame, the
    /// extra i++ ends the loop; otherwise the position is set once more.
    /// </summary>
    private IEnumerator setWindowCenter()
    {
        for (int i = 0; i < 2; i++)
        {
            this.getParent().localPosition = new Vector3(41, 5);
            yield return null;
            if (this.getParent().localPosition.x == 41)
                i++;
        }
    }
    protected void initUI()
    {
        z = 0;
        tabbed = UICreate.createVerTabbedPane(content);
        tabbed.setLocation(0, 0);
        tabbed.setSize(600, 700);
        tabbed.appendTab<OtherPlayerPanel>();
        tabbed.appendTab<OtherCutePanel>();
        isHaveCreated = true;
        if (isWaiting)
        {
            isWaiting = false;
            this.show(tempIndex);
        }
    }

    public override void show(int index)
    {
        base.show();
        tempIndex = index;
        if (!isHaveCreated)
        {
            isWaiting = true;
        }
        else
        {
            transform.localScale = Vector3.one;
            // Registration happens only here, after the tabs exist, so replies do not reach a view
            // with no panels.
            AppFacade.getInstance().RegisterMediator(mediator);
            tabbed.selectedIndex = index;
        }
    }
    public void setPetMountData(Proto50100031 msg)
    {
        // A beast id of 0 is ignored, leaving the pet tab unchanged.
        if (msg.beast_id == 0) return;
        if (petsPanel == null)
        {
            petsPanel = tabbed.getPanelByIndex(1).GetComponent<OtherCutePanel>();
        }
        petsPanel.setDataInfo(msg);
    }

    public void setPlayerData(Proto50100156 infoData)
    {
        if (infoData.role_id == 0) return;
        if (playerPanel == null)
        {
            playerPanel = tabbed.getPanelByIndex(0).GetComponent<OtherPlayerPanel>();
        }

        playerPanel.setPlayerData(infoData);
    }
    public override void destroy()
    {
        if (RankingWindow.rankWindow != null)
            RankingWindow.rankWindow.SetActive(true);
        if (TreasureWindow.centerFrameEffect != null) TreasureWindow.centerFrameEffect.gameObject.SetActive(true);
        base.destroy();
        if (rankModel != null)
            rankModel.disposeAll();
        // These match the initial values in OtherPlayerData, so the next lookup starts from the
        // defaults.
        OtherPlayerData.currentWantLookRoleID = 0;
        OtherPlayerData.op_Type = 0;
        OtherPlayerData.lookType = 2;
		if (RankModelPanel.instance!=null)
			RankModelPanel.instance.SetModelVisible(true);
        AppFacade.getInstance().SendNotification("showBossModel");
        if (ShuShanWindow.IsOpen) ShuShanWindow.Show();
        if (FriendWindow.instance)
            FriendWindow.instance.SetButtonListShow(true);
        if (playerPanel != null)
        {
            playerPanel.destroy();
            playerPanel = null;
        }
        if (petsPanel != null)
        {
            petsPanel.destroy();
            petsPanel = null;
        }
        AppFacade.getInstance().RemoveMediator(OtherPlayerInfoMediator.NAME);
        PopupUtil.SetTransparentBgZ(490);
    }
}
