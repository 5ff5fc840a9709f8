/*
 * Builds and fills one card that shows a pet's growth stats at a given growth level. OnStart
 * creates the background, icon grid, name label, growth-level label, three stat labels and pet
 * icon once, and caches the growth config in objData. resetData restores placeholder text. setData
 * fills the card from a PetGrowUpVO, reading stat values from the cached config and the icon and
 * name colour from the pet config and MountAndPetDataCenter. OnStart must have run before
 * resetData or setData, because both write to the widgets it creates.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class PetGrowUpItem: BasePanel
{
    private UISprite cellBg;
    private UISprite cellGrid;
    private UISprite titleBg;
    private UILabel petName;
	private UILabel petGrowUp;
	private UILabel gongjiLab;
	private UILabel mingzhongLab;
	private UILabel baojiLab;
	private UIAtlasSimpleBg petImage;
	/// <summary>
	/// NGUI colour tags indexed by nameColorValue; each name is wrapped as tag + name + "[-]" so
	/// the colour ends right after the name.
	/// </summary>
	private readonly string[] nameColor = new string[]{"[ffffff]", "[07ff01]","[00deff]", "[cc00ff]","[ffb400]", "[ff0000]"};
	/// <summary>
	/// Growth config cached in OnStart; setData looks up keys such as "10" and "10.property" in it.
	/// </summary>
	private Dictionary<string, object> objData;
	
	
    protected override void OnStart()
    {
        // Each widget is created only while its field is still null, so running OnStart again does
        // not stack duplicate widgets.
        if (cellBg == null)
        {
            cellBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard1", 0, 0);
            cellBg.SetDimensions(250, 165);
            cellBg.depth = 1;
            cellBg.name = "cellBg";
        }
        if (cellGrid == null)
        {
            cellGrid = UICreate.createUISprite(this.gameObject, "single_grid", -75, 0);
            cellGrid.SetDimensions(70, 70);
            cellGrid.depth = 2;
            cellGrid.name = "cellGrid";
        }
		// The labels and the pet icon share one guard on petImage, so the config is read and every
		// stat label is built together, exactly once.
		if(petImage == null){
			objData = MountEvolutionConfig.getGrowUpConfig();
			petName = UICreate.createLabel(this.gameObject, LanUtil.getValue("105436"), 0, 0, 100, 30, 20);
			petName.pivot = UIWidget.Pivot.Center;
			petName.transform.localPosition = new Vector3(0, 60, 0);
			petName.depth = 2;
			petGrowUp = UICreate.createLabel(this.gameObject, LanUtil.getValue("105437"), 0, 0, 100, 30, 20);
			petGrowUp.overflowMethod = UILabel.Overflow.ShrinkContent;
			petGrowUp.pivot = UIWidget.Pivot.Center;
			petGrowUp.alignment = NGUIText.Alignment.Left;
			petGrowUp.transform.localPosition = new Vector3(45, 25, 0);
			petGrowUp.SetDimensions(145,20);
			petGrowUp.name =  "petGrowUp";
			gongjiLab = UICreate.createLabel(this.gameObject, LanUtil.getValue("105438") + "0", 0, 0, 100, 30, 20);
			gongjiLab.overflowMethod = UILabel.Overflow.ShrinkContent;
			gongjiLab.pivot = UIWidget.Pivot.Center;
			gongjiLab.alignment = NGUIText.Alignment.Left;
			gongjiLab.transform.localPosition = new Vector3(45, -5, 0);
			gongjiLab.SetDimensions(145,20);
			gongjiLab.name =  "gongjiLab";
			mingzhongLab = UICreate.createLabel(this.gameObject, LanUtil.getValue("105439") + "0", 0, 0, 100, 30, 20);
			mingzhongLab.overflowMethod = UILabel.Overflow.ShrinkContent;
			mingzhongLab.pivot = UIWidget.Pivot.Center;
			mingzhongLab.alignment = NGUIText.Alignment.Left;
			mingzhongLab.transform.localPosition = new Vector3(45, -30, 0);
			mingzhongLab.SetDimensions(145,20);
			mingzhongLab.name =  "mingzhongLab";
			baojiLab = UICreate.createLabel(this.gameObject, LanUtil.getValue("105440") + "0", 0, 0, 100, 30, 20);
			baojiLab.overflowMethod = UILabel.Overflow.ShrinkContent;
			baojiLab.pivot = UIWidget.Pivot.Center;
			baojiLab.alignment = NGUIText.Alignment.Left;
			baojiLab.transform.localPosition = new Vector3(45, -55, 0);
			baojiLab.SetDimensions(145,20);
			baojiLab.name =  "baojiLab";
            petImage = UICreate.createUIAtlasSimpleBg(gameObject, "", 0, -10, 65, 65);
			petImage.setLocation(-75, 0, 0f);
			petImage.setDepth(3);
			this.transform.localScale = Vector3.one;
			
		}
        if (titleBg == null)
        {
            titleBg = UICreate.createUISprite(this.gameObject, "titleBg2", 0, 60);
            titleBg.SetDimensions(175, 30);
            titleBg.depth = 1;
        }
    }

    /// <summary>
    /// Restores placeholder text and an icon URL with an empty icon name; des picks the level
    /// caption the same way setData does.
    /// </summary>
    public void resetData(string des)
    {
		petName.text = LanUtil.getValue("105436");
		petImage.Url = UrlManager.ModuleAtlasPath("petIcon","","uiatlas");
		gongjiLab.text = LanUtil.getValue("105441");
		mingzhongLab.text = LanUtil.getValue("105442");
		baojiLab.text = LanUtil.getValue("105443");
		if(des == "currentLvl")
			petGrowUp.text = LanUtil.getValue("105444");
		else
			petGrowUp.text = LanUtil.getValue("105445");
    }

	
	/// <summary>
	/// des == "currentLvl" shows the pet's current growth level, and any other value shows the next
	/// one. Example: growth_level 9 and des "next" give _lvl 10 and stats read from "10.property".
	/// </summary>
	public void setData(object data,string des){
		PetGrowUpVO vo = data as PetGrowUpVO;
		int _lvl = vo.growth_level;
		if(des == "currentLvl"){
			petGrowUp.text = LanUtil.getValue("105444") + vo.growth_level;
		}else{
			_lvl += 1;
			petGrowUp.text = LanUtil.getValue("105445") + _lvl;
		};
		List<object> _pro;
		// When the config has no entry for _lvl, the caption is replaced by another text and the
		// stats fall back to level _lvl - 1. In the example above, a missing key "10" leads to
		// "9.property" being used.
		if(objData.ContainsKey(_lvl+ "")){
			_pro = JsonUtil.getMiniObject(objData,_lvl+ ".property") as List<object>;
		}else{
			petGrowUp.text = LanUtil.getValue("105446");
			_pro = JsonUtil.getMiniObject(objData,(_lvl - 1)+ ".property") as List<object>;
		};
		// Dictionary indexer: it throws KeyNotFoundException unless the pet's details are already
		// stored under vo.petID.
		Proto.ProtoBaseBeastInfo info = MountAndPetDataCenter._petDetailInfoDic[vo.petID];
		int _growUpValue = JsonUtil.getInt(MountEvolutionConfig.getPetConfig(), vo.petTypeID + ".growUpValue");
		petName.text = nameColor[nameColorValue(info.beast_growth)] + vo.petName + "[-]";
		string head_portrait =  JsonUtil.getString(MountEvolutionConfig.getPetConfig(), vo.petTypeID +".headPortrait");
		petImage.Url = UrlManager.ModuleAtlasPath("petIcon", head_portrait,"uiatlas");
		// The property list is read by position, so entries 0, 1 and 2 feed the three stat labels,
		// and each level's list needs at least three values.
		gongjiLab.text = LanUtil.getValue("105438") + _pro[0];
		mingzhongLab.text = LanUtil.getValue("105439") + _pro[1];
		baojiLab.text = LanUtil.getValue("105440") + _pro[2];
	}
	/// <summary>
	/// Scans the "aptitude" thresholds from index 5 down and returns the first index whose
	/// threshold lvl reaches. If the thresholds were 0, 10, 20, 30, 40, 50, then lvl 25 fails 50,
	/// 40 and 30 and returns 2. Returns -1 when lvl is below every threshold.
	/// </summary>
	int nameColorValue(int lvl){
		for(int a= 5;a>=0;a--){
			int id = JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(),"aptitude." + a);
			if(lvl >= id){
				return a;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Cleans only the pet icon; the labels and sprites are not touched here.
	/// </summary>
	public  void dispose(){
        if (petImage != null)
            petImage.Clean();
	}
}
