/*
 * Holds one piece of equipment's data on top of the ToolVO item fields: slot, career, combat
 * stats, wash state, gems and fashion data. getInstanceEquipVo fills a given EquipVO from the
 * PackConfig JSON entry keyed by item id. It always reads name, part, description, level, career
 * and colour. It reads the other stats only when their keys exist, then builds the icon path.
 * isWashed reads washInfo, which is set outside this method.
 */
using AssemblyCSharp;
using Proto;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 装备对象
/// </summary>
public class EquipVO : ToolVO
{
    /// <summary>
    /// 装备部位
    /// 1头
    /// 2武器
    /// 3服装，4饰品，5鞋子，6披肩，7坐骑，8手套
    /// </summary>
    public int part = 0;
    public int career = 0;
    public Dictionary<string, object> efffects;         // 使用效果
    public int luckValue;
    public EquipWashInfo washInfo;
    public FashionVo fashionVo;                     // 只有时装 穿上时才有值
    public float increaseHrut;
    public float reduceHurt;
    public string _srcCid = "";
    /// <summary>
    /// Plain pass-through to _srcCid; getInstanceEquipVo sets it from the entry's srcCid key.
    /// </summary>
    public string srcCid
    {
        get { return _srcCid; }
        set { _srcCid = value; }
    }
    public string material;
    public int attack = 0;
    public int defence = 0;
    public int hp = 0;
    public int hit = 0;				// 命中
    public int dodge = 0;
    public int crit = 0;
    public int toughness = 0;
    public int magic = 0;
    public int intensifyLevel = 0;
    public List<ProtoPairObj> jewel_list = new List<ProtoPairObj>();

    public ProtoPairObj specialJewel = new ProtoPairObj();

    public List<EquipWashGroupVO> superInfo = new List<EquipWashGroupVO>(); // 保存的洗炼信息 用于急速洗炼
    /// <summary>
    /// Equipment starts with serverMore set to true, unlike the ToolVO default of false.
    /// </summary>
    public EquipVO()
        : base()
    {
        serverMore = true;
    }

    /// <summary>
    /// True only when washInfo exists, its currWashInfo list is non-empty and the first entry's
    /// currPro is non-zero; a null washInfo or an empty list gives false.
    /// </summary>
    public bool isWashed()
    {
        bool hasWashed = false;
        if(washInfo != null)
        {
            hasWashed = washInfo.currWashInfo.Count>0 && washInfo.currWashInfo[0].currPro != 0;
        }
        return hasWashed;
    }

    /// <summary>
    /// Writes into the passed vo and returns that same object; it never reads this, so callers may
    /// pass any EquipVO instance.
    /// </summary>
    public EquipVO getInstanceEquipVo(EquipVO vo, string id)
    {
        var tempConfig = PackConfig.getConfig();
        vo.id = id;
        vo.name = JsonUtil.getString(tempConfig, id + ".name");
        vo.part = JsonUtil.getInt(tempConfig, id + ".part");
        vo.des = JsonUtil.getString(tempConfig, id + ".des");
        vo.use_lvl = JsonUtil.getInt(tempConfig, id + ".use_lvl");
        vo.career = JsonUtil.getInt(tempConfig, id + ".career");
        vo.color = JsonUtil.getInt(tempConfig, id + ".color");

       // The whole config entry for id; the optional keys below are read from it with TryGetValue,
       // so an absent key leaves that field at its current value.
       Dictionary<string, object> temp = JsonUtil.getMiniObject(tempConfig, id) as Dictionary<string, object>;

        object str;
        if(temp.TryGetValue("referenceId",out str))
        {
            // int.Parse throws if the stored value's text is not an integer; the same holds for
            // every numeric key below.
            vo.referenceId = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("srcCid", out str))
        {
            vo.srcCid = str.ToString();
        }

        // effects is assigned only when present, so an absent key keeps any earlier efffects
        // value.
        if (JsonUtil.getMiniObject(tempConfig, id + ".effects") != null)
        {
            vo.efffects = JsonUtil.getMiniObject(tempConfig, id + ".effects") as Dictionary<string, object>;
        }

        if (temp.TryGetValue("vipType", out str))
        {
            vo.vipType = int.Parse(str.ToString());
        }

        if (temp.TryGetValue("attack", out str))
        {
            vo.attack = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("defence", out str))
        {
            vo.defence = int.Parse(str.ToString());
        }
        // The config key health fills the hp field.
        if (temp.TryGetValue("health", out str))
        {
            vo.hp = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("hit", out str))
        {
            vo.hit = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("dodge", out str))
        {
            vo.dodge = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("crit", out str))
        {
            vo.crit = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("toughness", out str))
        {
            vo.toughness = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("attack_min", out str))
        {
            vo.attack_min = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("attack_max", out str))
        {
            vo.attack_max = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("defence_min", out str))
        {
            vo.defence_min = int.Parse(str.ToString());
        }
        if (temp.TryGetValue("defence_max", out str))
        {
            vo.defence_max = int.Parse(str.ToString());
        }

        // The icon name is referenceId when it was set, meaning it is not -1, and the item id
        // otherwise. For example, referenceId 5 gives the toolIcon atlas path for "5".
        vo.url = UrlManager.ModuleAtlasPath("toolIcon", vo.referenceId == -1  ? id : vo.referenceId+"", "uiatlas");
        return vo;
    }
}
