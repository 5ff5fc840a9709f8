/*
 * Keeps a row of clickable notice icons under one container and centres the row again through
 * autoPos whenever an icon is added or removed. setData adds a button for each icon type, or only
 * replaces the data on an existing button, and onClickHandler reads the button's IconVo and
 * dispatches by button name to team, wedding, notice or trade handling. selectIcon and currentData
 * carry state from a click to the later alert callbacks (ClickOK, onAccept, onRefuse), so those
 * callbacks depend on a click having happened first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Proto;

namespace AssemblyCSharp
{
	public class IconPanel
    {	
		/// <summary>
		/// Container parented to the constructor's parent; every icon button, the panel position
		/// and the slide tween act on it.
		/// </summary>
		private GameObject content;
		public static string ICON_TEAM="teamIcon";
		public static string ICON_WEDDING="weddingIcon";
		public static string ICON_FLUENCY="fluencyNotice";
		public static string ICON_TRADE="tradeIcon";
		private CustomInlayButton selectIcon;
		/// <summary>
		/// Icons in display order; autoPos lays them out by index, and getIcon returns the first
		/// one whose name equals the requested type.
		/// </summary>
		private List<CustomInlayButton> iconList;
		private int iconWidth=55;
		private int iconHeight=51;
		private int iconCrosswiseGap=10;
		private int iconLengthwaysGap=10;
		/// <summary>
		/// Team invite stored by prompt and read back by onAccept or onRefuse when the alert is
		/// answered.
		/// </summary>
		private object currentData;
		public IconPanel (GameObject parent)
        {
			iconList=new List<CustomInlayButton>();
        	content = UICreate.createGameObject (parent, 0, 0, 0);
			content.name = "IconPanel";
			content.gameObject.transform.localScale = new Vector3 (1, 1, 1);
			
		}
		public void setData(IconVo data)
		{
			
			// Wedding icons skip the reuse check, so each wedding IconVo gets its own button even
			// while one is already shown; other types only refresh the data of their existing
			// button.
			CustomInlayButton iconBtn=getIcon(data.type);
			if(iconBtn==null || data.type == ICON_WEDDING)
			{
				CustomInlayButton cib =MainWinUtil.getInlayIcon(content,data.type,data.type,"","",iconWidth,iconHeight,10,20,true);
				cib.onClick=onClickHandler;
				cib.data=data;
				iconList.Add(cib);
				autoPos();
				// A new team icon gets its shine effect through addEffect, and a new trade icon
				// gets the same effect directly on its button.
				if(data.type==ICON_TEAM)
				{
					addEffect();
				}else if(data.type==ICON_TRADE)
				{
					UICreate.createEffect(cib.gameObject,UrlManager.ModelPath("GUI_ZD_shine","effects"),0,0,0);
				}
			}else{
				iconBtn.data=data;
			}
		}
		private void addEffect()
		{
			CustomInlayButton iconBtn=iconList[0];
			// Stops on the first button whose data has the team type; setData has just added one,
			// so the loop finds a team icon.
			for(int i=0;i<iconList.Count;i++){
				iconBtn=iconList[i];
				IconVo temp=iconBtn.data as IconVo;
				if(temp.type==ICON_TEAM)
				{
					break;
				}
			}
			UICreate.createEffect(iconBtn.gameObject,UrlManager.ModelPath("GUI_ZD_shine","effects"),0,0,0);
		}
		private void autoPos()
		{
			int quantity=iconList.Count;
			// For 3 icons: 3*55 + 2*10 = 185, so x starts at -185/2 = -92 (integer division) and
			// steps by 65, giving -92, -27 and 38, all at y 50.
			int widthSum=quantity*iconWidth+(quantity-1)*iconCrosswiseGap;
			for(int i=0;i<quantity;i++)
			{	
				CustomInlayButton button=iconList[i];
				button.setLocation(-widthSum/2+i*(iconWidth+iconCrosswiseGap),50,0);
			}
		}
		private CustomInlayButton getIcon(string type)
		{
			CustomInlayButton findBtn=null;
			CustomInlayButton currentBtn;
			int len=iconList.Count;
			for(int i=0;i<len;i++)
			{
				currentBtn=iconList[i];
				if(currentBtn.name==type)
				{
					findBtn=currentBtn;
					break;
				}
			}
			return findBtn;
		}
		private void onClickHandler(GameObject go)
		{
			CustomInlayButton btn=go.GetComponent<CustomInlayButton>();
			selectIcon=btn;
			IconVo iconVo=btn.data as IconVo;
			// Removable icons are destroyed and the row is laid out again before dispatch; Unity's
			// Destroy takes effect at the end of the frame, so btn.name can still be read by the
			// checks below.
			if(iconVo.isRemove)
			{
				GameObject.Destroy(btn.gameObject);
				iconList.Remove(btn);
				autoPos();
			}
			if(btn.name==ICON_WEDDING)
			{
				clickWeddingIcon(iconVo);
			}
			// This literal has the same value as ICON_TEAM.
			if(btn.name=="teamIcon")
			{
				clickTeamIcon(iconVo);
			}
			if(btn.name==ICON_FLUENCY)
			{
				MyAlert.getInstance().showWindow(LanUtil.getValue(107112),OnSureBtn,LanUtil.getValue(107113),null);
			}
			if(btn.name==ICON_TRADE)
			{
				TradeRespondWindow.getInstance().showWindow(iconVo.data as string);
			}
		}
		private void OnSureBtn()
		{
			
		}
		private void clickWeddingIcon(IconVo vo)
		{
			// Outside a base scene only a message is shown, and the wedding icon stays.
			if(!MapUtil.isBaseScene( PlayerData.getInstance().data.sceneId))
			{
				OperateAlert.getInstance().show(LanUtil.getValue(110335));
			}else{
				// MyAlert takes its layout from these statics, so they must be set before
				// showWindow is called.
				MyAlert.align =NGUIText.Alignment.Left;
				MyAlert.cancelEnable=true;
				MyAlert.txtYOffset=25;
				MyAlert.spaceY=15;
				MyAlert.txtHeight=150;
				MyAlert.getInstance().showWindow(
					string.Format(LanUtil.getValue(110336),(vo.data as ProtoWeddingIcon).wedding_req_name,(vo.data as ProtoWeddingIcon).wedding_partner_name),
					ClickOK,"",null,0,true,24,600,250);

			}
		}
		private void ClickOK()
		{
			// Routes the player to a fixed scene and coordinate, then removes the wedding icon
			// that onClickHandler stored in selectIcon.
			AutoRouteVO routVo = new AutoRouteVO();
			routVo.sceneId = 10400;
		    routVo.absolute = new Vector2(1415,8319);
			routVo.action=RolePlayer.SCENE;
			WorldMapUtil.endPoint = routVo;
			WorldMapUtil.moveTo(routVo);
			GameObject.Destroy(selectIcon.gameObject);
			iconList.Remove(selectIcon);
			autoPos();
		}
		
		private void clickTeamIcon(IconVo iconVo)
		{
			// TeamUtil.iconList works as a stack: the newest entry is popped and shown, and the
			// team icon is removed only when the stack becomes empty, so repeated clicks walk back
			// through older entries.
			int length=TeamUtil.iconList.Count;
			Hashtable backHashtable=null;
			if(length>0)
			{
				backHashtable=TeamUtil.iconList[length-1];
				TeamUtil.iconList.RemoveAt(length-1);
			}
			if(TeamUtil.iconList.Count==0)
			{
				removeIcon(ICON_TEAM);
			}
			// Entries of type 2 are answered through the local accept/refuse prompt, using the
			// Proto80101501 on the clicked icon; other types go to TeamAlert with the popped
			// table.
			if(Convert.ToInt32(backHashtable["type"])==2)prompt(iconVo.data as Proto80101501);
			else TeamAlert.getInstance().showWindow(backHashtable);
		}
		private void prompt(Proto80101501 data)
		{
			currentData=data;
			MyAlert.cancelEnable=true;
			MyAlert.OK_STR="同意";
			MyAlert.CANCEL_STR="拒绝";
			MyAlert.txtYOffset=25;
			MyAlert.getInstance().showWindow(string.Format("[1a251b]玩家[ff0000]{0}[-]邀请你加入[ff0000]{1}[-]战队[-]",data.leader_name,data.team_name),onAccept,null,onRefuse);
		}
		private void onAccept()
		{
			// Answer code "1" accepts the invite for team_id; onRefuse sends "2" for the same
			// team.
			AppFacade.getInstance().SendNotification("sPeakResponseInvite",new List<object>(){(currentData as Proto80101501).team_id.ToString(),"1"});
		}
		private void onRefuse()
		{
			AppFacade.getInstance().SendNotification("sPeakResponseInvite",new List<object>(){(currentData as Proto80101501).team_id.ToString(),"2"});
		}
		public void removeIcon(string type)
		{
			// Removes only the first icon of that type, and does nothing when none exists.
			CustomInlayButton btn=getIcon(type);
			if(btn!=null)
			{
				GameObject.Destroy(btn.gameObject);
				iconList.Remove(btn);
				autoPos();
			}
		}
		public void setLocation(int x,int y,int z=0)
		{
				content.transform.localPosition=new Vector3(x,y,z);
		}
		public void setVisible(bool isVisible)
		{
			content.SetActive(isVisible);
				
		}
		public void showEverything(bool isShow)
		{
			
			// Slides the container to local y -219 when shown and to y -410 when hidden, using
			// MainWinUtil's show and hide durations.
			if(isShow)
			{
				iTween.MoveTo(content.gameObject,iTween.Hash( "position",new Vector3(0,-219,0), "time",MainWinUtil.flashShowTime,"islocal",true,"oncomplete","SwithOutEnd"));
			}else{
				iTween.MoveTo(content.gameObject,iTween.Hash("position",new Vector3(0,-410,0), "time",MainWinUtil.flashHideTime,"islocal",true,"oncomplete","SwithOutEnd"));
			}
			
		}
		
	}
}
