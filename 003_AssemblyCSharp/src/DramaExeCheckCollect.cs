/*
 * Lets the player move, then waits in two phases: first for SkillPrepare's production to start,
 * then for it to stop, before calling onOver.
 */
using AssemblyCSharp;
using UnityEngine;

// 检测玩家收集道具
public class DramaExeCheckCollect {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    public void start() {
        DramaControl.getInstance().canMove=true;
        FrameTimerManager.getTimer().add(1, 0, check);
    }

    private void check() {
        // A production that is already running when start is called passes this phase on the first
        // tick.
        if (SkillPrepare.instance!=null && SkillPrepare.instance.ProduceIsRunning()) {
            FrameTimerManager.getTimer().remove(check);
            FrameTimerManager.getTimer().add(1, 0, checkCollect);
        }
    }

    private void checkCollect() {
        if (!SkillPrepare.instance.ProduceIsRunning()) {
            FrameTimerManager.getTimer().remove(checkCollect);
            onOver(null);
        }
    }
}
