using AssemblyCSharp;
using Proto;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 道具对象
/// </summary>
public class ToolVO : ToolBaseVO
{
    /// <summary>ToolImage.cellType of item kinds shown apart from the bag: an opened box's rewards show the detail only.</summary>
    public enum PropType { openBox = Constant.Pack_Cell_Type_12 }
    /// <summary>
    /// 名称
    /// </summary>
	public string name;
    /// <summary>
    /// 描述
    /// </summary>
    public string des;
    /// <summary>
    /// 颜色
    /// </summary>
    public int color;
    /// <summary>
    /// Minimum level shown on the tooltip.
    /// </summary>
    public int use_lvl;
    public int type;
    public int winIndex;
    public int vipType;
    /// <summary>
    /// Stat pairs shown by NormalItem, each a List&lt;object&gt; in the form [key, value]. Null
    /// means there is no stats block.
    /// </summary>
    public List<object> proList;
    public string shortDes;
    public int goldPrice = 0;
    /// <summary>
    /// Sale price. 0 or less means the item cannot be sold.
    /// </summary>
    public int sysPrice = 0;
    public int sellMoneyType = 0;
    public ShopItemVO shopData = null;
    public MallItemVO mallData = null;
    /// <summary>
    /// Source text. The empty string is the default, and NormalItem checks for it to tighten the
    /// layout.
    /// </summary>
    public string outputDes = "";
    public AuctionBrowseVO auctionData = null;
    public int auction = 0;
    public bool serverMore = false;
    public int overlap = 1;
    public int cannotDestroy = 0;
    /// <summary>
    /// -1 means the icon is keyed by the item's own id. Any other value names the item whose icon
    /// is used.
    /// </summary>
    public int referenceId = -1;
    public bool batchUse = false;
    public int attack_min= 0;
    public int attack_max= 0;
    public int defence_min= 0;
    public int defence_max= 0;
    public bool isNew = false;
    public int tried_part = 0;

    public ToolVO() : base() { }
}
