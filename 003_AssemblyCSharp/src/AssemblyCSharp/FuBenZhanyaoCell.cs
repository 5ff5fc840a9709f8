/*
 * Shows one stage entry in a list. createChildren starts an asynchronous atlas load, and initUI
 * builds the widgets once the atlas arrives. Data passed to setData before that is kept in objData
 * and replayed at the end of initUI, so callers need not wait for the load. setData switches
 * between a started look (green name, stars from start_level) and a locked look (red requirement
 * text, lock sprite), and selected moves and reskins the selection frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FuBenZhanyaoCell: ListCell
	{
		private Image bg1;
		private UISprite bg2;
		private UISprite selectBg;
		private UISprite state;
		private UISprite star1;
		private UISprite star2;
		private UISprite star3;
		private UILabel lblName;
		private Button btnChallenge;
		private object objData;
		
		protected override void createChildren()
		{
			// initUI runs as the load callback, so every widget field stays null until the atlas
			// has loaded.
			LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas","","uiatlas").Replace("?",""),initUI);
		}
		
		private void initUI(LoadParam param)
		{
			UIAtlas atlas=param.uiatlas;
			bg1=UICreate.create<Image>(gameObject,0,0,0);
			bg1.enable=false;
			bg1.setLocation(58,-40,0.01f);
			bg2=UICreate.createUISprite(gameObject,"state1",55,-38,null,atlas);
			bg2.depth=1;
			selectBg=UICreate.createUISprite(gameObject,"fuben_item_selected",65,-90,null,atlas);
			selectBg.depth=-1;
			state=UICreate.createUISprite(gameObject,"lock_bg",63,-40,null,atlas);
			state.gameObject.SetActive(false);
			UICreate.createUISprite(gameObject,"bg2",62,-140,null,atlas);
			star1=UICreate.createUISprite(gameObject,"petSoulStar0",32,-110);
			star2=UICreate.createUISprite(gameObject,"petSoulStar0",54,  -110);
			star3=UICreate.createUISprite(gameObject,"petSoulStar0",75,-110);
			lblName=UICreate.createLabel(gameObject,"",32,-140,100,30,20);
			if(objData!=null)setData(objData);
		}
		
		protected override void setData(object obj)
		{
			// bg1 is the first widget initUI creates, so null here means the UI is not built yet
			// and the data is parked for initUI to replay.
			if(bg1==null)
			{
				objData=obj;
				return;
			}
			Dictionary<string,object> d=obj as Dictionary<string,object>;		
			lblName.text=d["name"].ToString();
			bg1.Url=UrlManager.GetImagesPath("fuben/zhanyao_item_bg"+d["index"]+".png");
			bool started=Convert.ToInt32(d["is_started"])==1;
			selectBg.gameObject.SetActive(started);
			if(started)
			{
				lblName.color=new Color(0,1,0);
				bg2.gameObject.SetActive(Convert.ToInt32(d["is_passed"])==1);
				state.gameObject.SetActive(false);
				bg1.gameObject.SetActive(true);
				// Stars light up by count: start_level 2 passes the >0 and >1 tests, so star1 and
				// star2 get the lit sprite and star3 the dark one.
				if(Convert.ToInt32(d["start_level"])>0)star1.spriteName="petSoulStar5";
				else star1.spriteName="petSoulStar0";
				if(Convert.ToInt32(d["start_level"])>1)star2.spriteName="petSoulStar5";
				else star2.spriteName="petSoulStar0"; 
				if(Convert.ToInt32(d["start_level"])>2)star3.spriteName="petSoulStar5";
				else star3.spriteName="petSoulStar0"; 
			}
			else
			{
				// For a locked stage the name is replaced by one of two language strings, chosen
				// by whether the player's lvl already reaches the stage's lvl; the second is
				// formatted with that required lvl.
				if(PlayerData.getInstance().data.lvl>=Convert.ToInt32(d["lvl"]))lblName.text=LanUtil.getValue("102335");
				else lblName.text=string.Format(LanUtil.getValue("102336"),d["lvl"]);
				lblName.color=new Color(1,0,0);
				state.gameObject.SetActive(true);
				bg1.gameObject.SetActive(false);
				bg2.gameObject.SetActive(false);
				star1.spriteName= "petSoulStar0";
				star2.spriteName="petSoulStar0";
				star3.spriteName="petSoulStar0";
			}

		}
		
		public override void selected (bool b)
		{
			// Before initUI has run there is no frame to move.
			if(selectBg==null)return;
			if(b)
			{
				selectBg.spriteName="fuben_item_selected2";
				selectBg.transform.localPosition=new Vector3(65,-42);
			}
			else
			{
				selectBg.spriteName="fuben_item_selected";
				selectBg.transform.localPosition=new Vector3(65,-90);
			}
			selectBg.MakePixelPerfect();
		}
	}
}
