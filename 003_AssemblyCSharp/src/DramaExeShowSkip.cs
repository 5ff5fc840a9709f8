/*
 * Places a skip button offset from the main panel's top-right anchor; clicking it destroys the
 * button and calls onOver.
 */
using System;
using UnityEngine;

public class DramaExeShowSkip
{
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	
	public Button overBtn;

	public void start()
	{
		//为了动态调整跳过的位置
		GameObject parent = DataUtils.getUIRootCamera.transform.Find("Anchor").gameObject;
		Vector3 k = MainPanel.topRight.transform.localPosition;
		
		// The button is parented to Anchor's parent but positioned from topRight's local position,
		// 100 units in from it on both axes.
		overBtn = UICreate.createButton(parent.transform.parent.gameObject,"",(int)k.x - 100, (int)k.y - 100,94,95,2*11+2);
		overBtn.gameObject.AddComponent<UIPanel>().depth = 100;
		overBtn.name = "over";
		overBtn.setDepth(5);
		overBtn.onClick = onSkip;
		
		overBtn.atlas = MyUISettings.atlas2;
		overBtn.styleName = "skipButton";
		
		UILabel l = UICreate.createNormalLabel(overBtn.gameObject,LanUtil.getValue(110468),-76,-56,200,30,20,1);
		l.color = Color.red;
	}
	
	private void onSkip(GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
		
		onOver(null);
	}
}
