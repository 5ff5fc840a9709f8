/*
 * Drama step that stops the local player, turns the thing with data.thingId to data.dir, sets its
 * Animator "action" integer and reports completion at once. If swithAction is nonzero, a one-shot
 * timer sets that action after swithDelay.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeAction {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private AnimalPlayer target;

    public void start() {
        if (GlobalVar.player != null) GlobalVar.player.stopWalking();
        target = ThingUtil.getThingById(data.thingId) as AnimalPlayer;
        target.direction = data.dir;
        target.self.GetComponent<Animator>().SetInteger("action", data.action);
        onEnd();
    }

    private void onEnd() {
        onOver(null);
        if (data.swithAction != 0) FrameTimerManager.getInstance().add((int)data.swithDelay, 1, toAction);
    }

    private void toAction() {
        target.self.GetComponent<Animator>().SetInteger("action", data.swithAction);
    }

    private int step = 1;

}
