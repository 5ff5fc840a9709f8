/*
 * PetTitle shows one growth-title entry in a draggable list, and PetGrowUpVO carries pet growth
 * data. createChildren builds the label, title image and background, and data that arrives earlier
 * is deferred through iswaiting. setDataTrue shows the title image for vo.index and dims it when
 * the pet's growth level is below that title's threshold.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;


public class PetTitle : DragListCell {
	
	private bool iswaiting = false;
	private UILabel proLab;
	private Dictionary<string, object> growData;
	private UIAtlasSimpleBg isFightBG;
	private UISprite petGrowUpBG;
	private int currentIndex;
    private PetGrowUpVO itemVO;
    public override void clean()
    {
		if(isFightBG != null)
			isFightBG.Clean();
        base.clean();
    }

    protected override void createChildren()
    {
		growData = MountEvolutionConfig.getGrowUpConfig();
		proLab = UICreate.createLabel(this.gameObject,LanUtil.getValue("105447"),0,0,100,30,20);
		proLab.pivot = UIWidget.Pivot.Top;
		proLab.depth = 1;
		proLab.transform.localPosition = new Vector3(2,-10,-1);
		isFightBG = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pet", "petTitle1", "uiatlas"), 0, 10,126,35);
		isFightBG.setDepth(1);
		isFightBG.transform.localPosition = new Vector3(6,10,0);
		petGrowUpBG = UICreate.createUISprite(this.gameObject,"defaultBaseboard8",0,0);
		petGrowUpBG.SetDimensions(280,90);
		this.transform.localScale = Vector3.one;
        base.createChildren();
		if(iswaiting){
			iswaiting = false;
			setDataTrue(itemVO);
		}
    }
    protected override void setData(object v) {
		PetGrowUpVO vo = v as PetGrowUpVO;
		if (vo == null) return;
        itemVO = vo;
		setDataTrue(itemVO);
    }
	/// <summary>
	/// Index 0 loads "petTitle1s" and compares growth_level with "title.0". Reaching the threshold
	/// turns both the image and the label white; otherwise the image's red channel is set to zero
	/// and the label turns grey.
	/// </summary>
	private void setDataTrue(PetGrowUpVO vo){
		if(petGrowUpBG == null){
			iswaiting = true;
			return;
		}
		currentIndex = vo.index;
        isFightBG.gameObject.SetActive(true);
		isFightBG.Url = UrlManager.ModuleAtlasPath("pet","petTitle" + (vo.index + 1) + "s", "uiatlas");
		if(vo.growth_level >= JsonUtil.getInt(growData,"title." + currentIndex))
        {
			isFightBG.color = Color.white;
			proLab.color = Color.white;
        }		
		else
        {
			isFightBG.color = new Color(0, isFightBG.color.g, isFightBG.color.b);
			proLab.color = Color.gray;
        } 
        // The label text is built from a localized text, the required level, a second localized
        // text, and the "titlePro" value for this index.
        proLab.text = LanUtil.getValue("105448")+ JsonUtil.getInt(growData,"title."+ vo.index) + LanUtil.getValue("105449") +  JsonUtil.getInt(growData,"titlePro."+ vo.index);
	}
}

/// <summary>
/// Carries one pet's growth data into PetGrowUpItem.setData and PetTitle.setData.
/// </summary>
public class PetGrowUpVO{

	public string petName;
	public long  petID;
	public int petTypeID;
	public int  growth_level;
	public int  growth_value;
	public int index;
	public int  success_flag;
	public int change_value;
	public int  upgrade_flag;
}
