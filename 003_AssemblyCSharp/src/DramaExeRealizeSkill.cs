//领悟技能
using System;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeRealizeSkill
{
	private UIEffect effect1;
	private GameObject container;
	
	public void start()
	{
		// Without a player avatar nothing starts, so isDramaing is never set and no later step is
		// scheduled.
		if (GlobalVar.player == null 
		    || GlobalVar.player.avatar == null)
		        return;
		
		GlobalVar.isDramaing = true;
		HookControl.Instance.Stop();
		GlobalVar.player.stopWalking();
		effect1 = UICreate.createEffect(GlobalVar.player.avatar,UrlManager.ModelPath("swordGet","effects/newbie"));
		effect1.transform.localRotation = new Quaternion(0,0,0,0);
		FrameTimerManager.getInstance().add(60,1,step2);
	}
	
	/// <summary>
	/// Does nothing; it is only passed to the mask sprite as its click handler.
	/// </summary>
	private void onMask(GameObject g)
	{
	}
	
	private void step2()
	{
		UnityEngine.Object.Destroy(effect1.gameObject);
		GameObject cameraGo = DataUtils.getMainUIGo;
		container = UICreate.createGameObject(cameraGo,0,0,0);
		UIPanel up = container.AddComponent<UIPanel>();
		up.depth = 10;
		UISprite mask = UICreate.createUISprite(container,"black_bg",0,0,onMask);
		mask.depth = -1;
		// The mask is the screen size in UI units plus 200 on each axis, so at scaleRatio 1 a
		// 1280-wide screen gives 1480 and the centred mask overhangs each side by 100.
		mask.SetDimensions(Screen.width/GlobalVar.scaleRatio+200f,Screen.height/GlobalVar.scaleRatio+200f,1f);
		
		UIEffect effect = UICreate.createEffect(container,UrlManager.ModelPath("GUI_tianShu","effects/newbie"),0,0,-200);
		effect.transform.localRotation = new Quaternion(0,0,0,0);
		
		effect.SetScale(0.1f,0.1f,0.1f);
		
		TweenScale.Begin(effect.gameObject,1,Vector3.one);
		
		DramaPopup.play("2");
		DramaPopup.instance.onPlayEnd = onEnd;
		
		// Deferred after DramaPopup.play; if NpcTalkPopup has no instance by then, nothing is
		// renamed.
		FrameTimerManager.getInstance().add(5,1,changeName);
	}
	
	private void changeName()
	{
		if (NpcTalkPopup.instance == null)
		        return;
		
		DramaVO[] lst = NpcTalkPopup.instance.getSpeakList();
		for (int i=0;i<lst.Length;i++)
		{
			lst[i].npcName = LanUtil.getValue(110371);
		}
	}
	
	private void onEnd(GameObject g)
	{
		// Clears the flag set in start and removes the mask, panel and book effect together by
		// destroying their shared container.
		GlobalVar.isDramaing = false;
		UnityEngine.Object.Destroy(container);
	}
}
