/*
 * Drives the dungeon team window, with a list of dungeons, difficulty buttons, an award grid and
 * up to three member slots. On start, `initUI` builds the widgets and fills the list from the
 * "fuben" config. It registers a `FuBenTeamMediator` and asks for team info, through
 * "sFubenTeamInfo" or "sFubenTeamInfo2" depending on `makeTeam` and the team state. Leaders and
 * solo players get `setData` followed by a delayed `selected` call. Members get `setData1` and
 * rely on `changeFuben2` to reflect the leader's choice. Difficulty clicks go through `onClick`,
 * which redraws awards and sends "sFubenSwitch" when the resolved dungeon id changes. The mediator
 * calls `updateTeam`, `updateState` and `setLeftTimes` to refresh member slots and buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace AssemblyCSharp
{
	public class FuBenTeamWindow : Window
	{
		/// <summary>
		/// Current difficulty index: 0 to 3 from the buttons, with 4 treated like 3. Being static,
		/// it keeps its value between window instances.
		/// </summary>
		public static int grade = 0;
		/// <summary>
		/// Free member slots, recomputed by `updateTeam` as three minus the current member count.
		/// </summary>
		public static int canRecruitNum = 2;
		public static int selectedId = 0;  //当前选中的id
		/// <summary>
		/// Static flag choosing between the two team-info requests in `initUI` and `show`;
		/// `destroy` clears it when a leader closes the window outside a dungeon.
		/// </summary>
		private static bool makeTeam = false;		
		/// <summary>
		/// Dungeon id reported by `changeFuben2`; `onClick` uses it on the member path to find the
		/// config entry for awards.
		/// </summary>
		private int serverId = 0;
		private int lastSelected = 0;  //上次选择id
		/// <summary>
		/// Frame countdown used by `check`; `dragChange` resets it to 5.
		/// </summary>
		private int count = 3;
		
		private FuBenListDrag draglist;
		private GameObject awardPanel;
		
		private FuBenTeamCell member1;
		private FuBenTeamCell member2;
		private FuBenTeamCell member3;
		
		private UISprite listBg;
		
		private FuBenTeamMediator mediator;
		
		private Button btnNormal;
		private Button btnDifficult;
		private Button btnHell;
		private Button btnNightmare;
		private Button btnRecruit;
		private Button btnStart;
		private Button btnPrepare;
		private Button btnExit;
		private UISprite spriteNormal;
		private UISprite spriteDifficult;
		private UISprite spriteHell;
		private UISprite spriteNightmare;
		private UILabel lblName;
		private  UISprite bg1;
		private UISprite bg2;
		private UISprite bg3;	
		/// <summary>
		/// Config entry of the current dungeon, read for names, level limits, award lists and the
		/// grade-to-id table in `onStartFuben`.
		/// </summary>
		public static Dictionary<string,object> myData;
		/// <summary>
		/// Points at the most recently constructed window.
		/// </summary>
		public static FuBenTeamWindow instance;
		private List<FuBenTeamCell> cellList;
		private bool isAiFuben=false;
		private Button benAiFuben;
		private int lastId;
		
		public FuBenTeamWindow()
		{
			instance = this;
		}
		
		protected override void OnStart()
		{
			// Setup order matters: size and UI come before the background style, and `initUI`
			// builds the widgets that later handlers use.
			this.updateReaderQ(3420);
			this.setSize (873, 595);
			this.initUI();
			this.setBGStyle ("defaultBaseboard7");
		}

		private void initUI()
		{
			this.content.transform.localPosition = new Vector3 (3f, -60f, 0f);
			bg1 = UICreate.createUISprite(content,"defaultBaseboard3",694,-242,null,null);
			bg1.transform.localScale = new Vector3(294,514,1);
			
			listBg = UICreate.createUISprite(content,"defaultBaseboard2",432,-238,null,null);
			listBg.transform.localScale = new Vector3(825,546,1);
			listBg.depth =-1;
			
			listBg = UICreate.createUISprite(content,"defaultBaseboard6",635,-159,null,null);
			listBg.depth =1;
			listBg.transform.localScale = new Vector3 (1f, -1f, 1f);
			listBg.SetDimensions(0,0);
			// The dungeon list calls `dragChange` whenever its selection changes.
			draglist = UICreate.create<FuBenListDrag>(content,0,0,0);
			draglist.groupName = "fubenListGroup";
			draglist.setCell<FuBenListDragCell>();
			draglist.setLocation(694,-118,0.5f);
			draglist.setSize(280,250);
			draglist.selectChange = dragChange;
			draglist.depth = getParentDepth() + 1;
			
			member1 = UICreate.create<FuBenTeamCell>(content,112,-200,0);	
			member2 = UICreate.create<FuBenTeamCell>(content,290,-200,0);	
			member3 = UICreate.create<FuBenTeamCell>(content,462,-200,0);		
			// Keeps the three member slots in one list so `updateState`, `setLeftTimes` and
			// `CountDownBtn` can match cells by role id.
			cellList = new List<FuBenTeamCell>{ member1,member2,member3};

			awardPanel = UICreate.createGameObject(content,611,-378,0);
			// The grid lays out award icons three per row; `onClick` sets `repositionNow` after it
			// changes them.
			var grid = awardPanel.AddComponent<UIGrid>();
			grid.maxPerLine = 3;
			grid.cellWidth = 83;
			grid.cellHeight = 75;
			
			// Draws six empty slot backgrounds under the award grid, stepping 85 across and 75
			// down. For example, i=4 lands at 611+85, -378-75, which is (696, -453).
			for(int i = 0; i < 6; i++)
			{
				UICreate.createUISprite(content,"single_grid",611 + (i % 3) * 85,-378 -(i/3) * 75,null,null).SetDimensions(68,68);
			}
			
			// The recruit and prepare buttons share a position, as do start and exit; `updateTeam`
			// shows only the leader pair or only the member pair.
			btnRecruit = UICreate.createButton(content,LanUtil.getValue("102606"),160,-462,128,64,24);
			btnStart = UICreate.createButton(content,LanUtil.getValue("102611"),360,-462,128,64,24);
			btnPrepare = UICreate.createButton(content,LanUtil.getValue("102612"),160,-462,128,64,24);
			btnExit = UICreate.createButton(content,LanUtil.getValue("102610"),360,-462,128,64,24);
			
			GameObject goBtnNormal = UICreate.createGameObject(content,0,0,0);
			// The difficulty buttons sit on their own panel, one depth above the parent, so they
			// draw over the backgrounds.
			goBtnNormal.AddComponent<UIPanel>().depth = getParentDepth() + 1;

            lblName = UICreate.createColorLabel(goBtnNormal, "", 0, 0, 100, 30, 20);
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.transform.localPosition = new Vector3(692,-14,0);
			UILabel gradeLabel = UICreate.createColorLabel(goBtnNormal,LanUtil.getValue("102379"),0,0,100,30,20);
			gradeLabel.pivot = UIWidget.Pivot.Center;
			gradeLabel.transform.localPosition = new Vector3(703,-319,0);
			
			btnNormal = UICreate.createButton(goBtnNormal,LanUtil.getValue("102613"),590,-273,60,50,24);
			btnDifficult = UICreate.createButton(goBtnNormal,LanUtil.getValue("102614"),661,-273,60,50,24);
			btnHell = UICreate.createButton(goBtnNormal,LanUtil.getValue("102615"),732,-273,60,50,24);
			btnNightmare = UICreate.createButton(goBtnNormal,LanUtil.getValue(110309),803,-273,60,50,24);
			
			btnNormal.onClick = onClick;
			btnDifficult.onClick = onClick;
			btnHell.onClick = onClick;
			btnNightmare.onClick = onClick;
			btnRecruit.onClick = onRecruit;
			
			btnStart.onClick = onStartFuben;
			btnPrepare.onClick = onPrepare;
			btnExit.onClick = onExit;

			// Each difficulty button gets a highlight sprite, hidden until `BtnControl` shows the
			// one matching `grade`.
			spriteNormal = UICreate.createUISprite(btnNormal.gameObject,"cellSelect",0,0,null,null);
            spriteNormal.SetDimensions(68, 50);
            spriteNormal.type = UIBasicSprite.Type.Sliced;
			spriteDifficult = UICreate.createUISprite(btnDifficult.gameObject,"cellSelect",0,0,null,null);
            spriteDifficult.SetDimensions(68, 50);
            spriteDifficult.type = UIBasicSprite.Type.Sliced;
			spriteHell = UICreate.createUISprite(btnHell.gameObject,"cellSelect",0,0,null,null);
            spriteHell.SetDimensions(68, 50);
            spriteHell.type = UIBasicSprite.Type.Sliced;
			spriteNightmare = UICreate.createUISprite(btnNightmare.gameObject,"cellSelect",0,0,null,null);
            spriteNightmare.SetDimensions(68, 50);
            spriteNightmare.type = UIBasicSprite.Type.Sliced;
			spriteNormal.gameObject.SetActive(false);
			spriteDifficult.gameObject.SetActive(false);
			spriteHell.gameObject.SetActive(false);
			spriteNightmare.gameObject.SetActive(false);
			
			UISprite lineBg1 = UICreate.createUISprite(lblName.parent.gameObject,"titleBg2",695,-15,null,null);
			lineBg1.SetDimensions(163,32);
			UISprite lineBg2 = UICreate.createUISprite(lblName.parent.gameObject,"titleBg2",695,-320,null,null);
			lineBg2.SetDimensions(163,27);
			
			// Dungeon ids 28110 to 28140 replace the four difficulty captions with fixed text.
			if(selectedId <= 28140 && selectedId >= 28110)
			{
				btnNormal.setText("人间");
				btnDifficult.setText("荆棘");
				btnHell.setText("血海");
				btnNightmare.setText("鬼狱");
			}


			// Leaders and players without a team get the list plus a delayed auto-selection; plain
			// members get only the list.
			if(!PlayerData.getInstance().data.teamVo.hasTeam || (PlayerData.getInstance().data.teamVo.hasTeam && PlayerData.getInstance().data.teamVo.isLeager))
				setData();
			else
				setData1();

			
			// Seeds `lastSelected` so the first `onClick` doesn't resend a switch for the dungeon
			// already chosen.
			lastSelected = selectedId;
			mediator = new FuBenTeamMediator(this);
			AppFacade.getInstance().RegisterMediator(mediator);
			// Asks for fresh team info unless a team was already built and is in state 2. In that
			// case "sFubenTeamInfo2" fetches the existing team instead.
			if(!makeTeam || !PlayerData.getInstance().data.teamVo.hasTeam || PlayerData.getInstance().data.teamVo.team_state != 2)
			{
				makeTeam = true;
				if(!PlayerData.getInstance().data.teamVo.hasTeam || (PlayerData.getInstance().data.teamVo.hasTeam && PlayerData.getInstance().data.teamVo.isLeager))
				{
					AppFacade.getInstance().SendNotification("sFubenTeamInfo",selectedId);
				}
			}
			else
			{
				AppFacade.getInstance().SendNotification("sFubenTeamInfo2");
			}
			updateTeam();
		}
		

		
		/// <summary>
		/// Fills the list with config entries whose "type" equals localized text 102620 and whose
		/// key has at least three characters. It then schedules `selected` one second later.
		/// </summary>
		public void setData()
		{
			ArrayList data = new ArrayList();
			
			Dictionary<string,object> temp = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string,object>;
			foreach(string key in temp.Keys)
			{
				if(JsonUtil.getString(temp[key],"type") != LanUtil.getValue("102620") || key.Length < 3)
					continue;
				
				// Copies each entry's config key into its "id" field so the list and `changeFuben`
				// can match entries by id.
				data.Add(temp[key]);
				(temp[key]as IDictionary)["id"] = key;
			}
			draglist.setListData(data);
			
			Invoke("selected",1f);
		}
		
		/// <summary>
		/// Replays the stored `grade` as a button click, then disables each difficulty button whose
		/// `myData` level limit ("lvl1" to "lvl4") is above the player's level. Finally it locks
		/// the dungeon list by turning off its collider and radio object.
		/// </summary>
		private void selected()
		{
			if(grade == 0)
			{
				onClick(btnNormal.gameObject);
			}
			else if(grade == 1)
			{
				onClick(btnDifficult.gameObject);
			}
			else if(grade == 2)
			{
				onClick(btnHell.gameObject);
			}
			else if(grade == 3)
			{
				onClick(btnNightmare.gameObject);
			}
			else if(grade == 4)
			{
				onClick(btnNightmare.gameObject);
			}
			
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(myData,"lvl1"))
			{
				btnNormal.enable = false;
			}
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(myData,"lvl2"))
			{
				btnDifficult.enable = false;
			}
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(myData,"lvl3"))
			{
				btnHell.enable = false;
			}
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(myData,"lvl4"))
			{
				btnNightmare.enable = false;
			}
			
			changeFuben(selectedId);
			
			draglist.dragPanel.gameObject.GetComponent<BoxCollider>().enabled =false;
			draglist.radioObj.SetActive(false);
		}
		
		/// <summary>
		/// When `AIFuBenData` holds a dungeon id, that id takes over. The title comes from
		/// `myData`, and `onClick(null)` redraws awards without changing `grade`.
		/// </summary>
		public void changeFuben(int id)
		{
			isAiFuben=AIFuBenData.getInstance().fubenID != "";
			if(isAiFuben)
			{
				id=int.Parse(AIFuBenData.getInstance().fubenID);
			}
			int index = 0;
			for(int i = 0; i < draglist.listData.Count; i++)
			{
				if(JsonUtil.getInt(draglist.listData[i],"id") == id)
				{
					index = i;
					break;
				}
			}
			if(isAiFuben)
			{
				if(draglist.SelectedIndex!=-1)
				{
					Dictionary<string,object> aidata=draglist.getSelectedValue() as Dictionary<string,object>;
					lblName.text = aidata["name"].ToString();
				}
			}
			lblName.text = myData["name"].ToString();
			onClick(null);
		}
		
		/// <summary>
		/// Member version of `setData`: same filter and id tagging, but no delayed auto-selection.
		/// </summary>
		public void setData1()
		{
			ArrayList data = new ArrayList();
			Dictionary<string,object> temp = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string,object>;
			foreach(string key in temp.Keys)
			{
				if(JsonUtil.getString(temp[key],"type") != LanUtil.getValue("102620") || key.Length < 3)
					continue;
				
				data.Add(temp[key]);
				(temp[key]as IDictionary)["id"] = key;
			}
			draglist.setListData(data);
		}
		
		/// <summary>
		/// Applies a dungeon id reported for the team. For ids 28110 to 28140, the fourth digit
		/// minus one becomes the grade: 28120 gives "2", so grade 1. Members get their difficulty
		/// buttons disabled.
		/// </summary>
		public void changeFuben2(int id)
		{
			serverId = id;
			if(id >= 28110 && id <= 28140)
			{
				grade = int.Parse(id.ToString().Substring(3,1)) - 1;
			}

			if(PlayerData.getInstance().data.teamVo.hasTeam && !PlayerData.getInstance().data.teamVo.isLeager)
			{
				btnNormal.gameObject.GetComponent<BoxCollider>().enabled=false;
				btnDifficult.gameObject.GetComponent<BoxCollider>().enabled=false;
				btnHell.gameObject.GetComponent<BoxCollider>().enabled=false;
				btnNightmare.gameObject.GetComponent<BoxCollider>().enabled=false;
			}

			
			lastSelected = id;
			int index = 0;
			for(int i = 0; i < draglist.listData.Count; i++)
			{
				if(JsonUtil.getInt(draglist.listData[i],"id") == id)
				{
					index = i;
					break;
				}
			}
			
			Dictionary<string,object> temp = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string,object>;
			// The title is read from the base entry, found by rounding the id down to hundreds:
			// 28125 becomes 28100.
			lblName.text = JsonUtil.getString(temp,string.Format("{0}.name",(id/100) * 100));
			
			
			if(grade == 0)
			{
				onClick(btnNormal.gameObject);
			}
			else if(grade == 1)
			{
				onClick(btnDifficult.gameObject);
			}
			else if(grade == 2)
			{
				onClick(btnHell.gameObject);
			}
			else if(grade == 3)
			{
				onClick(btnNightmare.gameObject);
			}
			else if(grade == 4)
			{
				onClick(btnNightmare.gameObject);
			}
		}

		//点击
		private void onClick(GameObject g)
		{
			if(g != null)
				grade = 0;
			if(g == btnDifficult.gameObject)
			{
				grade = 1;
			}
			else if(g == btnHell.gameObject)
			{
				grade = 2;
			}
			else if(g == btnNightmare.gameObject)
			{
				grade = 3;
			}
			
			BtnControl(grade);
			Dictionary<string,object> dic;
			// Leaders and solo players read awards from `myData`; members read the config entry of
			// the base id for `serverId`.
			if(!PlayerData.getInstance().data.teamVo.hasTeam || (PlayerData.getInstance().data.teamVo.hasTeam && PlayerData.getInstance().data.teamVo.isLeager))
			{
				dic = myData;
			}
			else
			{
				dic = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string,object>;
				dic = JsonUtil.getMiniObject(dic,string.Format("{0}",(serverId / 100) * 100)) as Dictionary<string,object>;
			}
			List<object> temps;

			// An active AI dungeon shows no awards.
			if(AIFuBenData.getInstance().fubenID!="")
			{
				temps=new List<object> ();
			}
			else
			{
				temps = JsonUtil.getMiniObject(dic,"award." + grade) as List<object>;
			}

			int awardLen = temps.Count;
			for(int i = 0; i < awardLen;i++)
			{
				ToolVO vo = new ToolVO();
				vo = MoreUtil.PackVo(JsonUtil.getString(temps,i + ".id"));
				vo.bind = JsonUtil.getInt(temps,i + ".bind");
				ToolImage award;
				// Reuses existing icons before creating new ones, so repeated clicks don't pile up
				// children.
				if(i < awardPanel.transform.childCount)
					award = awardPanel.transform.GetChild(i).GetComponent<ToolImage>();
				else
					award = UICreate.create<ToolImage>(awardPanel,0,0,0);
				award.gameObject.SetActive(true);
				award.setSize(65,65);
				award.Value = vo;
				award.showItemCount = false;
				award.cellType = 12;
				award.setLocation( (i % 3) * 85,-(i/3) * 75);
			}
			int count = awardPanel.transform.childCount;
			// Hides leftover icons from index `awardLen` onward. For example, with five children
			// and two awards, children 2 to 4 are hidden.
			for(int i= count; i > awardLen; i--)
			{
				awardPanel.transform.GetChild(i-1).gameObject.SetActive(false);
			}
			// Nothing is sent before a dungeon is chosen, or while still on the initial normal
			// grade.
			if(lastSelected == 0 && grade == 0)
				return;
			if(selectedId==0)
				return;
			int id = 0;
			
			// Id mapping by case. For 20800, grade 3 adds 40 and other grades add grade*10. For a
			// 281xx id, the base plus (grade+1)*10 applies, so grade 0 gives 28110. Any other id
			// uses base plus grade*10.
			if(selectedId == 20800)
			{
				if(grade == 3)
					id = selectedId + (grade + 1) * 10;
				else
					id = selectedId + grade * 10;
			}
			else
			{
				if(selectedId/100==281)
					id = (selectedId / 100) * 100 + (grade + 1) * 10;
				else
					id = (selectedId / 100) * 100 + grade * 10;
			}
			isAiFuben= AIFuBenData.getInstance().fubenID != "";
			if(isAiFuben)
			{
				// For AI dungeons, the id is taken from the selected entry's "grade" array at
				// position `grade`.
				List<object> diff = ((draglist.getSelectedValue() as Dictionary<string,object>)["grade"]) as List<object>;
				id=int.Parse(diff[grade].ToString ());
				if(lastSelected != id)
				{
					lastSelected = id;
					AppFacade.getInstance().SendNotification("sFubenSwitch",lastSelected);
				}
				awardPanel.GetComponent<UIGrid>().repositionNow = true;
			}
			else
			{
				// Switches only when the id changes and the player meets the selected entry's
				// "lvl" limit for grade+1.
				if(lastSelected != id)
				{
					int lvl = JsonUtil.getInt(draglist.getSelectedValue(),"lvl" + (grade + 1));
					if(!(PlayerData.getInstance().data.lvl < lvl))
					{
						lastSelected = id;
						AppFacade.getInstance().SendNotification("sFubenSwitch",lastSelected);
					}
				}
				awardPanel.GetComponent<UIGrid>().repositionNow = true;
			}
		}

		/// <summary>
		/// Returns early if called before `initUI` has built the sprites. Grades 3 and 4 share the
		/// last highlight.
		/// </summary>
		public void BtnControl(int i)
		{
			if(spriteNormal == null)
				return;
			spriteNormal.gameObject.SetActive(i == 0);
			spriteDifficult.gameObject.SetActive(i == 1);
			spriteHell.gameObject.SetActive(i == 2);
			spriteNightmare.gameObject.SetActive(i == 3 || i==4);
		}
		
		private void onRecruit(GameObject go)
		{
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenRecruit",0,0,null));
		}
		
		private void onStartFuben(GameObject go)
		{
			int id=0;
			// Sends the id found under "grade.<grade>" in `myData`, followed by 0.
			AppFacade.getInstance().SendNotification("sFubenInto",new List<int>(){
				JsonUtil.getInt(myData,"grade." + grade),id
			});
		}
		
		private void onPrepare(GameObject go)
		{
			// Button text decides the request: when the caption is 102622, which `updateState`
			// shows while not ready, it sends true; any other caption sends false.
			if(btnPrepare.getText() == LanUtil.getValue("102622"))
				AppFacade.getInstance().SendNotification("sFubenPrepare",true);
			else
				AppFacade.getInstance().SendNotification("sFubenPrepare",false);
		}
		
		private void onExit(GameObject go)
		{
			AppFacade.getInstance().SendNotification("sExitTeam");
			destroy();
		}
		
		/// <summary>
		/// Updates the title from the new selection. Difficulty buttons appear only if the entry
		/// has a "grade" field. Without it, awards are refreshed without a difficulty; with it, the
		/// current grade is clicked again.
		/// </summary>
		private void dragChange(GameObject g)
		{
			Dictionary<string,object> temp = draglist.getSelectedValue() as Dictionary<string,object>;
			lblName.text = temp["name"].ToString();

			/*选中时候开启难度，根据配表*/
			bool status = JsonUtil.getString(temp,"grade") != null;

			btnNormal.gameObject.SetActive(status);
			btnDifficult.gameObject.SetActive(status);
			btnHell.gameObject.SetActive(status);
			btnNightmare.gameObject.SetActive(status);

			if(!status)
				onClick(null);
			else
			{
				if(grade == 0)
				{
					onClick(btnNormal.gameObject);
				}
				else if(grade == 1)
				{
					onClick(btnDifficult.gameObject);
				}
				else if(grade == 2)
				{
					onClick(btnHell.gameObject);
				}
				else if(grade == 3)
				{
					onClick(btnNightmare.gameObject);
				}
			}
			count = 5;
		}
		
		/// <summary>
		/// Runs per frame tick; after `count` reaches zero it sends "sFubenSwitch" for `selectedId`
		/// once and unregisters itself.
		/// </summary>
		private void check()
		{
			count --;
			if(count > 0)
				return;
			AppFacade.getInstance().SendNotification("sFubenSwitch",selectedId);//方便list绑定值再选中
			FrameTimerManager.getTimer().remove(check);
		}
		
		/// <summary>
		/// `mediator` is set only by `initUI`, so on a later show it re-registers the mediator and
		/// repeats the team-info request logic.
		/// </summary>
		public override void show ()
		{
			base.show ();
			if(mediator != null)
			{
				AppFacade.getInstance().RegisterMediator(mediator);
				if(!makeTeam || !PlayerData.getInstance().data.teamVo.hasTeam || PlayerData.getInstance().data.teamVo.team_state != 2)
				{
					makeTeam = true;
					if(!PlayerData.getInstance().data.teamVo.hasTeam || (PlayerData.getInstance().data.teamVo.hasTeam && PlayerData.getInstance().data.teamVo.isLeager))
					{
						AppFacade.getInstance().SendNotification("sFubenTeamInfo",selectedId);
					}
				}
				else
					AppFacade.getInstance().SendNotification("sFubenTeamInfo2");
			}
		}
		
		/// <summary>
		/// Copies the member list, updates `canRecruitNum`, and pads with nulls up to three so
		/// every slot gets a value, either a member or null.
		/// </summary>
		public void updateTeam()
		{
			btnRecruit.gameObject.SetActive(PlayerData.getInstance().data.teamVo.isLeager);
			btnStart.gameObject.SetActive(PlayerData.getInstance().data.teamVo.isLeager);
			btnPrepare.gameObject.SetActive(!PlayerData.getInstance().data.teamVo.isLeager);
			btnExit.gameObject.SetActive(!PlayerData.getInstance().data.teamVo.isLeager);
			List<TeamMemVo> list = new List<TeamMemVo>(PlayerData.getInstance().data.teamVo.mems);
            canRecruitNum = 3 - list.Count;
			for(int i = list.Count; i < 3;i++)
				list.Add(null);
			member1.setValue(list[0]);
			member2.setValue(list[1]);
			member3.setValue(list[2]);
		}
		
		/// <summary>
		/// Applies each ready flag to the slot holding that role id; the player's own entry also
		/// sets the prepare button caption that `onPrepare` reads.
		/// </summary>
		public void updateState(Proto.Proto80100404 data)
		{
			if(cellList == null)
				return;
			int len = data.ready_info.Count;
			int len1 = cellList.Count;
			for(int i = 0; i < len;i++)
			{
				Proto.ProtoFBReadyInfo vo = data.ready_info[i];
				for(int j = 0; j < len1;j++)
				{
					FuBenTeamCell cell = cellList[j];
					if(cell.data != null && (cell.data as TeamMemVo).id == vo.role_id)
					{
						cell.updateState(vo.is_ready);
					}
				}	
				
				if(vo.role_id == PlayerData.getInstance().data.roleId)
				{
					if(vo.is_ready)
						btnPrepare.setText(LanUtil.getValue("102621"));
					else
						btnPrepare.setText(LanUtil.getValue("102622"));
				}
				
			}
		}
		
		/// <summary>
		/// Forwards each role's remaining-attempt data to the slot whose member id matches.
		/// </summary>
		public void setLeftTimes(List<Proto.ProtoFBUseTimes> list)
		{
			int len = list.Count;
			int len1 = cellList.Count;
			for (int i=0;i<len;i++)
			{
				Proto.ProtoFBUseTimes vo=list[i];
				for(int j=0;j<len1;j++)
				{
					FuBenTeamCell cell = cellList[j];
					if(cell.data != null && (cell.data as TeamMemVo).id == vo.role_id)
					{
						cell.setLeftTimes(vo);
					}
				}
			}
		}

		private void onRecruitAll(GameObject g)
		{
			AppFacade.getInstance().SendNotification("sFubenRecruitAll");
			// The cooldown end is stored as an absolute tick in a static field, 30 ticks ahead of
			// `GlobalVar.cur_tick`.
			tick = GlobalVar.cur_tick + 30;
			CountDown();
		}

		private int cdTime;
		private static int tick;
		
		private void CountDown()
		{  
			// Remaining seconds come from the stored end tick, so the countdown shows time left
			// rather than a fresh 30.
			cdTime = tick - GlobalVar.cur_tick;
			
			btnRecruit.enable = false;
			btnRecruit.setText(btnRecruit.getText()+ "(" + cdTime + ")");
			FrameTimerManager.getTimer().add(1,0,OnCDTimer);			
			
		}
		
		private void OnCDTimer()
		{
			// Each timer callback lowers `cdTime` by one; once it drops below 1, the caption
			// resets, the button re-enables and the callback unregisters.
			if((--cdTime) < 1)
			{
				btnRecruit.setText(LanUtil.getValue("102398"));
				btnRecruit.enable = true;
				FrameTimerManager.getTimer().remove(OnCDTimer);
			}
			else
				btnRecruit.setText(LanUtil.getValue("102398") +  "(" + cdTime + ")" );
		}
		
		/// <summary>
		/// Stops the cooldown timer, clears the AI dungeon id and unloads this window's atlas. When
		/// a leader closes the window outside a dungeon, it resets `makeTeam` and notifies the
		/// team.
		/// </summary>
		public override void destroy()
		{			
			FrameTimerManager.getTimer().remove(OnCDTimer);
			AIFuBenData.getInstance().fubenID="";
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenTeam","uiatlas"));
			base.destroy();
			if(PlayerData.getInstance().data.teamVo.isLeager)
			{
				if(!(FuBenUtil.isFuben())){
					makeTeam = false;
				  	AppFacade.getInstance().SendNotification("sTeamerCloseWindow");
				}
			}
			AppFacade.getInstance().RemoveMediator("FuBenTeamMediator");
		}
		
		/// <summary>
		/// Passes the same time value to every member slot.
		/// </summary>
		public void CountDownBtn(int time)
		{
			int count = cellList.Count;
			for(int i=0;i<count;i++)
			{
				FuBenTeamCell cell = cellList[i];
				cell.ChangeBtnColor(time);
			}
		}
	}
}
