/*
 * Shows a scrollable list of team requests and nearby players for a dungeon team. OnStart builds
 * the scroll container and registers a mediator whose notifications feed updateRecruit and
 * updateFriend. Once the container reports completion, initUI draws the title, frame and column
 * headers, then asks for nearby players through "sFubenTeamFriend". Both update methods fill the
 * same TileList, so whichever runs last decides what the list shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenRecruitWindow:Window
	{
		private ScrollContainer container;

		
		private FuBenRecruitMediator mediator;

		private TileList lstRecruit;            /** 申请列表*/
		private TileList lstFriend;             /** 没组队列表*/

		protected override void OnStart()
		{
			setSize(465,500);
			container = UICreate.createScrollContainer(content);
			container.dragable = true;
			container.setSize(405,310); 
			container.setLocation(36,-90,0);     
			container.setDepth(getParentDepth()+1);
			// The tile list is created only when this callback runs, so both update methods need
			// it to have run first.
			container.onComplete = initUI;	
			
			// The name passed here equals FuBenRecruitMediator.NAME, which lets destroy remove the
			// mediator by that constant.
			mediator = new FuBenRecruitMediator("FuBenRecruitMediator",this);
			AppFacade.getInstance().RegisterMediator(mediator);
		}

		private void initUI(GameObject gameobjec)
		{
			container.dragPanel.disableDragIfFits = true;
			content.transform.localPosition = new Vector3(0,-15,0);

            UILabel tit = UICreate.createLabel(content, LanUtil.getValue("102640"), 0, 0, 100, 30, 20);
            tit.pivot = UIWidget.Pivot.Center;
            tit.fontSize = 27;
            tit.transform.localPosition = new Vector3(w / 2, -27, 0);

            UISprite boarder3 = UICreate.createUISprite(content, "defaultBaseboard3", 235, -226);
            boarder3.transform.localScale = new Vector3(405, 348, 1);

            UISprite boarder4 = UICreate.createUISprite(content, "defaultBaseboard3", 235, -73);
            boarder4.SetDimensions(397, 36, 1);
            boarder4.type = UISprite.Type.Sliced;
            boarder4.depth = 0;
            UICreate.createLabel(content, LanUtil.getValue("102600"), 73, -72, 100, 30, 20);
            UICreate.createLabel(content, LanUtil.getValue("102601"), 175, -72, 100, 30, 20);
            UICreate.createLabel(content, LanUtil.getValue("102602"), 280, -72, 100, 30, 20);

			InviteFriends();
		}
	
		//更新申请列表
		public void updateRecruit()
		{
			
			ArrayList dataList = new ArrayList();
			List<TeamMemVo> requests = PlayerData.getInstance().data.teamVo.requestList;
			// Every stored request is copied in order into an ArrayList for setListData.
			int max = requests.Count ;
			
			for(int i = 0 ; i < max ; i++)
                dataList.Add(requests[i]);
			
			// The requests replace the nearby players in the one list.
			lstRecruit.setListData(dataList);		
		}
		
		//更新附近的人队伍
		public void updateFriend(List<ProtoTeamer> list)
		{
			ArrayList dataList = new ArrayList();
			int max = list.Count ;
			ProtoTeamer vo;
			for( int i = 0; i < max ; i++)
			{
				vo = list[i];
				dataList.Add(vo);
			}
			
			lstFriend.setListData(dataList);			
		}
		//刚进来时自动邀请周边好友
		private void InviteFriends()
		{
			// The list is built on the first call only; later calls reuse it but still resend the
			// nearby-player request.
			if (lstFriend == null)
			{
				lstFriend = UICreate.createTileList(container.content.gameObject,0,0);
				lstFriend.setCell<RecruitListCell>();
				lstFriend.maxPerLine = 1;
				lstFriend.cellWidth = 225;
				lstFriend.cellHeight = 50;
				// Requests and nearby players share the one list: its cell shows either.
				lstRecruit = lstFriend;
                container.setBarLocation(new Vector3(395, -153, 0));
			}
			//邀请附近的玩家
			AppFacade.getInstance().SendNotification("sFubenTeamFriend");
		}
		public override void show ()
		{
			base.show ();
			// Re-registers the mediator on every later show; before OnStart it is still null and
			// nothing is registered.
			if(mediator != null)AppFacade.getInstance().RegisterMediator(mediator);
		}
		
		public override void destroy ()
		{
			base.destroy ();
			AppFacade.getInstance().RemoveMediator(FuBenRecruitMediator.NAME);
		}


	}
}
