/*
 * Runs a closing cutscene that fades a black mask over the UI, loads and shows the boss_zs model,
 * fades a second mask away, plays DramaPopup script "19", and finally hands control back through
 * onOver. Each step starts the next through a tween, load or popup callback. The shared container
 * holds everything shown, and it is also the marker the callbacks check to see whether the
 * cutscene is still running. dispose can stop it at any stage and resets the same globals as over.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

// 结尾演示
public class DramaExeBoss2 : IExeAction {
    public delegate void Delegate();

    /// <summary>
    /// Must be set before start, since over calls it directly.
    /// </summary>
    public Delegate onOver;

    private GameObject container;

    public void start() {
        DramaExeFuben0.currentExe=this;
        GlobalVar.isDramaing=true;
        GlobalVar.player.stopWalking();
        container=UICreate.createGameObject(DataUtils.getMainUIGo, 0, 0, 0);
        container.AddComponent<UIPanel>().depth=10;
        var bg=UICreate.createUISprite(container, "black_bg", 0, 0, onMask);
        bg.depth=-1;
        // The size is the screen in UI units plus 200, e.g. 1280 px at scaleRatio 2 gives 840, so
        // the edges stay covered.
        bg.SetDimensions((int) (Screen.width/GlobalVar.scaleRatio+200), (int) (Screen.height/GlobalVar.scaleRatio + 200), 1);
        // Starts almost transparent and tweens to full opacity over one second; onAlphaFinish then
        // starts the model load.
        bg.alpha=0.01f;
        TweenAlpha.Begin(bg.gameObject, 1, 1).AddOnFinished(onAlphaFinish);
        AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
        ExpProgress.getInstance().gameObject.SetActive(false);
    }

    private void onAlphaFinish() {
        LoadManager.getInstance()
            .LoadSceneUnity3d(UrlManager.ModelPath("boss_zs", "effects/newbie"), loadBodyComplete, null, null);
    }

    private void loadBodyComplete(LoadParam param) {
        // Unity reports a destroyed object as null, so a load that finishes after dispose or onEnd
        // does nothing.
        if (container==null) return;
        var go=UnityEngine.Object.Instantiate(param.assetbundle.Load("boss_zs", typeof(GameObject))) as GameObject;
        go.transform.parent=container.transform;
        go.transform.localScale=Vector3.one*3.3f;
        go.transform.localPosition=new Vector3(74, -833, -500);
        go.transform.Rotate(new Vector3(0f, -180f, 0));
        go.GetComponent<Animator>().SetInteger("action", 0);
        EffectUitl.resetShader(go.transform);
        var alphaBg=UICreate.createUISprite(container, "black_bg", 0, 0, onMask);
        alphaBg.SetDimensions((int) (Screen.width/GlobalVar.scaleRatio+200), (int) (Screen.height/GlobalVar.scaleRatio + 200), 1);
        // This second mask sits in front of the model (z -960) and tweens to alpha 0, revealing
        // it.
        alphaBg.transform.localPosition=new Vector3(0, 0, -960);
        TweenAlpha.Begin(alphaBg.gameObject, 1, 0).AddOnFinished(onAlphaFinish2);
    }

    private void onAlphaFinish2() {
        DramaPopup.play("19");
        DramaPopup.instance.onPlayEnd=onEnd;
    }

    private void onMask(GameObject g) {}

    private void onEnd(GameObject g) {
        if (container==null) return;
        GlobalVar.isDramaing=false;
        UnityEngine.Object.Destroy(container);
        ExpProgress.getInstance().gameObject.SetActive(true);
        // over runs once, 50 frames after the popup ends.
        FrameTimerManager.getInstance().add(50, 1, over, null, -1);
    }

    /// <summary>
    /// Works from any stage: it also closes an open NpcTalkPopup and cancels a pending over, so
    /// onOver is not raised.
    /// </summary>
    public void dispose() {
        UnityEngine.Object.Destroy(container);
        if (NpcTalkPopup.instance!=null) NpcTalkPopup.instance.destroy();
        ExpProgress.getInstance().gameObject.SetActive(true);
        FrameTimerManager.getInstance().remove(over);
        GlobalVar.isDramaing=false;
        GlobalVar.isMovingCam=false;
        GlobalVar.player._currentPoint=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.z);
        GlobalVar.player.updateSceneXY();
        GlobalVar.hooking=false;
        HookControl.Instance.isPause=false;
    }

    /// <summary>
    /// onOver runs before the globals are reset, so the listener still sees isDramaing as true.
    /// </summary>
    private void over() {
        onOver();
        GlobalVar.isDramaing=false;
        GlobalVar.isMovingCam=false;
        GlobalVar.player._currentPoint=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.z);
        GlobalVar.player.updateSceneXY();
        GlobalVar.hooking=false;
        HookControl.Instance.isPause=false;
    }
}
