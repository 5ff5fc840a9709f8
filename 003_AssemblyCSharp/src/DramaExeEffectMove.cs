/*
 * Plays an effect that slides in a straight line from data.point to data.targetPoint, one equal
 * step per frame. start sizes the move and loads the asset. loadBodyComplete spawns the effect and
 * schedules onMove and onEnd on FrameTimerManager. Both onEnd and dispose finish the action
 * through onOver.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeEffectMove : IExeAction {
	public UIEventListener.VoidDelegate onOver;
	private Vector2 path;
	public DramaExeVO data;
	private GameObject ball;
	private float count;
	
	public void start() {
		DramaControl2.currentExe = this;
		path = new Vector2(data.point.x, data.point.y);
		// The frame count is the longer axis distance divided by step. For example, (0,0) to
		// (100,30) with step 20 gives 100/20 = 5 frames. A fraction below 1 is raised to 1, while
		// 0 means there is no movement at all.
		count = DataUtils.absFloat((data.targetPoint.y - path.y) / data.step);
		if (DataUtils.absFloat(data.targetPoint.x - path.x) > DataUtils.absFloat(data.targetPoint.y - path.y)) count = DataUtils.absFloat((data.targetPoint.x - path.x) / data.step);
		if (count > 0 && count < 1) count = 1;
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(data.cid,data.effectCategory), loadBodyComplete, null, null, null, 2);
	}
	public void loadBodyComplete(LoadParam param) {
		ball = GameObject.Instantiate(param.assetbundle.Load(data.cid, typeof(GameObject))) as GameObject;
		ball.name = "effect_" + data.cid;
		ball.transform.localScale = Vector3.one;
		ball.SetActive(true);
		EffectUitl.resetShader(ball.transform);
		
		// With a delay, onEnd runs delay*60 frames after load whether or not the move has
		// finished. Without a delay, onEnd is the move timer's completion callback.
		if (count == 0) {
			ball.transform.localPosition = new Vector3(path.x, path.y, 200);
			FrameTimerManager.getInstance().add((int)(data.delay * 60), 1, onEnd, null, -1);
		} else if (data.delay != 0) {
			FrameTimerManager.getInstance().add(1, (int)count, onMove, null, -1);
			FrameTimerManager.getInstance().add((int)(data.delay * 60), 1, onEnd, null, -1);
		} else {
			FrameTimerManager.getInstance().add(1, (int)count, onMove, onEnd,-1);
		}
		if (data.thingId != 0) {
			ThingPlayer t = ThingUtil.getThingById(data.thingId);
			// A dir of -1 turns the thing to face along the path. The effect copies the thing's
			// rotation, and then data.rotation is added on top.
			if (data.dir ==-1) t.direction = getDir(data.point, data.targetPoint);
			ball.transform.rotation = t.avatar.transform.rotation;
		}
		
		ball.transform.Rotate(data.rotation);
		if (data.cid == "chuansong") {
			for (int i = 0; i < ball.transform.childCount; i++) {
				ball.transform.GetChild(i).gameObject.SetActive(ball.transform.GetChild(i).name == "chuansongUP");
			}
		}
	}
	
	private void destroy() {
		FrameTimerManager.getInstance().remove(destroy);
		GameObject.Destroy(ball);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.cid,data.effectCategory));
	}
	
	private void onEnd() {
		if (data.destroyDelay != 0) {
			FrameTimerManager.getInstance().add((int)(data.destroyDelay * 60), 1, destroy, null, -1);
		} else {
			GameObject.Destroy(ball);
		}
		if (onOver != null) onOver(null);
	}
	
	private void onMove() {
		// onEnd may destroy the effect while it is still moving, so this tick unregisters its own
		// timer.
		if (ball == null) { 
			FrameTimerManager.getInstance().remove(onMove);
			return;
		}
		// Each tick adds 1/count of the whole offset, so path lands on targetPoint after count
		// ticks.
		path.x += (data.targetPoint.x - data.point.x) / count;
		path.y += (data.targetPoint.y - data.point.y) / count;
		if (data.point.z > 0) ball.transform.localPosition = new Vector3(path.x, path.y, data.point.z);
		else ball.transform.localPosition = new Vector3(path.x, path.y, 200);
	}
	
	public void dispose() {
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.cid,data.effectCategory));
		FrameTimerManager.getInstance().remove(onMove);
		FrameTimerManager.getInstance().remove(destroy);
		FrameTimerManager.getInstance().remove(onEnd);
		if (ball != null) GameObject.Destroy(ball);
		if (onOver != null) onOver(null);
	}
	public int getDir(Vector2 p1,Vector2 p2)
	{
		double radians = MathUtil.getRadiansByPoint(p1, p2);
		return MapConfig.getDirectionByRadians(radians);
	}
}
