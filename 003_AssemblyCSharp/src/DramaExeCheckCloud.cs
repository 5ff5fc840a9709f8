/*
 * Flies the player avatar to data.point in per-frame steps and drags the object named "100" along
 * by the same offset. The camera follows only when data.moveCamera is set. At the end the final
 * point is written to the player data, target tile and current point before onOver fires.
 */
using AssemblyCSharp;
using UnityEngine;

//  飞行镜头改变
public class DramaExeCheckCloud {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    private Vector2 path;

    /// <summary>
    /// Fixed start position; each frame the cloud is shifted by path minus this value.
    /// </summary>
    private Vector2 path2;
    
    private Vector3 cloudPath;

    private Vector2 sourcePath;

    private GameObject cloud;

    private float count;

    public void start() {
        DramaControl.getInstance().canMove=false;
        GlobalVar.player.stopWalking();
        path=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.y);
		path2=new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.y);
        cloud=GameObject.Find("100");
        cloudPath=cloud.transform.localPosition;
        sourcePath=new Vector2(path.x, path.y);
        // Same step count as the camera move, but here it is always scheduled, with at least
        // one step.
        count=DataUtils.absFloat((data.point.y - path.y)/data.step);
        if (DataUtils.absFloat(data.point.x - path.x) > DataUtils.absFloat(data.point.y - path.y))
            count=DataUtils.absFloat((data.point.x - path.x)/data.step);
        // Clamping to 1 makes a move shorter than one step a single jump.
        if (count < 1) count=1;
        FrameTimerManager.getInstance().add(1, (int) count, onMove, onEnd, -1);
    }

    private void onEnd() {
        // Saved coordinates are truncated to int.
        PlayerData.getInstance().data.px=(int) path.x;
        PlayerData.getInstance().data.py=(int) path.y;
        GlobalVar.player.targetTilePoint=path;
        GlobalVar.player._currentPoint=path;
        GlobalVar.player.avatar.transform.localPosition=new Vector3(path.x, path.y, 200);
        onOver(null);
    }

    private void onMove() {
        path.x=path.x + (data.point.x - sourcePath.x)/count;
        path.y=path.y + (data.point.y - sourcePath.y)/count;
        GlobalVar.player.avatar.transform.localPosition=new Vector3(path.x, path.y, 200);
        GlobalVar.player._currentPoint=path;
        // The cloud keeps its own z and moves by the avatar's total offset: an avatar moved (+50,
        // -20) puts it at its start plus (50, -20).
        cloud.transform.localPosition=new Vector3(cloudPath.x+path.x-path2.x, cloudPath.y+path.y-path2.y, cloudPath.z);
        if(data.moveCamera)GlobalVar.player.updateSceneXY();
    }
}
