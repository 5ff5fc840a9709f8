/*
 * A selectable wedding option card showing a type banner, a prop icon, the prop name and a cost,
 * with a cyan overlay that SetGray toggles. setData may run before Start: it stores the
 * WeddingCostVO and returns until createChildren has built the widgets, and createChildren then
 * applies the stored data. Clicking the background sends the card's Index to the
 * GodsentMarriageWindow on its parent, after clearing its isMendMarry flag.
 */
using UnityEngine;
using AssemblyCSharp;

public class WeddingCostItem : MonoBehaviour {

	private UIAtlasSimpleBg bg=null;
	private UIAtlasSimpleBg weddingType=null;
	private UILabel propName=null;
	private ToolImage propIcon =null;
	private UILabel weddingcost=null;
	private UISprite transparentBg=null;
	public WeddingCostVO data=null;
	/// <summary>
	/// Stays -1 until set through Index; it is the value passed to SetCurrentSelected on click.
	/// </summary>
	private int  index=-1;
	private bool isCreated = false;
	/// <summary>
	/// Remembers SetGray calls made before the overlay exists, so the overlay is created in the
	/// matching state.
	/// </summary>
	private bool showMask =false;
	void Start () {
		this.gameObject.name="WeddingCostItem";
		createChildren();
	}
	protected void createChildren() {


			if (bg == null) {
			bg=UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("wedding","itembg","uiatlas"),0,0,1,1);
			bg.SetDimensions(238,256);
			bg.name="bg";
				// The click area is 285 by 350, larger than the 238 by 256 background.
				bg.gameObject.AddComponent<BoxCollider>().size=new Vector3(285,350,0.1f);
				UIEventListener.Get(bg.gameObject).onClick=CostItemOnClick;
				bg.depth = 1;
			
			}

		if(transparentBg==null)
		{
			transparentBg=UICreate.createUISprite(this.gameObject,"ListSelected_cyan",0,0,null,null);
			transparentBg.pivot=UIWidget.Pivot.Center;
			transparentBg.SetDimensions(295,365);
			transparentBg.gameObject.SetActive(showMask);
			transparentBg.depth = 2;
		}

		if(weddingType == null){
			weddingType = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wedding","xingfumantang","uiatlas"), 0, 145, 124, 38);
			weddingType.depth = NGUITools.CalculateNextDepth(this.gameObject);
		}

		if(propName == null){
			propName = UICreate.createLabel(this.gameObject,"",-80, 52,100,30,20);
			propName.name = "propName";
			propName.depth = 2;
		}

		if(weddingcost == null){
			weddingcost = UICreate.createLabel(this.gameObject,"",-80, -98,100,30,20);
			weddingcost.name = "weddingcost";
			weddingcost.depth = 2;
		}
		
		if (propIcon== null) {
			propIcon = UICreate.create<ToolImage>(this.gameObject ,  0,0,0);
			propIcon.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			propIcon.showBind = true;
			propIcon.showItemCount = true;
			propIcon.cellType = 12;
			propIcon.setLocation(-10,-20, 0);
			propIcon.name = "intimacyImage";
			propIcon.setPackImageDepth(3);
		}
		
		// Set before applying data so that setData no longer returns early.
		isCreated = true;
		
		if(data!=null)setData(data);
		
	}
	public void SetLocation(float x , float y){
		transform.localPosition = new Vector3(x,y,0);
	}
	public int Index{
		get{
			return index;
		}
		set{
			index = value;
		}
	}
	public void SetGray(bool isGray)
	{
		showMask=isGray;
		if(transparentBg!=null)transparentBg.gameObject.SetActive(isGray);
	}
	/// <summary>
	/// Requires the parent transform to carry a GodsentMarriageWindow; GetComponent returns null
	/// otherwise.
	/// </summary>
	public void CostItemOnClick(GameObject go){
		GodsentMarriageWindow.isMendMarry=false;
		GodsentMarriageWindow ts = this.transform.parent.GetComponent<GodsentMarriageWindow> ();
		ts.SetCurrentSelected(index);
	}
	public void setData(WeddingCostVO wcvo)
	{
		data=wcvo;
		if(!isCreated) return;
		// propId is resolved to a ToolVO that supplies the icon, the count and the name.
		ToolVO tool=MoreUtil.PackVo(this.data.propId);
		this.propIcon.Value=tool ;
		this.propIcon .counts= tool.counts;
		this.propName.text = LanUtil.getValue(110296)+tool.name;
		this.weddingcost.text = LanUtil.getValue(110297)+this.data.weddingCost;
		// weddingType is used as the atlas name for the banner.
		this.weddingType.Url = UrlManager .ModuleAtlasPath ("wedding" ,this.data .weddingType  ,"uiatlas" );
	}

}

namespace AssemblyCSharp
{
	public class WeddingCostVO {
		public string weddingType = null;
		public string propId = null;
		public string weddingCost = null;
	}
}
