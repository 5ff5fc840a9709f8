/*
 * A texture-based button with normal, click and disable images. setSpriteName, setSize and
 * setLocation only store values, so call them before Start, which runs createChildren once.
 * createChildren adds a collider and one UITexture per non-empty URL, keys each by state name in
 * imageList, and asks LoadManager for its image. When an image arrives, it is assigned, the
 * collider is resized and the current state is shown again. Presses and clicks switch between
 * states, and when isChangeState is set, each click toggles Selected.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class CustomButton : ActivityIcon
	{
		public const string CLICK_MASK = "click_Mask";
		public const string NORMAL = "normal";
		public const string CLICK = "click";
		public const string DISABLE = "disable";
		
		
		
		private int w = 1;
		private int h = 1;
		private int x = 0;
		private int y = 0;
		private int z = 0;
		
		private string normalUrl = "";
		private string clickUrl = "";
		private string disableUrl = "";
		
		private bool isEnable = true;

		public string initState = NORMAL;

		private bool hasMask = false;





		protected BoxCollider boxCollider;
		private System.Collections.Hashtable imageList;
		
		public UIEventListener.VoidDelegate onClick;
		protected UIEventListener listener;
		public object data;
		
		
		void Start ()
		{
			createChildren();
		}

		protected virtual void createChildren ()
		{
			imageList = new System.Collections.Hashtable ();

			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			setLocation(x, y, z);
			
			boxCollider = NGUITools.AddWidgetCollider (gameObject);
			
			createImage (normalUrl, NORMAL);
			
			// A click URL containing CLICK_MASK creates no click texture, so showClickState tints
			// the normal texture grey instead.
			if (clickUrl.Length > 0 && clickUrl.IndexOf (CLICK_MASK) >= 0) {
				hasMask = true;
			} else {
				createImage (clickUrl, CLICK);
			}
			
			createImage (disableUrl, DISABLE);
			
			listener = UIEventListener.Get (gameObject);

			// This assignment replaces any handler already on the listener; the public onClick is
			// called from onClickCallBack instead.
			listener.onClick = onClickCallBack;
		}

		void onClickCallBack(GameObject btn)
		{
			if(enabled && isEnable)
			{
				// In toggle mode, each click flips isClick and shows the matching state. Setting
				// Selected directly changes only the flag and does not redraw.
				if (isChangeState)
				{
					isClick = !isClick;
					if (isClick)
					{
						showClickState();
					}
					else
					{
						showNormalState();
					}
				}

				if (onClick != null)
					onClick (btn);
			}
		}

		private bool isClick = false;

		public bool Selected
		{
			get { return isClick; }
			set { isClick =value; }
		}

		public bool isChangeState=false;
		public void setSpriteName(string normalPath,string clickPath ="",string disablePath="")
		{
			normalUrl = normalPath;
			clickUrl = clickPath;
			disableUrl = disablePath;
		}
		/// <summary>
		/// An empty or whitespace URL creates no texture, and the visibility setters then skip that
		/// state.
		/// </summary>
		private void createImage (string url, string name)
		{
			if (url.Trim ().Length == 0)
				return;
			
			UITexture sprite = NGUITools.AddWidget<UITexture> (gameObject);
			sprite.name = name;
			sprite.transform.localPosition = new Vector3(0,0,0);
			sprite.shader = Shader.Find("Unlit/Transparent Colored");
			sprite.transform.localScale = new Vector3(w, h, 1);
			
			sprite.depth = 1;
			
			imageList.Add (name, sprite);
			
			// The state name travels as customParam, so the completion handler can find which
			// texture the image belongs to.
			LoadManager.getInstance ().LoadImg (url, onImageLoadComplete,name);
		}

		private void onImageLoadComplete (LoadParam param)
		{

			// Each finished load reapplies the disabled state or initState, so the last image to
			// arrive decides what is visible.
			if (imageList.Contains ((string)param.customParam))
			{

				
				UITexture sprite = imageList[(string)param.customParam] as UITexture;
				sprite.mainTexture = param.texture2d;

				sprite.MakePixelPerfect ();

				changeSize ();//想办法在图片取到后改变大小
				
				
				
				
				if (!isEnable)
				{
					showDisableState();
				}
				else if (initState == NORMAL)
				{
					showNormalState();
				}
				else if(initState == CLICK)
				{
					showClickState();
				}
				else
				{
					showDisableState();
				}
			}
		}
		
		public void setEnable (bool _isEnable)
		{
			isEnable = _isEnable;
			if (isEnable)
				showNormalState ();
			else
				showDisableState();
		}
		
		
		/// <summary>
		/// Pressing shows the click state. On release, the normal state comes back only when not in
		/// toggle mode, because onClickCallBack decides the state in that mode.
		/// </summary>
		void OnPress (bool pressed)
		{
			if (enabled && isEnable)
			{
				if (pressed)
				{
					showClickState ();
				}
				else
				{
					if (!isChangeState)
					{
						showNormalState ();
					}
				}
			}
		}
		
		/// <summary>
		/// With no mask and no click texture, the normal texture stays visible, because it is
		/// hidden only when a CLICK entry exists.
		/// </summary>
		public void showClickState ()
		{
			if (hasMask) {
				setNormalMask (true);
				setClickVisible (false);
				setNormalVisible (true);
				setDisableVisible (false);
			} else {
				setClickVisible (true);
				if (imageList != null && imageList.Contains(CLICK))
				{
					setNormalVisible (false);
				}
				setDisableVisible (false);
			}
			
		}
		
		public void showNormalState ()
		{
			setClickVisible (false);
			setNormalMask (false);
			setNormalVisible (true);
			setDisableVisible (false);

		}

		public void showDisableState ()
		{
			setClickVisible (false);
			setNormalVisible (false);
			setDisableVisible (true);
		}
		
		private void setNormalVisible (bool isVisible)
		{
			if (imageList != null && imageList.Contains(NORMAL))
			{
				(imageList[NORMAL] as UITexture).gameObject.SetActive (isVisible);
			}
		}
		/// <summary>
		/// When shown, the mask tints the normal texture to 186/255, about 73% grey, on each RGB
		/// channel.
		/// </summary>
		private void setNormalMask (bool isShow)
		{
			if (imageList != null && imageList.Contains(NORMAL))

			{
				if(isShow) {
					(imageList[NORMAL] as UITexture).color = new Color(186f/255f,186f/255f,186f/255f,255);
				} else {
					(imageList[NORMAL] as UITexture).color = new Color(255,255,255,255);
				}
			}
		}
		
		private void setClickVisible (bool isVisible)
		{
			if (imageList != null && imageList.Contains(CLICK))
			{
				(imageList[CLICK] as UITexture).gameObject.SetActive (isVisible);
			}
		}
		
		private void setDisableVisible (bool isVisible)
		{
			if (imageList != null && imageList.Contains(DISABLE))
			{
				(imageList[DISABLE] as UITexture).gameObject.SetActive (isVisible);
			}
		}
		
		/// <summary>
		/// The collider is centred on the widget bounds and pushed along local z by 0.25 per depth
		/// step: a next depth of 4 gives an offset of -1. Its size comes from w and h.
		/// </summary>
		protected virtual void changeSize ()
		{
			int z = NGUITools.CalculateNextDepth (gameObject);

			Bounds b = NGUIMath.CalculateRelativeWidgetBounds (gameObject.transform);
			
			boxCollider.enabled = true;
			boxCollider.center = b.center + Vector3.back * (z * 0.25f);
			boxCollider.size = new Vector3 (w,h, 0f);
		}
		
		/// <summary>
		/// This only stores the size. Textures created later and the collider at the next image
		/// load use it.
		/// </summary>
		public void setSize (int w, int h)
		{
			this.w = w;
			this.h = h;
		}
		
		public void setLocation (int _x, int _y, int _z = 0)
		{
			x = _x;
			y = _y;
			z = _z;
			if (gameObject != null)
			{
				gameObject.transform.localPosition = new Vector3(x, y, z);
			}
		}
		
		/// <summary>
		/// These properties only store values; nothing moves until setLocation or createChildren
		/// runs.
		/// </summary>
		public int width
		{
			get { return w; }
			
			set { w = value;}
		}
		
		public int height
		{
			get { return h; }
			
			set { h = value;}
		}
		
		public int px
		{
			get { return x; }
			set { x = value;}
		}

		public int pz
		{
			get { return z; }
			set { z = value;}
		}
		
		public int py
		{
			get { return y; }
			set { y = value;}
		}

	}
}
