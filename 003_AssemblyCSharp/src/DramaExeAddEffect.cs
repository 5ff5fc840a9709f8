/*
 * Attaches a visual effect to a scene thing for a drama step. start registers itself as
 * DramaControl2.currentExe and polls every five timer ticks until the thing has an avatar. check
 * then either reuses the scene's effect_cloud object or loads the bundle named by data.cid. Once
 * the effect exists, onUpdatePosition keeps it at the avatar position plus data.point. onEnd
 * releases the bundle and reports completion on the next tick, and onDestroy can remove the effect
 * after destroyDelay. dispose cancels every pending timer and destroys the effect, and it still
 * calls onEnd.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeAddEffect : IExeAction {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private GameObject ball;
    private GameObject target;

    public void start() {
        DramaControl2.currentExe = this;
        target = ThingUtil.getThingById(data.thingId).avatar;
        if (target == null) FrameTimerManager.getInstance().add(5, 0, check);
        else check();
    }

    private void check() {
        target = ThingUtil.getThingById(data.thingId).avatar;
        // Polling continues while the avatar is not yet created; the repeating timer stays
        // registered until an avatar appears.
        if (target == null) return;
        FrameTimerManager.getInstance().remove(check);
        if (data.cid == "cloud") {
            ball = GameObject.Find("effect_cloud");
            // The cloud reuses an existing scene object, so no bundle is loaded here, yet onEnd
            // still calls removeResource with the same path.
            FrameTimerManager.getInstance().add(1, 0, onUpdatePosition);
            FrameTimerManager.getInstance().add(1, 1, onEnd);
        } else LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(data.cid, data.effectCategory), loadBodyComplete, null, null, null);
    }

    public void loadBodyComplete(LoadParam param) {
        target = ThingUtil.getThingById(data.thingId).avatar;
        ball = GameObject.Instantiate(param.assetbundle.Load(data.cid, typeof(GameObject))) as GameObject;
        // Instances that onDestroy will remove later are named effectBall; the others are named
        // ball and stay until dispose.
        if (data.destroyDelay != 0) ball.name = "effectBall";
        else ball.name = "ball";
        ball.transform.localScale = Vector3.one;

        if (data.cid == "2006") ball.transform.Rotate(new Vector3(25, 0, 0));
        else if (data.cid == "JPbubbleGRP") ball.transform.Rotate(new Vector3(0, 180, 0));
        else if (data.cid == "jq_shocked") ball.transform.Rotate(new Vector3(0, 0, 180));
        else if (data.cid == "jq_bubble_shake") ball.transform.Rotate(new Vector3(0, 0, 90));
        else if (data.cid == "JQ_EF01") ball.transform.Rotate(new Vector3(90, 0, 0));
        else if (data.cid == "doubt") {
            // This effect is parented to the main UI and placed 345 units in from the left edge,
            // for example x = -295 on a 1280-wide screen. It is not tracked, so completion is
            // reported immediately.
            ball.transform.parent = DataUtils.getMainUIGo.transform;
            ball.transform.localPosition = new Vector3(345 - Screen.width / 2, -100, 0);
            ball.transform.localScale = Vector3.one;
            ball.transform.Rotate(0, 180, 0);
            EffectUitl.resetShader(ball.transform);
            onEnd();
            return;
        } else ball.transform.rotation = target.transform.rotation;

        EffectUitl.resetShader(ball.transform);
        onUpdatePosition();
        FrameTimerManager.getInstance().add(1, 0, onUpdatePosition);
        // destroyDelay is scaled by 60 and truncated, so 1.5 gives a one-shot delay of 90 ticks.
        if (data.destroyDelay != 0) FrameTimerManager.getInstance().add((int)(data.destroyDelay * 60), 1, onDestroy);
        FrameTimerManager.getInstance().add(1, 1, onEnd);
    }

    private void onEnd() {
        LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.cid, data.effectCategory));
        if (onOver != null) onOver(null);
    }

    private void onDestroy() {
        GameObject.Destroy(ball);
        ball = null;
    }

    public void dispose() {
        FrameTimerManager.getInstance().remove(check);
        FrameTimerManager.getInstance().remove(onUpdatePosition);
        FrameTimerManager.getInstance().remove(onDestroy);
        FrameTimerManager.getInstance().remove(onEnd);
        if (ball != null) GameObject.Destroy(ball);
        onEnd();
    }

    private void onUpdatePosition() {
        if (ball != null && ball.transform != null && target != null && target.transform != null) ball.transform.localPosition = new Vector3(target.transform.localPosition.x + data.point.x, target.transform.localPosition.y + data.point.y, 400);
        else FrameTimerManager.getInstance().remove(onUpdatePosition);
        // Tracking stops once DramaControl reports canMove, even if both objects still exist.
        if (DramaControl.getInstance().canMove) FrameTimerManager.getInstance().remove(onUpdatePosition);
    }

}
