/*
 * Shows the player's flying-up stage: current and next titles, stats and costs on two panels, with
 * a button that sends sFlyUp. OnStart registers FlyUpMediator and loads the module atlas. loadCom
 * then builds every control and only afterwards sends sFlyUpInfo; SetData writes to those
 * controls, so it needs loadCom to have run. When a reply shows a higher step than the last one,
 * SetData runs the flop animation, which calls SetData again to draw the new values.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class FlyUpWindow : Window
{
	private FlyUpMediator mediator;
	private UISprite bg1;
	private UISprite bg2;
	private UILabel lblCurrentTitle;
	private UILabel lblNextTitle;
	private UILabel lblCurrent;
	private UILabel lblNext;
	private UILabel lblNeedMoney;
	private UILabel lblNeedLvl;
	private UISprite icon;
	private UILabel lblDesc;
	private UILabel lblGo;
	private Button btnUp;
	private List<UISprite> dotList;
	private Proto.Proto51402301 data;
	private Texture2D texture;
	private GameObject effect;


	protected override void OnStart ()
	{
		mediator = new FlyUpMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		
		// 设置窗口大小
		this.setSize(974,535);
		
		ButtonList blist = UICreate.create<ButtonList>(content,-127,-7,0);
		blist.setType(6,"flyUpWindow");
		
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("flyUp","","uiatlas").Replace("?",""),loadCom);
	}


	void loadCom(LoadParam param)
	{
		UIAtlas atlas = param.uiatlas;
		
		UICreate.createUISprite(content,"bg",500,-221,null,atlas);
		
		bg1 = UICreate.createUISprite(content,"defaultBaseboard5",201,-218,null);
		bg1.SetDimensions(211,255);
		
		bg2 = UICreate.createUISprite(content,"defaultBaseboard5",800,-218,null);
		bg2.SetDimensions(211,255);
		
		icon = UICreate.createUISprite(content,"ling",415,-442,null,atlas);
		
		lblCurrentTitle = UICreate.createColorLabel(content,"",164,-70,100,30,20);
		lblNextTitle = UICreate.createColorLabel(content,"",761,-70,100,30,20);
		
		lblCurrent = UICreate.createNormalLabel(content,"",134,-124,150,250,20,1);
		lblNext = UICreate.createNormalLabel(content,"",719,-124,200,250,20,1);
		lblCurrent.spacingY = lblNext.spacingY = 7;
		
		lblNeedMoney = UICreate.createNormalLabel(content,"",315,-438,300,30,20,1);
		lblNeedLvl = UICreate.createNormalLabel(content,"",590,-438,250,30,20,1);
		
		lblDesc = UICreate.createNormalLabel(content,LanUtil.getValue("108001"),46,-503,100,30,20,1);
		lblGo = UICreate.createNormalLabel(content,LanUtil.getValue("108301"),873,-503,100,30,20,1);
		
		btnUp = UICreate.createButton(content,LanUtil.getValue("102633"),500,-496,125,60,24);
		btnUp.onClick = onUp;
		
		// NGUI delivers clicks only to objects with a collider, so each link label gets an 80 by
		// 20 box offset to the right of and below the label's origin.
		BoxCollider b1 = lblDesc.gameObject.AddComponent<BoxCollider>();
		b1.center = new Vector3(40,-10);
		b1.size = new Vector3(80,20);
		
		BoxCollider b2 = lblGo.gameObject.AddComponent<BoxCollider>();
		b2.center = new Vector3(40,-10);
		b2.size = new Vector3(80,20);
		
		UIEventListener.Get(lblDesc.gameObject).onClick = onOpen;
		UIEventListener.Get(lblGo.gameObject).onClick = onOpen;
		
		dotList = new List<UISprite>();
		// Seven dots 65 units apart, from x 307 to 697; SetData lights the first cur_property of
		// them.
		for(var i=0;i<7;i++)
			dotList.Add (UICreate.createUISprite(content,"dot2",307+i*65,-409,null,atlas));
		
		AppFacade.getInstance().SendNotification("sFlyUpInfo");
	}


	/// <summary>
	/// InvokeRepeating calls this every 0.03 s. Each call drops the x scale by 0.08 and hides the
	/// text, so starting from 1 the scale passes -1 on about the 26th call (1 - 26 × 0.08 = -1.08).
	/// At that point the scale and labels are restored, SetData redraws with the saved data, and
	/// CancelInvoke stops the repeat. bg2 copies bg1's scale on each call.
	/// </summary>
	void flop()
	{
		bg1.transform.localScale -= new Vector3(0.08f,0);
		
		lblCurrent.gameObject.SetActive( false );
		lblNext.gameObject.SetActive( false );
		lblCurrentTitle.gameObject.SetActive( false );
		lblNextTitle.gameObject.SetActive( false );
		
		
		if(bg1.transform.localScale.x < -1)
		{
			bg1.transform.localScale = Vector3.one;
				
			lblCurrent.gameObject.SetActive( true );
			lblNext.gameObject.SetActive( true );
			lblCurrentTitle.gameObject.SetActive( true );
			lblNextTitle.gameObject.SetActive( true );
			
			SetData(data);		
			CancelInvoke();
		}
		
		bg2.transform.localScale = bg1.transform.localScale;
	}


	/// <summary>
	/// 0 means nothing has been shown yet, so the first SetData draws directly.
	/// </summary>
	private int lastStep = 0;
	public void SetData( Proto.Proto51402301 data )
	{
		this.data = data;
		
		// A higher step than last time defers drawing to flop; lastStep is updated first so that
		// the SetData call from flop takes the drawing branch.
		if(lastStep != 0 && data.cur_step > lastStep)
		{
			dotList[dotList.Count-1].spriteName = "dot1";
			lastStep = data.cur_step;	
			InvokeRepeating("flop",0.5f,0.03f);
		}
		else
		{
			lastStep = data.cur_step;	
		
			string name = LanUtil.getValue("108300");
			string str2 = LanUtil.getValue("108302");
			
			// Realms count from 1, since the name list is indexed with cur_realm - 1. After step
			// 10 the next title uses index cur_realm: realm 2 step 10 gives index 2 at step 1. At
			// realm 10 step 10 the next title is left empty.
			lblCurrentTitle.text = String.Format(LanUtil.getValue(110453),name.Split(',')[data.cur_realm -1],data.cur_step);
			
			if(data.cur_realm == 10 && data.cur_step == 10)
				lblNextTitle.text = "";
			else if(data.cur_step == 10)
				lblNextTitle.text = String.Format(LanUtil.getValue("108303"),name.Split(',')[data.cur_realm],1);
			else
				lblNextTitle.text = String.Format(LanUtil.getValue("108303"),name.Split(',')[data.cur_realm - 1],data.cur_step+1);
			
			
			int[] cur = new int[]{ data.total_blood, data.total_defence, data.total_crit, data.total_toughness, data.total_hit, data.total_avoid, data.total_attack
				/*            Blood, Defence, Crit, Toughness, Hit, Avoid, Attack */};
			 
			int[] next = new int[]{ data.cur_blood, data.cur_defence, data.cur_crit, data.cur_toughness, data.cur_hit, data.cur_avoid, data.cur_attack
				/*             Blood, Defence, Crit, Toughness, Hit, Avoid, Attack */};
			
			// Each right-hand value starts from its total. The column at cur_property gets a green
			// +increment, as does every column when next_xianqi is non-zero. For earlier columns
			// outside step 10, only the left total loses the increment, after its text was copied.
			// Example: cur_property 3, step 5, no xianqi — columns 0-2 show total minus increment
			// on the left; column 3 shows total plus increment on the right.
			string[] newNext = new string[7];
			
			for(int i=0;i<newNext.Length;i++)
			{
				newNext[i] = cur[i].ToString();
				
				if(data.cur_property == i || data.next_xianqi != 0)
					newNext[i] += String.Format("[00ff00]+{0}[-]",next[i]);
				else if(data.cur_property > i && data.cur_step != 10)
				{
					cur[i] -= next[i];	
				}
			}
			
			lblCurrent.text = String.Format(str2,cur[0],cur[1],cur[2],cur[3],cur[4],cur[5],cur[6]);
			lblNext.text = String.Format(str2,newNext[0],newNext[1],newNext[2],newNext[3],newNext[4],newNext[5],newNext[6]);
			
			// 设置X的原点
			lblCurrent.transform.localPosition = new Vector3(200 - lblCurrent.printedSize.x/2f,-124,0);
			lblNext.transform.localPosition = new Vector3(800 - lblNext.printedSize.x/2f,-124,0);
			
			// The final stage has no next title, so the right panel gets a fixed text instead of
			// stats.
			if(lblNextTitle.text == "")
			{
				lblNext.text = LanUtil.getValue("108304");	
			}
			
			string str3 = data.need_lvl.ToString();
			if(data.need_lvl > 1000)
				str3 = string.Format(LanUtil.getValue("108305"),data.need_lvl / 1000,data.need_lvl%100);
			
			if(data.need_lvl > data.cur_level)
				lblNeedLvl.text = String.Format("[243024]" + LanUtil.getValue("108306") + "[ff0000]{0}[-][-]",str3);
			else
				lblNeedLvl.text = String.Format("[243024]" + LanUtil.getValue("108306") + "{0}[-]",str3);	
			
			// A zero next_xianqi selects the lingqi cost; otherwise the xianqi cost is shown along
			// with the level requirement. In both cases the needed amount comes first, and the
			// held amount turns red when it falls short.
			if(data.next_xianqi == 0)
			{
				if(data.next_lingqi > data.cur_lingqi)
					lblNeedMoney.text = String.Format("[243024]" +LanUtil.getValue("108307") + "    {0}/[ff0000]{1}[-][-]",data.next_lingqi,data.cur_lingqi);
				else
					lblNeedMoney.text = String.Format("[243024]" +LanUtil.getValue("108307") + "    {0}/{1}[-]",data.next_lingqi,data.cur_lingqi);
				
				lblNeedLvl.gameObject.SetActive(false);	
				icon.spriteName = "ling";
				
				// The button still holds the xianqi text only if the previous draw used the xianqi
				// cost, so switching back loads the realm image once and restores the normal
				// label.
				if( btnUp.getText() == LanUtil.getValue("108308") )
				{
					LoadManager.getInstance().LoadImg(UrlManager.GetImagesPath("flyUp/"+data.cur_realm+".png"),loadImgComplete);
					btnUp.setText( LanUtil.getValue("102633") );
				}
			}
			else
			{
				if(data.next_xianqi > data.cur_xianqi)
					lblNeedMoney.text = String.Format("[044D83]" +LanUtil.getValue("108307") + "    {0}/[ff0000]{1}[-][-]",data.next_xianqi,data.cur_xianqi);
				else
					lblNeedMoney.text = String.Format("[044D83]" +LanUtil.getValue("108307") + "    {0}/{1}[-]",data.next_xianqi,data.cur_xianqi);
				
				lblNeedLvl.gameObject.SetActive(true);	
				icon.spriteName = "xian";	
				
				btnUp.setText(LanUtil.getValue("108308"));
			}
			
			for(int i=0;i<dotList.Count;i++)
			{
				if(i< data.cur_property)
					dotList[i].spriteName = "dot1";
				else
					dotList[i].spriteName = "dot2";
			}
		}
	}


	/// <summary>
	/// flop hides the titles while it runs, so clicks during the animation are ignored.
	/// </summary>
	void onUp(GameObject g)
	{
		if( lblCurrentTitle.gameObject.activeSelf )
		{
			AppFacade.getInstance().SendNotification("sFlyUp");
		}
	}


	/// <summary>
	/// Both link labels share this handler and are told apart by the sender's label; the other link
	/// closes this window before opening the training module.
	/// </summary>
	void onOpen(GameObject g)
	{
		if( g.GetComponent<UILabel>() == lblDesc)
		{
			IntroduceWindow.getInstance(LanUtil.getValue("105606"),-1).show();
		}
		else
		{
			destroy();
			
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Training",0));
		}	
	}


	/// <summary>
	/// The effect load starts only once the texture has arrived, because loadEffectComplete applies
	/// the texture to the effect's two planes.
	/// </summary>
	public void loadImgComplete(LoadParam param)
	{
		texture = param.texture2d;

		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_TPZDC", "effects/mainUI"), loadEffectComplete, null, null, null, 2);
	}


	public void loadEffectComplete(LoadParam param)
	{
		if(effect != null)
			UnityEngine.Object.Destroy(effect);
		
		effect = UnityEngine.Object.Instantiate (param.assetbundle.Load ("GUI_TPZDC",typeof(GameObject))) as GameObject;;

		effect.transform.parent = DataUtils.getMainUIGo.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.Find("plane 1").renderer.material.mainTexture = texture;
		effect.transform.Find("plane 2").renderer.material.mainTexture = texture;
		
		EffectUitl.resetShader(effect.transform);
	}


	/// <summary>
	/// Also unregisters the mediator added in OnStart and destroys the effect, which is parented
	/// under the main UI rather than this window.
	/// </summary>
	public override void destroy()
	{
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("flyUp", "uiatlas"));

		AppFacade.getInstance().RemoveMediator("FlyUpMediator");

		if(effect != null)
			UnityEngine.Object.Destroy(effect);
		
		base.destroy();
	}
}
