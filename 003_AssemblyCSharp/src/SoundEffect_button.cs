/*
 * A 60 by 60 button that cycles spriteIndex through 0, 1, 2, 0 on each click. It stores
 * spriteIndex+1 as gameExpress in SettingData, applies the setting and sends sEditSetting. The
 * shown sprite is set only by SetSpriteName, which OnAllClick does not call.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;


public class SoundEffect_button : MonoBehaviour {
	//	light: 1_liuchang
	//	normal: 2_pingheng
	//	fine: 3_jingmei

	private UISprite spriteBG =null;
	private UIAtlas atlas=null;
	public List<string> spriteList=null;
	public int spriteIndex =0;
	// Use this for initialization
	void Start () {
		// SetSpriteName works only after Start, which creates spriteList and spriteBG.
		spriteList = new List<string>();
		CreateChildren();
	}
	void CreateChildren()
	{
		atlas = MyUISettings.atlas;
		spriteList.Add("1_liuchang");
		spriteList.Add("2_pingheng");
		spriteList.Add("3_jingmei");
		
		spriteBG=UICreate.createUISprite(gameObject,spriteList[spriteIndex],0,0);
		
		spriteBG.pivot=UIWidget.Pivot.Center;
		spriteBG.SetDimensions(60,60);
		spriteBG.name="spriteBG";
		spriteBG.transform.localPosition=Vector3.one;
		spriteBG.atlas = atlas;
		SetSpriteName(spriteIndex);
		spriteBG.depth=1;
		
		BoxCollider bkCollider = gameObject.AddComponent<BoxCollider>();
		bkCollider.center=Vector3.zero;
		bkCollider.size=new Vector3(60,60);
		bkCollider.transform.localPosition=Vector3.one;
		UIEventListener listener=gameObject.AddComponent<UIEventListener>();
		listener.onClick=OnAllClick;
		UIButtonScale buttonScale=gameObject.AddComponent<UIButtonScale>();
		buttonScale.hover=new Vector3(1.1f,1.1f,1.1f);
		buttonScale.pressed=Vector3.one;
		
		TweenScale tw=gameObject.AddComponent<TweenScale>();	
		tw.from=new Vector3(1.1f,1.1f,1.1f);	
		tw.to=Vector3.one;
	}
	/**
	* 事件处理
	* */
	private void OnAllClick(GameObject go)
	{
		spriteIndex++;
		// Wraps after the last of the three sprites. Example: index 2 becomes 0, so gameExpress is
		// 1.
		if(spriteIndex>2)spriteIndex=0;
		SettingData.getInstance().VoData.gameExpress = spriteIndex+1;
		AssemblyCSharp.SettingUtil.rSetting();
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sEditSetting", SettingData.getInstance().VoData);
		
	}
	public void SetSpriteName(int index)
	{
		spriteBG.spriteName=spriteList[index];
	}	
		
	public void setLocation(float x,float y,float z=0){
		this.gameObject.transform.localPosition=new Vector3(x,y,z);	
	}
}
