/*
 * Shows a lazily created single panel with a summary of total time and score and a countdown, and
 * blocks map clicks meanwhile. Callers set values with SetData before InitUI, because SetLabel
 * reads them. Each CountDown tick shows the remaining count and decrements it. When the count
 * drops below 1, the timer is removed. On a ZhenMo dungeon floor that is not the last, a challenge
 * for scene id + 100 is sent. Clean runs half a second later.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using AssemblyCSharp;

 public class MagicCountDownWindow:MonoBehaviour
	{
		UISprite spriteBg;
		UILabel lblTitle;
		UILabel lblContent;

		int timeNum = 10;
		int sumTime = 0;
		int sumScore = 0;

		void Start ()
		{
			name = "MagicCountDownWindow";
		}

		void Clean ()
		{
			// Clearing instance makes the next Instance access build a new panel. Map clicks are
			// turned back on before the panel is destroyed.
			instance = null;
			GlobalVar.mapClickCollider.enabled = true;
			GameObject.Destroy(gameObject);
		}
		
		public static MagicCountDownWindow Instance {
			get{
				if (instance == null) {
					GameObject go=UICreate.createGameObject(DataUtils.getMainUIGo,0,0,0);
					instance=go.AddComponent<MagicCountDownWindow>();
				}
				return instance;
			}
		}

		public void InitUI()
		{
			GlobalVar.mapClickCollider.enabled = false;
			spriteBg = UICreate.createUISprite(gameObject, "cellbg1");
			spriteBg.SetDimensions(355, 219);



			lblTitle= UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
			lblTitle.pivot=UIWidget.Pivot.Center;
			lblTitle.transform.localPosition=new Vector3(0, 39, 0);

			lblContent= UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
			lblContent.pivot=UIWidget.Pivot.Center;
			lblContent.transform.localPosition=new Vector3(0, -38, 0);
			
			SetLabel ();

			FrameTimerManager.getTimer().add(1, 11, CountDown);
		}

		void CountDown()
		{
			if(timeNum < 1)
			{
				FrameTimerManager.getTimer().remove(CountDown);


				if(FuBenUtil.isZhenMoFuben() && FuBenUtil.isZhenMoLastFuben() == false)
				{
					int curSceneId = PlayerData.getInstance().data.sceneId;

					curSceneId = GetNextSceneId(curSceneId);

					AppFacade.getInstance().SendNotification("sExchallengeFuben",new List<int>{Convert.ToInt32(curSceneId),0,0});
				}

				Invoke ("Clean", 0.5f);
			}
			else
			{
				lblContent.text = string.Format(LanUtil.getValue("110491"), timeNum);
				timeNum--;
			}
		}

		/// <summary>
		/// The next floor's scene id is the current one plus 100, e.g. 5001 → 5101.
		/// </summary>
		private int GetNextSceneId(int sceneId){
			sceneId += 100;
			return sceneId;
		}

		public void SetData(int _sumTime, int _sumScore, int _timeNum)
		{
			sumScore = _sumScore;
			sumTime = _sumTime;
			timeNum = _timeNum;
		}
	
		private void SetLabel()
		{
			lblTitle.text = string.Format(LanUtil.getValue("110492"), sumTime, sumScore); 
			lblContent.text = string.Format(LanUtil.getValue("110493"), timeNum); 
		}
		private static MagicCountDownWindow instance;
	}
