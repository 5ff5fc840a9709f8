/*
 * Spawns the finishing-blow effect. When its bundle loads, it instantiates the prefab at the
 * parent origin, names it so LastFightUtil can later find and destroy it, passes the first child's
 * ParticleSystem to LastFightUtil, and frees the loaded resource. On both success and load failure
 * it schedules LastFightUtil.reback on the frame timer at 30 and again at 80, so normal time comes
 * back even if the effect never appears. Collider setup and clicks are empty overrides.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class LastEffect : ActivityEffect
    {
        protected override void initBoxCollider()
        {

        }

        public override void onClick()
        {

        }

        private ParticleSystem particle;

        private string url="";
		public override void loadBodyComplete(LoadParam param)
		{
            url = param.url;
			_avatar = Object.Instantiate (param.assetbundle.Load(data.srcCid)) as GameObject;
			// 调整动画特效的坐标
			_avatar.transform.localPosition = Vector3.zero;
			_avatar.transform.localScale = Vector3.one;
			_avatar.transform.localEulerAngles = Vector3.zero;
			// Must match the GameObject.Find name in LastFightUtil.onDelayDestory, or the effect
			// is never destroyed.
			_avatar.name = "lastFightEffect";
			EffectUitl.resetShader(_avatar.transform);
			initBoxCollider();

            // The prefab needs at least one child, or GetChild(0) throws.
            Transform t = _avatar.transform.GetChild(0);
            particle = t.GetComponent<ParticleSystem>();
            LastFightUtil.particle = particle;

            //释放资源
            LoadManager.getInstance().removeResource(url);

			FrameTimerManager.getInstance().add(30, 1, LastFightUtil.reback);

            FrameTimerManager.getInstance().add(80, 1, timeOut);

            AudioManager.play("30102");

        }

        public override void loadError(LoadRequest request)
        {
            FrameTimerManager.getInstance().add(30, 1, LastFightUtil.reback);

            FrameTimerManager.getInstance().add(80, 1, timeOut);
        }

        /// <summary>
        /// Unregisters itself so it runs once, then restores time. reback returns early if
        /// isRunning was already cleared.
        /// </summary>
        private void timeOut()
        {
            FrameTimerManager.getInstance().remove(timeOut);

            LastFightUtil.reback();
        }
    }
}
