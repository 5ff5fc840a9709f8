using UnityEngine;
using AssemblyCSharp;

public class DramaExeMonsterMove { 
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	private Vector2 path ;
	private Vector2 sourcePath;
	private float count;
	ThingPlayer target;
    public void start()
    {
		target = ThingUtil.getThingById (data.thingId);
		path = new Vector2(target.avatar.transform.localPosition.x,target.avatar.transform.localPosition.y);
		sourcePath = new Vector2 (path.x, path.y);
		// The frame count comes from the longer axis divided by data.step; for example dx 300, dy
		// 100 and step 10 give 30 frames.
		count = DataUtils.absFloat ((data.point.y - path.y) / data.step);
		if (DataUtils.absFloat (data.point.x - path.x) > DataUtils.absFloat (data.point.y - path.y))
			count = DataUtils.absFloat ((data.point.x - path.x) / data.step);
		if (count < 1)
			count = 1;
		// Moves once a frame for count frames, then calls onEnd.
		FrameTimerManager.getInstance ().add (1, (int)count,onMove,onEnd);
    }
	private void onEnd(){
		// Writes the final position back into data and the current point so later logic sees the
		// new spot.
		target.data.px = (int)path.x;
		target.data.py = (int)path.y;
		target._currentPoint = path;
		if (target == GlobalVar.player) {
			GlobalVar.player.updateSceneXY ();
		}
		if (onOver != null)
			onOver (null);
	}
	private void onMove(){
		// Each frame moves by an even share of the whole distance from the start point. A zero
		// distance still gives a count of one, so the division stays finite.
		path.x += (data.point.x - sourcePath.x) / count;
		path.y += (data.point.y - sourcePath.y) / count;
		target._currentPoint = path;
		// z is fixed at 200.
		target.avatar.transform.localPosition = new Vector3 (path.x, path.y, 200);
		if (target == GlobalVar.player && data.moveCamera)
			GlobalVar.player.updateSceneXY ();
	}
}
