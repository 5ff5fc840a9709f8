/*
 * Shows a frame-rate and memory readout, with a button that toggles between a one-line view and an
 * extended view. Update counts frames and recomputes FPS and frame time each time more than
 * f_UpdateInterval seconds of real time have passed. It rewrites the label every frame and
 * publishes the integer FPS to GlobalVar.fps. getInstance lazily creates the single instance under
 * the window UI object, and showWindow and hide toggle both it and the static isShow flag.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class FpsPanel : MonoBehaviour {
	
	private static FpsPanel instance;
	
	public float f_UpdateInterval = 1;
	
	private float f_LastInterval;
	
	private int i_Frames = 0;
	
	private float f_Fps;
	
	private float f_ms;
	
	private UILabel fpsLabel;
	
	private Button moreButton;
	
	public static bool isShow = false;
	
    private bool showMore = true;
	
	// Use this for initialization
	void Start () {
		f_LastInterval = Time.realtimeSinceStartup;
		
		i_Frames = 0;
		
		fpsLabel = UICreate.createLabel(this.gameObject,"fpsLabel",113,-150,100,30,20);
		fpsLabel.pivot = UIWidget.Pivot.TopLeft;
		fpsLabel.effectStyle = UILabel.Effect.Outline;
		fpsLabel.effectDistance = FontConfig.stroke_1;
		fpsLabel.effectColor = new Color(21.0f/255.0f,21.0f/255.0f,21.0f/255.0f);
		fpsLabel.SetDimensions(320,100);
		
		//more button
        moreButton = UICreate.createButton(this.gameObject,"button",0,0,125,60,24);
        moreButton.setText(LanUtil.getValue(110333));
        moreButton.transform.localScale = Vector3.one;
        moreButton.transform.localPosition = new Vector3(214,-93,0);
        moreButton.setSize(75,40);
        moreButton.onClick = onMoreClick;
		moreButton.setDepth(1);
	}
	
	
	void Update () {
        ++i_Frames;
		
		// Averages over the elapsed interval; for example, 62 frames in 1.03 s gives about 60.19
		// FPS and 16.61 ms. The Max guard keeps the division finite when FPS is 0.
		if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval) {
			f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
			
			f_ms = 1000.0f/Mathf.Max(f_Fps,0.00001f);
			
			i_Frames = 0;
			
			f_LastInterval = Time.realtimeSinceStartup;
		}
		if (showMore) {
			// The extended view adds used heap in MB (bytes / 1048576) over total system memory.
			// On Android this is replaced by SDKInfo's total memory minus its available memory.
			fpsLabel.text = "FPS:" + f_Fps.ToString("f2") + "  " + 
				f_ms.ToString("f2") + "ms" + "\n" +  
				"Memory:" + (UnityEngine.Profiler.usedHeapSize/1048576.0).ToString("0.0") + "MB/"+SystemInfo.systemMemorySize +"MB" + "\n";
			if(Application.platform == RuntimePlatform.Android)
			{
				fpsLabel.text = "FPS:" + f_Fps.ToString("f2") + "  " + 
					f_ms.ToString("f2") + "ms" + "\n" +  
						"Memory:" + (SDKInfo.TotalMemory-SDKInfo.AvailMemory) + "MB/" + SDKInfo.TotalMemory + "MB" + "\n"; 
			}
		} else {
			fpsLabel.text = "FPS:" + f_Fps.ToString("f2") + "  " + 
				f_ms.ToString("f2") + "ms";
		}
		
		AssemblyCSharp.GlobalVar.fps = (int)f_Fps;
	}
	//change mode
	private void onMoreClick(GameObject gameObject) {
		// Flips the view mode, swaps the button caption to match, and sends a "menuOpen"
		// notification carrying ModuleParam("test",0,0).
		showMore = !showMore;
		if (showMore) moreButton.setText(LanUtil.getValue(110334)); else moreButton.setText(LanUtil.getValue(110333));
		AssemblyCSharp.AppFacade.getInstance().SendNotification ("menuOpen",new AssemblyCSharp.ModuleParam("test",0,0));
	}
	
	public static FpsPanel getInstance() {
		if (instance == null) {
			GameObject go = new GameObject();
			GameObject wind = DataUtils.getWindowUIGo;
			instance = go.AddComponent<FpsPanel>();
			go.layer = wind.layer;
			go.name = "FpsPanel";
			go.transform.parent = wind.transform;
			go.transform.localPosition = new Vector3(-345,322,0);
			go.transform.localScale = new Vector3(1,1,1);
		}
			
		return instance;
	}
	
	public void showWindow() {
		this.gameObject.SetActive(true);
		isShow = true;
	}
	
	public void hide() {
		this.gameObject.SetActive(false);
		isShow = false;
	}
}
