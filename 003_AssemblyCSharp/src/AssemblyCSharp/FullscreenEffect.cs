/*
 * Shows an effect loaded from an asset bundle over the whole screen for a set time, then restores
 * the normal view. The constructor makes a panel and starts the load. OnLoadAnimation puts the
 * loaded object under that panel and calls OnStart. OnStart turns off the main camera, moves the
 * anchor UI far off-screen and sets a timer for OnStop. OnStop undoes each of these steps, clears
 * GlobalVar.fullscreenEffect and releases the loaded resource.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class FullscreenEffect
    {
        protected GameObject content;
        protected GameObject effect;
        protected string effectUrl;
        protected int duration;

        public FullscreenEffect(string effectUrl, int duration)
        {
            this.effectUrl = effectUrl;
            this.duration = duration;

            content = UICreate.create<UIPanel>(null, 0, 0, 8000).gameObject;
            content.transform.localEulerAngles = new Vector3(0, 180f);
			LoadManager.Instance.Load(LoadFileType.UNITY3D,effectUrl, OnLoadAnimation);
        }

		protected void OnLoadAnimation(LoadParam param)
        {
            // The asset is looked up by the file name without its extension, so a URL ending in
            // "fx/boom.unity3d" loads the asset "boom".
            effect = GameObject.Instantiate(param.assetbundle.Load(System.IO.Path.GetFileNameWithoutExtension(effectUrl), typeof(GameObject))) as GameObject;
            effect.transform.parent = content.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localEulerAngles = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            OnStart();
        }

        protected virtual void OnStart()
        {
            GameWorld.main_camera.enabled = false;
            // Moving the anchor UI to x = 5000 takes it off-screen without destroying it; OnStop
            // sets it back to zero.
            DataUtils.getAnchorUIGo.transform.localPosition = new Vector3(5000f, 0f, 0f);
            FrameTimerManager.getInstance("default").add(duration, 1, OnStop);
        }

        protected virtual void OnStop()
        {
            GlobalVar.fullscreenEffect = null;

            Object.Destroy(content);
            content = null;
            effect = null;
            GameWorld.main_camera.enabled = true;
            DataUtils.getAnchorUIGo.transform.localPosition = Vector3.zero;

			LoadManager.Instance.removeResource(effectUrl);

            // Takes OnStop off the shared default timer so it is not called again after cleanup.
            FrameTimerManager.getInstance("default").remove(OnStop);
        }
    }

}
