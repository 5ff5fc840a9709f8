/*
 * Draws one chapter of a seven-chapter stage map with eight stations, a route image, four star
 * chests and paging arrows. OnStart builds the widgets, registers the mediator and sends the first
 * request; the mediator then calls showChapter, setData and awardInfo as their notifications
 * arrive. Chapter numbers index the per-chapter tables as chapter-1, so they must stay within
 * 1..7. The nested Level class draws one station, and all stations share a single static selection
 * marker. destroy tears everything down and removes the mediator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenZhanyaoWindow: Window
	{
		/// <summary>
		/// firstShow and adjust drive setData's one-time step back to the previous chapter and the
		/// later step forward again.
		/// </summary>
		private bool firstShow=true;
		private bool adjust=false;
		private int currChapter;
		/// <summary>
		/// Title language keys, one per chapter, read as title[chapter-1].
		/// </summary>
		private int[] title=new int[]{108018,108019,108020,108021,108022,108036,108037};
		private List<CustomInlayButton> chestList=new List<CustomInlayButton>();
		private List<UIAtlasSimpleBg> otherPicList=new List<UIAtlasSimpleBg>();
		private List<Level> stationList=new List<Level>();
		/// <summary>
		/// Route image centre per chapter as {x,y}; setData uses row chapter-1 together with
		/// routeSize.
		/// </summary>
		private int[,] routeCenter=new int[,]{{523,-323},{545,-297},{435,-297},{517,-292},{516,-282},{516,-282},{516,-282}};
		/// <summary>
		/// Station positions as [chapter-1, station, x or y]: seven chapters of eight points each,
		/// so a chapter may hold at most eight stations.
		/// </summary>
		private int[,,] positionPoints=new int[,,]{{{229,-146},{320,-255},{167,-374},{402,-376},{575,-314},{586,-192},{781,-147},{863,-277}},
													{{206,-105},{266,-227+-113},{402,-204},{524,-262},{453,-364},{708,-353},{841,-250},{752,-124}},
													{{159,-157},{243,-330},{333,-207},{418,-395},{625,-367},{730,-294},{627,-187},{773,-131}},
													{{207,-187},{272,-401},{408,-365},{396,-234},{545,-236},{667,-364},{841,-272},{685,-93}},
													{{245,-134},{329,-252},{178,-330},{518,-396},{617,-228},{719,-110},{844,-216},{826,-362}},
													{{125,-316},{259,-146},{393,-214},{624,-224},{549,-377},{837,-347},{877,-195},{757,-89}},
													{{127,-371},{230,-137},{413,-210},{447,-392},{640,-270},{834,-354},{770,-213},{860,-103}}};
		/// <summary>
		/// Maps each station slot to the order number passed to Level.setData, which picks the
		/// station sprite name; slot 0 uses order 5.
		/// </summary>
		private int[] indexArr=new int[]{5,2,4,1,3,7,8,6};
		/// <summary>
		/// Route image width and height per chapter, row chapter-1.
		/// </summary>
		private int[,] routeSize=new int[,]{{328+346+16,254+17},{228+378+77,271+11},{644,248+32},{335+239+57,271+23},{660,270+37},{366+217+135,243+51},{412+223+101,212+61}};
		/// <summary>
		/// Chest glow effects from the last awardInfo; they are destroyed and rebuilt on each call.
		/// </summary>
		private List<UIEffect> effectList=new List<UIEffect>();
		
		/// <summary>
		/// Parsed once and cached in a static, so every window shares the same dictionaries. Keys
		/// are chapter numbers as strings, and each holds a list of station entries.
		/// </summary>
		public static Dictionary<string,object> configData
		{
			get
			{
				if(_configData==null)
				{
					_configData=ConfigManager.getInstance().getMiniJson("zhanyao_fuben") as Dictionary<string,object>;
				}
				return _configData;
			}
		}
		private static Dictionary<string,object> _configData;
		private UILabel lblOwnStar;
		private UILabel lblTitle;
		private UIAtlasSimpleBg winBg;
		private Image route;
		private CustomInlayButton leftArrow;
		private CustomInlayButton rightArrow;
		private Button btnMopUp;
		private GameObject pregressGroup;
		private List<ProtoScriptChapter> levelDataList;
	
		
		protected override void OnStart()
		{
			base.OnStart ();
			btnClose.gameObject.SetActive(false);
			setSize(974,535);
			initUI();
			// The mediator is registered before the first request so the notifications that drive
			// the window have a receiver.
			AppFacade.getInstance().RegisterMediator(new FuBenZhanyaoMediator(this));
			AppFacade.getInstance().SendNotification("sFubenChapter");
		}
		
		
		private void initUI()
		{
			lblTitle=UICreate.createLabel(content,LanUtil.getValue(title[0]),0,0,100,30,20);
			lblTitle.name="titleLabel";
			lblTitle.spacingX=10;
			lblTitle.fontSize=30;
			lblTitle.fontStyle=FontStyle.Bold;
			lblTitle.pivot=UIWidget.Pivot.Center;
			lblTitle.transform.localPosition=new Vector3(497,-17);
			lblTitle.depth=2;
			winBg=UICreate.createUIAtlasSimpleBg(gameObject.transform.parent.gameObject,UrlManager.ModuleAtlasPath("FengMoLu","map","uiatlas"),34,-13,1,1);
			winBg.depth=-1; 
			leftArrow=UICreate.createCustomInlayButton(content,"leftArrow","leftArrow_nomal","leftArrow_nomal", "",56,-247,OnLeftClick,"achievement");
			leftArrow.setDepth(2);
			leftArrow.setSize(50,58);
			rightArrow=UICreate.createCustomInlayButton(content,"rightArrow","rightArrow_nomal","rightArrow_nomal", "",944,-247,OnRightClick,"achievement");
			rightArrow.setDepth(2);
			rightArrow.setSize(50,58);
			btnMopUp=UICreate.createButton(content,LanUtil.getValue(108024),100,-500,103);
			btnMopUp.onClick=mopUp;
		
			for(int i=0;i<4;i++)
			{
				// Chest buttons are named 1..4, and chestClick parses the name back into the chest
				// number.
				CustomInlayButton chest=UICreate.createCustomInlayButton(content,(i+1).ToString(),"chest_close","chest_close","chest_close",659+92*i,-492,chestClick,"FengMoLu");
				chestList.Add(chest);
				// Each chest's label shows its star threshold: 12, 16, 20 and 24 for i = 0..3,
				// matching the drawed_star-to-slot mapping in awardInfo. lblOwnStar only holds
				// these labels temporarily; the assignment after the loop is the one kept.
				lblOwnStar=UICreate.createLabel(chest.gameObject,(i*4+12).ToString()+LanUtil.getValue(110307),0,0,100,30,20);
				lblOwnStar.pivot=UIWidget.Pivot.Center;
				lblOwnStar.font=MyUISettings.font;
				lblOwnStar.fontSize=20;
				lblOwnStar.transform.localPosition=new Vector3(0,-30);
				lblOwnStar.applyGradient=true;
				lblOwnStar.gradientBottom=new Color32(0xff,0xcd,0x4d,0xff);
				lblOwnStar.effectStyle=UILabel.Effect.Outline;
				lblOwnStar.effectColor=Color.black;
				lblOwnStar.name="lblOwnStar";
				// Three arrow pictures sit between the four chests, so the last pass stops before
				// adding one.
				if(i==3)break;
				UIAtlasSimpleBg otherPic=UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("FengMoLu","yellow_arrow","uiatlas"),703+92*i,-493,1,1);
				otherPicList.Add(otherPic);
			}
			// This total-star label is the one lblOwnStar finally holds and awardInfo updates.
			lblOwnStar=UICreate.createLabel(content,string.Format(LanUtil.getValue(108023),0),0,0,100,30,20);
			lblOwnStar.pivot=UIWidget.Pivot.Center;
			lblOwnStar.font=MyUISettings.font;
			lblOwnStar.fontSize=24;
			lblOwnStar.transform.localPosition=new Vector3(535,-516);
			lblOwnStar.applyGradient=true;
			lblOwnStar.gradientBottom=new Color32(0xff,0xcd,0x4d,0xff);
			lblOwnStar.effectStyle=UILabel.Effect.Outline;
			lblOwnStar.effectColor=Color.black;
			lblOwnStar.name="lblOwnStar";
			// Eight stations are created up front and reused for every chapter.
			for(int i=0;i<8;i++)
			{
				Level level=UICreate.create<Level>(content,0,0,0);
				level.onClick=showDetail;
				stationList.Add(level);
			}
		}
		
		private void mopUp(GameObject go)
		{
			// Sends sFubenTime with 20300 only when the player's lvl or vipType reaches the listed
			// values; otherwise it shows an alert text.
			if(PlayerData.getInstance().data.lvl>=1045 || PlayerData.getInstance().data.vipType>=101)AppFacade.getInstance().SendNotification("sFubenTime",20300);
			else OperateAlert.getInstance().show(LanUtil.getValue(108035));
		}
		
		private void showDetail(GameObject go)
		{
			// Finds the clicked station's slot by matching the names setData assigns
			// ("level<chapter>-<slot>").
			int i=0;
			for(;i<stationList.Count;i++)
			{
				if(go.name==stationList[i].name)
				{
					break;
				}
			}
			List<object> list=(configData[currChapter.ToString()])as List<object>;
			// detail is the cached config entry itself, so these server fields are written into
			// the shared configData and stay there until the next click overwrites them.
			Dictionary<string,object> detail=(list[i])as Dictionary<string,object>;
			detail["is_passed"]=levelDataList[i].is_passed;
			detail["first_id"]=levelDataList[i].first_id;
			detail["first_name"]=levelDataList[i].first_name;
			detail["is_started"]=levelDataList[i].is_started;
			detail["best_tick"]=levelDataList[i].best_tick;
			detail["chapter"]=currChapter;
			detail["level"]=i+1;
			LevelDetail.getInstance().showWindow(stationList[i].gameObject,detail);
		}
		
		private void chestClick(GameObject go)
		{
			// The third argument is true when the chest's bit in chestCanOpen is clear; for
			// example, chest 2 reads bit 1.
			ChestAwardDetail.getInstance().showWindow(int.Parse(go.name),currChapter,(chestCanOpen>>(int.Parse(go.name)-1))%2==0);
		}
		
		private void OnLeftClick(GameObject go)
		{
			AppFacade.getInstance().SendNotification("sFubenZhanyao",currChapter-1);
		}
		private void OnRightClick(GameObject go)
		{
			// Paging forward is refused while the chapter's eighth station has start_level 0.
			if(levelDataList[7].start_level==0)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(108032));
				return;
			}
			AppFacade.getInstance().SendNotification("sFubenZhanyao",currChapter+1);
		}
		
		public override void show ()
		{
			base.show ();
			moduleName="";
		}
		
		public override void destroy ()
		{
			foreach(Level l in stationList)
			{
				l.destroy();
			}
			stationList.Clear();
			
			foreach(CustomInlayButton b in chestList)
			{
				if(b!=null)b.dispose();
			}
			chestList.Clear();
			
			foreach(UIAtlasSimpleBg s in otherPicList)
			{
				if(s!=null)s.Clean();
			}
			otherPicList.Clear();
			
			if(route!=null)
			{
				route.dispose();
				route=null;
			}
			if(winBg!=null)
			{
				winBg.Clean();
				winBg=null;
			}
			Level.cleanSelect();
			LevelDetail.getInstance().dispose();
			ChestAwardDetail.getInstance().dispose();
			// Frees the two atlases the arrows and chests used, after their widgets are gone.
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("achievement","uiatlas"));
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("FengMoLu","uiatlas"));
			base.destroy ();
			// The mediator is removed last so no further notification reaches this torn-down
			// window.
			AppFacade.getInstance().RemoveMediator("FuBenZhanyaoMediator");
		}
		
		public void showChapter(int max)
		{
			
			// Called by the mediator with a chapter number; it only requests that chapter's stage
			// data.
			AppFacade.getInstance().SendNotification("sFubenZhanyao",max);
		}
		
		public void setData(Proto50400909 msg)
		{
			levelDataList=msg.chapter_info;
			currChapter=msg.piece;
			//传过来是头一个没开，则向后退一个
			if((levelDataList[0].start_level==0&&levelDataList[1].is_started==0)&&firstShow&&currChapter>1)
			{
				firstShow=false;//只需要退一次
				adjust=true;
				AppFacade.getInstance().SendNotification("sFubenZhanyao",currChapter-1);
			}
			else if(adjust&&levelDataList[7].start_level!=0&&currChapter<7)
			{
				adjust=false;
				AppFacade.getInstance().SendNotification("sFubenZhanyao",currChapter+1);
			}
			else
			{
				int state=0;
				bool found=false;
				// The shared marker is hidden first, so a chapter with no eligible station ends
				// with none shown.
				Level.setNoSelect();
				for(int i=0;i<levelDataList.Count;i++)
				{
					Vector3 vect=new Vector3(positionPoints[currChapter-1,i,0],positionPoints[currChapter-1,i,1]);
					// The Level state is -1 when a station is not started, otherwise its star
					// count, which Level uses to light stars.
					if(levelDataList[i].is_started==0)state=-1;
					else state=levelDataList[i].start_level;
					
					stationList[i].setData(vect,indexArr[i],state,levelDataList[i].is_passed==1);
					stationList[i].name="level"+currChapter+"-"+(i+1);
					// Marks the frontier station: one that is started while its successor is not.
					// The marker is a single shared sprite, so the last match wins. For example,
					// started flags 1,1,1,0,… select slot 2.
					if(i<levelDataList.Count-1&&levelDataList[i].is_started==1&&levelDataList[i+1].is_started==0)
					{
						stationList[i].setSelect();
						found=true;
					}
				}
				// With no frontier (all stations started, or none), the first started but unpassed
				// station is selected instead.
				if(!found)
				{
					for(int i=0;i<levelDataList.Count;i++)
					{
						if(levelDataList[i].is_passed==0&&levelDataList[i].is_started==1)
						{
							stationList[i].setSelect();
							break;
						}
					}
				}
				// The route image is recreated for each chapter because its path, position and
				// size differ.
				if(route!=null)
				{
					route.dispose();
					route=null;
				}
				route=UICreate.createImage(content,UrlManager.GetImagesPath("Fengmolu/route"+currChapter+".png"),routeCenter[currChapter-1,0],routeCenter[currChapter-1,1],50,50);
				route.setSize(routeSize[currChapter-1,0],routeSize[currChapter-1,1]);
				rightArrow.gameObject.SetActive(currChapter<7);
				leftArrow.gameObject.SetActive(currChapter>1);
				lblTitle.text=LanUtil.getValue(title[currChapter-1]);
				AppFacade.getInstance().SendNotification("sZhayaoAwardInfo",currChapter);
				checkNewBie();
			}
		}
		
		private void checkNewBie()
		{
			// During the guide the first station is highlighted; if that station is missing, the
			// guide is ended.
			if(NewBieUtil.IsGuiding())
			{
				if(stationList[0]!=null)
				{
					NewBieWindow.z=1;
					NewBieUtil.ShowGuiding(stationList[0],null,1,0.3f);
				}
				else NewBieUtil.GuideOver();
			}
		}
		/// <summary>
		/// Bitmask of chests reached by total stars but not yet drawn; bit n stands for chest n+1.
		/// </summary>
		private int chestCanOpen;
		public void awardInfo(Proto50400933 msg)
		{
			int star=0;
			chestCanOpen=0;
			foreach(CustomInlayButton c in chestList)
			{
				c.setSpriteName("chest_close","chest_close","chest_close","FengMoLu");
				c.setSize(66,66);
			}
			for(int i=0;i<msg.drawed_star.Count;i++)
			{
				// Thresholds map to chest slots as value/4-3 (12→0, 16→1, 20→2, 24→3), and star
				// collects these slots as bits.
				int index=msg.drawed_star[i]/4-3;
				star+=1<<index;
				chestList[index].setSpriteName("chest_open","chest_open","chest_open","FengMoLu");
				chestList[index].setSize(56,50);
			}
			lblOwnStar.text=string.Format(LanUtil.getValue(108023),msg.total_star);
			foreach(UIEffect e in effectList)
			{
				GameObject.Destroy(e.gameObject);
			}
			effectList.Clear();
			// Sets one bit per threshold reached. For example, total_star 17 gives 17/4-2 = 2, so
			// bits 0 and 1 are set (value 3); a total below 8 sets no bits.
			for(int i=0;i<msg.total_star/4-2;i++)
			{
				chestCanOpen+=1<<i;
			}
			// Subtracting the drawn bits clears them when every drawn chest is also reached; for
			// example, 3 - 1 = 2 leaves only chest 2 glowing.
			chestCanOpen=chestCanOpen-star;
			for(int i =0;i<4;i++)
			{
				if((chestCanOpen>>i)%2==1)
				{
					UIEffect effect=UICreate.createEffect(chestList[i].gameObject,UrlManager.ModelPath("GUI_BX_stars","effects"),0,0,0);
					effectList.Add(effect);
				}
			}
		}
		
		
		/// <summary>
		/// One map station. setData places it, picks the open or locked look and the star count,
		/// and creates its sprites lazily, reusing them on later calls; destroy releases them.
		/// </summary>
		public class Level:NewBieButton
		{
			private int index;
			private int type;
			private List<UIAtlasSimpleBg> starList=new List<UIAtlasSimpleBg>();
			private UIAtlasSimpleBg picDisable;
			private UIAtlasSimpleBg picStation;
			private UIAtlasSimpleBg picStage;
			private UIAtlasSimpleBg picStarGroove;
			private UIAtlasSimpleBg picPass;
			/// <summary>
			/// One selection marker shared by all stations; setSelect reparents it to whichever
			/// station calls it.
			/// </summary>
			private static UIAtlasSimpleBg picStageSelect;
			private BoxCollider bc;
			public UIEventListener.VoidDelegate onClick;
			
			
			public void setData(Vector3 v,int order,int type=-1,bool ispased=false)
			{
				transform.localPosition=v;//地图上的位置
				index=order;//是第几关
				this.type=type;//是否开启 -1未开启 0开启未三星 1 开启一个
				// The collider and click hook are added only once; later calls just re-enable the
				// collider, since a locked station disables it below.
				if(bc==null)
				{
					bc=gameObject.AddComponent<BoxCollider>();
					bc.size=new Vector3(111,115);
					UIEventListener.Get(bc.gameObject).onClick=onBtnClick;
				}
				else bc.enabled=true;
				if(ispased)
				{
					if(picPass==null)
					{
						picPass=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("FengMoLu","today_passed","uiatlas"),0,0);
						picPass.depth=5;
						picPass.transform.localPosition=new Vector3(5,-17);
						picPass.MakePixelPerfect();
					}
					else picPass.gameObject.SetActive(true);
				}
				else if(picPass!=null)picPass.gameObject.SetActive(false);
				if(type>=0)
				{
					if(picDisable!=null)picDisable.gameObject.SetActive(false);
					if(picStation==null)
					{
						picStation=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("FengMoLu","station"+order,"uiatlas"),0,0);
						picStation.depth=3;
					}
					else
					{
						picStation.spriteName="station"+order;
						picStation.gameObject.SetActive(true);
					}
					// Orders 3 and 8 get small offsets for their station sprite.
					if(order==3)picStation.setLocation(-3,6,0);
					else if(order==8)picStation.setLocation(0,7,0);
					else picStation.setLocation(0,0,0);
					if(picStage==null)
					{
						picStage=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("FengMoLu","stage","uiatlas"),0,-20);
						picStage.depth=1;					
					}
					else picStage.gameObject.SetActive(true);
			
				}
				else
				{
					// Locked stations lose their collider, so they cannot be clicked.
					bc.enabled=false;
					if(picStation!=null)picStation.gameObject.SetActive(false);
					if(picStage!=null)picStage.gameObject.SetActive(false);
					if(picDisable==null)
					{
						picDisable=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("FengMoLu","station"+order+"_gray","uiatlas"),0,-20);
						picDisable.depth=1;
						picDisable.name="picDisable";
					}
					else picDisable.gameObject.SetActive(true);
				}
				
				setStar();
			}
			
			public void onBtnClick(GameObject go)
			{
				// Selection moves only when a click handler is set, and the handler runs before
				// the marker moves.
				if(onClick!=null)
				{
					onClick(this.gameObject);
					setSelect();
				}
			}
			
			public void setSelect()
			{
				if(picStageSelect==null)
				{
					picStageSelect=UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("FengMoLu","stage_select","uiatlas"),0,-20,1,1,0);
					picStageSelect.depth=2;
				}
				// Reparenting lets the single marker follow the latest selected station.
				picStageSelect.transform.parent=this.gameObject.transform;
				picStageSelect.transform.localPosition=new Vector3(-1,-27);
				picStageSelect.gameObject.SetActive(true);
			}
			
			public static void setNoSelect()
			{
				if(picStageSelect!=null)picStageSelect.gameObject.SetActive(false);
			}
			
			public void setStar()
			{
				if(picStarGroove==null)
				{
					picStarGroove=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("FengMoLu","star_groove","uiatlas"),0,-74,1,1,0);
					picStarGroove.depth=1;
					picStarGroove.name="picStarBase";
				}
				for(int i=0;i<3;i++)//给底座激活星星
				{
					// Stars are lit for indices below type: type 2 shows stars 0 and 1 and hides
					// star 2 if it exists, while type -1 or 0 shows none.
					if(i<type)
					{
						if(starList.Count<=i)
						{
							// Stars are spaced about 29.7 units apart, starting at -29.
							UIAtlasSimpleBg star=UICreate.createUIAtlasSimpleBg(picStarGroove.gameObject,UrlManager.ModuleAtlasPath("FengMoLu","star","uiatlas"),-29+(int)(29.7f*i),2);
							star.depth=2;
							starList.Add(star);
						}
						else starList[i].gameObject.SetActive(true);
					}
					else if(starList.Count>(i)) starList[i].gameObject.SetActive(false);
					
				}
			}
			
			public void destroy()
			{
				if(picDisable!=null)
				{
					picDisable.Clean();
					picDisable=null;
				}
				if(picStage!=null)
				{
					picStage.Clean();
					picStage=null;
				}
				if(picStarGroove!=null)
				{
					picStarGroove.Clean();
					picStarGroove=null;
				}
				if(picStation!=null)
				{
					picStation.Clean();
					picStation=null;
				}
				foreach(UIAtlasSimpleBg a in starList)
				{
					if(a!=null)
					{
						a.Clean();
					}
				}
				starList.Clear();
				if(picPass!=null)
				{
					picPass.Clean();
					picPass=null;
				}
			}
			
			
			/// <summary>
			/// The size comes from the station sprite, which exists only once setData has run with
			/// an open state.
			/// </summary>
			public override int width {
				get{
					return picStation.width;
				}
			}
			public override int height {
				get{
					return picStation.height;
				}
			}
			
			/// <summary>
			/// Unlike setNoSelect, this destroys the shared marker, so the next setSelect builds a
			/// new one.
			/// </summary>
			public static void cleanSelect()
			{
				if(picStageSelect!=null)
				{
					picStageSelect.Clean();
					picStageSelect=null;
				}
			}
		}
	}
}
