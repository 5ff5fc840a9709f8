/*
 * A name label for a pet, with the nickname coloured by aptitude and an optional rank sprite. The
 * UI is built in Start. A setTitleAndName call that comes earlier only stores the data and sets
 * isChange, and initUI applies it once the label exists. setData chooses the colour from the
 * aptitude thresholds in growUpData and the rank from the title.0 to title.3 growth thresholds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class PetTitleAndName : MonoBehaviour
{
	private UILabel nameLabel;
	
	private UISprite titleSprite;

	private bool isChange = false;
	
	private bool isCreated = false;
	private  List<object> growUpData;
	private 	List<Vector3> titlePosVect3;
	
	
	private PetData currentPetData = null;
	/// <summary>
	/// Indexed by the position of the aptitude threshold matched in setData, so growUpData can have
	/// at most six entries.
	/// </summary>
	private string[] nameColor = new string[] { "[ffffff]", "[07ff01]", "[00deff]", "[cc00ff]", "[ffb400]", "[ff0000]" };

	void Start()
	{
		growUpData= JsonUtil.getMiniObject(MountEvolutionConfig.getGrowUpConfig(),"aptitude")as List<object>;
		initUI();
	}
	
	private void initUI()
	{
		nameLabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
		nameLabel.name = "nameText";
		nameLabel.depth=0;
		nameLabel.pivot=UIWidget.Pivot.Center;
		nameLabel.transform.localPosition = Vector3.zero;
		
		
		nameLabel.transform.localScale=Vector3.one;
		
		nameLabel.effectStyle= UILabel.Effect.Shadow;
		nameLabel.effectColor= Color.black;
		
		nameLabel.applyGradient=true;
		nameLabel.gradientTop = Color.white;
		
		isCreated = true;
		if (isChange == true)
		{
			this.setData();
			this.isChange = false;
		}
	}
	
	public void setTitleAndName(PetData data)
	{
		if (data == null)
			return;
		this.currentPetData = data;
		if (isCreated == true)
		{
			this.setData();
		}
		else
		{
			this.isChange = true;
		}
	}
	
	private void setData()
	{
		int rank = isHaveTitle(this.currentPetData.growth_lvl);
		
		
		// Scans from the highest threshold down, and the first one that ability reaches wins.
		// Example: thresholds 0,50,100 with ability 70 give i=1, so the text is "[07ff01]" +
		// nickname + "[-]". If no threshold is reached, the text is left unchanged.
		for (int i = growUpData.Count-1; i >= 0; i--)
		{
			if (this.currentPetData.ability >= Convert.ToInt16( growUpData[i]))
			{
				nameLabel.text = nameColor[i] + this.currentPetData.nickname + "[-]";
				break;
			}
		}
		
		// A rank of -1 creates no sprite and leaves any existing sprite as it is.
		if (rank >= 0)
		{
			if(this.titlePosVect3 == null)
			{
				titlePosVect3 = new  List<Vector3>();
				titlePosVect3.Add(new Vector3(-72,-5,0));
				titlePosVect3.Add(new Vector3(-72,-5,0));
				titlePosVect3.Add(new Vector3(-72,-5,0));
				titlePosVect3.Add(new Vector3(-72,-5,0));
			}
			if (titleSprite == null)
			{
				titleSprite = UICreate.createUISprite(this.gameObject, "petTitle" + (rank + 1),0,0);
				titleSprite.name = "titleSprite";
				titleSprite.pivot=UIWidget.Pivot.Right;
                // Puts the sprite's right edge 51 units right of the label's left edge. A label
                // 100 wide at x=0 puts it at x=1.
                titleSprite.transform.localPosition =  new Vector3(nameLabel.transform.localPosition.x - nameLabel.width / 2+51, -5, 0);
			}
			else
			{
				titleSprite.transform.localPosition =  new Vector3(nameLabel.transform.localPosition.x - nameLabel.width / 2+51, -5, 0);
			}
			titleSprite.spriteName = "petTitle" + (rank + 1);
		}
	}
	
	private int isHaveTitle(int lvl)
	{
		// Returns the highest i from 3 down to 0 whose title.i threshold lvl reaches, and the
		// sprite shown is petTitle(i+1). It returns -1 when lvl is below all four.
		for (int i = 3; i >= 0; i--)
		{
			if (lvl >= JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(),"title."+i))
			{	
				return i;
			}
		}

		return -1;
	}
	
	
}
