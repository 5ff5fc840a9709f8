/*
 * Full-screen window for the dragon-road game. OnStart builds the background, the pet chooser and
 * the board panel, then registers DragonRoadMediator, whose notifications are passed on mostly to
 * the board panel. check picks the visible panel from DragonRoadUtil.gameState, and destroy
 * removes the mediator, resets shared state and disposes both panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DragonRoadWindow : Window
{
    protected override void OnStart()
    {
        setWidgetsAreStatic(false);
        this.setSize((int)GlobalVar.fullScreenWidth, (int)GlobalVar.fullScreenHeight);
        isScale = false;
        // StartCoroutine runs initUI up to its yield at once, so both panels exist before the
        // mediator below can forward anything.
        StartCoroutine(initUI());
		AppFacade.getInstance().RegisterMediator(new DragonRoadMediator(this));
    }
	protected override void OnLaterStart ()
	{
		resetParentScale();
		setLocation(-GlobalVar.fullScreenWidth/2,GlobalVar.fullScreenHeight/2,-10);
		
		// Scales the 1136 by 640 layout to the screen; a 1280 by 720 screen gives about 1.127 and
		// 1.125.
		gameObject.transform.localScale = new Vector3(GlobalVar.fullScreenWidth/1136,GlobalVar.fullScreenHeight/640,1);
	}

    private UIAtlasSimpleBg myBg;

    private UISprite closeBtn;


    IEnumerator initUI()
    {
        myBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("dragonRoad", "bg"), 397, -255, (int)GlobalVar.fullScreenWidth + 10, (int)GlobalVar.fullScreenHeight + 10, 0f);

        myBg.setLocation(GlobalVar.fullScreenWidth / 2, -GlobalVar.fullScreenHeight / 2, 1.5f);
        myBg.setDepth(0);
        GameObject go1 = new GameObject();
        choosePanel = go1.AddComponent<DragonChoosePet>();
        go1.transform.parent = content.transform;
        choosePanel.name = "choosePanel";
        choosePanel.transform.localScale = new Vector3(1, 1, 1);
        choosePanel.gameObject.SetActive(true);
        go1.transform.localPosition = Vector3.zero;
        choosePanel.setLocation(GlobalVar.fullScreenWidth / 2, -(GlobalVar.fullScreenHeight / 2) + 50, 0);
        GameObject go2 = new GameObject();
        centerPanel = go2.AddComponent<DragonCenter>();
        go2.transform.parent = content.transform;
        go2.transform.localPosition = new Vector3(0, 0, 0);
        centerPanel.name = "centerPanel";
        centerPanel.transform.localScale = new Vector3(1, 1, 1);
        centerPanel.gameObject.SetActive(false);
        centerPanel.setLocation(GlobalVar.fullScreenWidth / 2, -(GlobalVar.fullScreenHeight / 2) + 50, 0);
        // The base window's title and close button are hidden; closeBtn replaces the latter at the
        // top right, one depth above what exists so far.
        titleL.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
        closeBtn= UICreate.createUISprite(gameObject, "close_up", GlobalVar.fullScreenWidth-(22+14) , -(35) , onCloseBtnClick);
        closeBtn.gameObject.transform.localScale = new Vector3(1, 1, 1);
        closeBtn.depth = NGUITools.CalculateNextDepth(gameObject);



        check();
        yield return 0;
    }

    private void onCloseBtnClick(GameObject btn)
    {
        // While rewards remain unclaimed, closing shows the result window instead; a null or empty
        // list destroys the window.
        if (DragonRoadUtil.rewardList != null)
            if (DragonRoadUtil.rewardList.Count > 0)
            {
                centerPanel.disposeBallEfect();
                DragonRoadResult.getInstance().showWindow();
            }
            else
                destroy();
        else
            destroy();

    }

    private void check()
    {
        // State 1 shows the pet chooser; any other state shows the board and fills it 0.3 s later
        // through Invoke.
        if (DragonRoadUtil.gameState == 1)
        {
            choosePanel.gameObject.SetActive(true);
            centerPanel.gameObject.SetActive(false);
        }
        else
        {
            choosePanel.gameObject.SetActive(false);
            centerPanel.gameObject.SetActive(true);

            Invoke("setCenterData", 0.3f);
          

        }
    }

    public void rGetReward()
    {
        centerPanel.rGetReward();

    }
    public void rUpdateCd()
    {
        centerPanel.rUpdateCd();
    }
    public void rNewBieClick()
    {
        
        centerPanel.rNewBieClick();
    }
    public void showToutianPanel(int isShowToutian)
    {
        centerPanel.showToutianPanel(isShowToutian);
    }
    private void setCenterData()
    {
        centerPanel.setData();
    }



    /// <summary>
    /// choosePanel is null only after destroy.
    /// </summary>
    public void rBeginGame(int petIndex)
    {
        if (choosePanel != null)
        {
            choosePanel.rSelectPetIndex(petIndex);
        }	
    }
    /// <summary>
    /// 进入游戏
    /// </summary>
    public void rPetSelectOver()
    {
        // Moves to state 2 and reruns check one second later, which swaps the chooser for the
        // board.
        DragonRoadUtil.gameState = 2;
        Invoke("check",1);
    }

    /// <summary>
    /// 掷骰   
    /// </summary>
    public void rDice(DragonStepVo vo)
    {
        centerPanel.beginRoll(vo);
    }



    public void rNewRoundData()
    {
        centerPanel.rNewRoundData();
    }


    public override void destroy()
    {

        AppFacade.getInstance().RemoveMediator(DragonRoadMediator.NAME);
        // Cleared so the next begin reply opens the window instead of only raising a round
        // refresh.
        DragonRoadUtil.reqNextRoundData = false;
        // Leaves gameState at 3; the next entry reply overwrites it with the server's status.
        DragonRoadUtil.gameState = 3;
        if (choosePanel != null)
        {
            choosePanel.dispose();
            choosePanel = null;
        }
        if (centerPanel != null)
        {
            centerPanel.dispose();
            centerPanel = null;
        }
        if (myBg != null)
        {
            myBg.Clean();
            myBg = null;
        }
        if (closeBtn != null)
            GameObject.Destroy(closeBtn.gameObject);
        closeBtn = null;
        // Releases the dragonRoad atlas before the base window is torn down.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("dragonRoad", "uiatlas"));

        base.destroy();
    }

    private DragonChoosePet choosePanel;

    private DragonCenter centerPanel;

    

}
