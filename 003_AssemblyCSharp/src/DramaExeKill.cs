/*
 * Waits for monsters whose cid matches data.cid to appear, keeps the nearest one selected until
 * none are left, then calls onOver. check0 polls every 2 frames until a match exists, then hands
 * over to check every 20 frames. Each poll is removed through the same timer accessor it was added
 * with.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class DramaExeKill { 
	public UIEventListener.VoidDelegate onOver;
	ArrayList lst = new ArrayList();
	public DramaExeVO data;
    public void start()
    {
		DramaControl.getInstance ().canMove = true;
		FrameTimerManager.getTimer ().add (2, 0,check0);
    }
	private void check0(){
		//一开始有怪出现
		if(hasMonster()){
			FrameTimerManager.getInstance().add (20,0,check);
			FrameTimerManager.getTimer().remove (check0);
		}
	}
	/// <summary>
	/// 玩家有没有杀死怪物
	/// </summary>
	private void check(){
		if (!hasMonster ()) {
			onOver (null);
			FrameTimerManager.getInstance ().remove (check);
		}else{
			//选中怪物
			AnimalPlayer m=getMonster ();
			// The head notification is sent once per monster, because selected is set here. A
			// monster whose cid matches FightConfig.selectedId is skipped.
			if(m!=null&&m.data.cid!=FightConfig.selectedId.ToString()&&!m.selected){
				m.selected=true;
				AppFacade.getInstance ().SendNotification ("showNpcHead", m.data);
			}
		}
	}
	/// <summary>
	/// 场景是否存在这个怪物
	/// </summary>
	/// <returns><c>true</c>, if monster was hased, <c>false</c> otherwise.</returns>
	private bool hasMonster(){
		Dictionary<string,ThingPlayer> things=ThingUtil.things ();
		foreach (KeyValuePair<string,ThingPlayer> item in things) {
			AnimalPlayer a = item.Value as AnimalPlayer;
			// Unlike getMonster, this match ignores kind and dead state, so any AnimalPlayer with
			// the cid keeps the step running.
			if (a != null&&a.data.cid==data.cid) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 获取最近一个怪物
	/// </summary>
	/// <returns>The monster.</returns>
	private AnimalPlayer getMonster(){
		lst.Clear ();
		Dictionary<string,ThingPlayer> things=ThingUtil.things ();
		foreach (KeyValuePair<string,ThingPlayer> item in things) {
			AnimalPlayer a = item.Value as AnimalPlayer;
			if (a == null||a.isDead||a is RolePlayer || a is Pet || a.data.kind !=AnKind.MONSTER) {
				continue;
			}
			if (a.data.cid!=data.cid) {
				continue;
			}
			// Distances are truncated to int and lst is sorted ascending. For example, monsters at
			// 120 and 45 sort to 45 first, so the one at 45 is returned.
			int dis=(int)Vector2.Distance (a.currentPoint, RolePlayer.getInstance ().currentPoint);
			lst.Add (new SortVO (a.data.roleId,dis));
		}
		SortClass sc = new SortClass ();
		lst.Sort (sc);
		if(lst.Count>0)
			return ThingUtil.getThingById((lst[0] as SortVO).id) as AnimalPlayer;
		return null;
	}
	public class SortClass: IComparer
	{
		int IComparer.Compare (object a, object b) //实现排序由低到高
		{
			return (a as SortVO).dis - (b as SortVO).dis;
		} 
	}
}
