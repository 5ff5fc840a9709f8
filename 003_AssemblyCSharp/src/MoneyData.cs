/**  
 * @file MoneyData.cs
 * @brief 货币数据
 */
public class MoneyData
{
    /// <summary>
    /// 元宝
    /// </summary>
    public int gold = 0;
    /// <summary>
    /// 绑定元宝
    /// </summary>
    public int bind_gold = 0;
    /// <summary>
    /// 铜钱
    /// </summary>
    public int copper = 0;
    /// <summary>
    /// 绑定铜钱
    /// </summary>
    public int bind_coppper = 0;
    /// <summary>
    /// 积分
    /// </summary>
    public long score = 0;
    /// <summary>
    /// 军功
    /// </summary>
    public int exploit = 0;
    /// <summary>
    /// 名声
    /// </summary>
    public long reputation = 0;

    public MoneyData()
    {
    }
}
