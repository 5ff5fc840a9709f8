/*
 * Walks the player through five fixed waypoints in order. next takes the first remaining point and
 * sends the player there. onCheck polls every 5 frames and calls next again only when the avatar's
 * truncated x and y both equal the target. The poll is removed once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeJump { 
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	List<Vector2> pathList;
	Vector2 targetPoint;
	public DramaExeJump(){
		List<Vector2> paths = new List<Vector2> ();
		paths.Add (new Vector2 (1925, 826));
		paths.Add (new Vector2 (2128, 834));
		paths.Add (new Vector2 (2115, 705));
		paths.Add (new Vector2 (2325, 700));
		paths.Add (new Vector2 (2295, 615));
		pathList = paths;
	}
    public void start()
    {
		FrameTimerManager.getInstance ().add (5, 0,onCheck);
		next ();
    }
	private void next(){
		if (pathList.Count != 0) {
			targetPoint = pathList [0]; 
			pathList.RemoveAt (0);
			GlobalVar.player.moveToObject (targetPoint, RolePlayer.SCENE);
			GlobalVar.player.animationControl.SetAction (5,1,false);
		} else {
			FrameTimerManager.getInstance ().remove (onCheck);
		}
	}
	private void onCheck(){
		if ((int)GlobalVar.player.avatar.transform.localPosition.x == targetPoint.x && (int)GlobalVar.player.avatar.transform.localPosition.y == targetPoint.y) {
			next ();
		}
	}
}
