/*
 * Loads an effect from an asset bundle whenever url is set and mounts it as child content of this
 * object. The url setter hands the previous url to removeResource and starts a load whose
 * completion, loadBodyComplete, replaces any old content. OnDestroy passes the url and that same
 * callback to the loader's RemoveResource.
 */
using System;
using UnityEngine;
using AssemblyCSharp;	
public class UIEffect : MonoBehaviour
{
	
	public GameObject content;
	
	public VoidCallback callBack;
	
	private string _url;
	
	private void Start()
	{
		
	}
	
	public void loadBodyComplete(LoadParam param)
	{
		if(this.gameObject == null)
		{
			this.OnDestroy();
		}
		else
		{
			if(content != null)
				GameObject.Destroy(content);
			string _url = param.url;
			// The asset name is the text between the last slash and the last dot, so a url ending
			// in /fx/glow.unity3d gives glow; without a dot after the last slash the length turns
			// negative and Substring throws.
			this.gameObject.name = _url.Substring(_url.LastIndexOf("/") + 1, _url.LastIndexOf(".") - _url.LastIndexOf("/") - 1);
				
			content = Instantiate(param.assetbundle.Load(this.gameObject.name, typeof(GameObject))) as GameObject;
			content.transform.parent = transform;
			content.transform.localRotation = new Quaternion(0, 0, 0, 0);
			content.transform.localScale = new Vector3(1, 1, 1);
			content.transform.localPosition = new Vector3(0, 0, 0);
			
			// The callback runs only after the content is parented, its transform is reset and its
			// shaders are reset.
			EffectUitl.resetShader(content.transform);
			
			if(callBack != null)
				callBack();
		}
	}

	public string url
	{
		get
		{
			return _url;
		}
		set
		{
			if(_url != value)
			{
				if(this.url != null)
					AssemblyCSharp.LoadManager.getInstance().removeResource(url);
				
				this._url = value;
				LoadManager.getInstance().LoadSceneUnity3d(_url,loadBodyComplete, null, null, null, 2);
			}
		}
	}
	
	public void setLocation(float x, float y,float z = 0)
	{
		this.transform.localPosition = new Vector3(x,y,z);
	}
	
	public void SetScale(float x, float y, float z)
	{
		this.transform.localScale = new Vector3(x, y, z);
	}
	
	private void OnDestroy()
	{
		if(this.url != null)
			AssemblyCSharp.LoadManager.Instance.RemoveResource(url,loadBodyComplete);
	}
}
