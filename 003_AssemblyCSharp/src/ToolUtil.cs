/*
 * Item helpers keyed by string ids. The leading digits of an id give its kind, and PackConfig
 * entries give part, career, source id and flags. Names are wrapped in quality colours taken from
 * QuasInt. Material strings compare the bag count from PackListUtil with a required cost and
 * switch the count colour when it falls short. The static label arrays call LanUtil.getValue once,
 * when the class is first used, so LanUtil must be ready by then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class ToolUtil
{
	public const int UN_BIND = 0;
	public const int USE_BIND = 1;
	public const int BINDED = 2;
	
	/// <summary>
	/// One entry per bind constant, in the same 0–2 order as UN_BIND, USE_BIND and BINDED.
	/// </summary>
	public static string[] BIND_TYPE_ARR = {
		LanUtil.getValue(107000),
		LanUtil.getValue(107001),
		LanUtil.getValue(107002)
	};
	
	public static string[] Money = {
		LanUtil.getValue(107022),
		LanUtil.getValue(107023),
		LanUtil.getValue(107024),
		LanUtil.getValue(107025)
	};
	
	public static Color32[] Quas = {
				new Color32(0x00,0x00,0x00,0xff),
				new Color32(0xff,0xff,0xff,0xff),
				new Color32(0x00,0xff,0x00,0xff),
				new Color32(0x00,0x66,0xff,0xff),
				new Color32(0xff,0x00,0xff,0xff),
				new Color32(0xff,0x7f,0x00,0xff),
				new Color(0xff,0x00,0x00,0xff)
			};
	
	/// <summary>
	/// Indexed by an item's color value. There are 7 entries, so a value outside 0–6 throws
	/// IndexOutOfRangeException. QuasInt_1 differs only at indices 3 and 4.
	/// </summary>
	public static string[] QuasInt = {
		"000000",
		"ffffff",
		"07ff01",
		"0066ff",
		"cc00ff",
		"ffb400",
		"FF0000"
	};

	public static string[] QuasInt_1 = {
		"000000",
		"ffffff",
		"07ff01",
		"001add",
		"f24aff",
		"ffb400",
		"FF0000"
	};
					
	public static int[] QuasUnit = {
		0xe96ac8,
		0x00FF00,
		0x006aff,
		0xff00ff,
		0xff8000,
		0xff0000
	};
	
	public const int EQUIP=1;
	public const int PROPS=2;
	public const int DRUG=200;
	public const int MATERIAL=201;
	 
	 
	public static string[] partLabel=new string[]{
		"",
		LanUtil.getValue(107003),
		LanUtil.getValue(107004),
		LanUtil.getValue(107005),
		LanUtil.getValue(107006),
		LanUtil.getValue(107007),
		LanUtil.getValue(107008),
		LanUtil.getValue(107009),
		LanUtil.getValue(107010),
		LanUtil.getValue(107011),
		LanUtil.getValue(107012),
		LanUtil.getValue(107013),
		LanUtil.getValue(107014)
		};
	
	public static string[] colorStr={
		 LanUtil.getValue(107015),
		 LanUtil.getValue(107016),
		 LanUtil.getValue(107017),
		 LanUtil.getValue(107018),
		 LanUtil.getValue(107019),
		 LanUtil.getValue(107020),
		 LanUtil.getValue(107021)
	};
	
	public static string[] career= {
		"",
		LanUtil.getValue(107026),
		LanUtil.getValue(107027),
		LanUtil.getValue(107028)
	};


    // 背包中道具类型
	public static int getItemPackType(string id)
	{
		// Maps the detailed type to a bag tab: EQUIP → 1, DRUG → 2, MATERIAL → 3, anything else →
		// 4. For example, an id starting "201" gives 201, which maps to 3.
		int type = getTypeMore(id);
		switch(type)
		{
		case EQUIP:
			type=1;
			break;
		case DRUG:
			type=2;
			break;
		case MATERIAL:
			type=3;
			break;
		default:
		   type=4;
			break;
		}		
		return type;
	}

    // 拆解时，道具是否可拆卸
    public static int GetItemPickUpType(string id)
    {
        // Non-equipment gives 1. For equipment the config part decides: PART_WEAPON (11) gives 2
        // and any other part gives 3, including -1 when the part is missing.
        int type = getTypeMore(id);
        switch (type)
        {
            //装备
            case EQUIP:
                if (getEquipsPart(id) == PART_WEAPON) 
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
                break;
            default:
                return 1;
                break;
        }
    }
		
	/// <summary>
	/// These are mutable static fields, not constants. AttackEquip copies their values when the
	/// class initializes, so reassigning a PART_ field later does not change it.
	/// </summary>
	public static int PART_SHOULER=1,PART_CLOTH=2,PART_PANT=3,PART_CUFF=4,PART_BELT=5,PART_SHOE=6,PART_HELM=7,PART_NECKLACE=8,PART_AMULET=9,
	             PART_RING=10,PART_WEAPON=11,PART_GLOVE=12,PART_TITLE=22;
	public static int[] AttackEquip={PART_CUFF,PART_NECKLACE,PART_AMULET,PART_RING,PART_WEAPON,PART_GLOVE};

	public static string[] proType = {
		"defence",
		"attack"
	};

	public static Color[] nameColor = {
		Color.red,
		Color.yellow,
		Color.white,
		new Color(0.09019608f, 0.64705884f, 1f),
		new Color(1f, 0.09019608f, 0.9019608f)
	};
		 
	public static int getType(string id) 
	{
        // Parses the first character only. A non-digit throws FormatException, and an empty id
        // throws ArgumentOutOfRangeException.
        return int.Parse(id.Substring(0,1));
	}

	public static int getPropsType(string id) 
	{
        // Characters 1–2 of the id. The id needs at least 3 characters.
        return int.Parse(id.Substring(1,2));
	}
	
	public static int getEquipsType(string id) 
	{
        return int.Parse(id.Substring(1,2));
	}

	public static int getEquipsPart(string id) 
	{
        Dictionary<string, System.Object> dic;
        try
        {
            // Only exceptions thrown by the config lookup become -1. An entry without "part" also
            // gives -1.
            dic = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, System.Object>;
        }
        catch
        {
            return -1;
        }
        if (dic.ContainsKey("part"))
             return JsonUtil.getInt(dic, "part");
        return -1;
	}
    //strengthen1.apply 装备的真实ID
    public static string getSrcId(string id)
    {
        Dictionary<string, System.Object> dic;
        try
        {
            dic = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, System.Object>;
        }
        catch
        {
            return "";
        }
        if (dic.ContainsKey("srcCid"))
            return JsonUtil.getString(dic, "srcCid");
        return "";
    }

    //在世界装备中可操作
    public static bool canPutInFactionWarehouse(string id)
    {
        Dictionary<string, System.Object> dic;
        try
        {
            dic = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, System.Object>;
        }
        catch
        {
            return false;
        }
        // True only when "can_lstore" is exactly 1. A missing key or a failed lookup gives false.
        if (dic.ContainsKey("can_lstore"))
            return JsonUtil.getInt(dic, "can_lstore") == 1;
        return false;
    }

	public static int getEquipCareer(string id) 
	{
        Dictionary<string, System.Object> dic;
        try
        {
            dic = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, System.Object>;
        }
        catch
        {
            return -1;
        }
        if (dic.ContainsKey("career"))
            return JsonUtil.getInt(dic, "career");
        return -1;
	}

	public static int getTypeMore(string id) 
	{
		int type=1;
		type=getType(id);
		// A first digit of 0 or above 5 gives -1. Types 1, 3, 4 and 5 pass through unchanged.
		if(type<EQUIP||type>5)
		{
			return -1;
		}
		switch(type)
		{
		case PROPS:
			type=getPropsType(id);
			// For props, the sub-type is offset by DRUG (200). For example, "201…" gives 1 + 200 =
			// 201 (MATERIAL). A sub-type of 0 is returned as 0.
			if(type>0)
			{
				type=type+DRUG;
			}
			break;
		}
		return type;		
	}
	
	public static Color32 getPropsColor(int color)
	{
		return Quas[color];
	}
	
	
	public static  string getEquipItemName(EquipVO vo){
		if(vo!=null&&vo.intensifyLevel==0){
			// With no intensify level, only the name is shown. Otherwise "+level" is appended,
			// e.g. "name+3", in the same quality colour.
			return vo==null?"???":FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
		}else
		return vo==null?"???":FontConfig.makeColorStr(vo.name+"+"+vo.intensifyLevel,QuasInt[vo.color]);
	}
	
	public static  string getItemNameWithColor(ToolVO vo){
		return vo==null?"???":FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
	}
	
	public static  string getItemNameWithColorById(string id){
		ToolVO vo = PackListUtil.getInstance().getVoInBag(id);
		return vo==null?"???":FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
	}

	public static bool isEnoughMaterial(string id,int cost){
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);
		if(vo.counts< cost){
			return false;
		}
		return true;
	}

	/// <summary>
	/// 是否存在未绑定材料
	/// </summary>
    public static bool IsHasUnBindMaterial(string id)
    {
        // Compares the count of the VO returned by getVoByBindType for (id, 0, -1) against zero.
        if (PackListUtil.getInstance().getVoByBindType(id, 0, -1).counts > 0)
            return true;
        return false;
    }

	private static ToolVO textItemVO;
	
	
	/// <param name="type"> type=1需要材料名*需要的数值;type=2,材料名*背包做拥有数/需求材料数;type=3,材料名*拥有数值;type=4,材料名*背包做拥有数/需求材料数</param>
	public static string makeMaterialString(string id,int cost,UILabel label = null, int type = 1, bool checkNum = true){
		string rs = "";
		string color = "FFFFFF";
		textItemVO =MoreUtil.PackVo(id);
		textItemVO.counts=PackListUtil.getInstance().getVoInBag(id).counts;
		// With checkNum false, the count colour stays FFFFFF even when the bag is short.
		if(checkNum && !isEnoughMaterial(id,cost))
		{
			color = "FF0000";
		}
		
		rs = getItemNameWithColor(textItemVO);
		// Sets the label's name to the item id so onClickItem can rebuild the item from
		// gameObject.name, and sizes the collider to the item name.
		if (label != null)
		{
			FontConfig.fixedColliderSize(textItemVO==null?"???":textItemVO.name,label);
			label.name = textItemVO==null?"":textItemVO.id.ToString();
            UIEventListener listener = UIEventListener.Get(label.gameObject);
            listener.onClick = onClickItem;
		}
        // Worked example with cost 5 and 3 in the bag. Type 1 gives "name x 5" with 5 in the
        // shortage colour. Type 2 gives "name 5/3" with only 3 coloured. Type 3 gives "name * 5"
        // in the quality colour. Type 4 gives "name 3/5" with 3 coloured. Any other type returns
        // just the coloured name.
        switch (type)
        {
            case 1: rs += " x "; rs += FontConfig.makeColorStr(cost.ToString(), color); break;
            case 2: rs = rs + " " + cost + "/" + FontConfig.makeColorStr(textItemVO.counts.ToString(), color); break;
            case 3: rs = rs + FontConfig.makeColorStr(" * " + cost, QuasInt[textItemVO.color]); break;
            case 4: rs = rs + " " + FontConfig.makeColorStr(textItemVO.counts.ToString(), color) + "/" + cost; break;
        }
		return rs;
	}

    private static void onClickItem(GameObject gameObject)
    {
        // The item id comes from the label name set in makeMaterialString or makeMaterialString5.
        ItemDetailUtil.openDetail(12, MoreUtil.PackVo(gameObject.name));
    }
	
	//新的item颜色
	public static string makeMaterialString2(string id,int cost){
		string rs = "";
		string color = "FFFFFF";
		
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);
		
		if(vo.counts< cost)
		{
			color = "FF0000";
		}
		
		rs = FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
        // The cost carries the shortage colour and is followed by "/owned". The whole suffix is
        // wrapped in FFFFFF. For example, cost 5 with 3 owned gives " 5/3" with 5 marked as short.
        rs += FontConfig.makeColorStr(" " + FontConfig.makeColorStr(cost.ToString(), color) + "/" + vo.counts, "FFFFFF");
		return rs;
	}
	public static string makeMaterialForHuaLong(string id,int cost){
		string rs = "";
		string color = "FFFFFF";
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);
		int needCost=vo.counts;
		
		// needCost is the owned count, so the colour turns red when the bag holds fewer than cost.
		if(needCost< cost)
		{
			color = "FF0000";
		}
		
		rs = FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
        rs += FontConfig.makeColorStr(" " + FontConfig.makeColorStr(cost.ToString(), color) + "/" + needCost, "FFFFFF");
		return rs;
	}
	/// <summary>
	/// 道具是否足够
	/// </summary>
	public static bool isMaterialEnough(string id,int need ){
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);
		if(vo.counts< need)
			return false;
		else
			return true;
	}
	/// <summary>
	/// 需要道具数目
	/// </summary>
	public static int needMaterialCounts(string id,int need ){
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);
		// Returns only the shortfall. For example, need 5 with 3 owned gives 2, and owning at
		// least need gives 0.
		if(vo.counts< need)
			return need-vo.counts;
		return 0;
	}
	
	/// <summary>
	/// 根据id获取物品按照品阶显示的颜色
	/// </summary>
	/// <param name="id">Identifier.</param>
    public static string getItemNameWithColor(string id)
    {
		string rs="";
		string color = "FFFFFF";
		ToolVO vo=PackListUtil.getInstance().getVoInBag(id);		
		
		rs = FontConfig.makeColorStr(vo.name,QuasInt[vo.color]);
		return rs;
	}
    public static string makeMaterialString3(string id, int num)
    {
        string rs = "";
        ToolVO vo = PackListUtil.getInstance().getVoInBag(id);
        rs = FontConfig.makeColorStr(vo.name + "*" + num, QuasInt[vo.color]);
        return rs;
    }
	/// <summary>
	/// 根据起ID能否获取 前面是物品名字 后面：num个(拥有num)
	/// </summary>
    public static string makeMaterialString4(string id, int num)
    {
        string rs = "";
        ToolVO vo = PackListUtil.getInstance().getVoInBag(id);
        rs = FontConfig.makeColorStr(vo.name + ": " + num , QuasInt[vo.color]);
		return rs;
    }

    public static bool getCloseORweaponByID(string fashionID)
    {
        // Matches "10302" anywhere in the id, not only as a prefix.
        if (fashionID.IndexOf("10302") != -1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool isFashionOrNot(string id)
    {
        Dictionary<string, System.Object> dic;
        try
        {
            dic = JsonUtil.getMiniObject(PackConfig.getConfig(), id.ToString()) as Dictionary<string, System.Object>;
        }
        catch
        {
            return false;
        }
        // Only the presence of the "fashion" key counts, not its value.
        if (dic.ContainsKey("fashion"))
            return true;
        return false;

    }

    public static bool isMountEquip(string id)
    {
        // Unlike getCloseORweaponByID, this checks for "104" only at the start of the id.
        return id.StartsWith("104");
    }

    //紧挨着传入的label处理
    public static string makeMaterialString5(string id, int cost, UILabel label = null, int type = 1, bool checkNum = true)
    {
        string rs = "";
        // Differs from makeMaterialString in the default count colour, 1A251B. In type 2 the whole
        // "cost/owned" text is coloured, not only the owned count.
        string color = "1A251B";
        textItemVO = MoreUtil.PackVo(id);
        textItemVO.counts = PackListUtil.getInstance().getVoInBag(id).counts;
        if (checkNum && !isEnoughMaterial(id, cost))
        {
            color = "FF0000";
        }

        rs = getItemNameWithColor(textItemVO);
        if (label != null)
        {
            FontConfig.fixedColliderSize(textItemVO == null ? "???" : textItemVO.name, label);
            label.name = textItemVO == null ? "" : textItemVO.id.ToString();
            UIEventListener listener = UIEventListener.Get(label.gameObject);
            listener.onClick = onClickItem;
        }
        switch (type)
        {
            case 1:
                rs += " x ";
                rs += FontConfig.makeColorStr(cost.ToString(), color);
                break;
            case 2:
                string label1 = cost + "/" + textItemVO.counts;
                rs = rs + " " + FontConfig.makeColorStr(label1, color);
                break;
            case 3:
                rs += FontConfig.makeColorStr(" * " + cost, QuasInt[textItemVO.color]);
                break;
            case 4:
                rs = rs + " " + FontConfig.makeColorStr(textItemVO.counts.ToString(), color) + "/" + cost;
                break;
        }
        return rs;
    }
}
