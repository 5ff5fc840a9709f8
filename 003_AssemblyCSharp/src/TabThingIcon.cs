/*
 * Tab-target button. Each click picks the next target from TabThing's sorted list, preferring
 * bosses and players in range, and otherwise the next NPC or other entry in range. It then starts
 * a cooldown shown by a dark overlay that empties as it counts down. The choice is written to
 * FightConfig.selectedId, the target's selected flag is set, and "showNpcHead" is sent.
 */
using UnityEngine;
using AssemblyCSharp;
using System;

public class TabThingIcon:MonoBehaviour{
	private int tabIndex=0;
	private float lastTime=0;
	private UISprite mask;
	private ThingPlayer lastSelected;
	/// <summary>
	/// Remaining cooldown; any click while it is above 0 returns without changing the target, and
	/// onFilled lowers it.
	/// </summary>
	private float f=0;//倒计时时间，秒
	private const int NPC_RANGE = 100;
	private const int MONSTER_RANGE = 500;
	
	private void Start() {
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = new UnityEngine.Vector3(-40, 293, 0);
		mask = UICreate.createUISprite(gameObject, "tab", 0, 0, onClick, null);
		mask.depth=5;
		BoxCollider box=mask.gameObject.AddComponent<BoxCollider>();
		// A collider 1.5 times the sprite's size makes the click area larger than the icon.
		box.size=new Vector3(mask.width*1.5f,mask.height*1.5f,0);
		// mask now refers to a second, non-clickable sprite used as the cooldown fill.
		mask=UICreate.createUISprite(gameObject, "tab", 0, 0, null, null);
		mask.color = new Color(0, 0, 0, 0.5882353f);
		mask.type = UISprite.Type.Filled;
		mask.depth = 6;
		mask.fillAmount = 0;
	}
	
	private void onClick(GameObject g)
    {
        // The list is re-sorted at most once every 5 seconds of real time.
        if(Time.realtimeSinceStartup - lastTime > 5.0f)
        {
            lastTime = Time.realtimeSinceStartup;
            TabThing.getInstance().sort();
        }
		if( TabThing.getInstance().data.Count ==0 || f > 0 
                || MapConfig.currSceneId == "60100" 
                || PlayerData.getInstance().data.sceneId/NPC_RANGE==286 )
        {
            return; //CDtime == false or 地图不变（封印风暴懒夫）
        }

		if( tabIndex >= TabThing.getInstance().data.Count ) tabIndex =0;
		int oldIndex=tabIndex;
		// getBossOrPlayer moves tabIndex itself; on a hit, tabIndex steps past the returned entry.
		SortVO so=getBossOrPlayer();
		if(so!=null)tabIndex++;
		else {
			tabIndex=oldIndex;
		}

		// The fallback tries up to 20 entries, wrapping at the end: NPCs count within 100, others
		// within 500, and USER entries are skipped when FuBenUtil.isFuben() is true.
		int maxTry=20;
		int curTry=0;
		while(so==null  && curTry<maxTry){
			so=TabThing.getInstance().data[tabIndex] as SortVO;
			if (so.data.kind == AnKind.NPC)
            {
                if(so.dis>NPC_RANGE) { so = null; }
			}
			else
            {
                if(so.dis>MONSTER_RANGE){ so = null; }
                else {
                    if(FuBenUtil.isFuben() && so.data.kind == AnKind.USER) {
                        // 副本里角色不会被选中
                        so = null;
                    }
			    }
            }
            ++curTry;
			++tabIndex;
			if( tabIndex >= TabThing.getInstance().data.Count ) tabIndex =0;
		}
		if(so==null) return ;
		ThingPlayer tp=ThingUtil.getThingById(so.id);
		// A target that is already selected, or that cannot be found, ends the click without
		// starting a cooldown.
		if(tp==null||tp.data.roleId==FightConfig.selectedId) return;
		if(MainWinUtil.canSelected(tp.data)==false) return;
		// If the selection changed elsewhere since the last tab, that other target is deselected
		// before the new one is set.
		if(lastSelected==null)lastSelected=ThingUtil.getThingById(FightConfig.selectedId);
		else if(lastSelected.data.roleId!=FightConfig.selectedId&&FightConfig.selectedId!=0)
		{ 	ThingPlayer oldSelected=ThingUtil.getThingById(FightConfig.selectedId);
			if(oldSelected!=null)oldSelected.selected=false;
		}
		FightConfig.selectedId=tp.data.roleId;
		tp.selected = true;
		
		AppFacade.getInstance().SendNotification("showNpcHead",tp.data);
		if(lastSelected!=null&&lastSelected!=tp)lastSelected.selected=false;
		lastSelected=tp;
		// The timer calls onFilled 15 times; each call lowers f by 1 and sets the fill to f/15, so
		// after 5 calls the fill is 10/15, about 0.67.
		f = 15;
		FrameTimerManager.getInstance().add (1, 15, this.onFilled);
	}

	private SortVO getBossOrPlayer(){
		bool monsterInRange=hasMonster();
		// Scans from tabIndex to the end; if nothing is found and the scan did not start at 0, it
		// runs once more from 0.
		bool first= tabIndex==0;
		for(; tabIndex < TabThing.getInstance().data.Count; tabIndex++){
			SortVO so=TabThing.getInstance().data[tabIndex] as SortVO;
			if(so.data.boss!=0||so.data is UsData)//boss或才玩家
			{	if(so.dis<MONSTER_RANGE)//并且在范围内
				{
					if(so.data.boss!=0)//boss直接选中
						return so;
					else
					{
						// When a plain monster is in range, a player is returned only if
						// fight.canAttack allows attacking them.
						if(monsterInRange){//先选怪，再选人
							if(GlobalVar.fight.canAttack(ThingUtil.getThingById(so.id),0))return so;
						}else{
							return so;
						}
					}
				}
			}
		}
		if(first==false){tabIndex=0;return getBossOrPlayer();}
		return null;
	}
	
	private bool hasMonster(){
		for(int i=0;i<TabThing.getInstance().data.Count;i++){
			SortVO so=TabThing.getInstance().data[i] as SortVO;
			//怪物
			if(so.dis<MONSTER_RANGE&&so.data.boss==0&& so.data.kind == AnKind.MONSTER){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Runs the same path as a click, with a null sender.
	/// </summary>
	public void changClick(){//只在新手引导时使用
		onClick(null);
	}

	private void onFilled() {
		f--;
		mask.fillAmount = f/15.0f;
	}
}
