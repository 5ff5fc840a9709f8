/*
 * Data holder for one item slot: pack type, index, id, stack count, icon url, tooltip, bind flag
 * and suit info, read and written through properties and copied by Clone.
 */
using Proto;

/**  
 * @file ToolBaseVO.cs
 * @brief 工具VO
 */
public class ToolBaseVO : IToolVO
{
    protected string _id;
    protected int _bind;
    protected ProtoSuit _suitInfo;
    protected string _url = null;
    protected string _tooltip = null;
    protected int _counts = 1;
    protected int _index = 0;
    protected int _packType = 0;

    /// <summary>
    /// Defaults index to -1 and counts to 0; the constructor always overwrites the field
    /// initializers, so _counts starts at 0, not 1.
    /// </summary>
    public ToolBaseVO(int packType = 0, int index = -1, string id = null, int counts = 0, string url = null, string tooltip = null, int bind=0, ProtoSuit suit = null)
    {
        _packType = packType;
        _index = index;
        _id = id;
        _counts = counts;
        _url = url;
        _tooltip = tooltip;
        _bind = bind;
        _suitInfo = suit;
    }


    /// <summary>
    /// ID
    /// </summary>
    public string id
    {
        get { return _id; }
        set { _id = value; }
    }
    /// <summary>
    /// 索引
    /// </summary>
    public int index
    {
        get { return _index; }
        set { _index = value; }
    }

    /// <summary>
    /// 类型,如:PackWindow
    /// </summary>
    public int packType
    {
        get { return _packType; }
        set { _packType = value; }
    }

    public int counts
    {
        get { return _counts; }
        set { _counts = value; }
    }

    public string tooltip
    {
        get { return _tooltip; }
        set { _tooltip = value; }
    }

    public string url
    {
        get { return _url; }
        set { _url = value; }
    }

    public int bind
    {
        get { return _bind; }
        set { _bind = value; }
    }

    public ProtoSuit suitInfo
    {
        get { return _suitInfo; }
        set { _suitInfo = value; }
    }

    public string toString()
    {
        // Debug text in bracketed key:value form; bind follows tooltip without a comma.
        return "[_packType:" + _packType + ",index:" + index + ",id:" + id + ",count:" + counts + ",url:" + url + ",tooltip:" + tooltip + "bind:" + bind+"]";
    }

    /// <summary>
    /// 克隆一些必要的信息
    /// </summary>
    /// <returns></returns>
    public IToolVO Clone()
    {
        // Field-by-field copy; the ProtoSuit reference is shared with the original.
        return new ToolBaseVO(_packType, _index, _id, _counts, _url, _tooltip, _bind, _suitInfo);
    }
}
