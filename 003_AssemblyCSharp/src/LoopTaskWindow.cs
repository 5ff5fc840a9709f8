/*
 * Shows the current routine task from a Proto51400344 message: progress, target text, rewards, a
 * five-star rating, and controls to accept, hand in (normal or double), finish all with gold, or
 * refresh stars. OnStart registers a LoopTaskMediaor, builds the layout and requests data with
 * "sLoopTaskInfo". setData then fills the labels for each message. container1 holds the
 * in-progress controls, container2 the hand-in buttons, and container3 the reward icons. Button
 * handlers send notifications carrying the task id from the stored message, and awardResult
 * requests fresh info. destroy removes the mediator and releases the module atlas.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

public class LoopTaskWindow : Window {
	UILabel lblExp ;
	UILabel lblExpAward ;
	UILabel lblCopper;
	UILabel lblCopperAward;
	UILabel lblCopperSpend;
	UILabel lblGoldSpend;
	UILabel lblDesc;
	UILabel lblGold;
	UILabel lblProgress;
	UILabel lblStep;
	UILabel lblTarget;
	Button btnAward;
	Button btnDoubleAward ;
	Button btnGo;
	UIAtlasSimpleBg imgFinish;
	UISprite  btnFresh;
	GameObject btnEffect; 

	List<UIAtlasSimpleBg> listStar;
	GameObject container1 ;
	GameObject container2 ;
	GameObject container3 ;
 
	LoopTaskMediaor  mediator;

	/// <summary>
	/// The last message passed to setData. The click handlers read the task id and gold cost from
	/// it.
	/// </summary>
	Proto51400344 data;
	int  star = 0;
	/// <summary>
	/// The star count reported in the last alert. It is only written from the second update onward.
	/// </summary>
	int LastStarNum = 0;
	/// <summary>
	/// Counts setData calls with a nonzero task index since the last destroy. A value of 1 marks
	/// the first update.
	/// </summary>
	int count = 0;//计算更新指数
	private bool IsTheSameStart = false;
	protected override void OnStart ()
	{
		// The mediator is registered before InitUI, which ends by sending the info request.
		mediator = new LoopTaskMediaor(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		InitUI();
	}

	private void InitUI()
	{
		setSize(974,535);
		container1 = UICreate.createGameObject(content,0,0,0);
		container2 = UICreate.createGameObject(content,0,0,0);
		container3 = UICreate.createGameObject(content,0,0,0);
		//bg
		UISprite leftBg = UICreate.createUISprite(content,"defaultBaseboard2",243,-282);
		leftBg.SetDimensions(426,468);//左边大
		leftBg.depth = -1;
		UISprite lblawardbg = UICreate.createUISprite (content, "defaultBaseboard6", 242, -372);
		lblawardbg.SetDimensions (395, 240);//放奖励的小底
		lblawardbg.depth = 0;

		UISprite bigPanelBg = UICreate.createUISprite (content, "defaultBaseboard2", 717, -282);
		bigPanelBg.SetDimensions(494,464);//右边大1
		UISprite bigPanelBg1 =	UICreate.createUISprite(content,"defaultBaseboard3",723,-269);
		bigPanelBg1.SetDimensions(457,343);//右边大2
		UISprite scroll =	UICreate.createUISprite(content,"scroll",503,-268);
		scroll.SetDimensions(36,350);//右边中间的一条

		UICreate.createUISprite( content,"titleBg2",237,-84).SetDimensions(366,33);
		UICreate.createUISprite( content,"titleBg2",720,-76).SetDimensions(366,33);

		UICreate.createUISprite(content,"money_1",720,-250);

		//container1
		UICreate.createUISprite(container1,"money_1",647,-412).depth=2;
	   
		UICreate.createUISprite(content,"money_3",198,-426).depth=2;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","exp","uiatlas") , 570,-250).depth=1;
		UICreate.createUISprite(content,"ComboBox_defaultImage",252,-426).SetDimensions(151,27);
		UICreate.createUISprite(container1,"ComboBox_defaultImage",704,-411).SetDimensions(151,27);
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","num","uiatlas"), 154,-84).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","target","uiatlas"), 633,-123).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","task","uiatlas"), 571,-123).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","task","uiatlas"), 571,-210).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","bg1","uiatlas"), 233,-84).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","award","uiatlas"), 314,-84).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","award","uiatlas"), 633,-210).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","line","uiatlas"), 241, -402,366,7).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","line","uiatlas"), 734, -143,378,7).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","line","uiatlas"), 734, -230,378,7).depth=1;
		UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","line","uiatlas"), 734, -355,378,7).depth=1;
		imgFinish	= UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","finish","uiatlas"),850,-300);
		imgFinish.depth=1;
		UIAtlasSimpleBg bg =	UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","button_bg","uiatlas"),254,-311,150,59);
		btnFresh     = UICreate.createUISprite(container1,"Button_defaultImage",882,-382);
		btnFresh.SetDimensions(86,36);
		// The chained assignment sets both the refresh button and the finish-all background to
		// depth 1.
		btnFresh.depth = bg.depth=1;
		// Two effects are added under btnFresh: this one becomes child 0 and the next child 1.
		// refreshStar toggles child 0, while btnEffect ends up referring to the second one, which
		// onRefreshStar restarts on click.
		btnEffect = UICreate.createEffect(btnFresh.gameObject,UrlManager.ModelPath("GUI_renovateStar","effects"),0,0,0).gameObject;
		btnEffect.SetActive(false);
		btnEffect = UICreate.createEffect(btnFresh.gameObject,UrlManager.ModelPath("GUI_renovate","effects"),0,0,0).gameObject;
		btnEffect.SetActive(false);
		//按钮背景
		if(PlayerData.getInstance().data.vipType + 1 - 100 < 3)
		   {
		   		bg.color =	new Color (0.0f / 255,255.0f / 255,255.0f / 255);
		   }
		listStar = new List<UIAtlasSimpleBg>();
		// Five stars are placed at x = 643, 670, 697, 724 and 751. The cyan tint marks a star as
		// unlit, and each star's hidden child effect is replayed when stars are gained.
		for(int i=0;i<5;i++)
		{
			listStar.Add(UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("loopTask","star","uiatlas"),  643+i*27,-376));
			listStar[i].depth = 1;
			listStar[i].color =	new Color (0.0f / 255,255.0f / 255,255.0f / 255);
			UICreate.createEffect(listStar[i].gameObject,UrlManager.ModelPath("GUI_RCRW_GoldStar","effects"),0,0,0).gameObject.SetActive(false);
		}
		lblExpAward		= UICreate.createNormalLabel(content,"",597,-244,100,30,20);
		lblCopperAward	= UICreate.createNormalLabel(content,"",737,-244,100,30,20);
		lblCopperSpend			= UICreate.createNormalLabel(container1,LanUtil.getValue("100130"),544,-404,300,50,20);
	    lblCopperSpend.depth = 2;
		lblGoldSpend			= UICreate.createNormalLabel(content,"",131,-419,300,50,20);//money GOLD
		lblGoldSpend.depth = 2;
		lblDesc			= UICreate.createNormalLabel(content,LanUtil.getValue("100131"),167,-350,200,60,20);
		lblGold = UICreate.createNormalLabel(content,"50",0,0,100,30,20);
		lblProgress 	= UICreate.createNormalLabel(content,string.Format(LanUtil.getValue("100132"),1,10),166,-452,200,50,20);
		lblStep 		= UICreate.createNormalLabel(content,"",685,-67,100,30,20);
		lblTarget 		= UICreate.createNormalLabel(content,"",547,-154, 500,50,20);
		UICreate.createNormalLabel(content,LanUtil.getValue("100124"),68,-305,200,50,20);

		UICreate.createNormalLabel(content,LanUtil.getValue("100143"),544,-368,100,30,20);



		UICreate.createNormalLabel(container2,LanUtil.getValue("100144"),690,-470,200,50,20);
		btnAward		= UICreate.createButton(container2,LanUtil.getValue("100145"), 930-60,-397,125,60);
		btnAward.onClick = onAward;
		btnDoubleAward	= UICreate.createButton(container2,LanUtil.getValue("100146"),930-60,-475,125,60);
		btnDoubleAward.onClick = onDoubleAward;
		UICreate.createEffect(btnDoubleAward.gameObject,UrlManager.ModelPath("GUI_getDouble","effects"),0,0,0);
		btnGo			= UICreate.createButton(container1,LanUtil.getValue("100147"),930-60,-475,125,60);
		btnGo.onClick = onGo;

		// The label gets its own BoxCollider so it acts as the click target. The collider centre
		// is offset to roughly cancel the label's offset inside its parent.
		UILabel label = UICreate.createNormalLabel(bg.gameObject,LanUtil.getValue("100148") , -60,8,200,50,20);
		label.depth = 2;
		BoxCollider bc = label.gameObject.AddComponent<BoxCollider>();
		bc.center = new Vector3 (60, -6, 0);
		bc.size = new Vector3 (150, 50, 0);
		UIEventListener.Get(label.gameObject).onClick = onFinishAll;
		label	= UICreate.createNormalLabel(btnFresh.gameObject,LanUtil.getValue("100149"),-40,8,100,30,20);
		label.depth = 2;
		bc = label.gameObject.AddComponent<BoxCollider>();
		bc.center = new Vector3 (40, -4, 0);
		bc.size = new Vector3 (85, 50, 0);
		UIEventListener.Get(label.gameObject).onClick = onRefreshStar;
		AppFacade.getInstance().SendNotification("sLoopTaskInfo");
	}

	public void setData(Proto51400344 msg)
	{

		data = msg;
		// A task index of 0 closes the window instead of filling it.
		if(msg.routine_task_index == 0)
		{
			destroy();
		}
		else
		{
			
			lblGoldSpend.text = string.Format(LanUtil.getValue("100150"),msg.fast_gold.gold);
			// The current index minus one is shown as progress. For example, index 3 of 10 is
			// formatted with 2 and 10.
			lblProgress.text = string.Format(LanUtil.getValue("100132"),( msg.routine_task_index-1),msg.total_routine_size);
			lblStep.text = string.Format(LanUtil.getValue("100151"),msg.routine_task_index);

			object json = ConfigManager.getInstance().getMiniJson("routine");
			// Only status 2 shows the accept caption and enables the button. onGo compares that
			// caption to decide whether to send the accept request.
			if(msg.routine_task.status == 2)
			{
				btnGo.setText(LanUtil.getValue("100152"));
				btnGo.enable = true;
			}
			else
			{
				btnGo.setText(LanUtil.getValue("100153"));
				btnGo.enable = false;
			}
			lblTarget.text =  new TaskTrackVO ( JsonUtil.getString(json, msg.routine_task.task_id + ".after_accept.desc") ).trackText;
			lblExpAward.text = msg.task_award_exp+"";
			lblCopperAward.text = msg.task_award_money.copper+"";
			// Status 4 shows the finish image, swaps the in-progress controls in container1 for
			// the hand-in buttons in container2.
			imgFinish.gameObject.SetActive(msg.routine_task.status == 4);
			container1.SetActive(!imgFinish.gameObject.activeSelf);
			container2.SetActive(imgFinish.gameObject.activeSelf);	
			// The reward icons are built only while container3 is empty, so later messages do not
			// rebuild them.
			if(container3.transform.childCount == 0)
			{
				showAward1(msg);
				showAward2(msg);
			}
			// At 5 stars, or at status 3, the refresh button is tinted, and onRefreshStar ignores
			// clicks unless it is white.
			if(msg.routine_task.task_star == 5||msg.routine_task.status == 3)
			{
				btnFresh.color =	new Color (0.0f / 255,255.0f / 255,255.0f / 255);
			}
			else
			{
				btnFresh.color =	Color.white;
			}
			// Incremented before refreshStar, so the first update after opening has count 1 and
			// shows no alert.
			count += 1;
			refreshStar(msg.routine_task.task_star);
		}
	}

	/******一键完成本环所有任务********/
	void onFinishAll(GameObject g)
	{
		// The parent is the finish-all background, which InitUI may have tinted by VIP level.
		if (g.transform.parent.GetComponent<UIAtlasSimpleBg> ().color != Color.white)
			return;
		MyAlert.cancelEnable = true;
		MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100128"),data.fast_gold.gold),onConfirm);
	}

	void onConfirm()
	{
		AppFacade.getInstance().SendNotification("sTaskFinishAll");
	}
	void onRefreshStar(GameObject g)
	{
		if(btnFresh.color == Color.white)
		{
			btnEffect.SetActive(false);
			btnEffect.SetActive(true);
			// The effect is turned off and back on so it replays from the start on every click.
			AppFacade.getInstance().SendNotification("sRefreshStar",data.routine_task.task_id);
		}
	}
	/// <summary>
	/// Lights the first num stars and tints the rest. When num rises above a previous nonzero
	/// count, the effect is replayed on every lit star, not only the new ones. For example, going
	/// from 2 to 4 stars restarts effects on stars 0 through 3.
	/// </summary>
	void refreshStar(int num)
	{

		for(int i=0;i<listStar.Count;i++)
		{
			if(i < num)
			{
				listStar[i].color = Color.white;
				if (star != 0) {
					if(num>star){
						listStar[i].transform.GetChild(0).gameObject.SetActive(false);
						listStar[i].transform.GetChild(0).gameObject.SetActive(true);
					}
				}
			}
			else
			{
				listStar[i].color = new Color(0.0f/255,255.0f/255,255.0f/255);
			}
		}
		star = num;

		// From the second update onward, each setData shows an alert. If the count equals
		// LastStarNum it shows one message, otherwise a message formatted with num. After opening
		// with 2 stars, LastStarNum is still 0, so the next update at 2 stars shows the formatted
		// message.
		if (count != 1) {
			if (LastStarNum == num)
				OperateAlert.getInstance ().show (LanUtil.getValue (110590));
			else
				OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110591),num));

			LastStarNum = num;
		}

		// The experience reward is white below 4 stars, magenta at 4 and orange at 5.
		if(star<4)
		{
				lblExpAward.color = Color.white;
		}
		else if(star==4)
		{
				lblExpAward.color = new Color(255.0f/255,0.0f/255,255.0f/255);
		}
		else
		{
				lblExpAward.color = new Color(255.0f/255,0.5f,0.0f/255);
		}

		// Child 0 is the first effect added in InitUI. It stays visible until all five stars are
		// lit.
		btnFresh.transform.GetChild(0).gameObject.SetActive(star != 5);
	}
	public void awardResult()
	{
		AppFacade.getInstance().SendNotification("sLoopTaskInfo");
	}
	void onGo(GameObject g)
	{
		// The accept request is only sent when the caption set by setData for status 2 is showing.
		// The window closes either way.
		if(btnGo.getText() == LanUtil.getValue("100152"))
		{
			AppFacade.getInstance().SendNotification("sAcceptTask",data.routine_task.task_id);
		}
		destroy();
	}
	void onAward(GameObject g)
	{
		AppFacade.getInstance().SendNotification("sDeliverTask",data.routine_task.task_id);
	}
	void onDoubleAward(GameObject g)
	{
		
		if(data != null)
		{
			// Double hand-in sends the task id together with 1, while onAward sends the id alone.
			AppFacade.getInstance().SendNotification("sDeliverTask",new List<int>(){data.routine_task.task_id,1});
		}
		
	}

	void showAward1(Proto51400344 msg)
	{
		for(int i=0;i<msg.extra_item.Count;i++)
		{
			// Icons are centred with integer arithmetic. For example, 3 items give 283 - 249/2 =
			// 159, so they sit at x = 159, 242 and 325. showAward2 instead lays its icons out left
			// to right from x = 588.
			ToolImage img = UICreate.create<ToolImage>(container3 ,283  - msg.extra_item.Count * 83/2 + i*83,-197);
			img.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			img.showBind = true;
			img.cellType = 12;
			img.setPackImageDepth(2);
			ToolVO vo = new ToolVO();
			vo = MoreUtil.PackVo(msg.extra_item[i].id + "");
			vo.bind = msg.extra_item[i].bind;
			vo.counts = msg.extra_item[i].amount;
			img.Value = vo;
		}
	}
	void showAward2(Proto51400344 msg)
	{
		for(int i=0;i<msg.task_award_item.Count;i++)
		{

			ToolImage img = UICreate.create<ToolImage>(container3 ,588  + i*83,-310);
			img.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			img.cellType = 12;
			img.setPackImageDepth(2);
			ToolVO vo = new ToolVO();
			vo = MoreUtil.PackVo(msg.task_award_item[i].id + "");
			vo.bind = msg.task_award_item[i].bind;
			vo.counts = msg.task_award_item[i].amount;
			img.Value = vo;
		}
	}
	
	#region 超级链接
	protected override void OnUpdate()
	{
		if(Input.GetMouseButton(0)) 
		{
			string url = lblTarget.GetUrlAtPosition(UICamera.lastHit.point);
			if(!string.IsNullOrEmpty(url))
			{
			}
		}
	}
	#endregion






	/// <summary>
	/// count is reset after the base teardown, so the first update after the next open again shows
	/// no star alert. The mediator is removed by name and the atlas resource is released.
	/// </summary>
	public override void destroy ()
	{
		base.destroy();
		count = 0;
		AppFacade.getInstance().RemoveMediator("LoopTaskMediaor");

		LoadManager.getInstance ().removeResource (UrlManager.ModelPath("loopTask", "uiatlas"));
	}



}
