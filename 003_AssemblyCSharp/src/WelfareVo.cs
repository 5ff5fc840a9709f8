using UnityEngine;
    
public class SignVo
{
    public ToolVO toolVo;
    public int index;
    /// <summary>
    /// -1 marks a day with no VIP bonus, and SignItem hides the badges for it.
    /// </summary>
    public int vipLvl = -1;
    public int countNum = -1;
    //显示的等级
    public int needShowLvl = -1;
}

public class GiftVo
{
    public int id;// I int 必填 礼包类型的ID
    public string name;// N string 必填礼包名称
    public string desc;// D string 必填 礼包描述
    public int type;// T int 必填1=天数,2=VIP等级,3=等级 ,4.VIP没有可领取次数
    public int count;// C int 必填 对应type的数值(天数,VIP等级,人物等级)
    public int left_times;// LT int 必填 剩余领取礼包次数
    public int icon_id;
}
