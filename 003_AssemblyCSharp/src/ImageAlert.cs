/*
 * Fades out a named image loaded from effect/{id}.png at the bottom middle of the screen. The
 * static dic keeps one alert per id, so showing an id that is still fading does nothing. Each
 * alert loses 0.05 alpha per tick of a timer with interval 6, about twenty ticks from full to
 * clear. It then removes itself from dic so the id can show again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class ImageAlert
{
	public ImageAlert(){}
	private static Dictionary<string, ImageAlert> dic = new Dictionary<string, ImageAlert>();	
	private string name;
	private Image img;
	private float alpha;
	public bool isShow;
	public int y;
	public void create(string id, int posY = 150)
	{
		isShow = true;
		name = id;
		y  = posY;
		img = UICreate.create<Image>(DataUtils.getBottomMiddleGo, 0, posY, 0);
		img.Url = UrlManager.GetImagesPath("effect/" + id + ".png");
		img.gameObject.AddComponent<UIPanel>().depth = 20;
		alpha = 1f;
		FrameTimerManager.getInstance().add(6, 0, onAlpha);	
	}
	
	void onAlpha()
	{  
		// The texture is read from the Image's first child, which must hold a UITexture.
		UITexture uitexture = img.transform.GetChild(0).transform.GetComponent<UITexture>();
		uitexture.color = new Color(1f, 1f, 1f, alpha);
		alpha -= 0.05f;
		if (alpha <= 0f) destroy(); 
	}
	
	private void destroy()
	{
		isShow = false;
		FrameTimerManager.getInstance().remove(onAlpha);
		UnityEngine.Object.DestroyObject(img.MainTexture);
		if (img != null)
		{
			img.dispose(); //非常重要，要释放source
			UnityEngine.Object.Destroy(img);
			img = null;
		}
		// Removing the entry here is what allows the same id to be shown again.
		dic.Remove(name);
	}
	
	public static void show(string id, int posY = 150)
	{
        if (!dic.ContainsKey(id))
        {
            dic[id] = new ImageAlert();
            dic[id].create(id, posY);
        }		
		// Showing "duaduan" removes a still-visible "shifang" alert at once.
		if ( id == "duaduan" && dic.ContainsKey("shifang")) dic["shifang"].destroy();  //魅惑施放后，断断出现的时候清除魅惑施放的字
	}
}
