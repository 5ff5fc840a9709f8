/*
 * Locks drama movement and walks thing data.thingId through three fixed points, polling every
 * frame. onOver fires and the poll stops once the avatar's truncated position equals the last
 * point, (1785, 888).
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class DramaExeMonsterWalk { 
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	private ArrayList list ;
	public DramaExeMonsterWalk(){
		
	}
    public void start()
    {
		DramaControl.getInstance ().canMove = false;
		FrameTimerManager.getTimer ().add (1,0,check);
		list = new ArrayList ();
		list.Add (new Vector2(1759,882));
		list.Add (new Vector2(1662,889));
		list.Add (new Vector2(1785,888));
		ThingUtil.thingMove (data.thingId, list, 3);  
    }
	private void check(){
		ThingPlayer target = ThingUtil.getThingById (data.thingId);
		if ((int)target.avatar.transform.localPosition.x == 1785 && (int)target.avatar.transform.localPosition.y == 888) {
			onOver (null);
			FrameTimerManager.getTimer ().remove (check);
		}
				
	}
}
