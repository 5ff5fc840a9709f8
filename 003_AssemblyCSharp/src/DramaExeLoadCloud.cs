/*
 * Shows or hides the thing with id 100, as set by data.isShow, which is copied into the static
 * isShow. onOver is called 20 frames after start in both cases.
 */
using UnityEngine;
using AssemblyCSharp;

//加载云特效
public class DramaExeLoadCloud {
    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    public static bool isShow=false;
    public void start()
    {
		isShow=data.isShow;
		// Hiding repeats every 120 frames with no end, switching off the avatar and its second
		// child each time.
		if(!data.isShow){
			FrameTimerManager.getInstance().add(120,0,check);
		}else{
			ThingPlayer tp=ThingUtil.getThingById (100);
			tp.updateInView ();
			tp.avatar.transform.localRotation= new Quaternion();
			tp.avatar.transform.Rotate( new Vector3(0,0,225));
			// In show mode the first check runs at once: it reactivates the avatar, removes the
			// thing from ThingUtil and stops the poll.
			check ();
		}
		FrameTimerManager.getInstance().add(20,1,onEnd);
    }
	private void onEnd(){
		onOver (null);
	}
	private void check(){
		if (isShow && ThingUtil.getThingById(100)==null) {
			FrameTimerManager.getInstance ().remove (check);
		} else {
			GameObject go = ThingUtil.getThingById(100).avatar;
			if (go != null) {
				if (isShow) {
					ThingUtil.remove(ThingUtil.getThingById(100));
					FrameTimerManager.getInstance ().remove (check);
					go.gameObject.SetActive (true);
				} else {
					go.gameObject.SetActive (false);
					go.transform.GetChild (1).gameObject.SetActive(false) ;
				}
			}
		}
	}
}
