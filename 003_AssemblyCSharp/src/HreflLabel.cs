/*
 * Makes a UILabel clickable. Start fits a BoxCollider to the label's printed text when none exists
 * and hooks a click listener that opens two menus. OnClick reads the link under the click point
 * and dispatches it: a web address opens in the browser, a module name opens that module, and a
 * "route" link starts automatic movement to a scene position.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

/**
 * 激活活动超联接
 * */
public class HreflLabel : MonoBehaviour
{    
		private UILabel label;
		void Start()
		{
				label = gameObject.GetComponent<UILabel>();      
				
				if(gameObject.GetComponent<BoxCollider>() == null)
				{
						BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
						// A centre-pivoted label needs no offset. Any other pivot is treated as
						// top-left, shifting the centre half the width right and half the printed
						// height down.
						if(label.pivot == UIWidget.Pivot.Center)
								boxCollider.center = Vector3.zero;
						else
								boxCollider.center = new Vector3(label.width/2,-label.printedSize.y/2);
						boxCollider.size = new Vector3(label.width,label.printedSize.y);
				}
				UIEventListener uiEvent = UIEventListener.Get(gameObject);  
				uiEvent.onClick = onDecClickHandler;            
		}
		private void onDecClickHandler(GameObject go)
		{
    		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("itemDetail",-1));
    		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("TipsPanel",-1));
		}
		private void OnClick()
		{
				UILabel lb = GetComponent<UILabel>();
				string url = lb.GetUrlAtPosition(UICamera.lastHit.point); 
				// Clicks with no link, or during loading, do nothing.
				if (url == null || DragonRoadUtil.gameState == GameState.LOADING)return;
				//做直接间路判断
				if(PlayerData.getInstance().data.sceneId > 20000)
				{
						if(PlayerData.getInstance().data.sceneId!=40103 && PlayerData.getInstance().data.sceneId!=40113
						   &&  PlayerData.getInstance().data.sceneId!=40104)
								return;
				}
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("OPENBOX",0));
				
				//判断网址 
				string regexStr = @"((http|ftp|https)://)(([a-zA-Z0-9\._-]+\.[a-zA-Z]{2,6})|([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}))(:[0-9]{1,4})*(/[a-zA-Z0-9\&%_\./-~-]*)?";
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex( regexStr );
				if (regex.IsMatch(url)){			
						Application.OpenURL(url);
						return;
				}
				//执行路由
				if(MainWinUtil.IsCanJump(url))
				{
						// The module name is the text before the first underscore, and the module
						// is opened only if it is not already shown.
						if(ModuleConfig.getInstance().getModule(url.Split('_')[0]).isShow == false){
								NewBieUtil.closeAllWin();
								AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam(url.Split('_')[0],0,1));
						}
						return;
				}
				// Route links have the form "route,sceneId,x,y,thingId". For example,
				// "route,1001,30,40,5" targets scene 1001 at (30,40), and because thingId 5 is
				// non-zero it also talks to that NPC.
				if(url.Split(',')[0] == "route")
				{
						AutoRouteVO auto = new AutoRouteVO();//路由vo
						auto.sceneId=int.Parse(url.Split(',')[1]);
						auto.thingId=int.Parse(url.Split(',')[4]);
						if(auto.thingId!=0)
								auto.action=RolePlayer.NPC_TALK;
						auto.absolute = new Vector2(int.Parse(url.Split(',')[2]), int.Parse(url.Split(',')[3]));
						
						WorldMapUtil.endPoint = auto;
						WorldMapUtil.moveTo(WorldMapUtil.endPoint);     
						return;
				}
		}
}
