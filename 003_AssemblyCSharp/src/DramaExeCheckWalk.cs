/*
 * Every 5 frames, checks whether the avatar is within 100 units of data.point on both axes and
 * calls onOver when it is; the point's y is compared with the avatar's z.
 */
using AssemblyCSharp;
using UnityEngine;

// 查询玩家移动
public class DramaExeCheckWalk : IExeAction {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    private const float NUM_HUNDRED=100;

    public void start() {
        DramaExeFuben0.currentExe=this;
        FrameTimerManager.getInstance().add(5, 0, check, null);
    }

    private void check() {
        // Ticks are skipped, not ended, while the player or avatar is missing.
        if(GlobalVar.player==null || GlobalVar.player.avatar==null)return;
        var v=GlobalVar.player.avatar.transform.localPosition;
        if (DataUtils.absFloat(v.x - data.point.x) < NUM_HUNDRED && DataUtils.absFloat(v.z - data.point.y) < NUM_HUNDRED) {
            FrameTimerManager.getInstance().remove(check);
            if (onOver != null) onOver(null);
        }
        else if(v.x>data.point.x && DataUtils.absFloat(v.z - data.point.y) < 500 && MapConfig.currSceneId=="60100"){
            FrameTimerManager.getInstance().remove(check);
            if (onOver != null) onOver(null);
        }
    }

    public void dispose() {
        FrameTimerManager.getInstance().remove(check);
    }
}
