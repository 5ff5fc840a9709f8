/*
 * Shows an image that fades in repeatedly while jumping between two spots, then removes it. start
 * registers the instance as DramaControl2.currentExe so dispose can end it early. onAlpha runs
 * every 2 frames, 60 times, and then destroy calls onOver.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

//图片弹出

public class DramaExePop : IExeAction{ 
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
    private float alpha=1f;
	private Image img;
	public void start()
    {
		DramaControl2.currentExe=this;
		img =  UICreate.create<Image>(MainPanel.bottomMiddle, 0, 0, 0);
		img.setLocation (1, 100, 0);
		img.Url = UrlManager.GetImagesPath ("newbie/hou.png");
		FrameTimerManager.getInstance ().add (2, 60, onAlpha,destroy);
    }
	
	private void onAlpha(){
		UITexture uitext = img.transform.GetChild (0).transform.GetComponent<UITexture> ();
		uitext.color = new Color (1, 1, 1,alpha);
		// Because alpha starts at 1, the first tick wraps it to 0 at once. Each later fade-in
		// takes about 20 ticks, and every wrap swaps the image between x 1 and x -50.
		alpha += 0.05f;
		if (alpha >= 1f) {
			alpha = 0;
			//判断运动到哪个位置了，而且要保证每次图片不管在什么位置都要先滑到右边去
			if(img.transform .localPosition .x >0)img.setLocation (-50, 100, 0);
			else img.setLocation (1, 100, 0);
		}
		
	}
	private void destroy(){
		FrameTimerManager.getInstance ().remove (onAlpha);
		UnityEngine.Object.DestroyObject (img.MainTexture);
		if (img != null) {
			img.dispose ();
			UnityEngine.Object.Destroy (img);
			img = null;
		}
		onOver (null);
	}
	public void dispose(){
		destroy ();
	}
}
