/*
 * Builds the window for changing life, which shows current and after-change stats side by side
 * with the level and cultivation requirements and a granted skill. It talks to the rest of the
 * game only through AppFacade notifications. initUI creates every widget, registers
 * ChangeLifeMediator and then sends "sEnterChangeLife". setData fills the widgets from a
 * Proto51402701 message, so it must run after initUI has created the labels. The change button
 * sends "sDoChangeLife", and ShowResult plays an effect and asks for fresh data again when the
 * reply reports success. destroy releases the skill sprites and the atlas, then unregisters the
 * mediator by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;


public class ChangeLifeWindow : Window
{
	private UILabel lbl_current_title;
	private UILabel lbl_next_title;
	private UILabel lbl_middle_title;
	private UILabel lbl_need_level;
	private UILabel lbl_need_behaviour;
	private UILabel lbl_middle_info;
	private UILabel lbl_rule;
	private UILabel lbl_goto_behaviour;
	private UILabel lbl_current_info;
	private UILabel lbl_next_info;
	private UILabel lbl_skill;
	private Button btn_change_life;
	private UIAtlasSimpleBg sprite_skill;
	private UIAtlasSimpleBg sprite_skill_bg;
	private UISprite sprite_arrow;
	private UISprite current_bg;
	private UISprite next_bg;
	private UISprite middle_bg;
	private UISprite all_bg;
	private UISprite bgline1;
	private UISprite bgline2;

	/// <summary>
	/// Stores the last message given to setData; nothing in this class reads it afterward.
	/// </summary>
	private Proto51402701 myData;
	
	protected override void OnStart()
	{
		// Ends the newbie guide before any widget is built.
		AssemblyCSharp.NewBieUtil.GuideOver();

		this.initUI();
	}
	
	private void initUI()
	{
		// The mediator is registered before the "sEnterChangeLife" notification at the end of this
		// method is sent.
		AssemblyCSharp.AppFacade.getInstance().RegisterMediator(new ChangeLifeMediator(this));
		setSize(974, 535); //设置窗体左上角参考点
		
		this.moduleName = LanUtil.getValue(107507);
	
		//右边公告的按钮切换
		GameObject go = new GameObject();
		// The tab strip is parented under content so it follows the window's layout and layer.
		ButtonList buttonList = go.AddComponent<ButtonList>();
		go.name = "ButtonList";
		go.layer =  this.content.layer;
		go.transform.parent = this.content.transform;
		buttonList.gameObject.transform.localPosition = new Vector3(-140,30,0);
		buttonList.setType(6,"ChangeLifeWindow");

		// The two inner panels sit at the same x as current_bg and next_bg, at depth Window+1,
		// which is above those panels and below the labels at +2.
		bgline1 = UICreate.createUISprite(this.content,"defaultBaseboard3",276,-269);//设置背景2
		bgline1.name="bgline1";
		bgline1.SetDimensions(244,294);
		bgline1.depth = (int)EModuleDepth.Window+1;//深度等于1
		bgline1.color = new Color(0.8745098f,0.8745098f,0.8392157f,1);

		bgline2 = UICreate.createUISprite(this.content,"defaultBaseboard3",718,-269);//设置背景2
		bgline2.name="bg";
		bgline2.SetDimensions(244,294);
		bgline2.depth = (int)EModuleDepth.Window+1;//深度等于1
		bgline2.color = new Color(0.8745098f,0.8745098f,0.8392157f,1);

		this.lbl_middle_title = UICreate.createLabel(this.content, LanUtil.getValue(107508), 0, 0,100,30);//"点击此处进行转生的条件"
		this.lbl_middle_title.name = "middle_title";
		this.lbl_middle_title.pivot = UIWidget.Pivot.Center;
		this.lbl_middle_title.transform.localPosition = new Vector3(446,-62.7f);//设置副标题的位置
		this.lbl_middle_title.effectStyle = UILabel.Effect.None;
		this.lbl_middle_title.fontSize=22;
		this.lbl_middle_title.depth = (int)EModuleDepth.Window+2;

		this.lbl_middle_info = UICreate.createLabel(this.content, "label", 0, 0,100,30);//提示信息标题
		this.lbl_middle_info.name = "middle_info";
		this.lbl_middle_info.transform.localPosition = new Vector3(547,-62.7f);//设置副标题的位置
		this.lbl_middle_info.color = new Color(255/255f,247/255f,153/255f,1);//文本颜色
		this.lbl_middle_info.effectStyle = UILabel.Effect.None;
		this.lbl_middle_info.fontSize=22;
		this.lbl_middle_info.depth = (int)EModuleDepth.Window+2;
		
		this.lbl_current_title = UICreate.createLabel(this.content, LanUtil.getValue(107509), 0, 0,100,30);//"当前信息"
		this.lbl_current_title.name = "current_title";
		this.lbl_current_title.pivot = UIWidget.Pivot.Center;
		this.lbl_current_title.transform.localPosition = new Vector3(272,-108);//设置副标题的位置
		this.lbl_current_title.color = new Color(255/255f,247/255f,153/255f,1);//文本颜色
		this.lbl_current_title.effectStyle = UILabel.Effect.None;
		this.lbl_current_title.fontSize=22;
		
		this.lbl_next_title = UICreate.createLabel(this.content, LanUtil.getValue(107510), 0, 0,100,30);//"转生后信息"
		this.lbl_next_title.name = "next_title";
		this.lbl_next_title.pivot = UIWidget.Pivot.Center;
		this.lbl_next_title.transform.localPosition = new Vector3(715.7f,-108);//设置副标题的位置
		this.lbl_next_title.color = new Color(255/255f,247/255f,153/255f,1);//文本颜色
		this.lbl_next_title.effectStyle = UILabel.Effect.None;
		this.lbl_next_title.fontSize=22;

		this.lbl_need_level = UICreate.createLabel(this.content, "", 0, 0,100,30);//"九级/40级"
		this.lbl_need_level.name = "need_level";
		this.lbl_need_level.transform.localPosition = new Vector3(419.2f,-459);//设置副标题的位置

		this.lbl_need_level.effectStyle = UILabel.Effect.None;

		this.lbl_need_behaviour = UICreate.createLabel(this.content, "" , 0, 0,100,30);//"20000/30000"
		this.lbl_need_behaviour.name = "need_behaviour";
		this.lbl_need_behaviour.transform.localPosition = new Vector3(419.2f,-488.9f);//设置副标题的位置

		this.lbl_need_behaviour.effectStyle = UILabel.Effect.None;

		// The creation coordinates are overwritten two lines below by localPosition. Clicks are
		// routed to OnClickHandler.
		this.btn_change_life = UICreate.createButton(this.content, LanUtil.getValue(107501), 487, -500,140,60,22);//"转生"
		this.btn_change_life.name = "change_life_btn";
		this.btn_change_life.transform.localPosition = new Vector3(497f, -390);//设置副标题的位置
		this.btn_change_life.onClick = this.OnClickHandler;
		this.btn_change_life.effectStyle(UILabel.Effect.None, new Color(0f,0f,0f,0f));
		this.btn_change_life.setDepth((int)EModuleDepth.Window+1);//深度等于1

		this.lbl_current_info = UICreate.createLabel(this.content, "", 0, 0,100,30);//"转生第一级\n法术伤害提升5%\n-法力恢复提升5%；"
		this.lbl_current_info.name = "current_info";
		this.lbl_current_info.pivot = UIWidget.Pivot.Center;
		this.lbl_current_info.transform.localPosition = new Vector3(271.48f,-239);//设置副标题的位置
		this.lbl_current_info.spacingY = 6;
		this.lbl_current_info.effectStyle = UILabel.Effect.None;
		this.lbl_current_info.alignment = NGUIText.Alignment.Left;
		this.lbl_current_info.depth = (int)EModuleDepth.Window+2;
		
		this.lbl_next_info = UICreate.createLabel(this.content, "", 0, 0,100,30);//"转生第二级\n法术伤害提升10%\n-法力恢复提升10%；"
		this.lbl_next_info.name = "next_info";
		this.lbl_next_info.pivot = UIWidget.Pivot.Center;
		this.lbl_next_info.transform.localPosition = new Vector3(716,-239);//设置副标题的位置
		this.lbl_next_info.spacingY = 6;
		this.lbl_next_info.effectStyle = UILabel.Effect.None;
		this.lbl_next_info.alignment = NGUIText.Alignment.Left;
		this.lbl_next_info.depth = (int)EModuleDepth.Window+2;
		
		

		this.lbl_skill = UICreate.createLabel(this.content, LanUtil.getValue(107511), 0, 0,100,30);//"赠送技能"
		this.lbl_skill.name = "skill";
		this.lbl_skill.pivot = UIWidget.Pivot.Left;
		this.lbl_skill.transform.localPosition = new Vector3(623.91f,-373);//设置副标题的位置
		this.lbl_skill.color = new Color(255/255f,247/255f,153/255f,1);//文本颜色
		this.lbl_skill.effectStyle = UILabel.Effect.None;
		this.lbl_skill.depth = (int)EModuleDepth.Window+2;

		this.middle_bg = UICreate.createUISprite(this.content, "titleBg2", 468,-62.7f);//中间的标题背景
		this.middle_bg.name="middle_bg";
		this.middle_bg.SetDimensions(407 ,36);
		this.middle_bg.depth = (int)EModuleDepth.Window+1;

		this.all_bg = UICreate.createUISprite(this.content, "defaultBaseboard2", 499.3f, -276.5f);//设置背景2
		this.all_bg.name = "all_bg";
		this.all_bg.SetDimensions(938, 476);
		// Depth layering: all_bg, current_bg and next_bg are at +0; panels, arrow, title bar and
		// button at +1; labels and the skill frame at +2; the skill icon at +3, so the icon draws
		// over its frame.
		this.all_bg.depth = (int)EModuleDepth.Window+0;
			
		// The icon starts with a fixed atlas entry. setData replaces its Url with the real skill
		// id, or hides it.
		this.sprite_skill = UICreate.createUIAtlasSimpleBg(this.content, UrlManager.ModuleAtlasPath("skill", "411100004", "uiatlas"), 754, -376,65,65);
		this.sprite_skill.depth = (int)EModuleDepth.Window+3;
		this.sprite_skill_bg = UICreate.createUIAtlasSimpleBg(this.content, UrlManager.ModuleAtlasPath("skill", "itemBg","uiatlas"),754,-376,75,75);
		this.sprite_skill_bg.depth = (int)EModuleDepth.Window+2;
		//点击事件
		BoxCollider sprite_skill_Collider = this.sprite_skill.gameObject.AddComponent<BoxCollider>();
		// The collider takes the sprite's size at creation time and is not resized later.
		sprite_skill_Collider.size = new Vector3(this.sprite_skill.width, this.sprite_skill.height);
		//赠送技能的点击事件
		sprite_skill_Collider.gameObject.AddComponent<UIEventListener>().onClick = delegate(GameObject clicked)
		{
			// Opens the skill window; setData writes the skill fields on the shared
			// SkillVO.Instance.
			ChangeLifeSkillWindow.Instance.show();
		};
				
		//转生赠送技能的箭头
		this.sprite_arrow= UICreate.createUISprite(this.content,"rightArrow",499f,-248f);
		this.sprite_arrow.SetDimensions(121, 68);
		this.sprite_arrow.type = UISprite.Type.Sliced;
		this.sprite_arrow.depth = (int)EModuleDepth.Window+1;//深度等于1
		
		//转生前的背景
		this.current_bg = UICreate.createUISprite(this.content,"defaultBaseboard1",276,-260);
		this.current_bg.SetDimensions(277 ,351);
		this.current_bg.type = UISprite.Type.Sliced;
		this.current_bg.depth = (int)EModuleDepth.Window+0;

		//转生后的背景
		this.next_bg = UICreate.createUISprite(this.content,"defaultBaseboard1",718,-260);
		this.next_bg.SetDimensions(277 ,351);
		this.next_bg.type = UISprite.Type.Sliced;
		this.next_bg.depth = (int)EModuleDepth.Window+0;

		
		this.lbl_rule = UICreate.createLabel(this.content, LanUtil.getValue(107512), 0, 0,100,30);//"转生条件说明"
		this.lbl_rule.name = "rule";
		this.lbl_rule.pivot = UIWidget.Pivot.Center;
		this.lbl_rule.transform.localPosition = new Vector3(100,-492f);//设置副标题的位置
		this.lbl_rule.color =new Color32(254,246,152,255);//文本颜色 
		this.lbl_rule.effectStyle = UILabel.Effect.Outline;
		this.lbl_rule.effectColor = new Color32(12,36,60,255);
		
		//点击事件
		BoxCollider lbl_rule_Collider = this.lbl_rule.gameObject.AddComponent<BoxCollider>();
		// The collider is sized from the label's width and height as they stand right after
		// creation.
		lbl_rule_Collider.size = new Vector3(this.lbl_rule.width, this.lbl_rule.height);
		lbl_rule_Collider.gameObject.AddComponent<UIEventListener>().onClick = delegate(GameObject clicked)
		{
			// Shows a fixed tips panel built from two localized strings, at size 550 by 450 with
			// font size 18.
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(107502),LanUtil.getValue(107513),550,450,18);
		};
		
		
		this.lbl_goto_behaviour = UICreate.createLabel(this.content, LanUtil.getValue(107514), 0, 0,100,30);//"兑换修为"
		this.lbl_goto_behaviour.name = "goto_behaviour";
		this.lbl_goto_behaviour.pivot = UIWidget.Pivot.Center;
		this.lbl_goto_behaviour.transform.localPosition = new Vector3(900,-492f);//设置副标题的位置
		this.lbl_goto_behaviour.effectStyle = UILabel.Effect.Outline;
		this.lbl_goto_behaviour.color =new Color32(254,246,152,255);//文本颜色 
		this.lbl_goto_behaviour.effectColor = new Color32(12,36,60,255);
		
		//点击事件
		BoxCollider lbl_goto_behaviour_Collider = this.lbl_goto_behaviour.gameObject.AddComponent<BoxCollider>();
		lbl_goto_behaviour_Collider.size = new Vector3(this.lbl_goto_behaviour.width, this.lbl_goto_behaviour.height);
		lbl_goto_behaviour_Collider.gameObject.AddComponent<UIEventListener>().onClick = delegate(GameObject clicked)
		{
			ExchangeBehaviourWindow.Instance.show();
		};
		
		// This is sent last, so every label that setData writes already exists.
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sEnterChangeLife");
	}
	
	/// <summary>
	/// 设置界面
	/// </summary>
	/// <param name="data">转生升级信息.转生技能信息</param>
	public void setData(Proto51402701 data)
	{
		//重要参数存起来
		this.myData = data;
		// The "as" cast gives null if the config entry is not a dictionary.
		Dictionary<string,object> skillDic = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string,object>;

		//技能变量,SkillVO读取变量的地方
		SkillVO.Instance.ID = data.skill_id;
		// Skill fields are read by dotted paths under the skill id, e.g. id 5 gives
		// "5.detail.0.effect.0.value".
		string value = JsonUtil.getString(skillDic, data.skill_id+".detail.0.effect.0.value");
		string percent = JsonUtil.getString(skillDic, data.skill_id + ".detail.0.effect.0.percent");
			// Appends a percent sign to the raw number, e.g. "5" becomes "5%", before it goes into
			// the reMark template.
			percent += "%";
		SkillVO.Instance.Name = JsonUtil.getString(skillDic, data.skill_id+".name");
		SkillVO.Instance.My = JsonUtil.getString(skillDic, data.skill_id+".cool");
		string nextEffect;
		string currentEffect;
		
			SkillVO.Instance.Level = data.skill_lvl.ToString();
	
		
		SkillVO.Instance.Magic = JsonUtil.getString(skillDic, data.skill_id+".magic");
		
		// When skill_id is 0, Detail is not rewritten and keeps whatever an earlier call left on
		// the shared SkillVO.
		if(data.skill_id != 0)
		SkillVO.Instance.Detail = string.Format(JsonUtil.getString(skillDic, data.skill_id+".reMark"),percent,value);

		//设置修为不足信息
		if(data.cultivation <= data.cur_cultivation)
		{
			this.lbl_need_behaviour.text = string.Format(LanUtil.getValue(107517),data.cultivation,data.cur_cultivation);
		}
		else{
			this.lbl_need_behaviour.text = string.Format(LanUtil.getValue(107518),data.cultivation,data.cur_cultivation);
		}
		
		//设置等级不足信息
		if(data.round >= 1){
			if(data.level >= data.need_lvl){
				this.lbl_need_level.text = string.Format(LanUtil.getValue(107536),data.round,data.need_lvl);
			}else{
				this.lbl_need_level.text = string.Format(LanUtil.getValue(107537),data.round,data.need_lvl);
			}

		}else{
			if(data.level >= data.need_lvl){
				this.lbl_need_level.text = string.Format(LanUtil.getValue(107515),data.need_lvl);
			}else{
				this.lbl_need_level.text = string.Format(LanUtil.getValue(107516),data.need_lvl);

			}
		}

		//如果是超过二转界面标准,按钮调整
		if(data.level == 90 && data.round == 11){
			this.lbl_need_behaviour.gameObject.SetActive(false);
			this.lbl_need_level.text = LanUtil.getValue(110236);
		}

		//设置下一等级的属性信息
		nextEffect = LanUtil.getValue(107519);
		currentEffect = LanUtil.getValue(107520);

		//下一等级增加的属性值 
		this.lbl_next_info.text = string.Format(currentEffect,
			"+("+data.cur_attack_low,
			data.cur_attack+")",
			"+("+data.cur_defence_low,
			data.cur_defence+")",
			"+"+(data.cur_crit),
			"+"+data.cur_toughness,
			"+"+data.cur_hit,
			"+"+data.cur_avoid,
			"+"+data.cur_magic,
			"+"+data.cur_health);
		
		//设置当前等级的属性信息
		this.lbl_current_info.text = string.Format(nextEffect,
			data.total_attack_low,data.total_attack,data.total_defence_low,
			data.total_defence,
			data.total_crit,
			data.total_toughness,
			data.total_hit,
			data.total_avoid,
			data.total_magic,
			data.total_health);
		
		// Formats the round number as plain text.
		this.lbl_middle_info.text = string.Format("{0}",data.round);//设置中间段落的标题信息

		
		// Checks the id just copied from data.skill_id. When it is 0, the icon and frame are
		// hidden and the label switches text; otherwise both are reactivated and the icon is
		// pointed at that skill's atlas entry.
		if(SkillVO.Instance.ID ==0)
		{
			this.sprite_skill.gameObject.SetActive(false);
			this.lbl_skill.text = LanUtil.getValue(110237);
			this.sprite_skill_bg.gameObject.SetActive(false);
		}else{
			this.sprite_skill.gameObject.SetActive(true);
			this.lbl_skill.text = LanUtil.getValue(107511);
			this.sprite_skill.Url = UrlManager.ModuleAtlasPath("skill", data.skill_id+"", "uiatlas");
			this.sprite_skill_bg.gameObject.SetActive(true);
		}

	}
	
	/// <summary>
	/// 转生成功,展示播放效果时间
	/// </summary>
	/// <param name="data"></param>
	public void ShowResult(Proto51402702 data)
	{
		//播放特效
		if(data.flag == 1)
		{
			UICreate.createEffect( this.content ,UrlManager.ModelPath("GUI_zhuanSheng_chenggongZITI","effects"),
				495f, -184f, -127f, null);
			// Asks for the window's data again after a successful change, in the same way initUI
			// does.
			AssemblyCSharp.AppFacade.getInstance().SendNotification("sEnterChangeLife");
			// Unity's Invoke finds the method by its name string, so renaming check would silently
			// stop this call.
			this.Invoke("check", 0.5f);
		}
	}

	private void check(){
		// Requests the skill list only when the player's lvl equals exactly 1040.
		if(PlayerData.getInstance().data.lvl == 1040)
			AssemblyCSharp.AppFacade.getInstance().SendNotification("sSkillList");
	}
	
	
	/// <summary>
	/// 转生按钮的点击事件.
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickHandler(GameObject go)
	{
		// Sends the request only and changes no local state; the outcome comes back through
		// ShowResult.
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sDoChangeLife");
	}
	/// <summary>
	/// 删除窗口
	/// </summary>
	public override void destroy()
	{
		// Both sprites are null-checked because destroy may run before initUI has created them.
		if(this.sprite_skill != null)
		{
			this.sprite_skill.Clean();
		}
		if(this.sprite_skill_bg!= null)
		{
			this.sprite_skill_bg.Clean();
		}
		// Releases the skill atlas resource loaded for the icons.
		AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("skill","uiatlas"));

		base.destroy();
		// The mediator is removed by its name string, which has to match the name it was
		// registered under in initUI.
		AssemblyCSharp.AppFacade.getInstance().RemoveMediator("ChangeLifeMediator");

	}
}
