/*
 * Extends AnimalPlayer with two rider models, each loaded on its own and parented to a mount point
 * on the body. Each rider's Animator gets integer action 1002 once it loads, and setAction
 * reapplies this on the default timer. setAlpha tints the riders' direct child renderers together
 * with the body.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class FlowerCarPlayer : AnimalPlayer {

        GameObject husband;
        GameObject wife;
        public override void initBody()
        {
            base.initBody();
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("xianlv1", "roles"), loadHusBandComplete);
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("xianlv2", "roles"), loadWifeComplete);
        }

        private void loadHusBandComplete(LoadParam param)
        {
            // A load can finish after the body is gone. If self, avatar or the mount point is
            // missing, the rider is never created.
            if (self == null || avatar == null) return;
            Transform pos = self.transform.Find("root/root_rennwu/mount_point001");
            if (pos == null) return;
            husband = GameObject.Instantiate(param.assetbundle.Load("xianlv1", typeof(GameObject))) as GameObject;
            husband.transform.parent = pos;
            husband.transform.localPosition = Vector3.zero;
            husband.transform.localEulerAngles = new Vector3(0, -90, -90);
            husband.transform.localScale = Vector3.one;
            husband.GetComponent<Animator>().SetInteger("action", 1002);
            // setAction is registered on the default timer with interval 30; dispose removes it.
            // It sets the action on both riders, so it also covers a wife that loads later.
            FrameTimerManager.getInstance("default").add(30, 0, setAction);
        }

        private void setAction()
        {
            if (husband != null)
                husband.GetComponent<Animator>().SetInteger("action", 1002);
            if (wife != null)
                wife.GetComponent<Animator>().SetInteger("action", 1002);
        }

        /// <summary>
        /// Removes the setAction timer so it stops touching the riders after disposal.
        /// </summary>
        public override void dispose()
        {
            base.dispose();
            FrameTimerManager.getInstance("default").remove(setAction);
        }

        private void loadWifeComplete(LoadParam param)
        {
            if (self == null || avatar == null) return;
            Transform pos = self.transform.Find("root/root_rennwu/mount_point002");
            if (pos == null) return;
            wife = GameObject.Instantiate(param.assetbundle.Load("xianlv2", typeof(GameObject))) as GameObject;
            wife.transform.parent = pos;
            wife.transform.localPosition = Vector3.zero;
            wife.transform.localEulerAngles = new Vector3(0, -90, -90);
            wife.transform.localScale = Vector3.one;
            wife.GetComponent<Animator>().SetInteger("action", 1002);
        }
        public override void setAlpha(bool isAlpha)
        {
            base.setAlpha(isAlpha);

            // Color.white multiplied by 0.3 gives (0.3, 0.3, 0.3, 0.3), which darkens and fades
            // the riders. Nothing is tinted until both riders are loaded.
            Color color = Color.white * (isAlpha ? 0.3f : 1f);
            if (husband == null || wife == null)
                return;
            for (int i = 0; i < husband.transform.childCount; i++)
            {
                Transform child = husband.transform.GetChild(i);
                if (child != null && child.renderer != null && child.renderer.material != null)
                {
                    child.renderer.material.color = color;
                }
            }
            for (int i = 0; i < wife.transform.childCount; i++)
            {
                Transform child = wife.transform.GetChild(i);
                if (child != null && child.renderer != null && child.renderer.material != null)
                {
                    child.renderer.material.color = color;
                }
            }
        }
    }
}
