#region 包裹数据结构
/** 装备更新数据 */

using Proto;
using System.Collections.Generic;
using AssemblyCSharp;
/// <summary>
/// Holds the equipment extras carried by PackUpdateVO.equipData. jewel_list and specialJewel start
/// as empty objects rather than null, while the other reference fields start as null.
/// </summary>
public class PackEquipUpdateVO
{
    public List<Proto.ProtoPairObj> jewel_list = new List<Proto.ProtoPairObj>();
    public Proto.ProtoPairObj specialJewel = new Proto.ProtoPairObj();
    public int intensity_level;//强化等级
    public FashionVo fashionVo; //翅膀
    public int luckValue;
    public List<EquipWashGroupVO> superInfo;
    public EquipWashInfo washInfo;
}
/** 打包信息 */
public class PackInfoVO
{
	public int counts=0;
	public int index=0;
	public int packType=0;
	/** 绑定 */
	public int bind=0;
}
/** 包裹道具信息
 */
public class PackUpdateVO
{
    /** 包裹类型 */
    public int packType;
    /** 索引 */
    public int index;
    /** id */
    public string id;
    /** 数量 */
    public int count;
    /** 绑定 */
    public int bind;
    public PackEquipUpdateVO equipData;
    public ProtoSuit suit;
    public int new_tag = 1;
    public float increaseHrut = 0;
    public float reduceHurt = 0;
    /// <summary>
    /// All parameters are optional, so new PackUpdateVO() gives a zero packType, index, count and
    /// bind with a null id. equipData and suit are left null.
    /// </summary>
    public PackUpdateVO(int packType = 0, int index = 0, string id = null, int count = 0, int bind = 0)
    {
        this.packType = packType;
        this.index = index;
        this.id = id;
        this.count = count;
        this.bind = bind;
    }
    /// <summary>
    /// Builds a one-line text dump, for example [packType:1,index:3,id:abc,count:2,bind:0]. A null
    /// id prints as nothing after "id:".
    /// </summary>
    public string toString2()
    {
        return "[packType:" + this.packType + ",index:" + this.index + ",id:" + this.id + ",count:" + this.count + ",bind:" + this.bind + "]";
    }
}
public class PLUUpdateItem
{
	public int index;
	public PackUpdateVO data;
	public int action;
}
#endregion
