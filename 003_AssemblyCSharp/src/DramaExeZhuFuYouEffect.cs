/*
 * Shows the player's career weapon enlarging over a black mask. start locks the scene and loads
 * the career's role bundle; LoadWeaponComplete builds the weapon and its effect inside a shared
 * container and starts a drama popup. onEnd runs when that popup ends, calling onOver, clearing
 * isDramaing and destroying the container.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeZhuFuYouEffect
{
	public UIEventListener.VoidDelegate onOver;
	//武器
	private List<String> weaponList = new List<String>(){
		"weapon_10004",
		"weapon_20004",
		"weapon_30004"
	};
	//武器特效根节点
	private List<String> weaponEffectRootList = new List<String>(){
		"GUI_ZS_SC",
		"GUI_FS_SC",
		"GUI_CK_SC"
	};
	
	private GameObject container;
	private UIEffect effect;
	
	public void start()
	{
		GlobalVar.isDramaing = true;
		HookControl.Instance.Stop();
		GlobalVar.player.stopWalking();
		
		//创建容器
		GameObject cameraGo = DataUtils.getMainUIGo;
		container = UICreate.createGameObject(cameraGo,0,0,0);
		UIPanel up = container.AddComponent<UIPanel>();
		up.depth = 10;
		
		//遮罩
		UISprite mask = UICreate.createUISprite(container,"black_bg",0,0,onMask);
		mask.depth = -1;
		mask.SetDimensions(Screen.width/GlobalVar.scaleRatio+200f,Screen.height/GlobalVar.scaleRatio+200f,1f);
		
		//加载武器
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("u"+PlayerData.getInstance().data.career,"roles"),LoadWeaponComplete,null,null,null,2);
	}
		
	private void onMask(GameObject g)
	{}
	
	private void LoadWeaponComplete(LoadParam param)
	{
		//创建武器
		GameObject o = (GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load(weaponList[PlayerData.getInstance().data.career-1], typeof(GameObject)));
		o.transform.parent = container.transform;
		o.transform.localScale = 0.5f*Vector3.one;
		o.transform.localPosition = new Vector3(0,170,-200);
		o.transform.localEulerAngles = new Vector3(0,0,70);
		//创建武器特效
		effect = UICreate.createEffect(o,UrlManager.ModelPath(weaponEffectRootList[PlayerData.getInstance().data.career-1],"effects/weaponEffect"));
		effect.transform.localEulerAngles = Vector3.zero;
		
		// The target scale depends on career; any career outside 1 to 3 keeps Vector3.one.
		Vector3 sacle = Vector3.one;
		switch(PlayerData.getInstance().data.career)
		{
		case 1:
			sacle = 2.3f*Vector3.one;
			break;
		case 2:
			sacle = 1.8f*Vector3.one;
			break;
		case 3:
			sacle = 4f*Vector3.one;
			break;
		}
		
		TweenScale.Begin(o,1,sacle);
		
		DramaPopup.play("40");
		DramaPopup.instance.onPlayEnd = this.onEnd;
		
		//释放
		LoadManager.getInstance().removeResource(param.url);
	}
	
	private void onEnd(GameObject g)
	{
		
		onOver(null);
		GlobalVar.isDramaing = false;
		// Destroying the container also removes the mask, weapon and effect parented to it.
		UnityEngine.Object.Destroy(container);
		ImageAlert.show("zhufuyou",150);
	}
}
