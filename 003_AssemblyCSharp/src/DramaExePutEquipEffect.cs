/*
 * Plays a property-gain effect on the player's avatar, then floats one stat line per timer tick
 * above the player's name label. Each queued "name,value" entry becomes a stat sprite, a "n+" sign
 * and a number image that tween upward. The list is consumed front to back, so show removes itself
 * once it is empty, while a separate timer destroys the avatar effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExePutEquipEffect
{
	private UIEffect effect;
	private List<String> list;
	
	public DramaExePutEquipEffect()
	{
		List<String> temp = new List<String>();
		temp.Add("attack,1987");
		temp.Add("defence,589");
		temp.Add("mingzhong,587");
		temp.Add("shanbi2,354");
		temp.Add("baoji2,587");
		temp.Add("renxing,478");
		temp.Add("life,2584");
		list = temp;
	}
	
	public void start()
	{
		effect = UICreate.createEffect(GlobalVar.player.avatar,UrlManager.ModelPath("getProperty","effects"));
		effect.transform.localEulerAngles = Vector3.zero;
		
		FrameTimerManager.getInstance().add(60,1,dispose);
		FrameTimerManager.getInstance().add(10,0,show);
	}
	
	private void show()
	{
		if (list.Count==0) 
		{
			FrameTimerManager.getInstance().remove(show);
			return;
		}else
		{
			// k[0] is the sprite name and k[1] must parse as an integer or int.Parse throws. For
			// example, "defence,589" shows the defence sprite followed by 589.
			String[] k = list[0].Split(',');
			list.RemoveAt(0);
			
			GameObject g = UICreate.createGameObject(GlobalVar.player.self.transform.Find("root/root_zhixing/name/Label").gameObject,0,-30);
			UICreate.createUISprite(g,k[0],-80,0);
			UICreate.createUISprite(g,"n+",-30,0,null,MyUISettings.number);
			
			NumberImage numberImage = UICreate.create<NumberImage>(g);
			numberImage.prefix = "n";
			numberImage.setNum(int.Parse(k[1]));
			// Digit spacing is the width of the "n0" sprite plus 5.
			numberImage.numWidth = MyUISettings.number.GetSprite(numberImage.prefix+"0").width+5;
			
			VipItemFly mvi = g.AddComponent<VipItemFly>();
			
			iTween.MoveTo(g,iTween.Hash("position",new Vector3(0,121,0),"time",1,"islocal",true,"oncomplete","SwithOutEnd","easeType",iTween.EaseType.easeOutCirc));
		}
	}
	
	private void dispose()
	{
		UnityEngine.Object.Destroy(effect.gameObject);
	}

}
