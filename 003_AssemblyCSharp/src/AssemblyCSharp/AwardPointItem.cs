/*
 * Draws one liveness reward box as a list cell in one of three states: gray when its threshold is
 * in the received list, close when liveness is still below it, and open when it can be claimed.
 * setVo reads the threshold for its index from WelfareUtil.livenessConfig["award_point"], shows
 * the matching one of three pre-built images and records the state in type, together with normal
 * and highlight atlas URLs. setImageStatus uses those fields to swap to highlight art, and for the
 * open state it loads two effect bundles whose callbacks build the effect objects once and then
 * toggle them. A click sends the box index out in a notification.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{

	public class AwardPointItem:DragListCell
	{

		/// <summary>
		/// Position in the award_point list; setVo sets it and the click notification sends it.
		/// </summary>
		private int _index;

		/// <summary>
		/// Atlas paths for the three box states and their highlight variants; they are static, so
		/// every box shares them.
		/// </summary>
		public static string normalurl =       UrlManager.ModuleAtlasPath("liveness","box_close","uiatlas");
		public static string clickurl =        UrlManager.ModuleAtlasPath("liveness","box_open","uiatlas");
		public static string disableurl =      UrlManager.ModuleAtlasPath("liveness","box_gray","uiatlas");
		public static string normalhighlighturl =     UrlManager.ModuleAtlasPath("liveness","box_close_highlight","uiatlas");
		public static string clickhighlighturl =      UrlManager.ModuleAtlasPath("liveness","box_open_highlight","uiatlas");
		public static string disablehighlighturl =    UrlManager.ModuleAtlasPath("liveness","box_gray_highlight","uiatlas");


		public string _url;
		public string _urlhighlight;
		public UIAtlasSimpleBg closeBoxImage;
		public UIAtlasSimpleBg openBoxImage;
		public UIAtlasSimpleBg grayBoxImage;
		public BoxCollider boxCollider;
		/// <summary>
		/// Holds "gray", "close" or "open" as set by setVo. setImageStatus switches on it, so setVo
		/// has to run first; any other value makes setImageStatus do nothing.
		/// </summary>
		public string type;

		public GameObject boxEffects;
		public GameObject boxEffectsHighLight;
		/// <summary>
		/// Cleans whichever of the three box images exist.
		/// </summary>
		public void dispose()
		{
			if(this.closeBoxImage != null)
			{
				this.closeBoxImage.Clean();
			}
			if(this.openBoxImage != null)
			{
				this.openBoxImage.Clean();
			}
			if(this.grayBoxImage != null)
			{
				this.grayBoxImage.Clean();
			}
		}
		
		protected override void createChildren()
		{
			if(boxCollider == null)
			{
				// The 70x70 collider makes the whole cell clickable. The click listener is
				// attached in the same block, so it is wired only once.
				boxCollider = NGUITools.AddWidgetCollider(this.gameObject);
				boxCollider.size = new Vector3(70,70,0);
				UIEventListener.Get(gameObject).onClick = onBtnClick;
			}
			if(closeBoxImage == null)
			{
				closeBoxImage = UICreate.createUIAtlasSimpleBg (this.gameObject,normalurl,0,0,69,63);
				closeBoxImage.gameObject.SetActive(false);
				closeBoxImage.setDepth (2);
			}
			if(openBoxImage == null)
			{
				openBoxImage = UICreate.createUIAtlasSimpleBg (this.gameObject,clickurl,0,0,2,2);
				openBoxImage.gameObject.SetActive(false);
				openBoxImage.setDepth (2);
			}
			if(grayBoxImage == null)
			{
				grayBoxImage = UICreate.createUIAtlasSimpleBg (this.gameObject,disableurl,0,0,69,63);
				grayBoxImage.gameObject.SetActive(false);
				grayBoxImage.setDepth (2);
			}
			
		}
		
		protected override void setData(System.Object data)
		{
		}
		
		private void onBtnClick(GameObject go)
		{
			AudioUtil.biaoqianClickBtnSound();
			AppFacade.getInstance ().SendNotification ("showAwardItemData",_index);
		}

		/// <summary>
		/// For gray and close, highlight swaps to the highlight URL and grows the image from 69x63
		/// to 74x70, and both effect objects are hidden.
		/// </summary>
		public void setImageStatus(bool isHighlight=false)
		{
			switch (type) {
			case "gray" :
				if(!isHighlight)
				{
					grayBoxImage.Url = _url;
					grayBoxImage.setSize(69,63);
				}
				else
				{
					grayBoxImage.Url = _urlhighlight;
					grayBoxImage.setSize(74,70);
				}
				
				
				if(boxEffects!=null)
				{
					boxEffects.SetActive(false);
				}
				if(boxEffectsHighLight!=null)
				{
					boxEffectsHighLight.SetActive(false);
				}
				break;
			case "close" :
				if(!isHighlight)
				{
					closeBoxImage.Url = _url;
					closeBoxImage.setSize(69,63);
				}
				else
				{
					closeBoxImage.Url = _urlhighlight;
					closeBoxImage.setSize(74,70);
				}
				
				
				if(boxEffects!=null)
				{
					boxEffects.SetActive(false);
				}
				if(boxEffectsHighLight!=null)
				{
					boxEffectsHighLight.SetActive(false);
				}
				break;
			case "open" :
				// The two loads pass opposite booleans. When highlighted, the base effect gets
				// false and the glow gets true; otherwise it is the reverse. The completion
				// callbacks apply param.customParam as each effect's active state.
				if(isHighlight)
				{
					openBoxImage.Url = _urlhighlight;
					LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_fuli_baoxiang","effects"),loadEffectsCompleted,false,null,null,2);
					LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_fuli_baoxiang_glow","effects"),loadEffectsHighLightCompleted,true,null,null,2);
					
				}
				else
				{
					openBoxImage.Url = _url;
					LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_fuli_baoxiang","effects"),loadEffectsCompleted,true,null,null,2);
					LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_fuli_baoxiang_glow","effects"),loadEffectsHighLightCompleted,false,null,null,2);
				}
				
				break;
			}
		}

		private void loadEffectsCompleted(LoadParam param)
		{
			// The effect is instantiated only on the first completed load. Later loads reuse it
			// and only change whether it is visible.
			if(boxEffects == null)
			{
				boxEffects = GameObject.Instantiate(param.assetbundle.Load("GUI_fuli_baoxiang")) as GameObject;
				boxEffects.transform.parent = this.gameObject.transform;
				boxEffects.transform.localScale = Vector3.one;
				boxEffects.name = "boxEffects";
				boxEffects.transform.localPosition = new Vector3(0,0,-1);
				EffectUitl.resetShader(boxEffects.transform);
				
			}
			boxEffects.SetActive((bool)param.customParam);
		}

		private void loadEffectsHighLightCompleted(LoadParam param)
		{
			if(boxEffectsHighLight == null)
			{
				boxEffectsHighLight = GameObject.Instantiate(param.assetbundle.Load("GUI_fuli_baoxiang_glow")) as GameObject;
				boxEffectsHighLight.transform.parent = this.gameObject.transform;
				boxEffectsHighLight.transform.localScale = Vector3.one;
				boxEffectsHighLight.name = "boxEffectsHighLight";
				boxEffectsHighLight.transform.localPosition = new Vector3(0,0,-1);
				EffectUitl.resetShader(boxEffectsHighLight.transform);
				
			}
			boxEffectsHighLight.SetActive((bool)param.customParam);
		}

		/// <summary>
		/// Chooses the state by threshold. For example, with a threshold of 60: if 60 is in
		/// received_award_list the box is gray; otherwise a liveness of 45 gives close, and a
		/// liveness of 60 or more gives open, because reaching the threshold counts.
		/// </summary>
		public void setVo(int index)
		{
			this.createChildren ();
			this._index = index;
			List<System.Object> list =WelfareUtil.livenessConfig["award_point"] as List<System.Object>;
			// The config list holds plain objects, so the threshold is converted to int before it
			// is compared.
			int point = Convert.ToInt32(list[this._index]);
			if (WelfareUtil.received_award_list.Contains (point)) {
				_url = disableurl;
				_urlhighlight = disablehighlighturl;
				grayBoxImage.gameObject.SetActive(true);
				closeBoxImage.gameObject.SetActive (false);
				openBoxImage.gameObject.SetActive (false);
				type = "gray";
			} else {
				if(WelfareUtil.currentLiveness<point){
					_url=normalurl;
					_urlhighlight = normalhighlighturl;
					grayBoxImage.gameObject.SetActive(false);
					closeBoxImage.gameObject.SetActive (true);
					openBoxImage.gameObject.SetActive (false);
					type = "close";
				}else{
					_url = clickurl;
					_urlhighlight = clickhighlighturl;
					grayBoxImage.gameObject.SetActive(false);
					closeBoxImage.gameObject.SetActive (false);
					openBoxImage.gameObject.SetActive (true);
					type = "open";
				}
			}
		}
		
		public void setLocation(int x,int y,int z=0)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}

	}
}
