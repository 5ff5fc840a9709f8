/*
 * Full-screen drama overlay. Start pushes this object back on z, stretches a black sprite past the
 * screen edges, asynchronously loads two effect bundles and starts drama script "15" through
 * DramaPopup. Each load callback parents its instance under this object and releases its bundle.
 * The second instance is shrunk, pulled forward and tweened up in scale over two seconds. When
 * DramaPopup reports the end, onEnd tears down this object and the popup, calls onOver and removes
 * both resources again.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaDragonPopup : MonoBehaviour
{
    public UIEventListener.VoidDelegate onOver;

    private UISprite bg;


    private void Start()
    {
        transform.localPosition = new Vector3(0f, 0f, 100f);
        bg = UICreate.createUISprite(gameObject, "black_bg", 0, 0, null, null, 0);
        // Screen size is divided by GlobalVar.scaleRatio and 200 is added on each axis, so the
        // sprite overshoots the visible area; for example, 1280 wide at ratio 1 gives 1480.
        bg.SetDimensions(Screen.width / GlobalVar.scaleRatio + 200, Screen.height / GlobalVar.scaleRatio + 200, 1);
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_wuYun", "effects"), loadBodyComplete, null, null, null);
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_yuanShen_qingLong", "effects/dragonEffcet"), loadBodyComplete2, null, null, null);

        DramaPopup.play("15");
        DramaPopup.instance.onPlayEnd = onEnd;
    }

    private void onEnd(GameObject g)
    {
        GameObject.Destroy(gameObject);

        DramaPopup.Destory();

        // onOver has no null check, so the owner must set it before the drama ends.
        onOver(null);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_wuYun", "effects"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_yuanShen_qingLong", "effects/dragonEffcet"));
    }

    public void loadBodyComplete(LoadParam param)
    {
        var go = GameObject.Instantiate(param.assetbundle.Load("GUI_wuYun", typeof(GameObject))) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(go.transform);

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_wuYun", "effects"));
    }

    public void loadBodyComplete2(LoadParam param)
    {
        var go = GameObject.Instantiate(param.assetbundle.Load("GUI_yuanShen_qingLong", typeof(GameObject))) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        go.transform.localPosition = new Vector3(0f, 0, -400);
        EffectUitl.resetShader(go.transform);

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_yuanShen_qingLong", "effects/dragonEffcet"));

        TweenScale.Begin(go, 2, new Vector3(1.5f, 1.5f, 1f));
    }


}
