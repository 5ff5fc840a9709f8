/*
 * Grid cell for one dungeon level: a clickable background, a level label, a pass-text sprite,
 * three stars and a selection highlight. Start creates every child, so setData, setLvl and
 * setSelected need Start to have run first. The static lastSelected tracks the selected cell
 * across all cells. onClick highlights this cell, clears the previous one, and fires onChange only
 * when switching from another cell. The title string picks the colour and the sprite set.
 */
using System;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class FubenGradeInfoCell: MonoBehaviour{
	public UIEventListener.VoidDelegate onChange;
	/// <summary>
	/// 背景的atlas
	/// </summary>
	public UIAtlas atlas;
	private UISprite bg;
	private UILabel lblType;
	private UILabel lblLvl;
	private UILabel lblPassed;
	/// <summary>
	/// 三颗星
	/// </summary>
	private UISprite star1;
	private UISprite star2;
	private UISprite star3;
	/// <summary>
	/// 标题
	/// </summary>
	public string title="";
	private UISprite selectbg;
	/// <summary>
	/// 当前所选中的单元格
	/// </summary>
	public static FubenGradeInfoCell lastSelected;
	private UISprite is_pass;
	private int level;

	/// <summary>
	/// Every sprite passed the atlas field uses it, so atlas must be assigned before Start.
	/// </summary>
	private void Start(){
		bg = UICreate.createUISprite (gameObject,"baseboard2",0,0,onClick,atlas);
		bg.SetDimensions (108, 108);
		bg.depth = 1;
		lblLvl = UICreate.createLabel(gameObject,"",0,0);
		lblLvl.pivot = UIWidget.Pivot.Center;
		lblLvl.color = new Color (1,1,1);
		lblLvl.gameObject.transform.localPosition = new Vector3 (0,0,0);
		lblLvl.fontSize = 17;
		lblLvl.depth = bg.depth + 2;
		
		//"还未通关"
		lblPassed = UICreate.createLabel (gameObject, "", -29+5, -22);
		lblPassed.color = new Color(1.0f,0.0f,0.0f);
		lblPassed.gameObject.SetActive (false);
		lblLvl.effectStyle = UILabel.Effect.None;
		lblPassed.effectStyle = UILabel.Effect.None;
		//初始化3星
		star1 = UICreate.createUISprite (gameObject, "newstar1", -30, -27, null, atlas);
		star1.SetDimensions (30, 30);
		star1.depth = bg.depth + 1;
		star2=UICreate.createUISprite (gameObject, "newstar1", 0, -27, null, atlas);
		star2.SetDimensions (30, 30);
		star2.depth = bg.depth + 1;
		star3=UICreate.createUISprite (gameObject, "newstar1", 30, -27, null, atlas);
		star3.SetDimensions (30, 30);
		star3.depth = bg.depth + 1;

		is_pass=UICreate.createUISprite (gameObject, "nortxt1", 0, 29, null, atlas);
		is_pass.depth = bg.depth + 2;

		selectbg=UICreate.createUISprite (gameObject, "cellSelect", 0, 0);
		selectbg.gameObject.SetActive (false); 
		selectbg.SetDimensions (108, 108);
		selectbg.depth = 5;
		selectbg.type = UISprite.Type.Sliced;
		selectbg.gameObject.SetActive (false);
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="obj">Object.</param>
	public void setData(ProtoScriptInfo obj){
		// A null entry hides the whole cell.
		if (obj == null) {
			gameObject.SetActive(false);
		}else {
			gameObject.SetActive(true);
			int star = obj.star_level;
			// star_level fills stars from the left. For example, 2 gives star1 and star2
			// "newstar2" and leaves star3 "newstar1".
			star1.spriteName = star > 0 ? "newstar2" : "newstar1";
			star2.spriteName = star > 1 ? "newstar2" : "newstar1";
			star3.spriteName = star > 2 ? "newstar2" : "newstar1";
			// lblPassed is shown when is_pass is 0 and hidden otherwise.
			lblPassed.gameObject.SetActive (obj.is_pass==0);
		}
	}
	//设置关卡难度颜色
	public string getColorLvl(){
		// The title is compared with localized strings. A title that matches none of them gets
		// c4c4c4.
		if (title.Equals(LanUtil.getValue("102375"))) {
			return "3ecc22";//普通
		}else if(title.Equals(LanUtil.getValue("102376"))){
			return "20dcde";//困难
		}else if(title.Equals(LanUtil.getValue("102377"))){
			return "ec26ea";//噩梦
		} else if (title.Equals (LanUtil.getValue("110528"))) {
			return "ea1a1a"; //专属副本
		} 
			return "c4c4c4";
	
	}

	public void setLvl(int lvl){
		level = lvl;
		// lvl packs two numbers. 2015 gives str 2 and id 15, while 15 gives str 0 and uses the
		// format with only id.
		int str = lvl / 1000;
		int id = lvl % 1000;
		//已经通关
		if (PlayerData.getInstance().data.lvl >= lvl) {
			if(str==0){
				lblLvl.text = string.Format(LanUtil.getValue("110529"),getColorLvl(), id);
			}else{
				lblLvl.text = string.Format(LanUtil.getValue("110530"),getColorLvl(), str, id);
			}
			// If the title matches none of the four cases, is_pass keeps the sprite it already
			// had.
			if(title.Equals(LanUtil.getValue("102375"))){
				is_pass.spriteName="nortxt2";
			}
			if(title.Equals(LanUtil.getValue("102376"))){
				is_pass.spriteName="diftxt2";
			}
			if(title.Equals(LanUtil.getValue("102377"))){
				is_pass.spriteName="helltxt2";
			}
			if(title.Equals(LanUtil.getValue("110528"))){
				is_pass.spriteName="etxt2";
			}
		} else {
			if(str==0){
				lblLvl.text = string.Format(LanUtil.getValue("110531"), id);
			}else{
				lblLvl.text = string.Format(LanUtil.getValue("110532"), str, id);
			}
			if(title.Equals(LanUtil.getValue("102375"))){
				is_pass.spriteName="nortxt1";
			}
			if(title.Equals(LanUtil.getValue("102376"))){
				is_pass.spriteName="diftxt1";
			}
			if(title.Equals(LanUtil.getValue("102377"))){
				is_pass.spriteName="helltxt1";
			}
			if(title.Equals(LanUtil.getValue("110528"))){
				is_pass.spriteName="etxt1";
			}

		}
	}

	public void onClick(GameObject g){
		setSelected (true);
		// The first click of all, when lastSelected is null, and a repeat click on the same cell
		// both skip onChange.
		if (lastSelected != this&&lastSelected!=null) {
			lastSelected.setSelected (false);
			onChange (gameObject);
		} 
		lastSelected = this;
		}

	/// <summary>
	/// 改变是否选择
	/// </summary>
	/// <param name="s">If set to <c>true</c> s.</param>
	public void setSelected(bool s){
		// selectbg is created in Start, so this must not run before Start.
		selectbg.gameObject.SetActive (s);
		}



	}
