/*
 * Spawns or clears a fixed set of seven shuimu drop items, picking one of two point lists by type.
 * In show mode, onTimer adds one item per tick with ids counted from startIndex, and onAlpha fades
 * each item in gameList into view. Otherwise, check repeatedly disposes and removes things whose
 * ids start at 10050.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeShuimu
{
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	
	private List<ThingPlayer> gameList;
	private int startIndex = 10000;
	
	private List<Vector2> list1 = new List<Vector2> {
		new Vector2(1972,944) ,new Vector2(1960,864),new Vector2(2062,867),
		new Vector2(2082,758),new Vector2(2190,775),new Vector2(2372,741),new Vector2(2278,637)
	};
	
	private List<Vector2> list2 = new List<Vector2> {
		new Vector2(3400,1071),new Vector2(3261,1141),new Vector2(3403,1243),
		new Vector2(3120,1230),new Vector2(3224,1339),new Vector2(1935,767),new Vector2(3414,1436)
	};
	
	private List<Vector2> list;
	
	public void start(int type)
	{
		if (type ==1)
			list = list1;
		else
			list = list2;
		
		if (!data.isShow)
		{
			FrameTimerManager.getInstance().add(1,1000/5,check);
		}
		else
		{
			gameList = new List<ThingPlayer>();
			DramaControl.getInstance().canMove = true;
			FrameTimerManager.getInstance().add(15,0,onTimer);
			FrameTimerManager.getInstance().add(1,1000/5,onAlpha);
		}
	}
	
	private void check()
	{
		for (int i=0;i<list.Count;i++)
		{
			// These ids match the ones onTimer gives list2 items (10050 plus the index), whichever
			// list was chosen.
			long id = 10050+i;
			ThingPlayer th = ThingUtil.getThingById(id);
			
			if (th != null && th.avatar != null)
			{
				ThingUtil.isDepthSort = true;
				th.dispose();
				ThingUtil.remove(th);
			}
		}
	}
	
	private int index;
	private void onTimer()
	{
		if (index<list.Count)
		{
			if (list == list2)
				startIndex = 10050;
			
			DropItemData d = new DropItemData();
			d.roleId = startIndex+index;
			d.px = (int)list[index].x;
			d.py = (int)list[index].y;
			d.cid = "shuimu1_"+(index+1);
			d.category = "shuimu";
			
			DropItemThing dt = ThingUtil.addDropThing(d);
			dt.updateInView();
			gameList.Add(dt);
			
			index++;
		}
		else
			FrameTimerManager.getInstance().remove(onTimer);
	}
	
	private void onAlpha()
	{
		for (int i=0;i<gameList.Count;i++)
		{
			if (gameList[i].avatar==null)
				return;
			
			Image b = gameList[i].avatar.transform.GetChild(0).GetComponent<Image>();
			if (b == null || b.MainTexture == null)
				continue;
			
			UITexture a = b.transform.GetChild(0).transform.GetComponent<UITexture>();
			Color c = a.color;
			if (c.a<=1)
			{
				// An alpha of exactly 1 restarts at 0.1 and becomes 0.13 on the same pass, then
				// rises by 0.03 per pass; once it goes above 1 it is no longer changed.
				if (c.a == 1)
					c.a = 0.1f;
				c.a += 0.03f;
				a.color = c;
			}
		}
	}
}
