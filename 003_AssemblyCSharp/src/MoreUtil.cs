/*
 * Turns an item id into a filled value object read from the pack configuration. PackVo asks
 * ToolUtil.getType for the id's kind and sends kind 1 to equip and kind 2 to props; each of these
 * looks up the id's entry, copies its fields and builds the icon path. Any other kind, a missing
 * configuration or a failed lookup gives null.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class MoreUtil
{
    public MoreUtil()
    {
    }

    /**
    * 根据id解析配置表
    */
    public static ToolVO PackVo(string id)
    {
        // Only kinds 1 and 2 are handled; for any other value neither case runs and t stays null.
        int type = ToolUtil.getType(id);
        ToolVO t = null;
        switch (type)
        {
            case 1:
                t = equip(id);
                break;
            case 2:
                t = props(id);
                break;

        }
        return t;
    }

    public static ToolVO getVoById(string id)
    {
        ToolVO t = new ToolVO();
        // The ToolVO made above is replaced by PackVo's result, so this returns exactly what
        // PackVo returns, null included.
        t = PackVo(id); 
        return t;
    }


    /***
   * 解析装备配置
   */
    public static ToolVO equip(string id)
    {
        // Returns null before any parsing when no configuration is loaded; an exception from the
        // lookup is also turned into null.
        if (PackConfig.getConfig() == null) return null;
        Dictionary<string, object> json;
        try { 
            json = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, object>;
        }catch{ return null; }
        // An id with no entry in the configuration yields null rather than an empty EquipVO.
        if (json == null)
        {
            return null;
        }
        EquipVO equip = new EquipVO();
        equip.id = id;
        // Every value object built here starts with counts 1; no stack size is read from the
        // entry.
        equip.counts = 1;
        equip.name = JsonUtil.getString(json, "name");
        equip.color =JsonUtil.getInt(json, "color");
        equip.auction = JsonUtil.getInt(json, "auction");
		// Keys guarded by ContainsKey are optional and leave the field at its default when absent;
		// unguarded keys such as use_lvl and money_type are read unconditionally.
		if (json.ContainsKey ("goldPrice")) equip.goldPrice = JsonUtil.getInt (json, "goldPrice");
        equip.use_lvl = JsonUtil.getInt(json, "use_lvl");
        equip.des = JsonUtil.getString(json, "des");
        if (json.ContainsKey("outputDes")) equip.outputDes = JsonUtil.getString(json, "outputDes");
        equip.sellMoneyType = JsonUtil.getInt(json, "money_type");
        equip.sysPrice = JsonUtil.getInt(json, "sys_price");

        equip.part = JsonUtil.getInt(json, "part");
        equip.career = JsonUtil.getInt(json, "career");
        if (json.ContainsKey("attack")) equip.attack = JsonUtil.getInt(json, "attack");
        if (json.ContainsKey("attack_min")) equip.attack_min = JsonUtil.getInt(json, "attack_min");
        if (json.ContainsKey("attack_max")) equip.attack_max = JsonUtil.getInt(json, "attack_max");
        if (json.ContainsKey("defence_min")) equip.defence_min = JsonUtil.getInt(json, "defence_min");
        if (json.ContainsKey("defence_max")) equip.defence_max = JsonUtil.getInt(json, "defence_max");
        if (json.ContainsKey("defence")) equip.defence = JsonUtil.getInt(json, "defence");
        if (json.ContainsKey("health")) equip.hp = JsonUtil.getInt(json, "health");
        if (json.ContainsKey("hit")) equip.hit = JsonUtil.getInt(json, "hit");
        if (json.ContainsKey("dodge")) equip.dodge = JsonUtil.getInt(json, "dodge");
        if (json.ContainsKey("crit")) equip.crit = JsonUtil.getInt(json, "crit");
        if (json.ContainsKey("toughness")) equip.toughness = JsonUtil.getInt(json, "toughness");
        if (json.ContainsKey("srcCid")) equip.srcCid = JsonUtil.getString(json, "srcCid");
        if (json.ContainsKey("type")) equip.type = JsonUtil.getInt(json, "type");
        if (json.ContainsKey("winindex")) equip.winIndex = JsonUtil.getInt(json, "winindex");
        if (json.ContainsKey("effects")) equip.efffects = JsonUtil.getMiniObject(json, "effects") as Dictionary<string, object>;
        equip.cannotDestroy = JsonUtil.getInt(json, "cannotDestroy");
        if (json.ContainsKey("referenceId")) equip.referenceId = JsonUtil.getInt(json, "referenceId");
        if (json.ContainsKey("vipType")) equip.vipType = JsonUtil.getInt(json, "vipType");
        // The icon name is the item's own id when referenceId is -1 and referenceId otherwise, so
        // several items can share one icon. For example, id "1001" with referenceId 2001 uses icon
        // "2001". If the entry has no referenceId key, the field keeps the value EquipVO gives it.
        equip.url = UrlManager.ModuleAtlasPath("toolIcon", (equip.referenceId == -1 ? id : equip.referenceId.ToString()), "uiatlas");
        // The fashion key only marks the item as a fashion item; permant, can_convert,
        // exipre_exist and time are read from the item's top-level entry, not from beneath that
        // key.
        if (json.ContainsKey("fashion"))
        {
            equip.fashionVo = new FashionVo();
            equip.fashionVo.permant = JsonUtil.getInt(json, "permant");
            equip.fashionVo.can_convert = JsonUtil.getInt(json, "can_convert");
            equip.fashionVo.exipre_exist = JsonUtil.getInt(json, "exipre_exist");
            equip.fashionVo.configTime = JsonUtil.getInt(json, "time");
        }
        return equip;
    }

    /**
     * 解析道具配置
     * 
     */ 
    public static ToolVO props(string id)
    {
        // Same configuration and lookup checks as equip, except that a missing entry is not turned
        // into null here.
        if (PackConfig.getConfig() == null) return null;
        Dictionary<string, object> json;
        try
        {
            json = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, object>;
        }
        catch {
            return null;
        }

        PropsVO props = new PropsVO();
        props.id = id;
        props.counts = 1;
        props.name = JsonUtil.getString(json, "name");
        props.color = JsonUtil.getInt(json, "color");
        props.auction = JsonUtil.getInt(json, "auction");
        // name, color and auction above are read before this check; the remaining fields are only
        // filled when the entry exists.
        if (json != null)
        {
			if (json.ContainsKey ("goldPrice")) props.goldPrice = JsonUtil.getInt (json, "goldPrice");
            props.use_lvl = JsonUtil.getInt(json, "use_lvl");
            props.des = JsonUtil.getString(json, "des");
            if (json.ContainsKey("outputDes")) props.outputDes = JsonUtil.getString(json, "outputDes");
            props.sellMoneyType = JsonUtil.getInt(json, "money_type");
            props.sysPrice = JsonUtil.getInt(json, "sys_price");
            props.unUse = JsonUtil.getInt(json, "unUse");
            props.cannotDestroy = JsonUtil.getInt(json, "cannotDestroy");
            if (json.ContainsKey("model")) props.model = JsonUtil.getString(json, "model");
            if (json.ContainsKey("use_des")) props.shortDes = JsonUtil.getString(json, "use_des");
            if (json.ContainsKey("type")) props.type = JsonUtil.getInt(json, "type");
            if (json.ContainsKey("winindex")) props.winIndex = JsonUtil.getInt(json, "winindex");
            if (json.ContainsKey("referenceId")) props.referenceId = JsonUtil.getInt(json, "referenceId");
            // Only the value 1 enables batch use; any other number sets false.
            if (json.ContainsKey("batchUse")) props.batchUse = JsonUtil.getInt(json, "batchUse") == 1 ? true : false;
            if (json.ContainsKey("attribute")) props.proList = JsonUtil.getMiniObject(json, "attribute") as List<object>;
			if(json.ContainsKey("overlap")){
				props.overlap = JsonUtil.getInt(json, "overlap");
			}
        }
        // The icon path follows the same rule as in equip: the item's own id when referenceId is
        // -1, referenceId otherwise.
        props.url = UrlManager.ModuleAtlasPath("toolIcon", (props.referenceId == -1 ? id : props.referenceId.ToString()), "uiatlas");
        return props;
    }

}
