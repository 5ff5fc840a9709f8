/*
 * Builds a training panel with ten clouds, lingqi and xianqi counters, and two button groups that
 * take turns: the yungong group (copper or gold) and the shougong group (collect, or the two
 * direct-gain buttons). Button clicks send AppFacade notifications, and the public methods that
 * take Proto messages update clouds, costs and counters. Clicks that pass a local money check also
 * play a cloud effect and swap the visible group. lingqiNum and xianqiNum, with their last values,
 * drive a frame-by-frame count-up after a collect. isPress blocks repeated clicks for a short
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Object = UnityEngine.Object;
using Proto;
using AssemblyCSharp;

public class TrainingWindow  : Window
{
	private int lingqiNum; //当前灵气
	private int xianqiNum; //当前仙气
	private bool isPress = false;
	private int nCopperCost; //10次的铜币消耗
	private int nCopperTimes; //当天的铜币元宝次数
	/// <summary>
	/// Row i is the local position of cloudList[i] inside cloudGroup and also the target of the
	/// i-th fly-out effect.
	/// </summary>
	private float[,] cloudPoints = new float[,]{{353,-20},{475,-20},{248,-90},{568,-90},{164,-153},{651,-153},{248,-246},{568,-246},{347,-311},{469,-311}}; //十个云朵位置
	
	private int[] index = {1,1}; //云朵计数
	private int lastLingqi; //上次灵气数（动画用）
	private int lastXianqi; //上次仙气数（动画用）
	
	
	/// <summary>
	/// Set by yungong and setData: true when every cloud value is either 0 or 21, and then both
	/// direct-gain buttons are disabled.
	/// </summary>
	private bool hasImmortal; //云朵等级是否有超过21级的

	private UILabel lblLingqi;
	private UILabel lblXianqi;
	
	private UILabel lblRule;
	private UILabel lblGotoFeisheng;
	
	private UILabel lblCopperCost1;
	private UILabel lblGoldCost1;
	private UILabel lblCopperCost2;
	private UILabel lblGoldCost2;
	
	private UILabel lblTimesLimit1;
	private UILabel lblTimesLimit2;
	
	private Button btnXianqiExchange;
	private Button btnCopperYungong;
	private Button btnGoldYungong;
	private Button btnShougong;
	private Button btnTalentDirect;
	private Button btnImmortalDirect;
	
	private UIAtlasSimpleBg man;
	private UIAtlasSimpleBg bgMountain;
	private UIAtlasSimpleBg stone;
	
	private GameObject yungongGroup;
	private GameObject shougongGroup;
	private GameObject cloudGroup;
	
	private List<Cloud> cloudList; //云朵列表

	/// <summary>
	/// The UI is built before the mediator is registered, so every label, button and group field is
	/// assigned before the mediator gets this window.
	/// </summary>
	protected override void OnStart()
	{	
		initUI();
		
		AppFacade.getInstance().RegisterMediator(new TrainingMediator(this));
	}
	
	private void initUI()
	{
		setSize(974,535);
		cloudList = new List<Cloud>();
		cloudGroup = UICreate.createGameObject(content);
		cloudGroup.name = "cloudGroup";
		cloudGroup.transform.localPosition = new Vector3(92,-65);

		// Clouds are added in cloudPoints order, so cloudList[i] and the server arrays' entry i
		// refer to the same position.
		for(int i = 0; i < 10; i ++)
		{
			Cloud cloud = UICreate.createGameObject(cloudGroup).AddComponent<Cloud>();
			cloud.transform.localPosition = new Vector3(cloudPoints[i,0],cloudPoints[i,1]);
			cloudList.Add(cloud);
		}
		
		lblLingqi = UICreate.createLabel(content,"",0,0,100,30,20);
		lblLingqi.name = "lblLingqi";
		lblLingqi.effectStyle = UILabel.Effect.None;
		lblLingqi.transform.localPosition = new Vector3(76,-381);
		lblLingqi.depth = 2;
		
		lblXianqi = UICreate.createLabel(content,"",0,0,100,30,20);
		lblXianqi.name = "lblXianqi";
		lblXianqi.effectStyle = UILabel.Effect.None;
		lblXianqi.transform.localPosition = new Vector3(76,-409);
		lblXianqi.depth = 2;
		
		UIAtlasSimpleBg lingqiIcon = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("training","lingqi","uiatlas"),63,-379);
		lingqiIcon.depth = 2;
		UIAtlasSimpleBg xianqiIcon = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("training","xianqi","uiatlas"),63,-409);
		xianqiIcon.depth = 2;
		
		lblRule = UICreate.createLabel(content,LanUtil.getValue(108001),0,0,100,30,20);
		lblRule.name = "lblRule";
		lblRule.effectStyle = UILabel.Effect.None;
		lblRule.transform.localPosition = new Vector3(52,-512);
		lblRule.depth = 2;
		
		//玩法规则点击范围
		BoxCollider box = lblRule.gameObject.AddComponent<BoxCollider>();
		// The box is as big as the label and is shifted right by half its width; for a width of
		// 100 the center is 50, so it covers x from 0 to 100.
		box.size = new Vector3(lblRule.width,lblRule.height);
		box.center = new Vector3(lblRule.width/2,0);
		box.gameObject.AddComponent<UIEventListener>().onClick =
			delegate(GameObject go){ TipsPanel.getInstance().ShowWindow(LanUtil.getValue(108000),LanUtil.getValue(108001),550,450,18,0,0,true);};
		
		lblGotoFeisheng = UICreate.createLabel(content,LanUtil.getValue(108002),0,0,100,30,20);
		lblGotoFeisheng.name = "lblGotoFeisheng";
		lblGotoFeisheng.effectStyle = UILabel.Effect.None;
		lblGotoFeisheng.transform.localPosition = new Vector3(870,-513);
		lblGotoFeisheng.depth = 2;
		
		//飞升路线点击范围
		BoxCollider box2 = lblGotoFeisheng.gameObject.AddComponent<BoxCollider>();
		box2.size = new Vector3(lblGotoFeisheng.width,lblGotoFeisheng.height);
		box2.center = new Vector3(lblGotoFeisheng.width/2,0);
		// Closes this window before asking for the flyUpWindow to open.
		box2.gameObject.AddComponent<UIEventListener>().onClick =
			delegate(GameObject go){ destroy();AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flyUpWindow",1,1,null));};
		
		//兑换
		btnXianqiExchange = UICreate.createButton(content, LanUtil.getValue(108003),0,0,125,60,24);
		btnXianqiExchange.name = "btnXianqiExchange";
		btnXianqiExchange.FontSize = 22;
		btnXianqiExchange.setDepth(2);
		btnXianqiExchange.setSize(110,50);
		btnXianqiExchange.transform.localPosition = new Vector3(145,-449);
		btnXianqiExchange.onClick = onBtnClick;

		//============= 消耗 =============
		yungongGroup = UICreate.createGameObject(content);
		yungongGroup.name = "yungongGroup";
		yungongGroup.transform.parent = content.transform;
		
		UISlicedSprite cost1 = UICreate.createMoneyIcon(yungongGroup,0);
		cost1.transform.localPosition = new Vector3(327,-481);
		cost1.depth = 1;
		UISlicedSprite cost2 = UICreate.createMoneyIcon(yungongGroup,3);
		cost2.transform.localPosition = new Vector3(614,-481);
		cost2.depth = 1;
		
		//运功1次
		lblCopperCost1 = UICreate.createLabel(yungongGroup,"",0,0,100,30,20);
		lblCopperCost1.name = "lblCopperCost1";
		lblCopperCost1.color = new Color(36/255f,48/255f,36/255f);
		lblCopperCost1.effectStyle = UILabel.Effect.None;
		lblCopperCost1.transform.localPosition = new Vector3(348,-483);
		
		//运功10次
		lblGoldCost1 = UICreate.createLabel(yungongGroup,"",0,0,100,30,20);
		lblGoldCost1.name = "lblGoldCost1";
		lblGoldCost1.color = new Color(36/255f,48/255f,36/255f);
		lblGoldCost1.effectStyle = UILabel.Effect.None;
		lblGoldCost1.transform.localPosition = new Vector3(638,-483);
		
		//运功1次
		lblTimesLimit1 = UICreate.createLabel(yungongGroup,"",0,0,100,30,20);
		lblTimesLimit1.name = "lblTimesLimit1";
		lblTimesLimit1.effectStyle = UILabel.Effect.None;
		lblTimesLimit1.transform.localPosition = new Vector3(310,-505);
		
		//运功10次
		lblTimesLimit2 = UICreate.createLabel(yungongGroup,LanUtil.getValue(108004),0,0,100,30,20);
		lblTimesLimit2.name = "lblTimesLimit2";
		lblTimesLimit2.effectStyle = UILabel.Effect.None;
		lblTimesLimit2.transform.localPosition = new Vector3(598,-505);
		
		btnCopperYungong = UICreate.createButton(yungongGroup, LanUtil.getValue(108005),0,0,125,60,24);
		btnCopperYungong.name = "btnCopperYungong";
		btnCopperYungong.FontSize = 22;
		btnCopperYungong.setSize(110,50);
		btnCopperYungong.transform.localPosition = new Vector3(359,-440);
		btnCopperYungong.onClick = onBtnClick;
		btnCopperYungong.setDepth(1);
		
		btnGoldYungong = UICreate.createButton(yungongGroup, LanUtil.getValue(108006),0,0,125,60,24);
		btnGoldYungong.name = "btnGoldYungong";
		btnGoldYungong.FontSize = 22;
		btnGoldYungong.setSize(110,50);
		btnGoldYungong.transform.localPosition = new Vector3(638,-439);
		btnGoldYungong.onClick = onBtnClick;
		btnGoldYungong.setDepth(1);
		
		// Both groups start hidden; setData shows one of them depending on whether the server
		// reported clouds.
		yungongGroup.SetActive(false);
		
		shougongGroup = UICreate.createGameObject(content);
		shougongGroup.name = "shougongGroup";
		
		UISlicedSprite lcost1 = UICreate.createMoneyIcon(shougongGroup,0);
		lcost1.transform.localPosition = new Vector3(862,-355);
		lcost1.depth = 1;
		
		UISlicedSprite lcost2 = UICreate.createMoneyIcon(shougongGroup,3);
		lcost2.transform.localPosition = new Vector3(865,-456);
		lcost2.depth = 1;
		
		//选中收功
		lblCopperCost2 = UICreate.createLabel(shougongGroup,"",0,0,100,30,20);
		lblCopperCost2.name = "lblCopperCost2";
		lblCopperCost2.color = new Color(36/255f,48/255f,36/255f);
		lblCopperCost2.effectStyle = UILabel.Effect.None;
		lblCopperCost2.transform.localPosition = new Vector3(882,-354);
		
		//选中收功
		lblGoldCost2 = UICreate.createLabel(shougongGroup,"",0,0,100,30,20);
		lblGoldCost2.name = "lblGoldCost2";
		lblGoldCost2.color = new Color(36/255f,48/255f,36/255f);
		lblGoldCost2.effectStyle = UILabel.Effect.None;
		lblGoldCost2.transform.localPosition = new Vector3(885,-456);
		
		btnShougong = UICreate.createButton(shougongGroup, LanUtil.getValue(108007),0,0,125,60,24);
		btnShougong.name = "btnShougong";
		btnShougong.FontSize = 22;
		btnShougong.setSize(110,50);
		btnShougong.transform.localPosition = new Vector3(501,-459);
		btnShougong.onClick = onBtnClick;
		btnShougong.setDepth(1);
		
		btnTalentDirect = UICreate.createButton(shougongGroup, LanUtil.getValue(108008),0,0,125,60,24);
		btnTalentDirect.name = "btnTalentDirect";
		btnTalentDirect.FontSize = 22;
		btnTalentDirect.setSize(110,50);
		btnTalentDirect.transform.localPosition = new Vector3(892, -315);
		btnTalentDirect.onClick = onBtnClick;
		btnTalentDirect.setDepth(1);
		
		btnImmortalDirect = UICreate.createButton(shougongGroup, LanUtil.getValue(108009),0,0,125,60,24);
		btnImmortalDirect.name = "btnImmortalDirect";
		btnImmortalDirect.FontSize = 22;
		btnImmortalDirect.setSize(110,50);
		btnImmortalDirect.transform.localPosition = new Vector3(891, -416);
		btnImmortalDirect.onClick = onBtnClick;
		btnImmortalDirect.setDepth(1);
		
		shougongGroup.SetActive(false);
		
		//人体
		man = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("training","man","uiatlas"),0,0);
		man.depth = 2;
		man.transform.localPosition = new Vector3(505,-182);
		
		//山
		bgMountain = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("training","bgMountain","uiatlas"),0,0);	
		bgMountain.transform.localPosition = new Vector3(530,-342);
		
		//炼丹炉
		stone = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("training","stone","uiatlas"),0,0);
		stone.transform.localPosition = new Vector3(505,-327);
		stone.depth = 1;
		
		//背景
		UISprite back = UICreate.createUISprite(content, "defaultBaseboard5");
		back.SetDimensions(218,148);
		back.transform.localPosition = new Vector3(141,-415);
		back.alpha = 0.7f;
		back.depth = 1;

		// Asks for the starting state, which setData applies to the labels and groups.
		AppFacade.getInstance().SendNotification("sTrainingInfo");
	}
	
	/// <summary>
	/// Dispatches on the clicked GameObject's name, so renaming any button in initUI silently
	/// breaks its branch.
	/// </summary>
	private void onBtnClick(GameObject go)
	{
		switch(go.name)
		{
			case "btnCopperYungong":
			{
				// isPress is cleared by setIspressFalse after 0.2 seconds; the two direct-gain
				// branches wait 0.5 seconds instead.
				if(isPress)
					return;
				isPress = true;
				Invoke("setIspressFalse",0.2f);
				// The request is always sent; the local checks below only decide whether the
				// effect plays and the groups swap. With nCopperTimes at 10, or copper below
				// nCopperCost, nothing changes on screen.
				AppFacade.getInstance().SendNotification("sYungong",0);
				// Bound and unbound copper both count toward the cost.
				int copperNum = PlayerData.getInstance().data.moneyData.bind_coppper+PlayerData.getInstance().data.moneyData.copper;
				if(nCopperTimes >= 10 || copperNum < nCopperCost)
					return;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xiuXingMove","effects/trainingEffect"),loadYungongEffect,"GUI_xiuXingMove",null,null,2);
				StartCoroutine(onChange());
				break;
			}
			case "btnGoldYungong":
			{
				if(isPress)
					return;
				isPress = true;
				Invoke("setIspressFalse",0.2f);
				AppFacade.getInstance().SendNotification("sYungong",1);

				// The gold cost is read back from the label text that setData or shougong last
				// wrote.
				if(PlayerData.getInstance().data.moneyData.gold < int.Parse(lblGoldCost1.text))
					return;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xiuXingMove","effects/trainingEffect"),loadYungongEffect,"GUI_xiuXingMove",null,null,2);
				StartCoroutine(onChange());
				break;
			}
			case "btnShougong":
			{
				if(isPress)
					return;
				isPress = true;
				Invoke("setIspressFalse",0.2f);
				// Turns the direct-gain buttons back on before collecting, undoing any disable
				// from yungong or setData.
				setBtnEnable(true);
				AppFacade.getInstance().SendNotification("sShougong");
				StartCoroutine(onChange());
				break;
			}
			case "btnTalentDirect":
			{
				if(isPress)
					return;
				isPress = true;
				Invoke("setIspressFalse",0.5f);
				// Plays the gathering effect on clouds that already hold something, but doesn't
				// swap groups.
				AppFacade.getInstance().SendNotification("sDirect",0);
				
				int copperNum = PlayerData.getInstance().data.moneyData.bind_coppper+PlayerData.getInstance().data.moneyData.copper;
				if(int.Parse(lblCopperCost2.text) > copperNum)
					return;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xiuXingMove","effects/trainingEffect"),loadEffectComplete,"GUI_xiuXingMove",null,null,2);

				break;
			}
			case "btnImmortalDirect":
			{
				if(isPress)
					return;
				isPress = true;
				Invoke("setIspressFalse",0.5f);
				AppFacade.getInstance().SendNotification("sDirect",1);
				
				if(int.Parse(lblGoldCost2.text) > PlayerData.getInstance().data.moneyData.gold)
					return;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xiuXingMove","effects/trainingEffect"),loadEffectComplete,"GUI_xiuXingMove",null,null,2);

				break;
			}
			case "btnXianqiExchange":
				// Passes the current counts so the exchange window can show them.
				ExchangeWindow.getInstance().showWindow(lingqiNum,xianqiNum);
				break;
		}
	}
	
	/// <summary>
	/// Hides whichever group is visible after 0.2 seconds and shows the other 0.3 seconds later, so
	/// for that gap neither group shows. The choice is fixed by yungongGroup's state when the
	/// coroutine starts.
	/// </summary>
	IEnumerator onChange() {
		// 动画的时间非常的凑巧
		if (yungongGroup.activeSelf) {
			yield return new WaitForSeconds(0.2f);
			yungongGroup.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			shougongGroup.SetActive(true);
		} else {
			yield return new WaitForSeconds(0.2f);
			shougongGroup.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			yungongGroup.SetActive(true);
		}
	}
	
	//运功时飞散特效
	private void loadYungongEffect(LoadParam param)
	{
		for(int i = 0; i < 10; i ++)
		{
			GameObject effect = Instantiate(param.assetbundle.Load(param.customParam.ToString(),typeof(GameObject))) as GameObject;
			EffectUitl.resetShader(effect.transform);
			effect.transform.parent = cloudGroup.transform;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = new Vector3(416,-200);		
			
			iTween.MoveTo(effect.gameObject, iTween.Hash("position", new Vector3(cloudPoints[i,0],cloudPoints[i,1]), "time",0.5f,"islocal",true,"easeType",iTween.EaseType.easeInSine));
			Destroy(effect,0.8f);
		}
	}
	
	//直接获得时的云朵合成特效
	private void loadEffectComplete(LoadParam param)
	{
		// Only clouds with a nonzero cloudCount get an effect; this path doesn't reset shaders the
		// way loadYungongEffect does.
		for(int i = 0; i < 10; i ++)
		{
			if(cloudList[i].cloudCount != 0)
			{
				GameObject effect = Instantiate(param.assetbundle.Load(param.customParam.ToString(),typeof(GameObject))) as GameObject;
				effect.transform.parent = cloudGroup.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = new Vector3(416,-200);
							
				iTween.MoveTo(effect.gameObject, iTween.Hash("position", new Vector3(cloudPoints[i,0],cloudPoints[i,1]), "time",0.5f,"islocal",true,"easeType",iTween.EaseType.easeInSine));
				Destroy(effect,0.8f);
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke from every debounced click branch.
	/// </summary>
	private void setIspressFalse()
	{
		isPress = false;
	}

	/// <summary>
	/// Invoke can only call a method by name with no arguments, so yungong uses this overload to
	/// disable the direct-gain buttons after a delay.
	/// </summary>
	private void setBtnEnable()
	{
		setBtnEnable(false);
	}
	
	private void setBtnEnable(bool enable)
	{	
		btnTalentDirect.enable = enable;
		btnImmortalDirect.enable = enable;
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		// Forces the parent's scale back to one after the base start.
		transform.parent.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Refreshes all ten clouds after yungong. An empty type list means there is nothing to show,
	/// so the method returns. Reads entries 0 to 9 of both cloud_vc and cloud_type_vc.
	/// </summary>
	public void yungong(Proto51402201 msg)
	{
		if(msg.cloud_type_vc.Count == 0)
			return;
		bool hasNoZero = false;
		hasImmortal = true;
		for(int i = 0; i < 10; i ++)
		{
			if(msg.cloud_vc[i] != 0)
				hasNoZero = true;
			
			if(msg.cloud_vc[i] != 0 && msg.cloud_vc[i] != 21)
				hasImmortal = false;

			cloudList[i].Refresh(msg.cloud_vc[i],msg.cloud_type_vc[i]);
		}

		// If every cloud is 0, the direct-gain buttons are disabled after 0.2 seconds.
		if(!hasNoZero)
		{
			Invoke("setBtnEnable",0.2f);
		}
		
		// For values {21,0,0,…} hasImmortal stays true and the buttons are disabled at once; a
		// single value such as 5 makes it false.
		if(hasImmortal)
		{
			setBtnEnable(false);
		}
	}
	
	/// <summary>
	/// Applies a shougong result: keeps the old counts for the animation, stores the new ones, and
	/// updates the next gold cost and the copper uses left.
	/// </summary>
	public void shougong(Proto51402203 msg)
	{
		lastLingqi = lingqiNum;
		lastXianqi = xianqiNum;
		lingqiNum = msg.nimbus_num;
		xianqiNum = msg.god_num;
		lblLingqi.text = string.Format(LanUtil.getValue(108010),msg.nimbus_num);
		lblXianqi.text = string.Format(LanUtil.getValue(108011),msg.god_num);
		lblGoldCost1.text = msg.next_gold_cost.ToString();
		
		nCopperTimes = msg.copper_times;
		// Uses left is 10 minus copper_times; 3 used gives 7.
		lblTimesLimit1.text = string.Format(LanUtil.getValue(108012),10-msg.copper_times);
		
		// When either count changed, the labels are formatted with the old value and the
		// difference, and cloudCollect starts the count-up a second later. Otherwise the plain new
		// values set above stay.
		if(lingqiNum-lastLingqi != 0 || xianqiNum-lastXianqi != 0)
		{
			lblLingqi.text = string.Format(LanUtil.getValue(108010),lastLingqi,lingqiNum-lastLingqi);
			lblXianqi.text = string.Format(LanUtil.getValue(108011),lastXianqi,xianqiNum-lastXianqi);
			Invoke("cloudCollect",1.0f);
		}

		foreach(Cloud cloud in cloudList)
		{
			// Every cloud runs its absorb step whether or not the counts changed.
			cloud.absorb();
		}
	}
	
	/// <summary>
	/// Frame counter for cloudCollectAnim; the for loops elsewhere declare their own local i, so
	/// they leave this field alone.
	/// </summary>
	private int i = 0;
	private int j;
	private bool hasSetEffect = false;
	private float rate;
	private void cloudCollect()
	{
		// Resets the counter so each collect starts its count-up from the old values.
		i = 0;
		hasSetEffect = false;
		FrameTimerManager.getInstance().add(1,0,cloudCollectAnim);
	}
	
	/// <summary>
	/// Runs each frame while registered. With N as FrameTimer.DEFAULT_FRAME_RATE, rate goes from 0
	/// up to (N-1)/N. The label shows last plus rate times the gain, with a green "+" for the rest.
	/// For last 100 and new 160, rate 0.5 shows 130 and +30. On the next call after the last step,
	/// the timer is removed and the plain totals are shown.
	/// </summary>
	private void cloudCollectAnim()
	{
		if(i < FrameTimer.DEFAULT_FRAME_RATE)
		{
			rate = ((float)(i++))/(FrameTimer.DEFAULT_FRAME_RATE);
			lblLingqi.text = string.Format(LanUtil.getValue(108010)+"[00ff00]+{1}[-]",lastLingqi + (int)(rate*(lingqiNum-lastLingqi)),(int)((1-rate)*(lingqiNum-lastLingqi)));
			lblXianqi.text = string.Format(LanUtil.getValue(108011)+"[00ff00]+{1}[-]",lastXianqi + (int)(rate*(xianqiNum-lastXianqi)),(int)((1-rate)*(xianqiNum-lastXianqi)));
		}else
		{
			FrameTimerManager.getInstance().remove(cloudCollectAnim);
			lblLingqi.text = string.Format(LanUtil.getValue(108010),lingqiNum);
			lblXianqi.text = string.Format(LanUtil.getValue(108011),xianqiNum);
		}
	}
	
	/// <summary>
	/// Replaces both counts after an exchange without animating and without touching lastLingqi or
	/// lastXianqi.
	/// </summary>
	public void rXianqiExchange(Proto51402204 msg)
	{
		lingqiNum = msg.nimbus_num;
		xianqiNum = msg.god_num;
		lblLingqi.text = string.Format(LanUtil.getValue(108010),lingqiNum);
		lblXianqi.text = string.Format(LanUtil.getValue(108011),xianqiNum);
	}
	
	/// <summary>
	/// Applies the full training state: counts, all four costs and copper uses left, then picks a
	/// group from whether the server reported cloud types.
	/// </summary>
	public void setData(Proto51402205 msg)
	{
		lingqiNum = msg.nimbus_num;
		xianqiNum = msg.god_num;
		lblLingqi.text = string.Format(LanUtil.getValue(108010),lingqiNum);
		lblXianqi.text = string.Format(LanUtil.getValue(108011),xianqiNum);
		
		nCopperCost = msg.copper_cost;
		lblCopperCost1.text = msg.copper_cost.ToString();
		lblGoldCost1.text = msg.gold_cost.ToString();
		
		lblCopperCost2.text = msg.high_direct_cost.ToString();
		lblGoldCost2.text = msg.god_direct_cost.ToString();
		nCopperTimes = msg.copper_times;
		lblTimesLimit1.text = string.Format(LanUtil.getValue(108012),10-msg.copper_times);
		
		// Clouds present means a yungong is pending collection, so the shougong group is shown and
		// the clouds are refreshed.
		if(msg.cloud_type_vc.Count == 0)	//如果云朵类型数量为0，则显示下部分(运功)数据
		{
			yungongGroup.SetActive(true);
		}else
		{
			hasImmortal = true;
			shougongGroup.SetActive(true);
			
			for(int i = 0; i < 10; i ++)
			{
				if(msg.cloud_vc[i] != 0 && msg.cloud_vc[i] != 21)
					hasImmortal = false;
				cloudList[i].Refresh(msg.cloud_vc[i],msg.cloud_type_vc[i]);
			}		
			
			// The buttons are only disabled here; when hasImmortal is false they keep their
			// current enabled state.
			if(hasImmortal)
			{
				setBtnEnable(false);
			}
		}
	}
	
	/// <summary>
	/// Removes the mediator first, then cleans the three atlas backgrounds. After the base teardown
	/// it releases the effect resources: GUI_lingQi1 to 5, GUI_xianQi1 to 5, the two boom effects
	/// and the move effect.
	/// </summary>
	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator("TrainingMediator");
		
		man.Clean();
		stone.Clean();
		bgMountain.Clean();

		base.destroy();
		
		for(int i = 1; i < 6; i ++)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_lingQi"+i,"effects/trainingEffect"));
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_xianQi"+i,"effects/trainingEffect"));
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_lingQi_boom","effects/trainingEffect"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_xianQi_boom","effects/trainingEffect"));	
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_xiuXingMove","effects/trainingEffect"));
	}
}
