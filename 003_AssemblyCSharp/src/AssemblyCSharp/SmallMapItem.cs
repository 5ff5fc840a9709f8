/*
 * Pop-up of round action buttons shown over a world-map scene icon. InitButton stores the scene
 * data and builds the background image and the walk, transfer and (for a scene that is not
 * current) open buttons. Each widget is created only while its field is null and is reused on
 * later calls. Walk starts auto-routing to the stored position, transfer sends a teleport request
 * either directly or after a cost prompt, and open asks for another map to be shown. Clean
 * disposes the widgets and nulls them so that InitButton can build them again.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;



namespace AssemblyCSharp
{
	public class SmallMapItem : MonoBehaviour
	{
		//设定地图图片
		private UIAtlasSimpleBg mapImage;
		//行走按钮
		private CustomInlayButton walkBtn;
		//传送按钮
		private CustomInlayButton transferBtn;
		//打开地图按钮
		private CustomInlayButton openBtn;
		//数据
		private BaseVo vo;
		//配置数据
		private Dictionary<string,object> config;
		//目标数据
		private BaseVo targetVO;
		private bool iscurrent =false;
		public SmallMapItem()
		{

		}
		//销毁数组
		public void Clean()
		{
			if (mapImage!=null)
			{
				mapImage.Clean();
				mapImage = null;
			}
			if (walkBtn!=null)
			{
				walkBtn.dispose();
				walkBtn = null;
			}
			if (transferBtn!=null)
			{
				transferBtn.dispose();
				transferBtn = null;
			}
			if (openBtn!=null)
			{
				openBtn.dispose();
				openBtn = null;
			}
		}
		/// <summary>
		/// Widgets are parented to this component's own gameObject. Because each one is built only
		/// while null, the layout chosen by iscurrent on the first call stays in place until Clean
		/// resets the fields.
		/// </summary>
		public void InitButton(BaseVo vo,GameObject gameobject,bool iscurrent=false)
		{
			this.vo = vo;
			this.iscurrent = iscurrent;
			
			if (mapImage == null)
			{
				mapImage = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("mapicon", "circle_btn", "uiatlas"),0, 0);
				mapImage.setSize(155, 155);
				mapImage.setDepth(5);
				mapImage.name = vo.sceneId + "Image";
			}
			
			if(config == null)
			{
				config = WorldMapUtil.config;
			}
			
			// For the current scene, only walk and transfer exist and walk takes the right slot
			// (75,0). Otherwise walk moves to (0,75) and open takes the right slot.
			if (iscurrent)
			{
					if (walkBtn == null)
					{
						walkBtn = UICreate.createCustomInlayButton(gameObject, "walkBtn", "circle_bg1","circle_bg1","circle_bg2", 100, -50, null, "mapicon");
						walkBtn.onClick = onWalkClick;
						walkBtn.setSize(60, 60);
						walkBtn.setDepth(6);
						walkBtn.setLocation(75, 0, 0);
						UICreate.createLabel (walkBtn.gameObject, LanUtil.getValue(110339), -21, -2,100,30,20).depth =7;
					}
			}
			else
			{
					if (walkBtn == null)
					{
						walkBtn = UICreate.createCustomInlayButton(gameObject, "walkBtn", "circle_bg1","circle_bg1","circle_bg2", 100, -50, null, "mapicon");
						walkBtn.onClick = onWalkClick;
						walkBtn.setSize(60, 60);
						walkBtn.setDepth(6);
						walkBtn.setLocation(0, 75, 0);
						UICreate.createLabel (walkBtn.gameObject, LanUtil.getValue(110339), -21, -2,100,30,20).depth =7;
					}
					if (openBtn == null)
					{
						openBtn = UICreate.createCustomInlayButton(gameObject, "openBtn", "circle_bg1", "circle_bg1", "", 100, -50, null, "mapicon");
						openBtn.onClick = onOpenClick;
						openBtn.setSize(60, 60);
						openBtn.setDepth(6);
						openBtn.setLocation(75, 0, 0);
						UICreate.createLabel (openBtn.gameObject, LanUtil.getValue(110340), -21, -2,100,30,20).depth =7;
					}
			}
			// Transfer is added in both layouts and always sits in the left slot (-75,0).
			if (transferBtn == null)
			{
				transferBtn = UICreate.createCustomInlayButton(gameObject, "transferBtn", "circle_bg1", "circle_bg1", "circle_bg2", 100, -50, null, "mapicon");
				transferBtn.onClick = onTransferClick;
				transferBtn.setSize(60, 60);
				transferBtn.setDepth(6);
				transferBtn.setLocation(-75, 0, 0);
				UICreate.createLabel (transferBtn.gameObject, LanUtil.getValue(110341), -21, -2,100,30,20).depth =7;
			}

		}

		/// <summary>
		/// Ignores its argument and only broadcasts setButtonStatus.
		/// </summary>
		void showBtn(GameObject btn)
		{
			AppFacade.getInstance().SendNotification("setButtonStatus");
		}
		/// <summary>
		/// Hides the buttons but keeps them, so a later InitButton will not recreate or reshow
		/// them.
		/// </summary>
		public void disableBtn()
		{
			if (walkBtn!=null)
			{
				walkBtn.gameObject.SetActive(false);
			}
			if (transferBtn!=null)
			{
				transferBtn.gameObject.SetActive(false);
			}
			if (openBtn!=null)
			{
				openBtn.gameObject.SetActive(false);
			}
		}
		void onWalkClick(GameObject btn)
		{
			HookControl.Instance.Stop();
			// Routes to the scene's stored posX/posY inside vo.sceneId. The hook is stopped both
			// before and after the route starts.
			WorldMapUtil.endPoint = new AutoRouteVO { absolute = new Vector2(vo.posX, vo.posY), sceneId = vo.sceneId };
			WorldMapUtil.moveTo(WorldMapUtil.endPoint);
			gameObject.SetActive(false);
			HookControl.Instance.Stop();
		}
		void onTransferClick(GameObject btn)
		{
			targetVO = vo;
																				//场景坐标错误，坐标为0的时候坐标还是 复活点坐标
			if (vo.posX == 0 && vo.posY ==0 || vo.isExit)
			{
					targetVO = new BaseVo ();
					targetVO.sceneId = vo.sceneId;
					targetVO.posX = Convert.ToInt32(JsonUtil.getString (config,vo.sceneId.ToString ()+".relive.posX"));
			    	 targetVO.posY = Convert.ToInt32(JsonUtil.getString (config,vo.sceneId.ToString ()+".relive.posY"));
			}
			
			bool tips;
			// If the no-more-tips flag stored for "worldMiniMap" is true, the player teleports at
			// once with no cost prompt.
			if(NoMoreTipsWindow.tipsDic2.TryGetValue("worldMiniMap", out tips))
			{
				if(tips)
				{
					transferPlayer ();
					gameObject.SetActive (false);
					return;
				}
			}
			// Vip types 100 to 109 teleport through WorldMapUtil with endVo set. Vip type 0 gets a
			// confirmation popup whose OK calls transferPlayer. Any other vip value only hides the
			// pop-up.
			if (PlayerData.getInstance().data.vipType >= 100 && PlayerData.getInstance().data.vipType <= 109)
			{
				WorldMapUtil.endVo = targetVO;
				WorldMapUtil.transferPlayer();
			}
			else if (PlayerData.getInstance().data.vipType == 0)
			{
				NoMoreTipsWindow.boxShow = true;
				//跨地图传送，传送所需要元宝
				//改为消费绑定魔石
				String temp;
				// Picks one of the two localized texts by whether bound gold is at least 10. Both
				// texts are formatted with "10" as the price.
				if(!(PlayerData.getInstance().data.moneyData.bind_gold<10))
					temp = string.Format(LanUtil.getValue("105510"), "10");
				else
					temp =string.Format(LanUtil.getValue("105511"), "10");
				NoMoreTipsWindow.showPopup("worldMiniMap" , temp, new NoMoreTipsWindow.OKCallback(transferPlayer), null, LanUtil.getValue(100205), "");

			}
			gameObject.SetActive(false);
		}
		/// <summary>
		/// Sends targetVO, so it relies on onTransferClick having set targetVO first.
		/// </summary>
		private void transferPlayer()
		{
			HookControl.Instance.Stop();
			AppFacade.getInstance().SendNotification("sTransferToSpecialPosition", targetVO);
			AppFacade.getInstance().SendNotification("closeMiniMap");
		}
		
		void onOpenClick(GameObject btn)
		{
			AppFacade.getInstance().SendNotification("rShowAssignMap", vo.sceneId);
			gameObject.SetActive(false);
		}
		public void setLocation(int x, int y, int z = 0)
		{
			gameObject.transform.localPosition = new Vector3(x, y, z);
		}
		public void setData(System.Object data)
		{
			
		}
		
	}
}
