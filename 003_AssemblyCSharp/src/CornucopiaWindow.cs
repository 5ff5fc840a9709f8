/*
 * Builds the full-screen window for this mini-game. It has a background, a close button, a choose
 * panel and a game panel, and a bottom bar of number images and labels fed from static
 * CornucopiaUtil fields. OnStart registers a CornucopiaMediator before building the UI. The public
 * r-prefixed methods either forward to the game panel or refresh the bar. rShowGamePanel swaps the
 * choose and game panels, and the bar follows the game panel. Closing after a game has begun asks
 * for confirmation and sends "sRewardCor" with 1. Game over sends it with 0. destroy removes the
 * mediator, disposes the children and clears and nulls three static CornucopiaUtil dictionaries.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class CornucopiaWindow : Window
{
	private bool isBegin;

	private UILabel durabilityLabel;

	private UILabel proLabel;

	private ChooseCorWindow choosePanel;

	private CornucopiaGameWin gamePanel;

	private GameObject bottom;
	
	private Image myBg;

	private UISprite transparentBg;
	
	private CustomInlayButton closeIcon;

	private GameObject chooseGameObject;

	private GameObject gameGameObject;

	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently created window.
	/// </summary>
	public static CornucopiaWindow instance;

	private NumberImage bindCopperNumberimage;

	private NumberImage CopperNumberimage;

	private NumberImage bindGlodNumberimage;

	private NumberImage durabilityNumberimage;

	/// <summary>
	/// Defaults only; OnStart sets the width to 1136 before setSize, while the background image
	/// stays 960 by 640.
	/// </summary>
	private int WIN_WIDTH = 960;

	private int WIN_HEIGHT = 640;

	private int bindgoldCount;

	public CornucopiaWindow()
	{
		CornucopiaWindow.instance = this;
	}

	/// <summary>
	/// The mediator is registered before initUI, because initUI may schedule rCorInfo for a resumed
	/// game.
	/// </summary>
	protected override void OnStart()
	{
		this.WIN_WIDTH = 1136;
		this.WIN_HEIGHT = 640;
		base.setWidgetsAreStatic(false);
		AppFacade.getInstance().RegisterMediator(new CornucopiaMediator(this));
		base.setSize(this.WIN_WIDTH, this.WIN_HEIGHT);
		this.initUI();
		this.isScale = false;
	}

	protected override void OnLaterStart()
	{
		base.resetParentScale();
		// Shifts the window by half of 960 by 640, because its widgets are laid out from a
		// top-left origin with x to the right and y negative downward.
		base.setLocation(-480f, 320f, -10f);
	}

	protected void initUI()
	{
		// Centred at (480, -320) with size 960 by 640, so its top-left corner sits on the window
		// origin that all later positions use.
		this.myBg = UICreate.createImage(base.gameObject, UrlManager.GetImagesPath("Cornucopia/CornucopiaBg.png"), 480, -320, 960, 640);
		this.myBg.name = "MyBg";
		// The close button sits at (925, -35), near the top-right corner of the 960-wide
		// background.
		this.closeIcon = UICreate.createCustomInlayButton(base.gameObject, "close", "close", "click_Mask", "", 925, -35, new UIEventListener.VoidDelegate(this.onCloseHandler), "fubenCornucopia", true);
		this.closeIcon.setDepth(base.getParentDepth() + 2);
		// Both panels are children of the window; the choose panel starts visible and the game
		// panel starts hidden.
		this.chooseGameObject = new GameObject();
		this.choosePanel = this.chooseGameObject.AddComponent<ChooseCorWindow>();
		this.chooseGameObject.transform.parent = base.gameObject.transform;
		this.choosePanel.setLocation(0f, 0f, 0f);
		this.choosePanel.name = "choosePanel";
		this.choosePanel.transform.localScale = new Vector3(1f, 1f, 1f);
		this.choosePanel.gameObject.SetActive(true);
		this.gameGameObject = new GameObject();
		this.gamePanel = this.gameGameObject.AddComponent<CornucopiaGameWin>();
		this.gameGameObject.transform.parent = base.gameObject.transform;
		// The game panel is offset 6 units to the right of the choose panel.
		this.gamePanel.setLocation(6f, 0f, 0f);
		this.gamePanel.name = "gamePanel";
		this.gamePanel.transform.localScale = new Vector3(1f, 1f, 1f);
		this.gamePanel.gameObject.SetActive(false);
		// Container for the money and progress bar, so rShowGamePanel can hide the whole bar at
		// once.
		this.bottom = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
		this.bottom.name = "bottom";
		// Money icon types 0, 1 and 2 sit in a row at y -621; each depth comes from the bar's
		// current widgets, so later widgets draw above earlier ones.
		UISlicedSprite bindCopperIcon = UICreate.createMoneyIcon(this.bottom, 0, 71f, -621f, 0f, 0);
		bindCopperIcon.depth = NGUITools.CalculateNextDepth(this.bottom);
		UISlicedSprite copperIcon = UICreate.createMoneyIcon(this.bottom, 1, 218f, -621f, 0f, 0);
		copperIcon.depth = NGUITools.CalculateNextDepth(this.bottom);
		UISlicedSprite bindGoldIcon = UICreate.createMoneyIcon(this.bottom, 2, 376f, -621f, 0f, 0);
		bindGoldIcon.depth = NGUITools.CalculateNextDepth(this.bottom);
		// These guards keep a repeated initUI call from creating a second set of number images.
		if (this.bindCopperNumberimage == null)
		{
			this.bindCopperNumberimage = UICreate.create<NumberImage>(this.bottom, 100f, -622f, 0f);
			// The prefix picks the digit sprite set; bind copper and copper share one set.
			this.bindCopperNumberimage.prefix = "a";
			this.bindCopperNumberimage.setNum(0, "");
			this.bindCopperNumberimage.setLocation(100, -622, 0);
		}
		if (this.CopperNumberimage == null)
		{
			this.CopperNumberimage = UICreate.create<NumberImage>(this.bottom, 244f, -622f, 0f);
			this.CopperNumberimage.prefix = "a";
			this.CopperNumberimage.setNum(0, "");
			this.CopperNumberimage.setLocation(244, -622, 0);
		}
		if (this.bindGlodNumberimage == null)
		{
			this.bindGlodNumberimage = UICreate.create<NumberImage>(this.bottom, 403f, -622f, 0f);
			this.bindGlodNumberimage.prefix = "k";
			this.bindGlodNumberimage.setNum(0, "");
			this.bindGlodNumberimage.setLocation(403, -622, 0);
		}
		if (this.durabilityNumberimage == null)
		{
			this.durabilityNumberimage = UICreate.create<NumberImage>(this.bottom, 592f, -622f, 0f);
			this.durabilityNumberimage.prefix = "p";
			this.durabilityNumberimage.setNum(0, "");
			this.durabilityNumberimage.setLocation(592, -622, 0);
		}
		this.durabilityLabel = UICreate.createLabel(this.bottom, "label", 0, 0, 100, 30, 20);
		this.durabilityLabel.depth = NGUITools.CalculateNextDepth(this.bottom);
		this.durabilityLabel.name = "durabilityLabel";
		this.durabilityLabel.text = LanUtil.getValue(101511);
		this.durabilityLabel.pivot = UIWidget.Pivot.Left;
		this.durabilityLabel.lineWidth = 300;
		this.durabilityLabel.transform.localPosition = new Vector3(506f, -622f, 0f);
		// proLabel starts with only its localized caption; rCorInfo appends the current/total
		// count to the same caption.
		this.proLabel = UICreate.createLabel(this.bottom, "label", 0, 0, 100, 30, 20);
		this.proLabel.depth = NGUITools.CalculateNextDepth(this.bottom);
		this.proLabel.name = "proLabel";
		this.proLabel.text = LanUtil.getValue(101512);
		this.proLabel.pivot = UIWidget.Pivot.Left;
		this.proLabel.lineWidth = 150;
		this.proLabel.transform.localPosition = new Vector3(702f, -622f, 0f);
		// Hides the base window's own close button and eo, so closeIcon is the only visible close
		// control.
		this.eo.gameObject.SetActive(false);
		this.btnClose.gameObject.SetActive(false);
		this.btnClose.gameObject.transform.localPosition = new Vector3(925f, -35f, 0f);
		// Resuming a game: bowl_type 0 returns to the choose panel. Any other value marks the game
		// as begun, shows the game panel and refreshes the bar after 0.5 s.
		if (CornucopiaUtil.isContinueGame)
		{
			if (CornucopiaUtil.bowl_type == 0)
			{
				this.rShowGamePanel(false);
			}
			else
			{
				CornucopiaUtil.isBeginGame = true;
				this.rShowGamePanel(true);
				// Invoke finds the method by its string name, so renaming rCorInfo breaks this
				// call without a compile error.
				base.Invoke("rCorInfo", 0.5f);
			}
		}
		// A black backing 100 px larger than the screen in each direction at depth -1, so it draws
		// behind the window's other widgets.
		this.transparentBg = UICreate.createUISprite(base.gameObject, "black_bg", 470f, -320f, null, null, 0);
		this.transparentBg.pivot = UIWidget.Pivot.Center;
		this.transparentBg.pivot = UIWidget.Pivot.Center;
		this.transparentBg.SetDimensions((int)GlobalVar.fullScreenWidth + 100, (int)GlobalVar.fullScreenHeight + 100);
		this.transparentBg.depth = -1;
		this.transparentBg.color = new Color(0.01f, 0f, 0f, 1f);
		CornucopiaUtil.initLightPool(base.gameObject);
	}

	public void rStopGame()
	{
		this.gamePanel.rStopGame();
	}

	/// <summary>
	/// The choose and game panels are never active together; the bottom bar is visible only with
	/// the game panel.
	/// </summary>
	public void rShowGamePanel(bool isGameState = true)
	{
		this.choosePanel.gameObject.SetActive(!isGameState);
		this.gamePanel.gameObject.SetActive(isGameState);
		this.bottom.gameObject.SetActive(isGameState);
	}

	public void selectedPeng(int index)
	{
		this.choosePanel.choose(index);
	}

	/// <summary>
	/// Copies the four totals from CornucopiaUtil into the bar and rebuilds the progress text. For
	/// example, currentGameIndex 3 and totalGameIndex 10 give the caption followed by "3/10". On
	/// game_over it shows an alert, stops the game panel and sends "sRewardCor" with 0. Otherwise
	/// the refresh is passed on to the game panel.
	/// </summary>
	public void rCorInfo()
	{
		this.bindCopperNumberimage.setNum(CornucopiaUtil.bind_copper, "");
		this.CopperNumberimage.setNum(CornucopiaUtil.copper, "");
		this.bindGlodNumberimage.setNum(CornucopiaUtil.bind_gold, "");
		this.durabilityNumberimage.setNum(CornucopiaUtil.bowl_hp, "");
		this.proLabel.text = LanUtil.getValue(101512) + CornucopiaUtil.currentGameIndex + "/" + CornucopiaUtil.totalGameIndex;
		if (CornucopiaUtil.game_over)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(101513));
			this.gamePanel.stopGame();
			AppFacade.getInstance().SendNotification("sRewardCor", 0);
		}
		else
		{
			this.gamePanel.rCorInfo();
		}
	}

	public void rGoodsInfo(List<CorVo> data)
	{
		this.gamePanel.rGoodsInfo(data);
	}

	public void hitBoom(Vector3 pos)
	{
		this.gamePanel.hitBoom(pos);
	}

	public void hitIce(Vector3 pos)
	{
		this.gamePanel.hitIce(pos);
	}

	public void unHitIce(Vector3 pos)
	{
		this.gamePanel.unHitIce(pos);
	}

	/// <summary>
	/// Once a game has begun, closing needs confirmation; the confirm path sends the reward
	/// notification before destroying. Before that, the window is destroyed without any
	/// notification.
	/// </summary>
	private void onCloseHandler(GameObject go)
	{
		if (CornucopiaUtil.isBeginGame)
		{
			MyAlert.getInstance().showWindow(LanUtil.getValue("101500"), new MyAlert.ConfirmCallback(this.onCloseCallback), LanUtil.getValue(101514), null, 0, false, 24, 400, 250);
		}
		else
		{
			this.destroy();
		}
	}

	/// <summary>
	/// Confirm callback for the close dialog; it sends "sRewardCor" with 1, which differs from the
	/// 0 sent on game over.
	/// </summary>
	private void onCloseCallback()
	{
		AppFacade.getInstance().SendNotification("sRewardCor", 1);
		this.destroy();
	}

	/// <summary>
	/// Removes the mediator by the name "CornucopiaMediator". It disposes each child once and nulls
	/// it, then destroys the two panel GameObjects after their components are disposed. speedDic,
	/// moneyDic and naijiuDic must be non-null on entry, since Clear is called on each before it is
	/// set to null.
	/// </summary>
	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator("CornucopiaMediator");
		if (this.myBg != null)
		{
			this.myBg.dispose();
			this.myBg = null;
		}
		if (this.closeIcon != null)
		{
			this.closeIcon.dispose();
			this.closeIcon = null;
		}
		if (this.gamePanel != null)
		{
			this.gamePanel.dispose();
			this.gamePanel = null;
		}
		if (this.choosePanel != null)
		{
			this.choosePanel.dispose();
			this.choosePanel = null;
		}
		if (this.chooseGameObject != null)
		{
			UnityEngine.Object.Destroy(this.chooseGameObject);
			this.chooseGameObject = null;
		}
		if (this.gameGameObject != null)
		{
			UnityEngine.Object.Destroy(this.gameGameObject);
			this.gameGameObject = null;
		}
		CornucopiaUtil.disposeAllCorGoods();
		CornucopiaUtil.speedDic.Clear();
		CornucopiaUtil.speedDic = null;
		CornucopiaUtil.moneyDic.Clear();
		CornucopiaUtil.moneyDic = null;
		CornucopiaUtil.naijiuDic.Clear();
		CornucopiaUtil.naijiuDic = null;
		// Unloads the module's UI atlas before the base class tears down the window.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenCornucopia", "uiatlas"));
		base.destroy();
	}
}
