/*
 * Renders one rank-type tab as an atlas image with a hidden highlight frame, and keeps the single
 * highlighted tab in RankDataCenter's static fields. setData reads "index" and "name" from a
 * Hashtable. Clicking a different tab clears the previous tab and any selected list cell,
 * highlights this tab and sends "sGetRankList" for its index.
 */
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class RankImageCell : DragListCell
{
	private UIAtlasSimpleBg btnImage;
	private UIAtlasSimpleBg imageSelect;
	
	public int currenCellIndex=1 ;
	
    public override void clean()
    {
		if(btnImage!=null){
			btnImage.Clean ();
			btnImage=null;
		}
		if(imageSelect!=null)
			imageSelect=null;
        base.clean();
    }

    protected override void createChildren()
	{
		imageSelect = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("ranking", "select_effect", "uiatlas"), -2, -6, 100, 106);
		imageSelect.gameObject.SetActive(false);
		imageSelect.depth=2;
		onClick=onAllClick;
		btnImage = UICreate.createUIAtlasSimpleBg (gameObject, "", 0, 0,96 , 96, 0);
		btnImage.setDepth(1);
		btnImage.transform.localPosition=new Vector3(0,-5,-1);
		base.createChildren();
	}
	
	protected override void setData(object v)
	{
		if(v==null || btnImage==null)
			return;
		Hashtable tb=v as Hashtable;
		currenCellIndex=(int)tb["index"];
		btnImage.Url=UrlManager.ModuleAtlasPath("ranking", tb["name"] as string, "uiatlas");
		// The cell with index 1 selects itself when it is filled, so tab 1 starts highlighted
		// without a click.
		if(currenCellIndex==1){
			RankDataCenter.currentSelectedImage=1;
			RankDataCenter.currentSelectedImageCell=this;
			resetSelecte(true);
		}
	}
	
	void onAllClick(GameObject gameObject)
	{
		AssemblyCSharp.AudioUtil.playClickBtnSound();
		// Clicking the tab that is already selected does nothing, so no repeated request is sent.
		if(currenCellIndex!=RankDataCenter.currentSelectedImage)
		{
			if(RankDataCenter.currentSelectedImageCell!=null)
			{
				RankDataCenter.currentSelectedImageCell.resetSelecte(false);
			}				
			if(RankDataCenter.currentSelectedIndexCell!=null){
				RankDataCenter.currentSelectedIndexCell.resetSelecte(false);
				RankDataCenter.currentSelectedIndexCell=null;
			}
			// -1 marks that no list cell is selected for the new rank type.
			RankDataCenter.currentSelectedIndex=-1;
			RankDataCenter.currentSelectedImage=currenCellIndex;
			RankDataCenter.currentSelectedImageCell=this;
			resetSelecte(true);
			Hashtable hashtable=new Hashtable();
			hashtable.Add("rankType",currenCellIndex);
			hashtable.Add("isFirstTime",0);
			AppFacade.getInstance().SendNotification("sGetRankList",hashtable);
		}
	}
	
	public void resetSelecte(bool light)
	{
		imageSelect.gameObject.SetActive(light);
	}
}
