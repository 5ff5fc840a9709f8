/*
 * Builds a skill bar of five SkillItem icons, one base-attack slot and four active slots on an
 * arc, and routes clicks on them to GlobalVar.fight.useSkill after movement, MP, cooldown and
 * attack-throttle checks. setSkillData fills the four active slots from a saved list and the
 * player's career skill list, while SkillCool, SetSkillIsAttacking and UpdateMp change icon state
 * as the fight runs. The AllSkill field is shared scratch state: ResetSkillData clears and refills
 * it on each call, so any list it returned earlier changes with it. The newbie-guide methods put a
 * highlight effect on one icon, wait for the panel's slide-in tween to end, and run a stored
 * callback when the guide is done. The latest instance is kept in a static field for getInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace AssemblyCSharp
{
	public class SkillIconPanel:EventDispatcher
	{
		public GameObject content;

		/// <summary>
		/// Panel's resting position as last given to setLocation; showEverything tweens back to it
		/// and ShowNewbie waits until the x coordinate reaches px.
		/// </summary>
		private int px;
		private int py;
		private int pz;

		private static SkillIconPanel instance;

		/// <summary>
		/// Slot 0 holds the base skill and slots 1 to 4 hold active skills; several loops below
		/// index them by those fixed numbers.
		/// </summary>
		private SkillItem[] skill = new SkillItem[5];

        private UIAtlasSimpleBg wingSkill;
        private GameObject wingSkillEffect;
        public VoidCallback callBack;
        private UIEffect skillEffect;

        /// <summary>
        /// Career skill IDs, refilled by SetAllSkill; setSkillData removes from it the IDs that are
        /// already slotted.
        /// </summary>
        private List<int> AllSkill = new List<int>();

        public bool isSilence = false;

		public SkillIconPanel (GameObject parent)
		{
			content = UICreate.createGameObject (parent, 0, 0, 0);
			content.name = "SkillIconPanel";

            // Active slots go on a circle of radius 140 around the base icon, starting at 195
            // degrees and stepping 38 degrees down, so slots 1 to 4 sit at 195, 157, 119 and 81
            // degrees.
            int angle = 195;
			for(int i = 0; i < skill.Length; i++)
			{
                skill[i] = UICreate.create<SkillItem>(content, 0, 0, -10);
                skill[i].isScale = true;
                skill[i].index = i;
                if (i == 0)
                {
                    skill[i].skillID = PlayerData.getInstance().baseSkill;
                    skill[i].onClick = OnBaseSkillClick;
                    ScreenLongPress press = skill[i].gameObject.AddComponent<ScreenLongPress>();
                    skill[i].skillBgName = "baseSkillBg";
                    skill[i].SettopEffectSize(90, 90);
                    press.time = 0.3f;
                }
                else
                {
                    skill[i].skillBgName = "activeSkillBg";
                    skill[i].skillSize = 65;
                    skill[i].SettopEffectSize(78, 78);
                    // Converts degrees to radians; slot 1 at 195 degrees lands near (-135.2,
                    // -36.2) and slot 4 at 81 degrees near (21.9, 138.3).
                    float angle1 = 0.0174532924f * angle;
                    skill[i].transform.localPosition = new Vector3(Mathf.Cos(angle1) * 140, Mathf.Sin(angle1) * 140, -10);
                    skill[i].onClick = OnActiveSkillClick;
                    angle -= 38;
                }
			}
			instance = this;
		}

        void OnActiveSkillClick(GameObject go)
        {
            // Active skills can't be cast while jumping or swimming; the click is dropped with no
            // message.
            if (GlobalVar.player.isJumping || GlobalVar.player.isSwim)
                return;
            SkillItem item = go.GetComponent<SkillItem>();
            // Rebuilds AllSkill from the career list; its order gives the index used below to look
            // up a locked skill's opening level.
            List<int> skillList = ResetSkillData();
            if (item != null && item.canUse)
            {
                // A gray usable icon only shows an alert; in this file Gray is set by UpdateMp
                // when the skill costs more MP than the player has.
                if (item.Gray)
                    OperateAlert.getInstance().show(LanUtil.getValue("101730"));
                else if (!item.IsAttacking)
                {
					// Any newbie highlight is cleared before the throttle check, so the click ends
					// the guide step even if the cast is then refused.
					NewbieOver(null);
					// Clicks within FightControl.STOP_INTERVAL seconds of FightControl.attackTime
					// are dropped; real time is used, so time scaling does not change the
					// interval.
					if ( Time.realtimeSinceStartup - FightControl.attackTime < FightControl.STOP_INTERVAL ) {
						return;
					}
                    GlobalVar.fight.useSkill(item.skillID);
                }
            }
            else if (item != null && !item.canUse)
            {
                // For a locked skill the alert names the level in SkillConst.SKILL_OPEN_LEVEL at
                // the skill's position in the career list, e.g. the third career skill uses entry
                // 2.
                if (item.Gray)
                {
                    int index = GetSkillIndex(skillList, item.skillID);
                    OperateAlert.getInstance().show(string.Format(LanUtil.getValue(110577), SkillConst.SKILL_OPEN_LEVEL[index]));
                }
            }
        }

        /// <summary>
        /// Returns the first position of id in list, or 0 when it is absent, so an unknown skill
        /// reports the first opening level.
        /// </summary>
        int GetSkillIndex(List<int> list, int id)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (id == list[i])
                    return i;
            }
            return 0;
        }

        void OnBaseSkillClick(GameObject go)
        {
            // The base skill skips the jump, swim, MP and throttle checks of active skills; only
            // canUse is tested.
            if (!go.GetComponent<SkillItem>().canUse)
                return;
            GlobalVar.fight.useSkill(skill[0].skillID);
          NewbieOver(null);
        }

		/// <summary>
		/// Only active slots 1 to 4 receive a cooldown, read from the skill config key
		/// "&lt;skillID&gt;.cool"; the loop stops at the first slot holding that ID.
		/// </summary>
		public void SkillCool (int skillID)
		{
			for (int i = 1; i <= 4; i++) {
				float cool = 0.1f;
				if (skillID == skill [i].skillID) {
					cool = JsonUtil.getFloat (SkillConfig.getConfig (), skillID + ".cool");
					skill [i].SetCDTime (cool);
					break;
				}
			}
			
		   // Runs even when no active slot holds the skill, so casting the base skill also marks
		   // the other slots as attacking.
		   SetSkillIsAttacking(skillID, true);
		}

	   /// <summary>
	   /// Sets IsAttacking on every occupied slot except the one holding skillID, the base slot
	   /// included; slots with an ID of 0 or below are left alone.
	   /// </summary>
	   public void SetSkillIsAttacking(int skillID, bool isAttacking)
	   {
			for(int i = 0; i <= 4; i++) {
				if (skill [i].skillID != skillID && skill [i].skillID > 0) {
					skill[i].IsAttacking = isAttacking;
				}
			}
	   }

		public void UpdateMp (bool isHasMp, int curMp)
	   {
			SkillListVO data;
			for (int i = 0; i < skill.Length; i++)
			{
				if (skill[i].skillID > 0)
				{
					// With isHasMp every occupied icon is ungrayed; otherwise an icon grays when
					// its cost in SkillDataCenter exceeds curMp, e.g. cost 30 with curMp 20 grays
					// it. Skills missing from SkillDataCenter keep their current Gray state.
					if (isHasMp)
						skill[i].Gray = false;
					else if (SkillDataCenter.skillData.TryGetValue(skill[i].skillID, out data))
					{
						skill[i].Gray = data.mp > curMp;
					}
				}
			}
	   }

        /// <summary>
        /// skillList needs entries at indexes 1 to 4, and the filled-in IDs are written back into
        /// it. Saved IDs are placed first, then each unplaced career skill goes into the next empty
        /// slot in order; e.g. career list [a,b,c,d] and skillList [x,a,0,0,0] give slots 1 to 4 a,
        /// b, c, d, with b, c and d set with the second argument true.
        /// </summary>
        public void setSkillData(List<int> skillList)
        {
            AllSkill = ResetSkillData();
            for (int i = 1; i < skill.Length; i++)
            {
                if(skillList[i] != 0)
                    skill[i].SetSkillID(skillList[i], false);
            }
            for (int i = 1; i < skill.Length; i ++)
            {
                if (AllSkill.Contains(skillList[i]))
                    AllSkill.Remove(skillList[i]);
            }
            // j moves only when an empty slot is filled, so the loop ends once every unplaced
            // career skill has a slot.
            for (int i = 1, j = 0; j < AllSkill.Count; i ++)
            {
                if (skillList[i] == 0)
                {
                    skillList[i] = AllSkill[j];
                    j++;
                    skill[i].SetSkillID(skillList[i], true);
                }
            }
        }

        /// <summary>
        /// Careers 1 to 3 map to their SkillConst arrays and return AllSkill itself; any other
        /// career returns a new empty list and leaves AllSkill unchanged.
        /// </summary>
        private List<int> ResetSkillData()
        {
            List<int> skillList = new List<int>();
            switch (PlayerData.getInstance().data.career)
            {
                case 1:
                    skillList = SetAllSkill(SkillConst.SKILL_CAREER_1);
                    break;
                case 2:
                    skillList = SetAllSkill(SkillConst.SKILL_CAREER_2);
                    break;
                case 3:
                    skillList = SetAllSkill(SkillConst.SKILL_CAREER_3);
                    break;
            }
            return skillList;
        }

        /// <summary>
        /// The parameter hides the skill field; the given IDs are copied into AllSkill after it is
        /// cleared.
        /// </summary>
        private List<int> SetAllSkill(int[] skill)
        {
            AllSkill.Clear();
            for (int i = 0; i < skill.Length; i++)
            {
                AllSkill.Add(skill[i]);
            }
            return AllSkill;
        }

        public static SkillIconPanel getInstance()
		{
			return instance;
		}

		/// <summary>
		/// The position is also stored in px, py and pz, which showEverything and the newbie wait
		/// read, so this should run before them.
		/// </summary>
		public void setLocation (int x,int y,int z=0)
		{
			px = x;
			py = y;
			pz = z;
			content.gameObject.transform.localPosition = new Vector3 (x, y, z);
		}

		public void setVisible (bool isVisible)
		{
			content.gameObject.SetActive (isVisible);
		}
        
		/// <summary>
		/// Showing tweens back to the setLocation point and hiding tweens 300 right and 250 down;
		/// the "hideMiniChat" notification gets 1 on show and 2 on hide.
		/// </summary>
		public void showEverything(bool isShow)
			{
			
			if(isShow){
				AppFacade.getInstance().SendNotification("hideMiniChat",1); 
				iTween.MoveTo(content.gameObject,iTween.Hash("position",new Vector3(px,py,pz),"time",MainWinUtil.flashShowTime,"islocal",true,"oncomplete","SwithOutEnd"));
			}else{
				AppFacade.getInstance().SendNotification("hideMiniChat",2); 
				iTween.MoveTo(content.gameObject,iTween.Hash("position",new Vector3(px+300,py-250,pz),"time",MainWinUtil.flashHideTime,"islocal",true,"oncomplete","SwithOutEnd"));
			}
		}

        /// <summary>
        /// Acts only while no wing icon exists, so repeat calls during the display are ignored; the
        /// icon and its effect both sit at (-250, -15).
        /// </summary>
        internal void OnWingSkill(int id)
        {
            if(wingSkill == null)
            {
                wingSkill = UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("skill", id + "", "uiatlas"), -250, -15, 60, 60, 0);
                wingSkill.setDepth(2);

                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_skill", "effects/wingEffect"), loadEffectComplete, null, null, null, 2);
            }
        }
        private void loadEffectComplete(LoadParam param)
        {
            // Any earlier effect instance is destroyed before a new one is instantiated, so two
            // never stack.
            if (wingSkillEffect != null)
            {
                UnityEngine.Object.Destroy(wingSkillEffect);
                wingSkillEffect = null;
            }

            wingSkillEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_xianYu_skill", typeof(GameObject))) as GameObject;

            wingSkillEffect.name = "wingSkillEffect";
            wingSkillEffect.transform.parent = content.transform;
            wingSkillEffect.transform.localPosition = new Vector3(-250, -15, -10);
            wingSkillEffect.transform.localScale = Vector3.one;
            EffectUitl.resetShader(wingSkillEffect.transform);
            // The loaded resource is released once the effect exists, and removeEffect is
            // scheduled through FrameTimerManager with the arguments 220 and 0.
            LoadManager.getInstance().removeResource(param.url);
            FrameTimerManager.getInstance().add(220, 0, removeEffect);
        }

        /// <summary>
        /// Clears both the wing effect and the icon, which lets the next OnWingSkill call create
        /// them again.
        /// </summary>
        private void removeEffect()
        {
            if (wingSkillEffect != null)
            {
                UnityEngine.Object.Destroy(wingSkillEffect);
                wingSkillEffect = null;
            }
            if(wingSkill != null)
            {
                wingSkill.Clean();
                wingSkill = null;
            }
        }

        /// <summary>
        /// Searches all five slots, base slot included, and returns the first match or null.
        /// </summary>
        public SkillItem GetSkillIcon(int skillID)
        {
            for (int i = 0; i < skill.Length; i++)
            {
                if (skill[i].skillID == skillID)
                    return skill[i];
            }
            return null;
        }

        /// <summary>
        /// The callback is kept until NewbieOver runs it once after the guide ID is cleared; the
        /// "GUI_DJ" effect is moved to (-260, 0, 0) relative to the item after creation.
        /// </summary>
        public void ShowNewbie(int index, VoidCallback callback)
        {
            SkillItem item = skill[index];
            if (item == null)
            {
                DebugManager.LogError("skill is null");
                return;
            }
            callBack = callback;

            ShowSkillEffect(item, "GUI_DJ");
            skillEffect.transform.localPosition = new Vector3(-260, 0, 0);
        }

        /// <summary>
        /// Polled by the frame timer until the panel's x equals px, then runs the guide once and
        /// unregisters itself.
        /// </summary>
        void check()
        {
            if (content.transform.localPosition.x == px)
            {
                ShowNewbie();
                FrameTimerManager.getInstance().remove(check);
            }
        }

        /// <summary>
        /// While the panel's x differs from px, the guide is handed to check and retried from
        /// there.
        /// </summary>
        public void ShowNewbie()
        {
            if (content.transform.localPosition.x != px)
            {
                FrameTimerManager.getInstance().add(15, 0,check);
                return;
            }
            if (NewBieUtil.curGuideThingID == null)
            {
                NewbieOver();
                return;
            }
            // The current guide ID is parsed as a skill ID; if no slot holds it nothing is shown,
            // and the base slot gets the larger effect.
            SkillItem item = GetSkillIcon(int.Parse(NewBieUtil.curGuideThingID));
            if (item == null)
                return;
            ShowSkillEffect(item, item.index == 0 ? "GUI_skill_effects_big" : "GUI_skill_effects");
            NewBieUtil.ShowGuiding(item, NewbieOver, 0, 0.01f);
        }

        public void ShowSkillEffect(SkillItem item, string effectName)
        {
            if (skillEffect != null)
            {
                // An earlier highlight may sit on another item or use another effect, so it is
                // replaced by one created for this item with the requested effect.
                UnityEngine.Object.Destroy(skillEffect.gameObject);
                skillEffect = null;
            }
            skillEffect = UICreate.createEffect(item.gameObject, UrlManager.ModelPath(effectName, "effects/newbie"));
        }

        /// <summary>
        /// Click hook for the cast handlers; it acts only while a highlight exists, so ordinary
        /// clicks do nothing here.
        /// </summary>
        private void NewbieOver(GameObject go)
        {
            if(skillEffect != null)
            NewbieOver();
        }

        /// <summary>
        /// With no current guide step it removes the highlight and runs the stored callback once;
        /// otherwise it only hides the highlight, and when the guide still targets the base skill
        /// it schedules ShowNewbie again through FrameTimerManager.getTimer() with arguments 2 and
        /// 1.
        /// </summary>
        public void NewbieOver()
        {
            if (NewBieUtil.curGuideThingID == null)
            {
                if (skillEffect != null)
                {
                    UnityEngine.Object.Destroy(skillEffect.gameObject);
                    skillEffect = null;
                }
                if (callBack != null)
                {
                    callBack.Invoke();
                    callBack = null;
                }
                return;
            }
            skillEffect.gameObject.SetActive(false);
            if (PlayerData.getInstance().baseSkill.ToString() == NewBieUtil.curGuideThingID)
                FrameTimerManager.getTimer().add(2, 1, ShowNewbie);
        }

		/// <summary>
		/// Only slots 1 to 4 change; the base attack button is left as it is.
		/// </summary>
		public void EnableSkill(bool enable)
		{
			for (int i = 1; i < skill.Length; i++)
			{
				skill[i].EnableBtn(enable);
			}
		}
	}
}
