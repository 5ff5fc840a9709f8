/*
 * Shows a one-off effect. Once its bundle loads, it opens NewBieNothingWindow, creates the model
 * and tweens it to just below the player. When the model arrives or times out, the window is
 * hidden and the loaded resource is released later. Control moves through frame-timer callbacks in
 * a fixed chain: loadBodyComplete, runToPlayer, onMoveOver or timeOut, stop, then
 * checkNewEquipTimeout.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class NewBieEffect : ActivityEffect
    {
        /// <summary>
        /// Bundle URL stored on load so that checkNewEquipTimeout can release that resource at the
        /// end of the chain.
        /// </summary>
        private string url = "";
        public NewBieEffect()
        {

        }

        public override void loadBodyComplete(LoadParam param)
        {
            url = param.url;
            NewBieNothingWindow.getInstance().show();
            // The prefab is looked up in the bundle by data.srcCid, and the instance is then named
            // after data.roleId.
            _avatar = GameObject.Instantiate(param.assetbundle.Load(data.srcCid)) as GameObject;

            _avatar.transform.localPosition = Vector3.zero;
            _avatar.transform.localScale = Vector3.one;
            _avatar.transform.localEulerAngles = Vector3.zero;
            _avatar.name = data.roleId.ToString();

            EffectUitl.resetShader(_avatar.transform);
            initBoxCollider();
            runToPlayer();
        }
        private void runToPlayer()
        {
            // The target is 40 units below the player's current point, at depth 250. onMoveOver
            // measures arrival against this same offset.
            iTween.MoveTo(avatar, iTween.Hash("position", new Vector3(GlobalVar.player._currentPoint.x, GlobalVar.player._currentPoint.y - 40, 250), "time", 1.5f, "islocal", true));
            // Both callbacks are registered together; whichever one finishes first removes both
            // before moving on to stop.
            FrameTimerManager.getInstance("default").add(10, 0, onMoveOver);
            FrameTimerManager.getInstance("default").add(85, 1, timeOut);
        }

        private void onMoveOver()
        {
            // Arrival means within 3 units on each axis. Adding 40 to y matches the tween target
            // of player y minus 40.
            if (DataUtils.absFloat(avatar.gameObject.transform.localPosition.x - GlobalVar.player._currentPoint.x) < 3
                && DataUtils.absFloat(avatar.gameObject.transform.localPosition.y - GlobalVar.player._currentPoint.y + 40) < 3)
            {
                if (avatar != null)
                {
                    avatar.transform.localScale = Vector3.one;
                    iTween.Stop(avatar);
                }

                FrameTimerManager.getInstance("default").remove(onMoveOver);
                FrameTimerManager.getInstance("default").remove(timeOut);
                FrameTimerManager.getInstance("default").add(60, 1, stop);
            }
        }

        private void timeOut()
        {
            FrameTimerManager.getInstance("default").remove(timeOut);
            FrameTimerManager.getInstance("default").remove(onMoveOver);
            // stop is called directly here, so a timeout skips the extra delay that onMoveOver
            // schedules before stop.
            stop();
        }

        private void stop()
        {
            FrameTimerManager.getInstance("default").remove(stop);
            NewBieNothingWindow.getInstance().hide();
            FrameTimerManager.getInstance("default").add(100, 1, checkNewEquipTimeout);
        }


        private void checkNewEquipTimeout()
        {
            FrameTimerManager.getInstance("default").remove(checkNewEquipTimeout);
            LoadManager.getInstance().removeResource(url);
        }

        protected override void initBoxCollider()
        {

        }

        public override void onClick()
        {

        }
    }
}
