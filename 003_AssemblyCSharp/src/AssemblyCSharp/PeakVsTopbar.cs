/*
 * Runs the head bar shown during a peak match fight: a two-digit countdown placed between three
 * friendly and three enemy MemberCells. While the bar exists, the normal player and NPC head
 * panels are moved out of the way. setData may arrive before Start, in which case it is stored and
 * replayed once the cells exist; Start also reads data, so setData must come first. A
 * once-a-second check tears the bar down and restores the main panels when the scene leaves the
 * two fight scenes. Otherwise it steps the countdown and aims the camera at the local player or,
 * once that player is dead, at a living teammate.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	// 巅峰赛头像栏
	public class PeakVsTopbar : MonoBehaviour
	{
		public static PeakVsTopbar instance;
		
		UISprite num1;
		UISprite num2;
		
		MemberCell cell1;
		MemberCell cell2;
		MemberCell cell3;
		MemberCell cell4;
		MemberCell cell5;
		MemberCell cell6;
		
		Proto80101502 data;
		
		Vector3 npcHeadPos;
		
		int sceneId;
		/// <summary>
		/// The static instance is set on construction and cleared when the bar destroys itself.
		/// </summary>
		public PeakVsTopbar()
		{
			instance = this;
		}
		
		void Start()
		{
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "head", "uiatlas"), 0, -3);
			
			num1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "5", "uiatlas"), -21, -3);
			num2 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "7", "uiatlas"), 21, -3);
			
			cell1 = UICreate.create<MemberCell>(gameObject, -480, 0);
			cell2 = UICreate.create<MemberCell>(gameObject, -311, 0);
			cell3 = UICreate.create<MemberCell>(gameObject, -141, 0);
			
			cell4 = UICreate.create<MemberCell>(gameObject, 141, 0);
			cell5 = UICreate.create<MemberCell>(gameObject, 311, 0);
			cell6 = UICreate.create<MemberCell>(gameObject, 480, 0);
			
			
			// Colors are set before any setData so the name labels pick them up; red marks the
			// right-hand side as opponents.
			cell1.color = cell2.color = cell3.color = Color.green;
			cell4.color = cell5.color = cell6.color = Color.red;
			
			PeakVSData.teamId = data.left_team_id;
			
			InvokeRepeating("check", 1, 1);
			
			// 将npc头像移走
			npcHeadPos = GlobalVar.mainPanel.npcPanel.content.transform.localPosition;
			
			GlobalVar.mainPanel.playerPanel.content.SetActive(false);
			// The saved position is restored in check; meanwhile the NPC panel is pushed 1000
			// units to the left.
			GlobalVar.mainPanel.npcPanel.setLocation((int)npcHeadPos.x - 1000, 0);
			
			if(data != null) 
				setData(data);
		}
		
		public void setData(Proto80101502 data)
		{
			this.data = data;
			
			if(cell1 == null)
				return;

			// The left team must hold at least one member. The other five slots are hidden when
			// their team is shorter.
			this.cell1.setData(data.left_teamers[0]);
			if(data.left_teamers.Count > 1)
				this.cell2.setData(data.left_teamers[1]);
			else
				this.cell2.gameObject.SetActive(false);
			if(data.left_teamers.Count > 2)
				this.cell3.setData(data.left_teamers[2]);
			else
				this.cell3.gameObject.SetActive(false);

			if(data.right_teamers.Count > 0)
				this.cell4.setData(data.right_teamers[0]);
			else
				this.cell4.gameObject.SetActive(false);
			if(data.right_teamers.Count > 1)
				this.cell5.setData(data.right_teamers[1]);
			else
				this.cell5.gameObject.SetActive(false);
			if(data.right_teamers.Count > 2)
				this.cell6.setData(data.right_teamers[2]);
			else
				this.cell6.gameObject.SetActive(false);
		}
		
		void check()
		{
			sceneId = PlayerData.getInstance().data.sceneId; 
			
			if (sceneId != 70102 && sceneId != 70202)
			{
				// 不在巅峰赛战斗中
				
				instance = null;
				Destroy(gameObject);
				
				BatterPanel.Instance.Reset(true);
				
				GlobalVar.mainPanel.playerPanel.content.SetActive(true);
				GlobalVar.mainPanel.npcPanel.setLocation((int)npcHeadPos.x, (int)npcHeadPos.y);
				
				CameraControl.Instance.SetFollowTarget(GlobalVar.player.avatar.transform);
				
				return;
			}

			// A tick of 15 shows the digits 1 and 5. At 0 both digits hide and, if fight_state is
			// 1, the start cue plays once. The decrement then drops the tick to -1, which stops
			// this block from running again.
			if (data.left_tick > -1)
			{
				// 倒计时
				
				num1.gameObject.SetActive(data.left_tick != 0);
				num2.gameObject.SetActive(data.left_tick != 0);
				
				num1.spriteName = (data.left_tick / 10) + "";
				num2.spriteName = (data.left_tick % 10) + "";
				
				if (data.left_tick == 0 && data.fight_state == 1)
				{
					AudioManager.play("readygo", false);
					AreaReadyGo.getInstance().showWindow();
				}
				
				data.left_tick--;
			}
			
			if(GlobalVar.player.isDead)
			{
				// 如果自己死了
				updateCamera();
			}
			else
			{
				// 如果自己没有死，将摄像机始终拉到自己这边
				CameraControl.Instance.SetFollowTarget(GlobalVar.player.avatar.transform);
			}
			
		}
		
		// 如果自己死亡，叫摄像机拉到其他活着的人那边去
		void updateCamera()
		{
			UserPlayer player = null;
			
			// Stops at the first living left-team member. If none is alive, player is whatever the
			// last lookup returned, which may be a dead member or null.
			for(int i = 0; i < data.left_teamers.Count; i++)
			{
				player = ThingUtil.getThingById(data.left_teamers[i].role_id) as UserPlayer;
				
				if(player == null)
					continue;
				
				if(!player.isDead)
				{
					// 跟随这个人
					break;
				}
			}
			
			if(player != null && player.avatar != null)
			{
				CameraControl.Instance.SetFollowTarget(player.avatar.transform);
				
				// The local player's point is moved to the followed member's point so that scene
				// coordinates track the camera.
				GlobalVar.player._currentPoint = player.currentPoint;
				
				GlobalVar.player.updateSceneXY();
			}
		}
	}
}
