/// <summary>
/// Extends ToolVO with three extra stats stored as strings: defence, tenacity and dodge. The
/// constructor builds the object from an existing ToolVO by copying its fields one by one, then
/// sets the three stats from its arguments. Any ToolVO field not assigned here keeps its default,
/// and a null vo argument fails on the first read.
/// </summary>
public class KeepsakeVO : ToolVO
{
    public string defence;
    public string tenacity;
    public string dodge;
    public KeepsakeVO(string defence, string tenacity, string dodge, ToolVO vo)
    {
        this.packType = vo.packType;
        this.index = vo.index;
        this.id = vo.id;
        this.counts = vo.counts;
        this.url = vo.url;
        this.tooltip = vo.tooltip;
        this.bind = vo.bind;
        this.suitInfo = vo.suitInfo;
        this.name = vo.name;
        this.goldPrice = vo.goldPrice;
        this.sysPrice = vo.sysPrice;
        this.sellMoneyType = vo.sellMoneyType;
        this.shopData = vo.shopData;
        this.mallData = vo.mallData;
        this.des = vo.des;
        this.outputDes = vo.outputDes;
        this.color = vo.color;
        this.use_lvl = vo.use_lvl;
        this.auctionData = vo.auctionData;
        this.auction = vo.auction;
        this.serverMore = vo.serverMore;
        this.overlap = vo.overlap;
        this.cannotDestroy = vo.cannotDestroy;
        this.type = vo.type;
        this.winIndex = vo.winIndex;
        this.referenceId = vo.referenceId;
        this.batchUse = vo.batchUse;
        this.vipType = vo.vipType;
        this.proList = vo.proList;
        this.defence = defence;
        this.tenacity = tenacity;
        this.dodge = dodge;
    }
}
