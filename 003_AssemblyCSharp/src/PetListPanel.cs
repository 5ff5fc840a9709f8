/*
 * Shows the player's pets in a horizontal drag list and pads it with placeholder entries up to a
 * configured maximum. OnStart builds the list and loads the pet-count limits once, and setData
 * reads those limits, so it expects OnStart to have run first. After filling the list, setData
 * schedules updatePos to shift the list and its scroll bar. setIndex and CheckNewbie act on the
 * cells already in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class PetListPanel : BasePanel {
	Dictionary<string, object> petlimitData;
	
	DragList dragList;
	
	 protected override void OnStart()
    {
        // Build only once; dispose clears dragList, so a later OnStart builds it again.
        if (dragList == null)
        {
            petlimitData = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(), "petNumberLimit") as Dictionary<string, object>;

            dragList = new DragList(this.gameObject, new Vector4(91, -195, 235, 465), DragList.Horizontal, "dragList");
            dragList.setCell<PetImageItem>(100, 230, 1, 1, 65, 0);
            dragList.setLocation(30, -74, 0);
            dragList.setBarLocation(240, -252, -1);
            dragList.depth = CutePetWindow.depth;
        }
    }

    public override void dispose()
    {
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
    }

    public void setIndex(int index)
    {
        List<ListCell> cellList = dragList.getTileList.cellList;

        if (cellList.Count == 0)
            return;

        // An out-of-range index falls back to the first cell, e.g. index 5 with three cells clicks
        // cell 0.
        if (index >= cellList.Count || index < 0)
        {
            index = 0;
        }

        (cellList[index] as PetImageItem).onAllClick(null);
    }

	public override void setData(object data)
	{
		
		if (data == null) return;

        List<object> petdata = data as List<object>;

        int num = (JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(), "petNumberLimit.lvlArr") as List<object>).Count;
        int maxNumber = JsonUtil.getInt(petlimitData, "maxNumber");
        int haveNumber = 1;
        int roleLvl = PlayerData.getInstance().data.lvl;
        // Scans tiers from the highest down and takes the slot count of the first level threshold
        // the role meets. E.g. lvlArr [1,30,60], numberArr [2,3,4] and level 45: tier 2 fails,
        // tier 1 passes, so haveNumber is 3; if no tier matches it stays 1.
        for (int i = num - 1; i >= 0; i--)
        {
            if (roleLvl >= JsonUtil.getInt(petlimitData, "lvlArr." + i))
            {
                haveNumber = JsonUtil.getInt(petlimitData, "numberArr." + i);
                break;
            }
        }
        // Slots already held by real pets are skipped, and the rest get placeholders added to the
        // caller's own list. With 2 pets, maxNumber 5 and haveNumber 3, ids 3, 4 and 5 are added:
        // slot 3 gets beast_sort 2, slots 4 and 5 get 1.
        for (int i = 1; i <= maxNumber; i++)
        {
            if (petdata.Count >= i)
            {
                continue;
            }
            else
            {
                ProtoBaseBeastInfo item = new ProtoBaseBeastInfo();
                if (i > haveNumber)
                {
                    item.beast_sort = 1;
                }
                else
                {
                    item.beast_sort = 2;
                }
                item.beast_id = i;
                petdata.Add(item);
            }
        }
		dragList.setListData(petdata);
        this.Invoke("updatePos", 0.8f);
	}

	public void CheckNewbie()
	{
		NewBieVo vo= null;
		int index = 0;
		// Post-increment: the guide logic runs only if the shared step counter was 0, and the
		// counter advances on every call.
		if(NewBieUtil.curGuideStep++ == 0) 
		{
			if( NewBieUtil.IsGuiding("PetFuse") )
			{
				if(MountAndPetDataCenter._petDetailInfoDic.Count < 2) 
				{
					NewBieUtil.GuideOver ();
					return;
				}
				// Among the first five items, picks the one with the smallest nonzero ability and
				// action_state 0; index stays -1 when none qualifies.
				int lvl = 10000000;
				index = -1;
				for(int i = 0; i< 5; i++)
				{
					ProtoBaseBeastInfo monVo = dragList.getTileList.items[i] as ProtoBaseBeastInfo;
					if(monVo.ability != 0 && monVo.ability < lvl && monVo.action_state == 0)
					{
						lvl = monVo.ability;
						index = i;
					}
				}
				if(index == -1)
					NewBieUtil.GuideOver();
				else
					vo = NewBieUtil.ShowGuiding(dragList.getTileList.cellList[index],null, ArrowLocation.RIGHT,0.01f);
			}
			
			if(NewBieUtil.IsGuiding("PetSkillPanel"))
			{
				// Stops at the first of three items with action_state 1. An earlier item with
				// beast_sort below 10 steps index back by one, so at position 0 it becomes -1 and
				// ends the guide.
				for(index = 0; index < 3; index++)
				{
					ProtoBaseBeastInfo monVo = dragList.getTileList.items[index] as ProtoBaseBeastInfo;
					if(monVo.action_state == 1)
					{
						break;
					}
					else if(monVo.beast_sort < 10)
					{
						index --;
						break;
					}
				}
				
				if(dragList.getTileList.items.Count >0 && index >= 0)
				{
					vo = NewBieUtil.ShowGuiding(dragList.getTileList.cellList[index],PetSkillPanel.instance.showGuide,ArrowLocation.RIGHT,0.01f);
				}
				else{
					NewBieUtil.GuideOver ();
				}
			}
		}
		
		if(vo != null)
		{
			vo.x = 90;
			vo.y = -10;
		}
	}
    private void updatePos()
    {
        if (dragList != null)
        {
            dragList.setLocation(30, -74, -10);
            dragList.setBarLocation(238, -252, -1);
        }
    }
}
