/*
 * Shows the task arrow for a route step and signals onOver from a frame timer; end removes the
 * arrow only after start.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaCheckRoute {
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	private static DramaCheckRoute instance;
	public DramaCheckRoute(){
		// Each construction replaces what getInstance returns.
		instance=this;
	}
	private bool isStart;
	public void start() {
		isStart=true;
		ArrowControl.getInstance().task();
		FrameTimerManager.getInstance().add(1, 1, onEnd);
	}
	void onEnd(){
		onOver(null);
	}
	public void end(){
		if(isStart){
			ArrowControl.getInstance().destroy("task");
			isStart=false;
		}
	}

	public static DramaCheckRoute getInstance(){
		if(instance==null)instance=new DramaCheckRoute();
		return instance;
	}

}
