/*
 * Draws a progress bar for a timed action on a ThingPlayer and fills it on each tick of a
 * FrameTimerManager timer. The bar sits either in world space near the thing or under its name
 * label. show builds the bar only when nothing is running; calling it again while running resets
 * the progress and replaces the callback. A full bar calls stop(true), which resets the basic
 * skill and runs the callback. stop(false) calls PlayerConnect.sCollectInterrupt instead. Either
 * way the bar and timer are removed. In scene 40003, HookControl production is then restarted or
 * its check is removed.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class SkillPrepare
    {
        public static SkillPrepare instance;
        private UISprite fg = null;
        private bool isRunning = false;
        private float currFrame = 0;
        private float totalFrame = 0;
        private GameObject collectEffect;
        private bool isSetThumb;
        public PrepareEnd callback;
        private const int w = 126;
        public SkillPrepare()
        {
        }
        public delegate void PrepareEnd();
        /// <summary>
        /// Returns at once without a thing or avatar. With isInObj the bar is parented to the
        /// thing's name label instead of the shared thing node.
        /// </summary>
        public void show(ThingPlayer thing, int totalSec, PrepareEnd callBack = null, string tipStr = "",bool isInObj = false)
        {
            if (thing == null || thing.avatar == null)
                return;
            if (!isRunning)
            {
                isSetThumb = false;
				if (isInObj) fg = UICreate.createUISprite(thing.self.transform.Find("root/root_zhixing/name/Label").gameObject, "collect_bg2", 0, 0);
				else fg = UICreate.createUISprite(DataUtils.getThingGo, "collect_bg2", 0, 0);
				
                fg.pivot = UIWidget.Pivot.Left;
                fg.type = UISprite.Type.Filled;
                fg.SetDimensions(150, 14);

                
                // A collider is added when missing, because its height is needed to place the bar.
                BoxCollider boxCollider = thing.avatar.GetComponent<BoxCollider>();
                if (boxCollider == null)
                {
                    boxCollider = thing.avatar.AddComponent<BoxCollider>();
                }

                // yy is the collider height in local units. For example, size.y 2 at scale 1.5
                // gives 3, so with py 100 the bar's z is 100 - 3 - 30 = 67.
                float yy = boxCollider.size.y * boxCollider.transform.localScale.y;
                fg.transform.localPosition = new Vector3(thing.data.px - 63, -45f, thing.data.py - yy-30);
                fg.transform.localEulerAngles = new Vector3(180, 0, 0);
				// Under the name label, the world offsets are replaced by a fixed local offset
				// with no rotation and unit scale.
				if (isInObj)
				{
					fg.transform.localPosition = new Vector3(-77,-25,0);
					fg.transform.localEulerAngles = Vector3.zero;
					fg.transform.localScale = Vector3.one;
				}
                
                UISprite bg = UICreate.createUISprite(fg.gameObject, "collect_bg", 0, 0);
                bg.pivot = UIWidget.Pivot.Left;
                bg.name = "Background";
                bg.SetDimensions(162, 20);


                UIPanel uiPanel = fg.gameObject.AddComponent<UIPanel>();
                uiPanel.depth = 20;

                bg.transform.localPosition = new Vector3(-16f, 0f, 0f);

            }
			callback = callBack;
			currFrame = 0;
			// Each tick adds one to currFrame, so totalSec 3 gives 60 ticks before stop(true).
			// With totalSec 0, the first tick already meets the end test.
			totalFrame = totalSec*20;
			if (fg != null)
			{
				fg.type = UISprite.Type.Filled;
				fg.fillAmount = 0;
			}
			// The timer is registered only once, so repeated show calls restart the fill without
			// doubling its speed.
			if (!isRunning)
			{
				FrameTimerManager.getInstance().add(1, 0, frameScript);
				isRunning = true;
			}
        }
        private void frameScript()
        {
            currFrame += 1;
            fg.type = UISprite.Type.Filled;
            fg.fillDirection = UISprite.FillDirection.Horizontal;
            fg.fillAmount = currFrame / totalFrame;
			
            if (currFrame >= totalFrame)
            {
                stop(true);
            }
        }
        /// <summary>
        /// doCallBack chooses between the completion callback and the interrupt call.
        /// positionCancel only matters in scene 40003. Calling stop while idle does nothing.
        /// </summary>
        public void stop(bool doCallBack = false, bool positionCancel = false)
        {
            if (isRunning)
            {
				if (callback != null && doCallBack)
                {
                    GlobalVar.player.fight.setBasicSkill();
                    callback();
				}
				// A player who is not moving is returned to action 0.
				if (!GlobalVar.player.isMove()) GlobalVar.player.animationControl.SetAction( 0, 1, false);
                if (!doCallBack)
                {
                    PlayerConnect.sCollectInterrupt();
                }
				if (fg != null) GameObject.Destroy(fg.gameObject);
                FrameTimerManager.getInstance().remove(frameScript);
                isRunning = false;
                if (PlayerData.getInstance().data.sceneId == 40003)
                {
                    //玩家点击移动卡住判断
                    if (!positionCancel)
                        HookControl.Instance.autoProduce(5);
                    else
                        FrameTimerManager.getInstance().remove(HookControl.Instance.checkProduce);
                }
            }
        }

        public static SkillPrepare getInstance()
        {
            if (instance == null)
            {
                instance = new SkillPrepare();
            }
            return instance;
        }

        public void setTip(string name)
        {
        }

        public bool ProduceIsRunning()
        {
            return isRunning;
        }

        /// <summary>
        /// Does nothing without a bar. The effect is a child of fg, so stop destroys it with the
        /// bar; Unity's null check then makes the next call instantiate a fresh one.
        /// </summary>
        public void OnLoadComplete(LoadParam param)
        {
            if (fg == null) return;
            if (collectEffect == null) collectEffect = Object.Instantiate(param.assetbundle.Load("GUI_xinshou_lodingPoint", typeof(GameObject))) as GameObject;
            collectEffect.transform.parent = fg.gameObject.transform;
            collectEffect.transform.localPosition = Vector3.zero;
            collectEffect.transform.localScale = Vector3.one;
            EffectUitl.resetShader(collectEffect.transform);
        }
    }
}
