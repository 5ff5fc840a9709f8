/*
 * Shows three choice balls. The exp and lingli balls send the "sTrialsWish" notification with 1 or
 * 2, and the tool ball replaces this panel with TrialsChooseAwardPanel under the same parent. The
 * numbers under the exp and lingli balls come from the routine config's level_award in preview,
 * and from TrialsControl.exp and anima otherwise. delayShow hides the panel, plays a drama and
 * clears those values, and the drama's end triggers onEnd, which destroys the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class TrialsChooseWishPanel : MonoBehaviour
{
	public static TrialsChooseWishPanel instance;
	public bool isPreview = false;
	
	private UIAtlasSimpleBg btnExp;
	private UIAtlasSimpleBg btnTool;
	private UIAtlasSimpleBg btnLingli;
	private NumberImage num1;
	private NumberImage num2;
	
	private void Start()
	{
		instance = this;
		UIPanel panel= this.gameObject.AddComponent<UIPanel>();
		panel.depth = 20;
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = 3500;
		btnExp = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("shilianTask","expBall"),-282,-84);
		btnExp.depth =1;
		btnTool = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask","toolBall"), 4, -203);
		btnTool.depth =1;
		btnLingli = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask","lingliBall"), 280, -83);
		btnLingli.depth =1;
		
		Dictionary<string,object> data = (JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("routine"), TrialsControl.WISHT_TASK + ".level_award")) as Dictionary<string,object>;
		// The level offset picks the config keys. Example: level 45 reads "exp.15" and "anima.15".
		int num =  PlayerData.getInstance().data.lvl - 30;
		int tempExp = JsonUtil.getInt(data,"exp."+num);
		int tempAnima = JsonUtil.getInt(data,"anima."+num);
		// Outside preview the config values are discarded in favor of TrialsControl's values.
		if(!isPreview){
			tempExp = TrialsControl.exp;
			tempAnima =  TrialsControl.anima;
		}
		
		// Centers the 23-unit digits under the ball. Example: 1234 has four digits, giving -287 -
		// 34.5 = -321.5, which truncates to x -321 at y -116.
		num1 = UICreate.create<NumberImage>(gameObject, (int)(-287f - (tempExp.ToString().Length-1)*23/2f), -27f - 89, 0);
		num1.numWidth = 23;
		num1.prefix = "longsheng";
		num1.setNum(tempExp,"");
		num2 = UICreate.create<NumberImage>(gameObject,(int)(285f - (tempAnima.ToString().Length-1)*23/2f), -27f - 89, 0);
		num2.numWidth = 23;
		num2.prefix = "longsheng_b";
		num2.setNum(tempAnima,"");
		
		UIEventListener listener = UIEventListener.Get(btnExp.gameObject);
		listener.onClick = onClick;
		BoxCollider col = btnExp.gameObject.AddComponent<BoxCollider>();
		col.size =new Vector3(btnExp.width,btnExp.height,0);
		
		listener = UIEventListener.Get(btnTool.gameObject);
		listener.onClick = onClick;
		col = btnTool.gameObject.AddComponent<BoxCollider>();
		col.size =new Vector3(btnTool.width,btnTool.height,0);
		
		listener = UIEventListener.Get(btnLingli.gameObject);
		listener.onClick = onClick;
		col = btnLingli.gameObject.AddComponent<BoxCollider>();
		col.size =new Vector3(btnLingli.width,btnLingli.height,0);
	}
	
	private void onClick(GameObject g)
	{
		if(g == btnExp.gameObject){
			if(isPreview){
				OperateAlert.getInstance().show(LanUtil.getValue("100110"));
				return ;
			}
			DramaPopup.instance = null;//防止被移除
			TrialsControl.updateTrace(2);
			AppFacade.getInstance().SendNotification("sTrialsWish",1);
		}
		if(g == btnLingli.gameObject){
			if(isPreview){
				OperateAlert.getInstance().show(LanUtil.getValue("100110"));
				return ;
			}
			DramaPopup.instance = null;//防止被移除
			TrialsControl.updateTrace(2);
			AppFacade.getInstance().SendNotification("sTrialsWish",2);
		}
		if(g == btnTool.gameObject){
			// Destroy is deferred, so the parent is still reachable when the award panel is
			// created next to this panel with the same preview flag.
			Destroy(this.gameObject);
            UICreate.create<TrialsChooseAwardPanel>(gameObject.transform.parent.gameObject).isPreview = isPreview;
		}
	}
	
	public void delayShow(bool isBaoJi)
	{
		this.gameObject.SetActive(false);
		// Plays drama "25" when isBaoJi is true and "24" otherwise, then routes its end to onEnd.
		DramaPopup.play(isBaoJi?"25":"24");
		DramaPopup.instance.isShowModel = false;
		DramaPopup.instance.onPlayEnd = onEnd;
		// Cleared here so a later non-preview opening shows zero until TrialsControl is set again.
		TrialsControl.exp = 0;
		TrialsControl.anima = 0;
	}
	
	private void onEnd(GameObject g)
	{
		instance = null;
		// Unloads the lingli atlas texture, then destroys the parent, which removes this panel
		// along with it.
		Resources.UnloadAsset(btnLingli.atlas.texture);
		Destroy(transform.parent.gameObject);
		DramaControl.getInstance().canMove = true;
	}
}
