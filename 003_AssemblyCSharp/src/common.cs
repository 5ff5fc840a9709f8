/*
 * Declares the shared types of the game client: enums for item quality, equipment actions,
 * careers, escort cars, SDK platforms and UI options, callback delegates, and interfaces for
 * items, auctions, dragging, cooldowns, tabs and encoding. Apart from the ProData struct's fields,
 * nothing here holds data, and nothing runs logic. Other code passes these types between its own
 * classes.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Security.Cryptography;

/// <summary>
/// 商品类型
/// </summary>
public enum ToolType
{
    /// <summary>
    /// Numbering starts at 1, so default(ToolType) is 0, which matches no named member.
    /// </summary>
    Orange = 1,// 橙
    Purple = 2,//紫
    Blue = 3,// 蓝
    Green = 4,// 绿
    White = 5,// 白
    Prop = 6,// 道具
    Jewel = 7,//珠子
};

public enum FundCardType
{
    Week,
    Month
}
//装备处理类型
public enum HandleType
{
    /// <summary>
    /// Also starts at 1, so a zeroed HandleType field names no action.
    /// </summary>
    Intensify = 1,
    Upgrade = 2,
    Quenching = 3,
    Wash = 4,
    Inlay = 5,
    Inherit = 6,
    Resolve = 7,
    ToOrange = 8,
}

public enum VipAndFashionOutDateType
{
    Vip,
    Fashion,
}

public enum CompoundType
{
    forge,
    gem,
    pet
}

public enum SacrificeBallType
{
    GOLD,
    WOOD,
    WATER,
    FIRE,
    SOIL,
}

public enum HL_Career
{
    /// <summary>
    /// Careers start at 1, so 0 can stand for no career without clashing with a member.
    /// </summary>
    Fighter = 1,//战士
    Master = 2,//法师
    Assassin = 3,//刺客
}

public enum FactionExpressCarType
{
    Bronze = 0,
    /// <summary>
    /// Silver and Gold take 1 and 2 implicitly after the explicit Bronze = 0.
    /// </summary>
    Silver,
    Gold
}

public enum FECarMapIconType
{
    //-------- 车
    CAR = 0,//判断 行镖玩家

    // -------- NPC
    NPC_1 = 1,// 单次
    NPC_2 = 2,// 双次
}

public enum SDKMessageType
{
    ON_NOTIFICATION,
    ON_CHANGE_NET_STATE,
    ON_LOGIN,
    ON_GET_PHONE_INFO,
    ON_LOGOUT,
    ON_CLICK_RETRY,
    ON_CHANGE_USER
}

[Flags]
public enum SDKPlatformType
{
    nosdk = 0,
    yijie = 1,
    uc = 2,
    qianyou = 3,
    baidu = 4,
    LeWan = 5,
    quick = 6,
    ljapp = 7,
    syg = 8,
    mumayi = 9,
    TanWan = 10,
    OPPO = 11,
    huawei = 12,
    mi = 13,
    qihoo = 14,
    Vivo = 15,
    YSDK = 16,
    YY = 17,
    WeiUU = 18,
    youai = 19,//非标准
    kuaifa = 20,  //快发
    lying = 21,  //丽影
    ymfx = 22,  //葫芦侠
    yinhu = 23,  //隐乎
    dkm = 24,  //叮咔猫
    qianqi = 25,  //千奇
    east2d = 26,  //东方2D
}

/// <summary>
/// 主界面UI按纽次级菜单类型
/// </summary>
public enum TipOption
{
    Hooking = 0,
    TempOperation = 1,
    Walking = 2,
    /// <summary>
    /// An unset TipOption field is 0, which reads as Hooking, not None, so None must be assigned
    /// explicitly.
    /// </summary>
    None = 3
}

public enum BandMode
{
    Narrow,
    Wide,
    Max
};

public enum CarType
{
    /// <summary>
    /// Bronze, Silver and Gold are 0, 1 and 2, the same numbers as FactionExpressCarType, but the
    /// two enums are distinct types and converting between them needs a cast.
    /// </summary>
    Bronze,
    Silver,
    Gold
}

public delegate void CarSelectedHandler(CarType type, bool state);

public delegate void VoidCallback();

public delegate void IntCallback(int v);

// 数量类型
public enum ProType
{
    intensify,      // 装备强化
    gem,            // 宝石强化
}

// 数量结构
public struct ProData
{
    public int currentLevel;// 当前等级
    public ProType type;    // 类型
    public int nextLevel;   // 下一级
    public int currentCount;// 当前数量
    public int nextCount;   // 下一级数量
    /// <summary>
    /// ProData is a value type, so a copy changed elsewhere leaves the original's fields untouched.
    /// </summary>
    public bool isActivity;     // true ：强化中, false : 非强化中
}

// 拍卖物品接口
// structure from CrossAuctionInfoVO or AuctionInfoVO
public interface IAuctionVO
{
    string id { get; set; }
    int counts { get; set; }
    int price { get; set; }       // 当前单品价格
    int moneyType { get; set; }
}

// 可拖拽的图标
public interface IDragAbleImage
{
    string itemFrom { get; set; }
    /// <summary>
    /// The property has only a setter, so callers can switch dragging on or off but cannot read it
    /// back through this interface.
    /// </summary>
    bool dragAble { set; }
}

// 冷却调用接口
public interface ICoolDown
{
    void notifyCooling(string id, int percent, int remainTime, int totalTime);
}

public interface IToolImage
{
    IToolVO Value { get; set; }
    void UpdateImage();
}

public interface IExeAction
{
    void start();
    void dispose();
}

public interface INewBieButton
{
    int width { get; set; }
    int height { get; set; }
    GameObject owner { get; }
}

public interface IToolLock
{
    /// <summary>
    /// With isLock defaulting to true, toolLock(id) locks; unlocking needs an explicit false.
    /// </summary>
    void toolLock(int id, bool isLock = true);
}

public interface IToolVO
{
    int packType { get; set; }
    int index { get; set; }
    string id { get; set; }
    int counts { get; set; }
    string tooltip { get; set; }
    string url { get; set; }
    int bind { get; set; }
    Proto.ProtoSuit suitInfo { get; set; }
    IToolVO Clone();
}

public interface Icode
{
    /// <summary>
    /// Encode turns shorts into bytes and Decode takes bytes back to shorts.
    /// </summary>
    byte[] Encode(short[] data);
    short[] Decode(byte[] data);
}

public interface ITabbed
{
    void init();
    void dispose();
    bool isCreated();
    string getTitle();          // 获取选项卡中文名称
    string getEnglishTitle();   // 获取选项卡英文名称
}

internal interface ICreatRole
{
    void onRoleCreateSuccess();
    void onRoleCreateError();
    void onConnectionError();
}



/// <summary>
/// The handler takes no arguments and returns the current index as an int.
/// </summary>
public delegate int SacrificeBallPanelCurrentIndexEventHandler();

public delegate void OnAreaResultRankBeStrongButtonClickEventHandle();

public delegate void OnFECarViewSelectEventHandler(FactionExpressCarType type, bool state);
// cell被选中
public delegate void XTableViewCellDidSelectedEventHandler(GameObject obj, int cellIndex);
