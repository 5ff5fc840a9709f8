/*
 * Pans the camera point from the avatar's position to data.point in equal per-frame steps, then
 * sets the current point back to the avatar and reports through onOver.
 */
using AssemblyCSharp;
using UnityEngine;

// 镜头位置变化
public class DramaExeCamera {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    private Vector2 path;

    private Vector2 sourcePath;

    private float count;

    public void start() {
        path=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.y);
        sourcePath=new Vector2(path.x, path.y);
        // Steps are the larger axis distance divided by data.step: from (0,0) to (300,100) with
        // step 10, x gives 30, so there are 30 frames of (10, 3.33).
        count=DataUtils.absFloat((data.point.y - path.y)/data.step);
        if (DataUtils.absFloat(data.point.x - path.x) > DataUtils.absFloat(data.point.y - path.y))
            count=DataUtils.absFloat((data.point.x - path.x)/data.step);
        // With one step or fewer, onEnd runs at once and canMove is left unchanged.
        if (count > 1) {
            FrameTimerManager.getInstance().add(1, (int) count, onMove, onEnd, -1);
            DramaControl.getInstance().canMove=false;
        } else {
            onEnd();
        }
    }

    private void onEnd() {
        GlobalVar.player._currentPoint=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.y);
        onOver(null);
    }

    private void onMove() {
        path.x=path.x + (data.point.x - sourcePath.x)/count;
        path.y=path.y + (data.point.y - sourcePath.y)/count;
        GlobalVar.player._currentPoint=path;
        GlobalVar.player.updateSceneXY();
    }
}
