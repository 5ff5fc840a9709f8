/*
 * Shows the car-choice window for a self-delivery run and starts the run. OnStart registers a
 * DeliveryMediator, builds the UI and then asks the server for the number of remaining runs; the
 * reply comes back through the mediator into SetLeftTimes. Each car cell reports selections to
 * OnCheckBoxSelect, which keeps one box checked and stores the tier in DeliveryData.selectType.
 * The start button sends that tier to the server and closes the window, and destroy tears down the
 * cells, the mediator and the atlas.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DeliveryCarWindow : Window {
	private DeliveryMediator mediator;
	private UISprite titleBg;
	private UISprite bg;
	private UILabel titleLabel;
	private List<DeliveryCarCell> carCellList;
	private Dictionary<string,object> config;
	private UILabel tipsLabel;
	private Button startBtn;
	private UILabel leftTimesLabel;
	private Button awardBtn;
	private GameObject cars;
	private string awardStr;

	protected override void OnStart(){
		base.OnStart ();
		mediator = new DeliveryMediator(this);
		// Registered before the request below so that the "r_OpenCarChooseWin" reply has a
		// listener.
		AppFacade.getInstance().RegisterMediator(mediator);
		setSize(974,535);
		name = "SelfDeliveryWindow";
		InitUI ();
		// DeliveryCommand handles this name by calling DeliveryProxy.sOpenCarChoose.
		AppFacade.getInstance().SendNotification("s_OpenCarChooseWin");
	}

	private void InitUI(){
		config = JsonUtil.getMiniObject(DeliveryData.getConfig(),"cars") as Dictionary<string,object>;
		bg =UICreate.createUISprite (content,"defaultBaseboard2",499f,-278.5f);
		bg.SetDimensions (945, 488);
		bg.depth = -1;
		titleBg = UICreate.createUISprite(content,"titleBg2",505,-59);
		titleBg.SetDimensions(317,33);
		titleBg.name = "TitleBg";
		titleLabel = UICreate.createLabel(content,LanUtil.getValue (102422),0,0,100,30,20);
		titleLabel.name = "TitleLabel";
		titleLabel.pivot = UIWidget.Pivot.Center;
		titleLabel.transform.localPosition = new Vector3(501,-60);
		titleLabel.fontSize = 24;
		titleLabel.depth = 1;

		carCellList = new List<DeliveryCarCell> ();
		cars = UICreate.createGameObject (content, 497f, -290f, 0);
		cars.name = "Cars";
		CreateCarCell ();

		tipsLabel = UICreate.createNormalLabel (content, string.Format (LanUtil.getValue (107300), 0), 354, -456, 100, 30, 20, 1);
		tipsLabel.name = "tipsLabel";
		tipsLabel.depth = 2;
		tipsLabel.SetDimensions (300, 26);

		startBtn = UICreate.createButton(content, LanUtil.getValue (102410),891, -487,125,60,24);
		startBtn.name = "startBtn";
		startBtn.onClick = OnButtonClick;
		startBtn.setDepth(2);

		// Shows 3 until the server reply calls SetLeftTimes.
		leftTimesLabel = UICreate.createNormalLabel (content, string.Format (LanUtil.getValue (102413), 3), 640, -497, 100, 30, 20, 1);
		leftTimesLabel.name = "LeftTimeLabel";
		leftTimesLabel.depth = 2;
		leftTimesLabel.SetDimensions (200, 26);

		awardBtn = UICreate.createButton (content, LanUtil.getValue(107306), 103, -487, 125, 60,24);
		awardBtn.name = "awardBtn";
		awardBtn.setDepth (2);
		awardBtn.onClick = OnButtonClick;

		// Runs after CreateCarCell has filled carCellList, so Bronze starts checked and selectType
		// starts at Bronze's value.
		OnCheckBoxSelect(CarType.Bronze,true);
	}

	private void CreateCarCell(){
		for(int i=0,j=config.Count;i<j;i++){
			// Cells are placed 312 px apart around the Cars object: index 0 at x -312, index 1 at
			// 0 and index 2 at 312.
			DeliveryCarCell cell = UICreate.create<DeliveryCarCell>(cars,-312 + i*312,25f);
			cell.transform.localPosition = new Vector3(-312+i*312,25);
			cell.InitUI();
			cell.name = "Car_" + i;
			CarVo vo = new CarVo();
			vo.name = JsonUtil.getString(config,i+".name");
			// The config index is used as the tier, so SetData and the selection handler expect
			// the index and the CarType values to line up.
			vo.type = i;
			vo.health = JsonUtil.getInt(config,i+".health");
			// Money entries are pairs, with element 0 the currency type and element 1 the amount.
			vo.money = JsonUtil.getInt(config,i+".money.1");
			vo.moneyType = JsonUtil.getInt(config,i+".money.0");
			cell.vo = vo;
			cell.SetData();
			cell.OnSelectHandler = OnCheckBoxSelect;
			carCellList.Add(cell);
		}
	}

	private void OnCheckBoxSelect(CarType type,bool state){
		DeliveryData.selectType = (int)type;
		foreach(DeliveryCarCell cell in carCellList){
			// Radio-style update: with state true, only the matching tier is checked and every
			// other box is cleared.
			cell.selectBox.Selected = (cell.vo.type == ((int)type))?state:!state;
		}
	}

	/// <summary>
	/// 设置剩余次数
	/// </summary>
	/// <param name="time">
/// 剩余次数
/// </param>
	public void SetLeftTimes(int time){
		if (leftTimesLabel != null) {
			if(time>0)
				leftTimesLabel.text = string.Format (LanUtil.getValue(102413), time);
			else
				leftTimesLabel.text = string.Format (LanUtil.getValue(107310));
		}
	}

	private void OnButtonClick(GameObject go){
		// Dispatches on the GameObject names set in InitUI, so renaming a button breaks its case.
		switch (go.name) {
		case "startBtn":
				bool state = false;
				foreach(DeliveryCarCell cell in carCellList){
					if(cell.selectBox.Selected){
						state = true;
						break;
					}
				}
				if(state){
					// Without the double-reward flag the player must confirm first, and
					// StartSelfDelivery runs only from that dialog's callback.
					if(!ActivityUtil.isSelfDouble){
						MyAlert.getInstance().showWindow(LanUtil.getValue("107316"),StartSelfDelivery);
					}else{
						StartSelfDelivery();
					}
				}else{
					OperateAlert.getInstance().show(LanUtil.getValue(102421));
				}
				break;
			case "awardBtn":
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam ("DeliveryAwardWindow"));
				break;
		}
	}

	private void StartSelfDelivery(){
		// DeliveryCommand casts the body to int, so selectType is sent as a boxed int.
		AppFacade.getInstance().SendNotification("s_StartDelivery",DeliveryData.selectType);
		destroy();
	}
	
	public override void destroy()
	{
		base.destroy ();
		if(carCellList != null){
			for(int i=0,j=carCellList.Count;i<j;i++){
				carCellList[i].Destroy();
				carCellList[i] = null;
			}
			carCellList.Clear();
			carCellList = null;
		}
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("factionExpress","uiatlas"));
	}
}
