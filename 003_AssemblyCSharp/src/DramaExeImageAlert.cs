/*
 * Shows an image in the bottom-middle UI that fades out and back in, then removes it. start
 * creates the image and registers onAlpha with a count of 130 and destroy as the completion
 * callback, so both share img and the fade state.
 */
using UnityEngine;
using AssemblyCSharp;

//添加一个主界面图片

 public class DramaExeImageAlert { 
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
    private float alpha=1f;
	private Image img;
	private int flag=1;
    public void start()
    {
		img =  UICreate.create<Image>(GameObject.Find ("bottomMiddle"), 0, 150, 0);
		img.Url = UrlManager.GetImagesPath ("effect/juqing_1.png");
		FrameTimerManager.getInstance ().add (1, 130, onAlpha,destroy);
    }
	
	private void onAlpha(){
		UITexture uitext = img.transform.GetChild (0).transform.GetComponent<UITexture> ();
		uitext.color = new Color (1, 1, 1,alpha);
		// flag sets the direction. Starting at 1, alpha drops by 0.05 per tick to about 0.05, then
		// climbs back to 1, so each full pulse takes roughly 40 ticks.
		alpha -= 0.05f * flag;
		if (alpha <= 0.05f)
			flag = -1;
		else if (alpha >= 1f)
			flag = 1;
	}
	private void destroy(){
		FrameTimerManager.getInstance ().remove (onAlpha);
		Object.DestroyObject (img.MainTexture);
		if (img != null) {
			img.dispose ();
			Object.Destroy (img);
			img = null;
		}
	}
}
