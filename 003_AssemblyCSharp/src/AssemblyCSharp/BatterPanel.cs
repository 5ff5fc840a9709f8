/*
 * Shows a hit-combo counter with a red bar under the top-middle panel and a lazily built
 * singleton. Each hit calls UpdateData, which counts the hit and registers OnChangeToGraySlowly on
 * the frame timer. That callback advances a shared tick counter, `time`. After SCALE_DELAY ticks
 * the red bar drains over GRAY_DELY ticks, and when it is empty Reset hides the panel and clears
 * the combo. IsPause freezes and resumes the draining.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class BatterPanel
	{
		/// <summary>
		/// Ticks the counter waits before the bar starts to drain.
		/// </summary>
		private const int SCALE_DELAY = 15;
		/// <summary>
		/// Ticks the drain lasts, so the combo breaks at 15 + 60 = 75 ticks.
		/// </summary>
		private const int GRAY_DELY = 60;
		private const int HIT_COMBO_LIMIT = 9999;
		
		private static BatterPanel instance;
		private bool isPause;
		private int time;
		private int hitCombo;
		private int batterState;
		private GameObject content;
		private UISprite redBatterPic;
		private UISprite grayBatterPic;
		private NumberImage hitComboPic;
		public float lastUpdateTime;
		
		public static BatterPanel Instance 
		{
			get
			{
			    if (instance == null)
				{
			        // Built on first access and attached to MainPanel.topMiddle, so that panel
			        // must exist by then.
			        instance = new BatterPanel(MainPanel.topMiddle);
			    }
			    return instance;
			}
		}
		
		private BatterPanel(GameObject parent)
		{
			content = UICreate.createGameObject(parent, -227, -170);
			content.name = "BatterPanel";
			grayBatterPic = UICreate.createUISprite(content, "batterGray");
			redBatterPic = UICreate.createUISprite(content, "batterRed");
			// The red sprite is horizontally filled, so fillAmount from 1 to 0 shows how much
			// combo time is left.
			redBatterPic.type = UISprite.Type.Filled;
			redBatterPic.fillDirection = UISprite.FillDirection.Horizontal;
			redBatterPic.depth = 1;
			
			hitComboPic = UICreate.create<NumberImage>(content, -38, 0, 0);
			hitComboPic.prefix = "s";
			hitComboPic.isAlignRight = true;
			hitComboPic._depth = 2;
			hitComboPic.numWidth = 25;
			
			content.SetActive(false);
		}
		
		/// <summary>
		/// With isHide true, the combo is zeroed, the panel hidden and the timer removed. With
		/// false, the combo keeps its count and the bar is refilled. In both cases time returns to
		/// 0 and the fill to full.
		/// </summary>
		public void Reset(bool isHide = true)
		{
			if (isHide)
			{
				hitCombo = 0;
				if (content != null)
					content.SetActive(false);
				FrameTimerManager.getInstance().remove(OnChangeToGraySlowly);
			}
			else if (hitCombo == 0)
				content.SetActive(true);
			time = 0;
			redBatterPic.fillAmount = 1;
		}
		
		public void UpdateData()
		{
			if (content == null)
				return;
			
			// time 0 means a fresh countdown, so the panel is shown. A hit after the drain has
			// started (time > 15) restarts the countdown without losing the count. A hit in ticks
			// 1 to 15 leaves time as it is.
			if (time == 0)
				content.SetActive(true);
			else if (time > SCALE_DELAY)
			{
				Reset(false);
			}
			hitCombo++;
			// Wraps to 1 after 9999 so the number image never needs a fifth digit.
			if (hitCombo > HIT_COMBO_LIMIT)
				hitCombo = 1;
			hitComboPic.setNum(hitCombo);
			// The 4x pop-and-shrink plays only when more than 0.05 s of real time has passed since
			// the last hit, so rapid hits don't restart the tween every frame.
			if (Time.realtimeSinceStartup-lastUpdateTime > 0.05f)
			{
				hitComboPic.transform.localScale = Vector3.one*4;
				iTween.ScaleTo(hitComboPic.gameObject, Vector3.one*1.4f, 0.05f);
			}
			lastUpdateTime = Time.realtimeSinceStartup;
			FrameTimerManager.getInstance().add( 1, 0, OnChangeToGraySlowly);
		}
		
		private void OnChangeToGraySlowly()
		{
			// Drain example: at time 45 the fill is (75 - 45) / 60 = 0.5; at 75 it is 0 and the
			// combo ends.
			if (++time > SCALE_DELAY)
			{
				// When pause was set during the delay phase, the callback removes itself once the
				// drain would begin.
				if (isPause)
					FrameTimerManager.getInstance().remove(OnChangeToGraySlowly);
				else
				{
					redBatterPic.fillAmount = (GRAY_DELY+SCALE_DELAY - time)/(float)GRAY_DELY;
					if (time >= GRAY_DELY+SCALE_DELAY) // 连击已经断开
					{
						Reset();
					}
				}
			}
		}
		
		public bool IsPause
		{
			get{
				return isPause;
			}
			
			set{
				if (value == isPause)
					return;
				isPause = value;
				// While time is at or below 15 the timer keeps running, and the check in
				// OnChangeToGraySlowly handles the pause.
				if (time > SCALE_DELAY) // 变灰中才暂停/继续
				{
					if (isPause)
						FrameTimerManager.getInstance().remove(OnChangeToGraySlowly);
					else
						FrameTimerManager.getInstance().add(1, 0, OnChangeToGraySlowly);
				}
			}
		}
	}
}
