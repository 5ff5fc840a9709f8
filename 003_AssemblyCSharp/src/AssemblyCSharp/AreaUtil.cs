/*
 * Static fields hold the shared area-mode state (rank, times, rewards and the last battle result),
 * and the helper methods act on it. autoFight starts a fight for autoRank by notification.
 * showSelectedBg keeps one reused highlight sprite. moveCam saves the camera position, jumps the
 * camera to an offset spot and tweens it back. It registers frame-timer callbacks, and
 * onOverMoveCam removes both of them and may show the ready-go window. resetCam tweens back to the
 * position moveCam saved, and removeItweenCam stops the tween and clears GlobalVar.isMovingCam.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace AssemblyCSharp
{
	public class AreaUtil
	{
		public static int rank;
        public static int fighting;
        public static int sex;
        public static int left_times;
        public static int left_coolTime;
		public static int anima;
		public static int bind_copper;
		public static int next_time;
		public static bool have_reward;
		public static List<object> listData;
		public static int autoRank;
		public static bool isAutoBuy=false;
        public static bool isBeginGame = false;
		public static bool haveClickBeStrongButton = false;
		public static List<AreaBottomVo> bottomData;
		private static UISprite selectedBg;

		/*---------战斗数据----------*/
		public static DoubleKillVo doubleSkillVo;
		public static bool isWin;
		public static int addnima;
		public static int addExp;
		public static int resultRank;
		public static int rankChange;
		public static int rankDiff;
		/**
		 * 自动战斗
		 * */
		public static void autoFight()
		{
            // The in-area flag is set before the notification, which carries autoRank as its body.
            FuBenUtil.isInArea = true;
			isAutoBuy=false;
			AppFacade.getInstance ().SendNotification ("sFightArea", AreaUtil.autoRank);
		}

		public static void showSelectedBg(Transform parent)
		{
			// The sprite is created only once; later calls just move it under the new parent.
			if(selectedBg ==null)
			{
				selectedBg = UICreate.createUISprite (parent.gameObject, "card_light", 397, -255);
				selectedBg.depth = 5;
				selectedBg.SetDimensions(222, 393);
			}

			selectedBg.transform.parent = parent;
			selectedBg.transform.localPosition = new Vector3(-5f, -64, 0); 
		}

		public static void clear()
		{
			if(selectedBg!=null)
			{
				// Only the static reference is dropped, so the next showSelectedBg call creates a
				// fresh sprite.
				selectedBg = null;
			}
		}

		/// <summary>
		/// The camera position saved by moveCam; resetCam tweens back to it.
		/// </summary>
		private static float camX;
		private static float camY;
		private static float camZ;
		private static GameObject camera;

		private static void onShowAllMap()
		{
			GlobalVar.map.showAllMap ();
		}

		public static void moveCam()
		{
			// Moves the player's point 50 units along x from the avatar; onOverMoveCam sets it
			// back to the avatar position.
			GlobalVar.player._currentPoint = new Vector2(GlobalVar.player.avatar.transform.localPosition.x + 50,GlobalVar.player.avatar.transform.localPosition.z);
			GlobalVar.player.updateSceneXY ();
			GlobalVar.isMovingCam = true;
			GlobalVar.map.showAllMap ();

			FrameTimerManager.getInstance ("default").add (10, 3, onShowAllMap);


			camera = CameraControl.Instance.gameObject;
			camX = camera.transform.localPosition.x;
			camY = camera.transform.localPosition.y;
			camZ = camera.transform.localPosition.z;

            // Starting side depends on the player's point: for camX 0, a point x of 900 gives 350
            // and 1200 gives -350.
            float x = camX + 350;
            if (GlobalVar.player != null)
            {
                if (GlobalVar.player._currentPoint.x < 1100)
                {
                    x = camX + 350;
                }
                else
                {
                    x = camX - 350;
                }
            }
			float z = camZ - 300; 
			// The z pull-back is clamped to the camera range: for camZ 100 and yMin -150, -200
			// becomes -150.
			if(z<SceneRange.cameraRange.yMin)z = SceneRange.cameraRange.yMin;

			camera.transform.localPosition = new Vector3 (x, camY, z);



			// iTween tweens the camera back to the saved position, linearly, over 2.5 seconds
			// after a 1.5 second delay.
			Hashtable args = new Hashtable ();
			args.Add ("x", camX);
			args.Add ("y", camY);
			args.Add ("z", camZ);
			args.Add ("time", 2.5);
			args.Add ("delay", 1.5);
			args.Add ("easetype", iTween.EaseType.linear);

			iTween.MoveTo(camera,args);

			// onOverMoveCam removes its own registration when it runs, so it acts once.
			FrameTimerManager.getInstance ("default").add (90, -1, onOverMoveCam);
		}

		private static void onOverMoveCam()
		{
			// Stops further onShowAllMap calls that moveCam scheduled.
			FrameTimerManager.getInstance ("default").remove (onShowAllMap);
            if (PlayerData.getInstance().data != null 
                && (PlayerData.getInstance().data.sceneId == 50002 || PlayerData.getInstance().data.sceneId == 50001 || PlayerData.getInstance().data.sceneId == 30102))
            {
                AudioManager.play("readygo", false);
                AreaReadyGo.getInstance().showWindow(); 
            }
			FrameTimerManager.getInstance ("default").remove (onOverMoveCam);
			GlobalVar.player._currentPoint = new Vector2(GlobalVar.player.avatar.transform.localPosition.x,GlobalVar.player.avatar.transform.localPosition.z);
		}

		public static void resetCam()
		{
			if(camera ==null){
				camera = CameraControl.Instance.gameObject;
			}

			Hashtable args = new Hashtable ();
			args.Add ("x", camX);
			args.Add ("y", camY);
			args.Add ("z", camZ);
			// A short 0.5 second tween with no delay.
			args.Add ("time", 0.5);
			args.Add ("delay", 0);
			args.Add ("easetype", iTween.EaseType.linear);

			iTween.MoveTo(camera,args);

			if(NewBieNothingWindow.isShow){
				NewBieNothingWindow.getInstance().hide();
			}
		
			// removeItweenCam removes its own registration, so it runs once, after the tween has
			// had time to finish.
			FrameTimerManager.getInstance ("default").add (30, -1, removeItweenCam);
		}

		private static void removeItweenCam(){
			FrameTimerManager.getInstance ("default").remove (removeItweenCam);
			if(camera ==null){
				camera = CameraControl.Instance.gameObject;
			}
			// Stops any tween still on the camera before clearing the flag that moveCam set.
			iTween.Stop(camera);
			if(NewBieNothingWindow.isShow){
				NewBieNothingWindow.getInstance().hide();
			}
			GlobalVar.isMovingCam = false;
		}
	}
}
