/*
 * Plays main-UI alert effects one at a time from a static queue. show adds an id and starts
 * playback only when that id is the only entry. Once loaded, the effect goes under the main UI at
 * height y. The timer later destroys it, and next removes the head of the queue and starts the
 * following id.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class EffectAlert {
	private GameObject effect;
	private string  name ;
	public int y=120;
	public Vector3 scale = Vector3.one;

    static List<string> lst = new List<string>();

	public void create(string id){
		name = id;
		LoadManager.getInstance().LoadSceneUnity3d( UrlManager.ModelPath(id,"effects/mainUI") ,loadBodyComplete);
	}
	
	public void loadBodyComplete(LoadParam param){
        effect = (GameObject.Instantiate(param.assetbundle.Load(name, typeof(GameObject))) as GameObject);
		effect.transform.parent = DataUtils.getMainUIGo.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3 (0,y, 0);
		EffectUitl.resetShader (effect.transform);
        // The effect is destroyed on a longer timer than next, so the next alert can start while
        // this one is still showing.
        FrameTimerManager.getTimer("default").add(10, 1, destroy);

        FrameTimerManager.getTimer("default").add(1, 1, next);
	}

    void next() {
        if (lst.Count != 0)
        {
            lst.RemoveAt(0);
            if (lst.Count != 0)
                play();
        }
    }
	
	void destroy(){
        GameObject.Destroy(effect);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath(name, "effects/mainUI"));
	}

	public static EffectAlert show(string id) {
        lst.Add(id);
        // Returns null when another alert is already queued or playing; the id will play later
        // through next.
        if (lst.Count > 1)
        {
            return null;
        }
        else
            return play();
		
	}

    static EffectAlert play()
    {
        EffectAlert ef = new EffectAlert();
        ef.create(lst[0]);
        return ef;
    }
}
