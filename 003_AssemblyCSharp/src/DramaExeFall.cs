/*
 * Slides the player avatar from its current ground position (x and z) to data.point in equal
 * per-frame steps. At the end it writes the final point to player data and the avatar, then calls
 * onOver.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class DramaExeFall : IExeAction {

	public UIEventListener.VoidDelegate onOver;
	private Vector2 path; 
	private Vector2 sourcePath;
	private float count;
	private ArrayList pathArr;
	public DramaExeVO data;

	
	public void start() {
		DramaControl2.currentExe = this;
		path = new Vector2(GlobalVar.player.avatar.transform.localPosition.x, GlobalVar.player.avatar.transform.localPosition.z);
		sourcePath = new Vector2(path.x, path.y);
		count = DataUtils.absFloat((data.point.y - path.y) / data.step);
		if (DataUtils.absFloat(data.point.x - path.x) > DataUtils.absFloat(data.point.y - path.y)) count = DataUtils.absFloat((data.point.x - path.x) / data.step);
		// Unlike the effect move, count is never below 1, so even a zero-length fall takes one
		// frame and onEnd still runs.
		if (count < 1) count = 1;
		FrameTimerManager.getInstance().add(1, (int)count, onMove, onEnd,-1);
	}
	
	private void onEnd() {
		PlayerData.getInstance().data.px = (int)path.x;
		PlayerData.getInstance().data.py = (int)path.y;
		GlobalVar.player.targetTilePoint = path;
		GlobalVar.player._currentPoint = path;
		GlobalVar.player.avatar.transform.localPosition = new Vector3(path.x, 0, path.y);
		onOver(null);
	}
	
	public void dispose() {
		FrameTimerManager.getInstance().remove(onMove);
		GlobalVar.player.avatar.GetComponent<Animator>().SetInteger("action", 0);
		// onEnd commits whatever point path has reached, so disposing mid-fall leaves the player
		// at that intermediate spot.
		onEnd();
	}
	
	private void onMove() {
		path.x += (data.point.x - sourcePath.x) / count;
		path.y += (data.point.y - sourcePath.y) / count;
		GlobalVar.player.avatar.transform.localPosition = new Vector3(path.x, 0, path.y);
		GlobalVar.player._currentPoint = path;
		if(data.moveCamera) GlobalVar.player.updateSceneXY();
	}
}
