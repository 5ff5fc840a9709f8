/*
 * Panel that describes one pet skill inside FlauntWindow, reading its name, quality colour and
 * remark text from MountEvolutionConfig.getSkillConfig by skill_id. Labels and buttons are created
 * in initComponet from Start, and setDatas calls made before then are stored and replayed. Once
 * filled, the panel measures the description, reports the height to FlauntWindow.setBGsize, and
 * disables pet interaction until FlauntWindow.destroy re-enables it. For skill-button entries it
 * adds btnFengYin and btnForget, which send sDeleteSkill with action 1 or 0.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;
public class PetSkillIntro: BasePanel
{
	public bool isCreate = false;
	private bool isWaiting = false;
	private object tempData = null;
	private UILabel itemNameText;
	private UILabel itemDesText;
	GameObject go;
	Button btn;
	Button eatBtn;
	private int thisID;
	private Dictionary<string,object> petSkillData;
	public int maxLvl = 0;
	/// <summary>
	/// Stays negative as the lowest y used by the content; getHeight and setBGsize use its absolute
	/// value.
	/// </summary>
	public int containMAXHeight = -90;
	private FlauntWindow flawin;

	private FlauntVO skillVo;

	private Button btnFengYin;
	private Button btnForget;

	void Start () 
	{
		initComponet();
	}

	public void initComponet()
	{
		petSkillData = MountEvolutionConfig.getSkillConfig();
		itemNameText = UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		itemNameText.pivot = UIWidget.Pivot.Center;
		// x 175 is half of FlauntWindow's default width 350, so the centre-pivoted name sits in
		// the middle of the panel.
		itemNameText.transform.localPosition = new Vector3(22+153,-22-0-0.5f,0);
		
		itemDesText = UICreate.createBlackLabel(this.gameObject,LanUtil.getValue("105505"),0,0,100,30,20);
		itemDesText.pivot = UIWidget.Pivot.TopLeft;
		itemDesText.transform.localPosition = new Vector3(22,-44-2-20,0);
		// ResizeHeight lets the 320-wide description grow downward; its final height drives
		// containMAXHeight.
		itemDesText.overflowMethod = UILabel.Overflow.ResizeHeight;
		itemDesText.SetDimensions(320,65);
		btn = UICreate.createButton(this.gameObject,LanUtil.getValue("101739"),70,-224, 86, 52,24);
		btn.name = "flaunt";
		btn.onClick = onClick;
		btn.gameObject.SetActive(false);
		
		eatBtn = UICreate.createButton(this.gameObject,LanUtil.getValue("105493"),170, -224, 86, 52,24);
		eatBtn.name = "flaunt";
		eatBtn.onClick = onEatClick;
		eatBtn.gameObject.SetActive(false);
		isCreate = true;
		if(isWaiting)
		{
			isWaiting = false;
			setDatas(tempData,flawin);
		}
	}
	
	private void onEatClick(GameObject go)
	{
		// Hides the pet window found at Panel/cutePet and keeps it in EatUtil.petWindow before
		// EatWindow is opened.
		EatUtil.petWindow = GameObject.Find("Panel/cutePet");
		if(EatUtil.petWindow!=null){
			EatUtil.petWindow.SetActive(false);
		}
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("EatWindow",0,0,null));
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flaunt",-1,0,null));
	}

	
	private void onClick(GameObject go)
	{
		// Both branches build the same PetSkillFuseVO from the current pet and the skill's slot,
		// with targetIndex -1. petskillvo.type 1 sends it as sAddPetSkillList, and any other type
		// as sAddPetSkillPack.
		PetSkillFuseVO s;

		if (skillVo.petskillvo.type == 1)
		{
			s = new PetSkillFuseVO();
			s.petId = MountAndPetDataCenter.currentSelectPet;
			s.targetIndex = -1;
			s.fromIndex = skillVo.petskillvo.petskillInfo.skill_index;
			AppFacade.getInstance().SendNotification("sAddPetSkillList", s);
		}
		else 
		{
			s = new PetSkillFuseVO();
			s.petId = MountAndPetDataCenter.currentSelectPet;
			s.targetIndex = -1;
			s.fromIndex = skillVo.petskillvo.petskillInfo.skill_index;
			AppFacade.getInstance().SendNotification("sAddPetSkillPack", s);
		}
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("flaunt",-1,0,null));
	}

	public void setDatas(object data,FlauntWindow fw)
	{
		this.depth = 100;
		// A null entry closes the whole window instead of leaving an empty panel.
		if(data == null)
		{
			fw.destroy();
			return;
		}
		tempData = data;
		flawin = fw;
		// Before initComponet has run, the entry and window are kept in tempData and flawin and
		// replayed from there.
		if(!isCreate)
		{
			isWaiting = true;
		}
		else
		{
			tempData = null;
			skillVo = data as FlauntVO;
			// A skill entry without petskillInfo also closes the window.
			if(skillVo.petskillvo.petskillInfo == null)
			{
				fw.destroy();
				return;
			}
			
			// The colour prefix is chosen by quality: skillQuality 3 reads key skillColor.2, and
			// that string is prepended to the name.
			string color = JsonUtil.getString(petSkillData,"skillColor."+(JsonUtil.getInt(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".skillQuality")-1));
			
			// maxLvl is the number of entries in the skill's use_lvl list.
			maxLvl =( JsonUtil.getMiniObject(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".use_lvl")as List<object>).Count;
			
			
			itemNameText.text = color + JsonUtil.getString(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".name");
			
			List<object> value = ( JsonUtil.getMiniObject(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".value") as List<object>);
			List<object> value2 = ( JsonUtil.getMiniObject(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".value2")as List<object>);
			
			string remark;
			// remark is a format string. It gets value[0] alone, or value[0] and value2[0] when
			// value2 has entries, so value must hold at least one element.
			if(value2.Count > 0)
			{
				remark = string.Format(JsonUtil.getString(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".remark"), value[0], value2[0]);
			}
			else
			{
				remark = string.Format(JsonUtil.getString(petSkillData,skillVo.petskillvo.petskillInfo.skill_id+".remark"), value[0]);
			}
			
			
			itemDesText.text =LanUtil.getValue("105508")+remark ;
			// Content height is the label height plus its top at -66, plus 55 pixels of margin for
			// the buttons. A 65-high description gives -65-66-55 = -186, so setBGsize receives
			// 186.
			containMAXHeight = (int)(-itemDesText.height + itemDesText.transform.localPosition.y - 20 - 35);
			fw.setBGsize(DataUtils.absInt(containMAXHeight));
			// flawin is cleared once used; the button callbacks capture fw instead.
			flawin = null;
			if(PetInfomations.instance != null)
				PetInfomations.instance.SetPetEnable(false);
			if(PetProtect.instance != null)
				PetProtect.instance.SetPetEnable(false);

			if(skillVo.isSkillBtn)
			{
				if(PetSkillPanel.instance != null)
					PetSkillPanel.instance.SetEffect(false);

				// Each button is created only once per panel, 20 pixels above the content bottom;
				// with containMAXHeight -186 they sit at y -166.
				if(btnFengYin == null)
				{
					btnFengYin = UICreate.createButton(this.gameObject, "封印", 110, containMAXHeight + 20, 83, 51, 24);
					btnFengYin.onClick = (go)=>
					{
						// The bag lookup happens on click, before the confirmation appears. If
						// vo.counts is zero and the skillPetBook entry in
						// NoMoreTipsWindow.tipsDic2 is not true, a purchase popup must be
						// confirmed before DeleteSkill runs. Otherwise DeleteSkill runs right
						// after the MyAlert confirmation.
						ToolVO vo=PackListUtil.getInstance().getVoInBag("200001020");
						
						string txt = "消耗封印真经来封印该技能获得技能书吗？";
						
						MyAlert.getInstance().showWindow(txt,delegate() {
							
							if(vo.counts==0)
							{
								
								bool copperPopupCheck = true;
								
								
								if(NoMoreTipsWindow.tipsDic2.TryGetValue("skillPetBook",out copperPopupCheck)&&copperPopupCheck)
								{
									DeleteSkill(fw);
								}else{
									NoMoreTipsWindow.boxShow = true;
									// 道具弹窗确认框
									NoMoreTipsWindow.showPopup("skillPetBook","是否使用30元宝购买道具？",delegate() {
										DeleteSkill(fw);
									},null,LanUtil.getValue(100205),"");
									
								}
							}else{
								DeleteSkill(fw);
							}
						},"",null,0,false,24,400,250);
						// The window is closed as soon as the alert opens; the confirm delegate
						// runs later, when the alert is answered.
						fw.destroy();
					};
				}

				if(btnForget == null)
				{
					btnForget = UICreate.createButton(this.gameObject, "遗忘", 247, containMAXHeight + 20, 83, 51, 24);
					btnForget.onClick = (go)=>
					{
						string txt = "确定遗忘该技能吗？";
						MyAlert.getInstance().showWindow(txt,delegate() {
							// This button sends action 0, while DeleteSkill sends action 1. Both
							// take beast_id from MountAndPetDataCenter.currentVO.
							Proto11400509 proto = new Proto11400509();
							proto.action = 0;
							proto.beast_id = MountAndPetDataCenter.currentVO.petID;
							proto.skill_id = (this.skillVo as PetSkillVO).skillId;
							AppFacade.getInstance().SendNotification("sDeleteSkill", proto);
						},"",null,0,false,24,400,250);
						fw.destroy();
					};
				}

			}
		}
	}

	/// <summary>
	/// Expects skillVo to be a PetSkillVO so that its skillId can be read.
	/// </summary>
	public void DeleteSkill(FlauntWindow fw)
	{
		Proto11400509 proto = new Proto11400509();
		proto.action = 1;
		proto.beast_id = MountAndPetDataCenter.currentVO.petID;
		proto.skill_id = (this.skillVo as PetSkillVO).skillId;
		AppFacade.getInstance().SendNotification("sDeleteSkill", proto);
	}
	/// <summary>
	/// Reports the content height as a positive number, for example 186 for containMAXHeight -186.
	/// </summary>
	public override int getHeight()
	{
		return DataUtils.absInt(containMAXHeight);
	}
}
