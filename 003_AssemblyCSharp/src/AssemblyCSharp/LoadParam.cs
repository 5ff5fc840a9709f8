/*
 * Holds one loaded resource: which field is filled depends on fileType, and referenceCount is the
 * count LoadManager uses for caching. Destroy unloads only the asset bundle and keeps the objects
 * loaded from it.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class LoadParam
	{
		public string url;	
		public LoadFileType fileType;	
		public int frame;
		public object customParam; 
		public Texture2D texture2d;			
		public string text;			
		public AssetBundle assetbundle;			
		public AudioClip audioClip;
		public Object mainAsset;
		public UIAtlas uiatlas;	
		public UIFont font;
		public byte[] byteArr;
		public int referenceCount = 1;

		public void Destroy()
		{
			
			if (assetbundle != null)
				assetbundle.Unload (false);
		}
	}
}
