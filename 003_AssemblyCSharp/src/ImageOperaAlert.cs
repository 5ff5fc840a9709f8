/*
 * Singleton countdown popup that shows a number image and a background image. getInstance creates
 * it under the main UI. setData stores the time, URL and size, and either registers a per-frame
 * timer tick that counts down and disposes the popup, or shows the given time directly. The
 * background moves right by 25 whenever the time is 100 or more. dispose clears the singleton,
 * removes the tick and destroys the object.
 */
using UnityEngine;
using AssemblyCSharp;

public class ImageOperaAlert : MonoBehaviour {
	static public ImageOperaAlert instance;
	SimpleBg bg = null;
	NumberImage numberimage = null;
	public int _time = 0;
	private int _width = 0;
	private int _height = 0;
	private string _url = "";
	private bool isCreate = false;

	/// <summary>
	/// True from creation by getInstance until dispose clears instance.
	/// </summary>
	public static bool IsShow
	{
		get
		{
			return instance != null;
		}
	}
	public static ImageOperaAlert getInstance()
	{
		if(instance == null){            
			instance = UICreate.create<ImageOperaAlert>(DataUtils.getMainUIGo,-6f,-12);
			instance.gameObject.name = "ImageOperaAlert";
		}
		
		return instance;
	}
	public void show(bool isShow)
	{
		// Hiding disposes the popup instead of deactivating it, so a later getInstance creates a
		// new object.
		if (isShow == false) {
			if(instance != null){    //dispose时已经释放              
				instance.dispose();
			}
		}
		else {
			this.gameObject.SetActive(true);
		}
	}
	void Start () {
		initUI();
	}
	private void initUI()
	{
		this.gameObject.transform.localScale = new Vector3(1,1,1);
		// The null checks let initUI run safely more than once, and it builds from values setData
		// stored before Start.
		if(numberimage == null) {
			numberimage = UICreate.create<NumberImage>(this.gameObject,-100,1);
			numberimage.prefix = "a";
			numberimage.setNum(_time,"");
		}
		if(bg == null) {
			bg = UICreate.createSimpleBg(this.gameObject.gameObject,_url,25,0,_width,_height);
			bg.setLocation(25, 0 , 0.1f);

		}
		isCreate = true;
	}
	public void setData(int time,string url,int width,int height,bool isCountSelf = true)
	{
		_time = time;
		_width = width;
		_height = height;
		_url = url;
		//新增计时自己内部进行
		if (isCountSelf) {
			// onTimer runs on the "default" timer and counts _time down itself.
			FrameTimerManager.getTimer("default").add(1, 0, this.onTimer);
		}
		else {
			if(numberimage != null)
			{
				numberimage.setNum(time,"");
				if(time >= 100)
				{
					bg.setLocation(25, 0 , 0.1f);
				}
				else
				{
					bg.setLocation(0, 0 , 0.1f);
				}
				// A time of exactly 1 hides both the number and the background.
				if(time == 1)
				{
					numberimage.gameObject.SetActive(false);
					bg.gameObject.SetActive(false);
				}
			}
		}
		// Before Start has created the children, setData only stores the values, and initUI uses
		// them.
		if (isCreate == false)
			return;
		bg.Url = url;
		bg.setSize(width,height);
			if(time >= 100)
			{
		bg.setLocation(25, 0 , 0.1f);
		}
			else
			{
		bg.setLocation(0, 0 , 0.1f);
			}

		numberimage.setNum(time,"");
	}
	private void onTimer()
	{
		_time--;
		// Starting at 3, the ticks show 2, 1 and 0; the next tick reaches -1, clamps to 0, removes
		// the timer and disposes the popup.
		if(_time <0)
		{
			_time = 0;
			FrameTimerManager.getTimer("default").remove(this.onTimer);
			dispose();
		}
		else if(numberimage != null)
		{
			numberimage.setNum(_time,"");
			if(_time >= 100)
			{
				bg.setLocation(25, 0 , 0.1f);
			}
			else
			{
				bg.setLocation(0, 0 , 0.1f);
			}
		}
	}
	public void dispose()
	{
		this.bg = null;
		instance = null;
		// The tick is removed before Destroy so the timer no longer calls into the destroyed
		// popup.
		FrameTimerManager.getTimer("default").remove(this.onTimer);
		if(this.gameObject != null){
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
