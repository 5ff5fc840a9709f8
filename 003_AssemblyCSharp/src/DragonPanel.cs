/*
 * Full-screen overlay that plays a chain of dragon effects and then opens TrialsChooseWishPanel as
 * its child. In normal mode, Start loads the first dragon effect. loadBodyComplete grows it and
 * starts a drama, onEnd shrinks it, and onFinished destroys it and loads a second effect.
 * loadBodyComplete3 shows that effect and, one second later, delayLoad loads the final effect.
 * loadBodyComplete2 grows the final effect, and onFinished2 reveals the title, re-enables the mask
 * collider and creates the wish panel. Preview mode jumps straight to delayLoad with an opaque
 * background and adds a back button. The field qingLong holds whichever effect is current.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class DragonPanel : MonoBehaviour
{
    private GameObject qingLong;
    private UIAtlasSimpleBg title;
    private UISprite bg;
    /// <summary>
    /// Read in Start, so the creator must set it right after adding the component, before the first
    /// frame.
    /// </summary>
    public bool isPreview = false;
    void Start()
    {
        name = "DragonPanel";
        gameObject.AddComponent<UIPanel>().depth = 5;
        this.transform.localPosition = new Vector3(0, 0, 100);
        // The dimmed backdrop, drawn behind everything at depth -1. Its BoxCollider is switched
        // off while the first dragon plays and switched back on in onFinished2.
        bg = UICreate.createUISprite(gameObject, "black_bg", 0, 0, onMask,null, 0);
        bg.depth = -1;
        bg.alpha = 0.5f;
        bg.autoResizeBoxCollider = true;
        // Covers the screen in UI units plus a 200-unit margin. Example: a 1280x720 screen with
        // scaleRatio 1 gives 1480x920.
        bg.SetDimensions(Screen.width / GlobalVar.scaleRatio + 200, Screen.height / GlobalVar.scaleRatio + 200, 1);

        // The title stays hidden until onFinished2. Its own UIPanel at depth 100, with a render
        // queue starting at 3500, orders it against the effects.
        title = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "title_bg3", "uiatlas"), 0, 246);
        title.gameObject.SetActive(false);
        UIPanel panel2 = title.gameObject.AddComponent<UIPanel>();
        panel2.depth = 100;
        panel2.renderQueue = UIPanel.RenderQueue.StartAt;
        panel2.startingRenderQueue = 3500;
        if (!isPreview)
        {
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_yuanShen_qingLong", "effects/dragonEffcet"), new LoadRequest.DownCompleteDelegate(loadBodyComplete), null, null, null, 2);
        }
        else
        {
            // In preview the backdrop is fully opaque and only the final effect plays. The back
            // button at (420, 260) closes the panel.
            bg.alpha = 1f;
            delayLoad();
            UIAtlasSimpleBg back = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("shilianTask", "back_bg1", "uiatlas"), 420, 260);
            back.depth = 1;
            UIEventListener listen = UIEventListener.Get(back.gameObject);
            listen.onClick = onBack;
            BoxCollider bc = back.gameObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(back.width, back.height, 0);
        }
    }

    void onMask(GameObject g)
    {
    }

    void onBack(GameObject g)
    {
        // Looks up an object named "trialsInfo" by name, so that object must exist or GetComponent
        // is called on null.
        GameObject.Find("trialsInfo").GetComponent<UIPanel>().alpha = 1;
        if (NpcTalkPopup.instance != null)
            NpcTalkPopup.instance.gameObject.SetActive(true);

        Destroy(gameObject);
    }

    private void loadBodyComplete(LoadParam param)
    {
        qingLong = Object.Instantiate(param.assetbundle.Load("GUI_yuanShen_qingLong", typeof(GameObject))) as GameObject;
        qingLong.transform.parent = transform;
        // z -400 places the effect in front of the panel. It grows from 0.1 to 1.2 scale over one
        // second.
        qingLong.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        qingLong.transform.localPosition = new Vector3(0, 0, -400);
        EffectUitl.resetShader(qingLong.transform);
        TweenScale.Begin(qingLong, 1f, new Vector3(1.2f, 1.2f, 1f));
        // The instance already exists, so the loaded resource is released right away.
        LoadManager.getInstance().removeResource(param.url);
        bg.gameObject.GetComponent<BoxCollider>().enabled = false;

        // Relies on play having set DramaPopup.instance, because the next lines configure that
        // instance and route the drama's end to onEnd.
        DramaPopup.play("23");
        DramaPopup.instance.isShowModel = false;
        DramaPopup.instance.onPlayEnd = onEnd;                 //通知剧情结束
        DramaPopup.instance.isShowUI = false;

    }

    void onEnd(GameObject g)
    {
        // Shrinks back to 0.1 scale over one second before onFinished swaps in the next effect.
        TweenScale ts = TweenScale.Begin(qingLong, 1f, new Vector3(0.1f, 0.1f, 1f));
        ts.AddOnFinished(onFinished);
    }

    void onFinished()
    {
        Destroy(qingLong);
        bg.alpha = 1f;
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("System_Yuanshen_hualong", "effects/dragonEffcet"), new LoadRequest.DownCompleteDelegate(loadBodyComplete3), null, null, null, 2);
    }

    private void loadBodyComplete3(LoadParam param)
    {
        qingLong = Object.Instantiate(param.assetbundle.Load("System_Yuanshen_hualong", typeof(GameObject))) as GameObject;
        qingLong.transform.parent = transform;
        qingLong.transform.localScale = Vector3.one;
        qingLong.transform.localPosition = new Vector3(0, 0, -400);
        EffectUitl.resetShader(qingLong.transform);
        LoadManager.getInstance().removeResource(param.url);
        // Invoked by method name, so renaming delayLoad breaks this call without a compile error.
        Invoke("delayLoad", 1);
    }

    private void delayLoad()
    {
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_yuanShen_shenLong", "effects/dragonEffcet"), new LoadRequest.DownCompleteDelegate(loadBodyComplete2), null, null, null, 2);
    }

    private void loadBodyComplete2(LoadParam param)
    {
        qingLong = Object.Instantiate(param.assetbundle.Load("GUI_yuanShen_shenLong", typeof(GameObject))) as GameObject;
        qingLong.transform.parent = transform;
        qingLong.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        qingLong.transform.localPosition = new Vector3(0, 0, -400);
        EffectUitl.resetShader(qingLong.transform);
        LoadManager.getInstance().removeResource(param.url);
        // Grows to 1.2 over one second, and only then does onFinished2 open the wish panel.
        TweenScale ts = TweenScale.Begin(qingLong, 1f, new Vector3(1.2f, 1.2f, 1f));
        ts.AddOnFinished(onFinished2);
    }

    void onFinished2()
    {
        title.gameObject.SetActive(true);
        bg.gameObject.GetComponent<BoxCollider>().enabled = true;
        // The wish panel is created as a child of this panel and inherits the preview flag.
        UICreate.create<TrialsChooseWishPanel>(gameObject, 0, 0, 0).isPreview = isPreview;
    }
}
