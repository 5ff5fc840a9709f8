/*
 * Shows one UITexture loaded from Url through LoadManager. Setting Url before Start only stores
 * it, because LoadUrl returns while texture is null, and createChildren then loads it.
 * CompleteCallBack sizes the texture, applies depth and calls loadOverFun. setSize takes effect on
 * the next Update through changeSize.
 */
using System;
using UnityEngine;
public class SimpleBg : MonoBehaviour {
	
	
	protected UITexture texture;	
	public int w=1;
	public int h=1;	
	private bool isChange;
	private string _url="";	
	private int _depth=0;
	public loadCompleteCallback loadOverFun;
	public delegate void loadCompleteCallback(string url);
	void Start(){
		createChildren();	
	}
	protected virtual void createChildren(){		
		texture = NGUITools.AddWidget<UITexture>(gameObject);
		texture.name = "pic";
		texture.transform.localPosition = new Vector3(0, 0f,0f);
		texture.shader = Shader.Find("Unlit/Transparent Colored");
		
		gameObject.transform.localScale=Vector3.one;
		LoadUrl(_url);			
	}	
	public String Url{
		get{return _url;}
		set{
			if (value != null)
			{					
				// Null and unchanged URLs are ignored, so reassigning the same URL never reloads
				// it.
				if (_url == value)
					return;
				_url = value;											
				LoadUrl(value);				
			}	
			
		}
	}
	public int depth{
		get{
			return _depth;	
		}
		set{
			_depth=value;
			if(texture!=null)texture.depth=depth;	
			
		}
	}
	public void  setSize(int w,int h){
		this.w=w;
		this.h=h;	
		isChange=true;
	}	
	public int width{	
		get {return w;}
	}
	public int height{
		get {return h;}
	}	
	public void setLocation(float x ,float y,float z=0){
		this.gameObject.transform.localPosition=new Vector3(x,y,z);	
	}
	protected virtual void changeSize(){		
		texture.transform.localScale=Vector3.one;
		texture.SetDimensions(w,h);	
		isChange=false;		
	}
	void Update () {	
		if(isChange){
			changeSize();
		}
	}		
	public void setGray(bool show){
		if(texture==null)return;
		if(show)texture.color=Color.gray;
		else texture.color=Color.white;
	}
	
	protected virtual void LoadUrl(String url)
	{
		if(texture==null)return;		
		if(url=="")return;
		AssemblyCSharp.LoadManager.getInstance().LoadImg(url,CompleteCallBack,null,onLoadErrorCallBack,null,2);
	}
	/**
	* 获取图片成功
	*/
	private void CompleteCallBack(AssemblyCSharp.LoadParam param)
	{		
		if(texture==null)return;
		param.texture2d.Compress(false);
		texture.mainTexture = param.texture2d;
		
		// w and h default to 1, so the image's own size is used only after setSize gives a zero.
		if (w == 0 || h == 0)
		{
			w = texture.mainTexture.width;
			h = texture.mainTexture.height;
		}
			
		texture.transform.localScale=Vector3.one;
		
		texture.SetDimensions(w,h);
		texture.depth=depth;
		
		if(loadOverFun!=null){
			loadOverFun(param.url);	
		}
	}
	private void onLoadErrorCallBack(AssemblyCSharp.LoadRequest param){
		// A failed load whose path contains "loading/loading" is retried from the inlay path with
		// the same file name. For example, ".../bg.png" becomes
		// "blcsResources/images/loading/bg.png".
		if(param.requestURl.IndexOf("loading/loading")>=0){
			
			string arg=param.requestURl.Substring(param.requestURl.LastIndexOf("/")+1);
			this.Url=UrlManager.GetInlayFilePath("blcsResources/images/loading/"+arg);
		}
	}
	
	public void Unload(){
		
		// texture is cleared first, so the empty Url triggers no load and any later callback
		// returns early.
		texture=null;
		Url="";
	}
}
