/*
 * Draws one skill as a background sprite, a coloured name, a level label, a lock badge and,
 * optionally, an effect model loaded per skill. Start creates each widget only if it is missing.
 * Calls made before Start therefore skip the work guarded by null checks. setNameAndLvl fills the
 * labels from the skill config and starts loading the effect. The load callback replaces any
 * previous effect instance, and dispose or resetFun destroy it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using ProtoBuf;
using AssemblyCSharp;

	public class PetSkillItem : MonoBehaviour
	{

		private GameObject skillImage;
		
		private UISprite skillitemBG;
		
		private UILabel nameLab;
		private UILabel lvlLab;
		
		/// <summary>
		/// Owners set this to false to skip loading the effect model in setNameAndLvl.
		/// </summary>
		public bool isCreateEffect = true;
		
		private Dictionary<string,object> skillData;
		private UISprite lockBg;
		private string skillID = "";
		
		void Start(){
			skillData = MountEvolutionConfig.getSkillConfig();
			
			if(skillitemBG == null)  {
				skillitemBG = UICreate.createUISprite(gameObject,"hangBtnNormal",0,0);
				skillitemBG.SetDimensions(90, 90);
				skillitemBG.name = "hangBtnClick";
				skillitemBG.depth = 1;
			}
			
			if(nameLab == null)  {
				nameLab = UICreate.createLabel(gameObject,"",-50,0,100,30,20);
				nameLab.fontSize = 18;
				nameLab.depth = 5;
				nameLab.overflowMethod = UILabel.Overflow.ShrinkContent;
				nameLab.alignment = NGUIText.Alignment.Center;
				nameLab.SetDimensions(100, 20);
				nameLab.name = "nameLab";
			}
			
			if(lvlLab == null)  {
				lvlLab = UICreate.createLabel(gameObject,"",-15,-20,100,30,20);
				lvlLab.depth = 2;
				lvlLab.name = "lvlLab";
				lvlLab.gameObject.SetActive(false);
			}
			
			if(lockBg == null)  {
				lockBg = UICreate.createUISprite(gameObject,"petskillLock",26,30);
				lockBg.depth = 2;
				lockBg.gameObject.SetActive(false);
			}
		}
		
		public void SetEffect(bool isShow)
		{
			if (skillImage != null) skillImage.gameObject.SetActive(isShow);
		}
			
		public void SetName(string needText)
		{
			nameLab.text = needText;
		}
		
		public void dispose()
		{ 
			if(skillImage != null)
			{
				GameObject.Destroy(skillImage);
				skillImage = null;
			}
			skillID = "";
		}
		
		public void setNameAndLvl(ProtoBeastSkill psvo){
			
			if(psvo.skill_id == 0){
				return;
			}
			
			if(nameLab != null){
				// The colour prefix is looked up by quality minus one, so quality 3 reads
				// "skillColor.2". It is placed before the "<id>.name" text.
				string colorStr = JsonUtil.getString(skillData,"skillColor." + (psvo.quality - 1));
				nameLab.text = colorStr + JsonUtil.getString(skillData,psvo.skill_id + ".name");
				lvlLab.text = "LV." + psvo.skill_level;
			}
			
			skillID = psvo.skill_id.ToString();
			int id = System.Convert.ToInt32(skillID);
			// Ids up to 418100050 are shifted down by 100000 before being used as the asset name.
			// For example, 418100050 becomes 418000050, while 418100051 is kept.
			if (id <= 418100050) {
				id -= 100000;
			}
			skillID = id.ToString();

			// Loads the effect from the petMount effects path for the adjusted id;
			// loadlightenEffectComplete handles the result.
			if(isCreateEffect) LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(skillID, "effects/petMount"),loadlightenEffectComplete,null,null,null,2);
		}
		
		public void setProDepth(int depth){

		}
		
		public void setBG(string name){
			if(skillitemBG != null){
				skillitemBG.spriteName = name;
			}
		}
		
		public GameObject GetBg()
		{
			if (skillitemBG != null) return skillitemBG.gameObject;
			return null;
		}
		
		public void showLockBg(bool isShow){
			lockBg.gameObject.SetActive(isShow);
		}
		
		private void loadlightenEffectComplete(LoadParam param){
			if ( MountWindow.instance!=null) 
			{
				
					
			}
            else 
            {
                if (gameObject == null)
                {
                    return;
                }
				// Destroys any previous effect first, so repeated loads leave only one instance.
				if(skillImage != null)
				{
			    	GameObject.Destroy(skillImage );
					skillImage  = null;
				}
					
                // Instantiates the asset named by the adjusted skillID and places it at the item's
                // origin with unit scale and zero rotation.
                skillImage = GameObject.Instantiate(param.assetbundle.Load(skillID)) as GameObject;

			    skillImage.transform.parent = gameObject.transform;
				skillImage.transform.localScale = new Vector3(1, 1, 1);
			    skillImage.transform.eulerAngles = Vector3.zero;
				skillImage.transform.localPosition = new Vector3(0,0,0);
				skillImage.SetActive(true);

                EffectUitl.resetShader(skillImage.transform);
					
			}
		}
		
		public void resetFun(){
			// nameLab is null only before Start, when none of the widgets exist yet.
			if(nameLab != null){
				nameLab.text = "";
				lvlLab.text = "";
				skillID = "";
				GameObject.Destroy(skillImage);
				skillImage  = null;
				skillitemBG.spriteName = "hangBtnNormal";
				lockBg.gameObject.SetActive(false);
			}
		}
		
		public GameObject GetEffect() 
		{
			if (skillImage != null) return skillImage;
			return null;
		}
	}
