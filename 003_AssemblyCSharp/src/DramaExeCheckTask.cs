/*
 * Polls task data.taskId through TimeManager until its state equals data.state, then calls onOver.
 * For one fixed task id it also swaps the world's autoSelectThing for checkThing, which selects
 * nearby collectable things, and swaps back when the state matches.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

// 查询任务状态
public class DramaExeCheckTask {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    public void start() {
        TimeManager.add(check);
    }

    private void check() {
        TaskVO tv=TaskControl.getInstance().getTaskVO(data.taskId);
        // While that task exists, each poll removes autoSelectThing and registers checkThing
        // again.
        if (data.taskId==100100004 && tv!=null) {
            FrameTimerManager.getInstance().remove(GlobalVar.gameWorld.autoSelectThing);
            FrameTimerManager.getInstance().add(10, 0, checkThing, null, -1);
        }
        if (tv!=null && tv.state==data.state) {
            TimeManager.remove(check);
            onOver(null);
            // autoSelectThing is re-added once the state matches, whatever the task id.
            FrameTimerManager.getInstance().add(10, 0, GlobalVar.gameWorld.autoSelectThing, null, -1);
            FrameTimerManager.getInstance().remove(checkThing);
        }
    }

    private void checkThing() {
        Dictionary<string, ThingPlayer> dic=ThingUtil.things();
        ThingPlayer tp;
        foreach (var item in dic) {
            tp=item.Value;
            if (FightControl.canCollect(tp.data.cid)) {
                // The first collectable thing in dictionary order within 200 units of the player
                // is selected and stored in FightConfig.selectedId.
                if (Vector2.Distance(tp.currentPoint, RolePlayer.getInstance().currentPoint) < 200) {
                    tp.selected=true;
                    FightConfig.selectedId=tp.data.roleId;
                    break;
                }
            }
        }
    }
}
