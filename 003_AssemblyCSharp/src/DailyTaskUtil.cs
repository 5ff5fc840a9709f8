/*
 * Shares daily-task data. The singleton parses the "dailyTask" config once into taskDict, keyed by
 * id string, and holds voList, the latest server task states set by the proxy. Static helpers
 * convert protocol records, order them and pick an icon sprite. getList and isHasReward walk
 * voList and look up each task's type in taskDict, so every id the server sends must exist in the
 * config.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class DailyTaskUtil
{
    private static DailyTaskUtil instance = null;
    /// <summary>
    /// Created lazily on the first call, and the constructor reads the config, so the config must
    /// be loaded before then.
    /// </summary>
    public static DailyTaskUtil GetInstance()
    {
        if (instance == null)
        {
            instance = new DailyTaskUtil();
        }
        return instance;
    }

    public Dictionary<string, object> config;
    public Dictionary<string, DailyTaskConfigObject> taskDict;

    /// <summary>
    /// Starts empty and is replaced as a whole by the proxy on each successful task-info message.
    /// </summary>
    public List<object> voList = new List<object>();

    public static int gridCellHeight = 125;
    public DailyTaskUtil()
    {
        config = ConfigManager.getInstance().getMiniJson("dailyTask") as Dictionary<string, object>;
        if (config == null || config.Count < 0)
            return;
        ParseConfig();
    }


    private void ParseConfig()
    {
        taskDict = new Dictionary<string, DailyTaskConfigObject>();
        // Tasks come from the "tasks" list, and each entry is read as an object of fields.
        List<object> obj = JsonUtil.getMiniObject(config, "tasks") as List<object>;
        if (obj == null || obj.Count < 0)
            return;
        int cnt = obj.Count;

        for (int i = 0; i < cnt; i++)
        {
            Dictionary<string, object> taskInfo = obj[i] as Dictionary<string, object>;

            DailyTaskConfigObject task = new DailyTaskConfigObject();
            task.id = JsonUtil.getInt(taskInfo, "id");
            task.type = JsonUtil.getInt(taskInfo, "type");
            task.src = JsonUtil.getString(taskInfo, "src");
            task.title = JsonUtil.getString(taskInfo, "title");
            task.des = JsonUtil.getString(taskInfo, "des");
            task.rewardDict = new Dictionary<string, ToolVO>();

            Dictionary<string, object> rewardsDict = JsonUtil.getMiniObject(taskInfo, "rewards") as Dictionary<string, object>;
            // A task without rewards is still added, with an empty reward dictionary.
            if (rewardsDict == null || rewardsDict.Count < 0)
                rewardsDict = new Dictionary<string, object>();
            foreach (string key in rewardsDict.Keys)
            {
                // The value read at key + ".0" is used as a list: item 0 gives the item id, item 1
                // the count and item 2 the bind value.
                List<object> list = JsonUtil.getMiniObject(rewardsDict, key + ".0") as List<object>;
                ToolVO vo = MoreUtil.getVoById(JsonUtil.getString(list, "0"));
                vo.counts = JsonUtil.getInt(list, "1");
                vo.bind = JsonUtil.getInt(list, "2");
                task.rewardDict.Add(key, vo);
            }

            // Dictionary.Add throws if the config repeats a task id.
            taskDict.Add(task.id.ToString(), task);
        }
    }

    public static DailyTaskVO CreateObjectWithProtoDailyRecord(ProtoDailyRecord record)
    {
        DailyTaskVO vo = new DailyTaskVO()
        {
            id = record.id,
            curr_value = record.curr_value,
            value = record.value,
            has_reward = record.has_reward,
            is_over = record.is_over
        };
        return vo;
    }

    /// <summary>
    /// Moves claimable tasks to the front in the order met, and expired unrewarded tasks to the
    /// end, leaving the rest in between. An expired item lowers cnt so it is not visited again, and
    /// undoes i++ because the next item has shifted into slot i. Trace: [A, B reward, C expired, D
    /// reward] becomes [B, A, C, D], then [B, A, D, C], then [B, D, A, C].
    /// </summary>
    public static void SortList(List<DailyTaskVO> list)
    {
        int cnt = list.Count;
        int i = 0;
        int count = 0;
        while (i < cnt)
        {
            DailyTaskVO vo = list[i];
            //任务已经过期
            if (vo.is_over != 0 && vo.has_reward == 0)
            {
                list.Remove(vo);
                list.Insert(list.Count, vo);
                cnt--;
                i--;
            }
            else if (vo.has_reward != 0)
            {
                list.Remove(vo);
                list.Insert(count, vo);
                count++;
            }
            i++;
        }
    }

    public static void UpdateUISpriteWithID(UISprite sprite, int id)
    {
        // Ids that the switch does not list keep this default name.
        string spriteName = "dt_icon_login";
        switch (id)
        {
            case 1:
            case 2:
                spriteName = "dt_icon_login";  //登陆
                break;
            case 3:
            case 4:
            case 5:
                spriteName = "dt_icon_equip";  //装备
                break;
            case 6:
            case 7:
            case 8:
            case 9:
                spriteName = "dt_icon_pet";  //宠物
                break;
            case 10: //魔灌
                spriteName = "daily_treasure_icon";
                break;
            case 11: //血拼
                spriteName = "dt_icon_mall";
                break;
            case 12: //元宝
                spriteName = "50001";
                break;
            case 13:
            case 14:
                spriteName = "dt_icon_sacrifice";  //祭祀
                break;
            case 15:
            case 16:
                spriteName = "tasks_icon";  //日常任务
                break;
            case 17:
                spriteName = "dt_icon_pet";  //宠物
                break;
            case 18:
            case 19:  //寒冰关
                spriteName = "bridge_icon";
                break;
            case 20:
            case 21:  //冰魔
                spriteName = "coldice_icon";
                break;
            case 22: //圣地
                spriteName = "holyland_icon";
                break;
            case 23: //沙漠
                spriteName = "desert_icon";
                break;
            case 24: //封魔
                spriteName = "fengmolu_icon";
                break;
            case 25: //妖斩
                spriteName = "fairevil_icon";
                break;
            case 26:
                spriteName = "100000030";
                break; //擂台1
            case 27:
                spriteName = "100000031";
                break; //擂台2
            case 28:
                spriteName = "dt_icon_faction";
                break; //门派
            case 29:
                spriteName = "100000006";
                break; //小助手
            case 30:
                spriteName = "100000004";
                break; //炼妖塔
            case 31:
            case 32:
            case 33:
            case 34:
                spriteName = "challengeboss_icon";
                break; //精怪捕获
            case 35:
                spriteName = "xianyushouhu";
                break; //仙峪收获
        }

        sprite.spriteName = spriteName;

        // Uses the first of the three atlases that contains the sprite. If none has it, the sprite
        // keeps its current atlas but still takes the new name.
        if (MyUISettings.atlas.GetSprite(spriteName) != null)
            sprite.atlas = MyUISettings.atlas;
        else if (MyUISettings.atlas2.GetSprite(spriteName) != null)
            sprite.atlas = MyUISettings.atlas2;
        else if (MyUISettings.atlas3.GetSprite(spriteName) != null)
            sprite.atlas = MyUISettings.atlas3;
    }

    /// <summary>
    /// Keeps voList's sorted order and filters by the type set in the config. An id missing from
    /// taskDict throws.
    /// </summary>
    public List<object> getList(int type)
    {
        List<object> list = new List<object>();
        for (int i = 0; i < voList.Count; i++)
        {
            DailyTaskVO vo = voList[i] as DailyTaskVO;
            if (taskDict[vo.id.ToString()].type == type)
                list.Add(vo);
        }
        return list;
    }

    /// <summary>
    /// A type of -1 checks every task, and any other value checks only tasks of that config type.
    /// Returns false when voList is empty.
    /// </summary>
    public bool isHasReward(int type = -1)
    {
        if (voList == null || voList.Count <= 0)
            return false;
        DailyTaskVO vo;
        for (int i = 0, count = voList.Count; i < count; i++)
        {
            vo = voList[i] as DailyTaskVO;
            if (vo.has_reward != 0)
            {
                if (type == -1)
                    return true;
                if (taskDict[vo.id.ToString()].type == type)
                    return true;
            }
        }
        return false;
    }
}
