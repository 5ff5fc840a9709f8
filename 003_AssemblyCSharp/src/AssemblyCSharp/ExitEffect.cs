/*
 * Shows a portal model that plays arrival and departure effects around a scene change. When its
 * model loads, a local player standing exactly on the portal point is hidden and the arrival
 * effect plays after 60 timer units. playExit hides the player, turns on the departure child,
 * requests the scene change after 60 units and restores the player after 100. A departure asked
 * for before the model loaded is remembered in isPlay and replayed when loading completes. The
 * static showEffect flag turns all these effects off.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class ExitEffect : ThingPlayer
    {
        public ExitEffect()
        {
            // Takes frameScript off the default frame timer, so this thing does no per-frame work.
            FrameTimerManager.getInstance("default").remove(frameScript);
        }

        /// <summary>
        /// Shared by every ExitEffect. When false, loaded models start hidden, view entry loads
        /// nothing and playExit does nothing.
        /// </summary>
        public static bool showEffect = true;

        public override void loadBodyComplete(LoadParam param)
        {
            // A completion that arrives with no load pending is ignored.
            if (!isLoading)
            {
                return;
            }
            isLoading = false;
            UnityEngine.Object obj = param.assetbundle.Load(data.srcCid);
            GameObject g = GameObject.Instantiate(obj) as GameObject;
            _avatar = g;
            _avatar.SetActive(showEffect);
            g.transform.localScale = new Vector3(1, 1, 1);
            g.transform.eulerAngles = new Vector3(0, 110, 180);
            g.transform.position = new Vector3(data.px, -35, data.py);
            EffectUitl.resetShader(g.transform);
            // An exact match between the portal point and the player's point means the player is
            // standing on the portal.
            if (data.px == GlobalVar.player._currentPoint.x && data.py == GlobalVar.player._currentPoint.y)
            {
                GlobalVar.player.avatar.SetActive(false);
                FrameTimerManager.getInstance("default").add(60, 1, playInto);
            }

            // Replays a departure requested before the model was loaded.
            if (isPlay) playExit();
        }

        bool isPlay = false;
        protected override void onEnterView()
        {
            if (!showEffect) return;
            base.onEnterView();
        }

        //播放退出特效
        public void playExit()
        {
            if (MainWinUtil.isNeedToLoadNewResources(this)) return;
            if (!showEffect) return;
            GlobalVar.player.stopWalking();

            // In these dungeon types the scene is changed at once, with no effect.
            if (FuBenUtil.isZhuXianFuBen() || FuBenUtil.isFactionSiegeFuben() || FuBenUtil.isTaiXuMiShi())
            {
                changeScene();
                return;
            }

            //没有特效的时候，也不进行请求切换场景
            //因为退出特效是在ThingView界面中进入视野之后再进行加载的
            //所以如果是刚进入客户端的时候，场景里的传送门的退出特效没有加载
            //那么如果这时候触发的话，就调用切换场景了。。会导致资源没有切换、
            //玩家还显示着的问题~~
            if (_avatar == null)
            {
                isPlay = true;
                return;
            }

            isPlay = false;
            FightConfig.canUseSkill = false;
            GlobalVar.player.avatar.SetActive(false);
            GlobalVar.player.checkVisibile();
            (_avatar.transform.FindChild("chuansongUP")).gameObject.SetActive(true);
            // The scene change is requested at 60 and playOver restores the player at 100.
            FrameTimerManager.getInstance("default").add(60, 1, changeScene);
            FrameTimerManager.getInstance("default").add(100, 1, playOver);
        }
        public void changeScene()
        {
            AppFacade.getInstance().SendNotification("sSceneChange", (data as ExitData).sceneId);
        }
        public void playInto()
        {
            if (_avatar != null) (_avatar.transform.FindChild("chuansongDOWN")).gameObject.SetActive(true);
            // Shows the arrival child if loaded, then restores the player 40 units later.
            FrameTimerManager.getInstance("default").add(40, 1, playOver);
        }
        void playOver()
        {
            GlobalVar.player.avatar.SetActive(true);
            if (GlobalVar.player.usData.mountsData != null)
            {
                // A mounted player is set to wait, or to action 1 when a world-map end point is
                // pending. Movement to that point then starts, and exit and skill use are
                // re-enabled.
                GlobalVar.player.animationControl.SetAction(WorldMapUtil.endPoint == null ? AnimalDataConfig.ACTION_WAIT : 1, 2, true);
            }
            if (WorldMapUtil.endPoint != null)
            {
                WorldMapUtil.moveTo(WorldMapUtil.endPoint);
            }
            RolePlayer.isExit = false;
            FightConfig.canUseSkill = true;
        }

        public override void dispose()
        {
            GameObject.Destroy(_avatar);
            base.dispose();
            // Removes any pending playOver so it cannot run after disposal.
            FrameTimerManager.getInstance("default").remove(playOver);
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcCid, data.category));
        }
    }
}
