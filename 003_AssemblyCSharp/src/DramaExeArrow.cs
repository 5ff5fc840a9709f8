/*
 * Drama step that loads a guide-arrow effect and places it inside the scene object named mask,
 * rotated by data.rotation and positioned at data.point. If no mask object exists when loading
 * finishes, the new instance is destroyed instead.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeArrow {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private GameObject maskGo;

    public void start() {
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"), loadBodyComplete, null, null, null);
    }

    public void loadBodyComplete(LoadParam param) {
        var body = GameObject.Instantiate(param.assetbundle.Load("GUI_xinshou_jiantou", typeof(GameObject))) as GameObject;
        if (getMaskGo == null) {
            GameObject.Destroy(body);
            return;
        }
        body.transform.parent = getMaskGo.transform;
        body.transform.localScale = Vector3.one;
        body.transform.Rotate(data.rotation);
        body.transform.localPosition = new Vector3(data.point.x, data.point.y, 0);
    }

    /// <summary>
    /// The mask is looked up by name only while the cached reference is null, and Unity treats a
    /// destroyed object as null, so a destroyed mask triggers a fresh search.
    /// </summary>
    private GameObject getMaskGo {
        get {
            if (maskGo == null) {
                maskGo = GameObject.Find("mask");
            }
            return maskGo;
        }
    }
    
}
