/*
 * Holds the state of the skill-book merge screen: the candidate materials (pack list), the items
 * placed in the ten bottom slots, and how many of those slots are locked. Setting ChooseId loads
 * the petSkill config, finds the chosen book's level, works out lockNum and fills the pack list
 * from the bag. TakeOut, TakeIn and OneClick then move units between the two lists, and each
 * change calls MixSkillWindow.instance.Refresh. So the window must exist whenever these run.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MixDataCenter
{
	/// <summary>
	/// Built lazily with empty lists. The window sets it to null on destroy, so the next use starts
	/// over.
	/// </summary>
	private static MixDataCenter mInstance;

	private List<ToolVO> packDataList;

	private List<ToolVO> bottmList;

	private Dictionary<string, object> allSkillBook;

	private List<string> needMixBook;

	public List<string> textList;

	private string chooseId = "";

	/// <summary>
	/// Locked bottom slots out of ten. 10 - lockNum is the number of usable slots.
	/// </summary>
	public int lockNum = 0;

    public int Level = 0;

    public int SkillBookLevelCount = 5;

	public static MixDataCenter Instance
	{
		get
		{
			if (MixDataCenter.mInstance == null)
			{
				MixDataCenter.mInstance = new MixDataCenter();
				MixDataCenter.mInstance.Init();
			}
			return MixDataCenter.mInstance;
		}
		set
		{
			MixDataCenter.mInstance = value;
		}
	}

	public List<ToolVO> PackDataList
	{
		get
		{
			return this.packDataList;
		}
	}

	public List<ToolVO> BottomDataList
	{
		get
		{
			return this.bottmList;
		}
	}

	public string ChooseId
	{
		get
		{
			return this.chooseId;
		}
		// The window image is updated before GetNeed, because GetNeed ends with Refresh.
		set
		{
			this.chooseId = value;
			MixSkillWindow.instance.SetChooseValue();
			
            this.GetNeed();
		}
	}

	private void Init()
	{
		this.packDataList = new List<ToolVO>();
		this.bottmList = new List<ToolVO>();
	}

	public void TakeOut(string id)
	{
		// When every usable slot is filled, only an alert is shown and nothing moves.
		if (this.bottmList.Count == 10 - this.lockNum)
		{
			OperateAlert.getInstance().show("超过限制");
		}
		else
		{
			for (int i = 0; i < this.packDataList.Count; i++)
			{
				ToolVO toolVO = this.packDataList[i];
				if (toolVO.id == id)
				{
					// With more than one unit the entry stays in the pack list with a lower count.
					// The last unit removes the entry itself.
					if (toolVO.counts > 1)
					{
						toolVO.counts = toolVO.counts - 1;
						this.packDataList[i] = toolVO;
						this.bottmList.Add(toolVO);
					}
					else
					{
						this.packDataList.Remove(toolVO);
						this.bottmList.Add(toolVO);
					}
				}
			}
			MixSkillWindow.instance.Refresh();
		}
	}

	public void TakeIn(int index, string id)
	{
		// Indexes in the locked range are ignored, so clicks on locked slots change nothing.
		if (index >= 10 - this.lockNum)
		{
			return;
		}
		bool flag = false;
		// If the id is already in the pack list its count goes up by one. Otherwise the bottom
		// entry itself is added back.
		for (int i = 0; i < this.packDataList.Count; i++)
		{
			ToolVO toolVO = this.packDataList[i];
			if (id == toolVO.id)
			{
				toolVO.counts = toolVO.counts + 1;
				this.packDataList[i] = toolVO;
				flag = true;
			}
		}
		if (!flag)
		{
			this.packDataList.Add(this.bottmList[index]);
		}
		this.bottmList.RemoveAt(index);
		MixSkillWindow.instance.Refresh();
	}

	public void GetNeed()
	{
		if (this.chooseId == "")
		{
			return;
		}
		Dictionary<string, object> dictionary = ConfigManager.getInstance().getMiniJson("petSkill") as Dictionary<string, object>;
		this.allSkillBook = (JsonUtil.getMiniObject(dictionary, "AllSkillBook") as Dictionary<string, object>);
		this.needMixBook = new List<string>();
		// Both lists are cleared, so choosing a book also empties the bottom slots.
		this.packDataList.Clear();
		this.bottmList.Clear();
		// AllSkillBook maps level keys to lists of book ids. Level becomes the key whose list
		// holds the chosen id.
		foreach (string levelKey in this.allSkillBook.Keys)
		{
			List<object> list = this.allSkillBook[levelKey] as List<object>;
			for (int i = 0; i < list.Count; i++)
			{
				if (this.ChooseId.Equals(list[i].ToString()))
				{
                    Level = Convert.ToInt32(levelKey);
					break;
				}
			}
		}
		// SkillNeedCount.<Level> is the number of materials needed. For example, a need of 6 gives
		// lockNum 4, which leaves slots 0 to 5 open.
		this.lockNum = 10 - JsonUtil.getInt(dictionary, "SkillNeedCount." + this.Level);
        // Books from Level up to SkillBookLevelCount - 1 count as materials, all except the chosen
        // book.
        for (int j = this.Level; j < SkillBookLevelCount; j++)
		{
            List<object> list2 = this.allSkillBook[j.ToString()] as List<object>;
			for (int k = 0; k < list2.Count; k++)
			{
				if (Convert.ToInt32(this.chooseId) != Convert.ToInt32(list2[k].ToString()))
				{
                    this.needMixBook.Add(list2[k].ToString());
				}
			}
		}
		for (int j = 0; j < this.needMixBook.Count; j++)
		{
            ToolVO toolVO = PackListUtil.getInstance().getVoInBag(this.needMixBook[j]);
			// Only books with a nonzero count in the bag become pack entries.
			if (toolVO.counts != 0)
			{
				this.packDataList.Add(toolVO);
			}
		}
		MixSkillWindow.instance.Refresh();
	}

	public void OneClick()
	{
		if (this.chooseId == "")
		{
			return;
		}
		this.GetNeed();
		// For example, 7 units in total with lockNum 4 gives 6 TakeOut calls.
		int num = Mathf.Min(this.GetNum(), 10 - this.lockNum);
		for (int i = 0; i < num; i++)
		{
			// Index 0 works every time: TakeOut removes an entry once its last unit is taken, so
			// the next item moves to the front.
			this.TakeOut(this.packDataList[0].id);
		}
		MixSkillWindow.instance.Refresh();
	}

	public int GetNum()
	{
		int num = 0;
		for (int i = 0; i < this.packDataList.Count; i++)
		{
			ToolVO toolVO = this.packDataList[i];
			num += toolVO.counts;
		}
		return num;
	}

	public bool CheckItem()
	{
		bool result = false;
        // True only when the bottom list holds exactly as many items as there are usable slots.
        if (this.bottmList.Count == 10 - this.lockNum)
        {
            result = true;
        }
		return result;
	}

	public void GetIndex()
	{
		this.textList = new List<string>();
		Dictionary<string, object> dictionary = ConfigManager.getInstance().getMiniJson("petSkill") as Dictionary<string, object>;
		// Checks lock entries 3 to 9. Each entry whose needNum pair (ability, growth) the current
		// pet does not meet adds its need text to textList.
		int num = 3;
		while (num < 10)
		{
			List<object> list = JsonUtil.getMiniObject(dictionary, "lock." + num + ".needNum") as List<object>;
            if (MountAndPetDataCenter.currentVO.beastAbility >= Convert.ToInt32(list[0].ToString()) && MountAndPetDataCenter.currentVO.beastGrowth >= Convert.ToInt32(list[1].ToString()))
            {
            }
            else
            {
                this.textList.Add(JsonUtil.getMiniObject(dictionary, "lock." + num + ".need") as string);
            }
			num++;
		}
	}

	public void Get()
	{
		ToolVO vo = PackListUtil.getInstance().getVoInBag("200001111");
		ToolVO toolVO = new ToolVO();
	}
}
