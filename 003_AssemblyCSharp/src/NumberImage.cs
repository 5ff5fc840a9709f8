/*
 * Draws a non-negative integer as a row of digit sprites. It reuses the child sprites from the
 * previous call, creates any that are missing and destroys any left over. A setNum call made
 * before Start is parked in num and replayed once Start has captured the base position, with -1
 * meaning nothing is pending. MoveUp floats the number 50 units up and hands the component back to
 * CornucopiaUtil's pool when the tween ends.
 */
using UnityEngine;
using AssemblyCSharp;
public class NumberImage : MonoBehaviour {
	UIAtlas atlas = MyUISettings.number;
	private int count = 0;
	private Vector3 location;
	public int numWidth = 20;
	public int _depth = 2;
	private int num = -1;
	private bool isCreate = false;
	private int w;
	private int h;
	private string _type;
	public string prefix = "";
	/*	 * PanelPropOld中juan图片的icon，右对齐。图片和数字连着（但是要对齐），所以多给了这个变量 2012-12-25 */
	//PanelPropOld中require，带感叹号的!号整体向右，对齐   2013-1-4
	public bool isAlignRight = false;
	void Start () {
		location = transform.localPosition;
		isCreate = true;
		if(num!=-1)
		{
			setNum(num, _type);
			num = -1;
		}
	}
	
	public void setNum(int n,string type="")
	{try{
		count = 0;
		_type = type;
		if(!isCreate || transform==null || gameObject == null)
		{
			num = n;
			return;
		}
		
		UISprite img;
		// Digits are emitted lowest first. For 305 with numWidth 20, the 5 goes to x 0, the 0 to
		// -20 and the 3 to -40. A value of 0 or less draws no digits.
		while(n>0){
			if(transform.childCount>count)
			{
				img = transform.GetChild(count).GetComponent<UISprite>();

				if(img==null || img.transform==null)
				{
					return;
				}
				img.spriteName = prefix+(n % 10);
				img.transform.localPosition = new Vector3(-numWidth*count, 0, 0);
			}
			else
			{
				img = UICreate.createUISprite(gameObject,prefix+(n % 10),
				                              -numWidth*count,0,null,atlas);
				img.depth = _depth;
			}
			img.MakePixelPerfect();
			// Non-zero w and h override the pixel-perfect size.
			if(w!=0&&h!=0)img.SetDimensions(w,h);
			n /= 10;
			count++;
		}			
		// Shifts the object right so the highest digit lands at the stored location; for 305, it
		// moves by 40. A single digit moves by 10. isAlignRight instead keeps the rightmost digit
		// at the location.
		if(count==1)
		{
			transform.localPosition = new Vector3(location.x+(isAlignRight ? 0 : 10),location.y,location.z);
		}
		else
		{
			transform.localPosition = new Vector3(location.x+(isAlignRight ? 0 : numWidth*(count-1)),location.y,location.z);
		}
		int length = transform.childCount;
		// The type sprite goes one slot left of the highest digit and is always sized 24 by 25.
		if(type.Length>0)
		{
			if(length>count)
			{
				img = transform.GetChild(count).GetComponent<UISprite>();
				if(img==null || img.transform==null)
				{
					img = UICreate.createUISprite(gameObject,prefix+type,-numWidth*count,0,null,atlas);
					img.depth = _depth;
				}
				img.spriteName = prefix+type;
				img.transform.localPosition = new Vector3(-numWidth*count, 0, 0);
			}
			else
			{
				img = UICreate.createUISprite(gameObject,prefix+type,
				                              -numWidth*count,0,null,atlas);
				img.depth = _depth;
			}
			img.SetDimensions(24,25);
			count++;
			length = transform.childCount;
		}
		// Destroy is deferred, so childCount does not fall yet; the local length counts the
		// removals instead.
		while(length>count)
		{
			if(transform.GetChild(length-1) != null && transform.GetChild(length-1).gameObject!=null){
				GameObject.Destroy(transform.GetChild(length-1).gameObject);
				length--;
			}
		}
	}catch(System.Exception e)
	{
		OutLog.Log("error"+e);
	}
	}
	
	public void setLocation(int x,int y,int z=0){
		transform.localPosition = new Vector3(x,y,z);
		location = transform.localPosition;
	}
	
	public void setDimensions(int w,int h){
		this.w = w;
		this.h = h;
	}
	
	public bool IsCreate{
		get{
			return isCreate;
		}
	}
	public void MoveUp()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(location.x,location.y+50,location.z),"time",0.8f,"islocal",true
		,"oncomplete","SwithOutEnd")
		);
	}
	
	void SwithOutEnd(){
		
		iTween.Stop(gameObject);
		CornucopiaUtil.returnToNumberImagePool(this);
	}
	
	public int Number{
		get{
			return num;
		}
	}
}
