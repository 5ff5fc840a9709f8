/*
 * Shows a full-screen diagram image under a pulsing label; a click reports to onOver and stops
 * both timer callbacks.
 */
using UnityEngine;
using AssemblyCSharp;

public class DiagramPanel : MonoBehaviour {
	public UIEventListener.VoidDelegate onOver;
	float alpha = 0.1f;
	int fadeDir = 1;
	private UILabel lbl;
	private Image img;
	void Start () {
		gameObject.transform.localPosition=new Vector3(0,0,-100);
		img=UICreate.create<Image>(gameObject,0,0,0);
		img.onClick=onClick;
		img.setSize(960,640);
		img.Url=UrlManager.GetImagesPath("/diagram.jpg");
		lbl = UICreate.createLabel(gameObject,LanUtil.getValue(107582),0,0,100, 30, 20);
		lbl.transform.localPosition=new Vector3(0,0,-120);
		lbl.transform.localScale=new Vector3(1.7f,1.7f,1);
		lbl.depth=2;

		FrameTimerManager.getInstance().add(3, 0, onFresh);
		FrameTimerManager.getTimer().add(2,1,onCheck);
	}

	void onCheck(){
		// Gives the image a wide collider so it can be clicked.
		BoxCollider bc= img.gameObject.AddComponent<BoxCollider>();
		bc.center=new Vector3(0,0,-5);
		bc.size=new Vector3(2000,1000,1);
	}
	void onFresh(){
		// The colour is set before alpha moves, so it lags one step; from 0.1 alpha climbs by 0.05
		// past 1, then falls to 0.3 or below and climbs again.
		lbl.color=new Color(lbl.color.r,lbl.color.g,lbl.color.b,alpha);
		alpha+=0.05f*fadeDir;
		if (alpha > 1){ fadeDir = -1;}else if (alpha <= 0.3){ fadeDir = 1;}
	}
	void onClick(GameObject g){
		onOver(gameObject);
		FrameTimerManager.getTimer().remove(onCheck);
		FrameTimerManager.getInstance().remove(onFresh);
	}
}
