/*
 * Renders one row of a help list and sends the player to the feature it describes. createChildren
 * builds the row's background, labels, a go button and five star icons. setData then binds a
 * HelpVo, writing its name and lighting as many stars as its starNum. Clicking the button runs
 * onOpenSource, which checks the player's level and opens the window named by the entry's Source
 * string. The HelpVo held in vo is the only state shared between setData and the click handler, so
 * a click before setData does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class HelpItem : DragListCell
	{
		public	UISprite cellBg;
		private UIAtlasSimpleBg nameBg;
		public Button goBtn;
		public HelpVo vo;
		/// <summary>
		/// Star icons in left-to-right order; setData reads indexes 0 to 4, so createChildren must
		/// have added five first.
		/// </summary>
		public List<UIAtlasSimpleBg> starBgList;
		private UIAtlasSimpleBg star;
		
		private UILabel itemName;
		private UILabel recommendLabel;
		
		
		protected override void createChildren()
		{	
			if(starBgList == null)
			{
				starBgList = new List<UIAtlasSimpleBg>();
			}
			
			if(cellBg == null)
			{
				cellBg = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",374,-40,null,null,0);
				cellBg.SetDimensions(756,85);
				cellBg.depth = 0;
				cellBg.name="cellBg";
			}
			
			
			if(nameBg == null)
			{
				nameBg = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("setting","task_bg","uiatlas"), 300,-15,1,1);
				nameBg.SetDimensions(605,30);
				nameBg.depth = 1;	
				nameBg.alpha = 0.5f;
				nameBg.name = "nameBg";
			}	
			if(recommendLabel == null)
			{
				recommendLabel = UICreate.createBlackLabel(this.gameObject,LanUtil.getValue(107114),20,-55,100,30,20);	
				recommendLabel.fontSize = 20;
				recommendLabel.depth = 2;
			}
			if(itemName == null)
			{
				itemName = UICreate.createLabel(this.gameObject,"",20, -15, 100,30,20);	
				itemName.fontSize = 22;
				itemName.depth = 2;
				itemName.name = "itemName";
			}
			
			
			if(goBtn==null)   
			{
				goBtn = UICreate.createButton(this.gameObject,LanUtil.getValue(107115),665,-40,125,60,24);   
				goBtn.setDepth(1);
				goBtn.onClick = onOpenSource;
				goBtn.name = "goBtn";   
			}				
			
			// Stars sit 50 units apart starting at x 250 (250, 300, ..., 450), and all use the lit
			// atlas until setData runs.
			for(int i =0;i<5;i++)
			{
				star = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("setting","HelperStart","uiatlas"),250+i*50,-55,35,34);  
				star.setDepth(1);
				starBgList.Add(star);
			}
			
			
			
			base.createChildren();
		}
		
		protected override void setData(object data)
		{
			vo = data as HelpVo;
			itemName.text = vo.name;
			
			// Indexes below starNum get the lit atlas and the rest the dark one: starNum 3 lights
			// 0 to 2 and darkens 3 and 4; 0 or less darkens all, and 5 or more lights all.
			for(int i=0;i<5;i++)
			{
				if(i<vo.starNum)
				{
					starBgList[i].Url = UrlManager.ModuleAtlasPath("setting","HelperStart","uiatlas");
				}
				else
				{
					starBgList[i].Url = UrlManager.ModuleAtlasPath("setting","blackStart","uiatlas");
				}
			}
		}
		
		public override void clean()
		{
			base.clean();
			if(cellBg != null){ cellBg=null;}
			if(star != null){	star.Clean(); star = null;}
			if(nameBg != null){ nameBg.Clean();  nameBg = null;}
			// Each star is cleaned and its component destroyed before the list is emptied, so a
			// later createChildren fills it again from zero.
			if(starBgList != null && starBgList.Count>0)
			{
				UIAtlasSimpleBg item;
				int count = starBgList.Count;
				for (int i = 0; i < count; i++)
				{
					item = starBgList[i];
					item.Clean();
					UnityEngine.Object.Destroy(item);
					item = null;
				}
				starBgList.Clear();
			}
			if(goBtn != null)	goBtn = null;
		}	
		
		public void onOpenSource(UnityEngine.GameObject go)
		{
			if(vo==null) return;
			
			if(!GlobalVar.player.isDead)
				NewBieUtil.closeAllWin();
			
			// A player level below level_limit only shows an alert and opens nothing.
			if(vo.level_limit > PlayerData.getInstance().data.lvl)  
			{      
				OperateAlert.getInstance().show(LanUtil.getValue(34));
			}  
			else if(vo.Source=="loopTaskWindow")
			{
				Helper.isHelper=true;
				AppFacade.getInstance().SendNotification("sLoopTaskState");
			} 
			else if(vo.Source=="chooseTaskWindow")
			{
				Helper.isHelper=true;
				AppFacade.getInstance().SendNotification("sTrialTaskInfo");
			}  
			else
			{
				// Sources of the form name_id, such as "activity_12", split into sourceName
				// "activity" and id "12"; only the first two parts are read, and id must parse as
				// an int for the activity and fuBenList cases.
				if(vo.Source.Split('_').Length>1)
				{
					string id = vo.Source.Split('_')[1];
					string sourceName =  vo.Source.Split('_')[0];
					if(sourceName == "activity")
					{
						ActivityWindow.activityId = int.Parse(id);
					}
					else if(sourceName == "fuBenList")
					{
						// For fuBenList the unlock check uses the id rather than the name, and the
						// method returns here so the generic open below is skipped.
						FuBenListWindow.SelectFuBenId=int.Parse(id);
						if(MainWinUtil.IsOpenedFunction(id,true))
						{
							AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(sourceName,0,0,null));
							AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("SettingWindow",-1,2,null));  
						}
						return;
					}
					else if(sourceName == "Mall")
					{
						MallWindow.selectIndex = id;	
					}
					// Each open sends two menuOpen notifications: one for the target module, then
					// one for SettingWindow.
					if(MainWinUtil.IsOpenedFunction(sourceName,true))
					{
						AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(sourceName,0,0,null));
						AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("SettingWindow",-1,2,null));  
					}
				}
				else
				{
					if(MainWinUtil.IsOpenedFunction(vo.Source,true))
					{
						AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(vo.Source,0,0,null));
						AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("SettingWindow",-1,2,null));  
					}
				}
			}
			
		}
	}
	
	public class HelpVo
	{
		public string IconName;
		public int starNum;
		public string Source;
		public int level_limit;
		public string name;		
		public HelpVo(){}
	}
}
