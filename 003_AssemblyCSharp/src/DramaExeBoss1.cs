/*
 * Boss intro step. start marks a drama as running, stops the player, sets hooking, pauses
 * HookControl, hides the main panels and the experience bar, and fades in a black mask over one
 * second. After the fade, the boss model loads: the mask is destroyed, the boss plays action 2 and
 * drama script "35" starts. The step ends when the drama ends or when close finds an open
 * NpcTalkPopup after 150 ticks. onEnd restores the flags and the bar and destroys the boss; 10
 * ticks later it sends sBossLastHit and calls onOver. dispose undoes the same state without
 * reporting completion.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeBoss1 : IExeAction {

    public UIEventListener.VoidDelegate onOver;
    private UISprite bg;
    private GameObject bossObj;

    public void start() {

        GlobalVar.isDramaing = true;
        GlobalVar.player.stopWalking();

        DramaExeFuben0.currentExe = this;

        bg = UICreate.createUISprite(DataUtils.getMainUIGo, "black_bg", 0, 0, onMask, null, 0);
        // Depth -1 and a starting alpha of 0.01 let the tween fade the mask from nearly
        // transparent to opaque.
        bg.depth = -1;
        bg.SetDimensions(Screen.width / GlobalVar.scaleRatio + 200, Screen.height / GlobalVar.scaleRatio + 200, 1);
        bg.alpha = 0.01f;
        TweenAlpha.Begin(bg.gameObject, 1.0f, 1.0f).AddOnFinished(onAlphaFinish);

        ExpProgress.getInstance().gameObject.SetActive(false);

        AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
        AppFacade.getInstance().SendNotification("hideNpcHead");

        GlobalVar.hooking = true;
        HookControl.Instance.isPause = true;
    }

    private void onAlphaFinish() {
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("boss_zs", "effects/newbie"), loadBodyComplete, null, null, null);
    }

    private void loadBodyComplete(LoadParam param) {
        GameObject.Destroy(bg.gameObject);
        bossObj = GameObject.Instantiate(param.assetbundle.Load("boss_zs", typeof(GameObject))) as GameObject;
        bossObj.transform.localScale = Vector3.one;
        bossObj.transform.localPosition = Vector3.zero;
        bossObj.GetComponent<Animator>().SetInteger("action", 2);
        EffectUitl.resetShader(bossObj.transform);
        LoadManager.getInstance().RemoveResourceNow(param.url);

        FrameTimerManager.getInstance().add(150, 1, close);
        DramaPopup.play("35");
        DramaPopup.instance.onPlayEnd = onEnd;
    }

    private void onMask(GameObject g) {
    }

    private void close() {
        // If the popup is already gone, close does nothing and the step waits for DramaPopup's
        // onPlayEnd instead.
        if (NpcTalkPopup.instance != null) {
            NpcTalkPopup.instance.destroy();
            onEnd(null);
        }
    }

    private void onEnd(GameObject g) {
        GlobalVar.hooking = false;
        GlobalVar.isDramaing = false;
        HookControl.Instance.isPause = false;
        GameObject.Destroy(bossObj);
        // Removing close prevents a second onEnd when the drama finished first.
        FrameTimerManager.getInstance().remove(close);
        FrameTimerManager.getInstance().add(10, 1, playEffect);

        ExpProgress.getInstance().gameObject.SetActive(true);
    }

    private void playEffect() {
        AppFacade.getInstance().SendNotification("sBossLastHit");
        onOver(null);
    }

    public void dispose() {
        if (bg != null) GameObject.Destroy(bg.gameObject);
        GlobalVar.hooking = false;
        GlobalVar.isDramaing = false;
        HookControl.Instance.isPause = false;
        GameObject.Destroy(bossObj);
        FrameTimerManager.getInstance().remove(close);
        FrameTimerManager.getInstance().remove(playEffect);
        ExpProgress.getInstance().gameObject.SetActive(true);
    }

}
