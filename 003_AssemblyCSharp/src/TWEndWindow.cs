/*
 * Shows a small end-of-run window with a sliced background from the TowardsWelkin atlas and closes
 * it after a countdown. A one-second repeating timer decrements disappearTime and calls destroy
 * once the count drops below zero. destroy stops the timer, resets the count to 7, releases the
 * background and unloads the atlas resource, so a reused instance starts a fresh countdown.
 */
using UnityEngine;
using AssemblyCSharp;

public class TWEndWindow : Window
{
	private int disappearTime = 7;
	private static TWEndWindow instance;
	private Button closeBtn;
	private UISprite btnRanking;
	private UIAtlasSimpleBg winBg;

	protected override void OnStart()
	{
		z = -200;
		InitUI();
	}

	private void InitUI()
	{
		winBg = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("TowardsWelkin","endWinBg","uiatlas"),0,65,463,228,0);
		winBg.type = UISprite.Type.Sliced;
		winBg.depth=5;

		eo.gameObject.SetActive(false);
		btnClose.gameObject.SetActive(false);

		// The IsInvoking check keeps a second InitUI call from starting a second timer.
		if(disappearTime > 0 && !IsInvoking("OnTimer")) InvokeRepeating("OnTimer",1,1);
	}
	

	private void OnRanking(GameObject go)
	{
		//诛仙台排行
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("TowardsWelkinRankWin",0,1));
		destroy ();
	}

	private void OnTimer()
	{

		// The count is decremented before the test: from 7 it reads 6 down to 0 on the first seven
		// ticks and -1 on the eighth, so the window closes about eight seconds after it opens.
		if(--disappearTime < 0)	
		{
			CancelInvoke();
			destroy();
		}
	} 

	private void OnCloseClick(GameObject go)
	{
		destroy();
	}

	public static TWEndWindow getInstance()
	{
		if(instance == null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<TWEndWindow>();
			go.name = "TWEndWindow";
		}
		return instance;
	}

	public override void show ()
	{
		base.show ();
	}

	public override void destroy()
	{
		CancelInvoke ();
		disappearTime = 7;
		if(winBg != null)
		{
			winBg.Clean();
			winBg = null;
		}
		base.destroy ();
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("TowardsWelkin","uiatlas"));
	}

}
