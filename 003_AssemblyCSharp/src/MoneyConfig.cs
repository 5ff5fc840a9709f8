/*
 * Money helpers over the player's MoneyData. A type code picks the balance: 0 bind copper, 1
 * copper, 2 bind gold, 3 gold, 4 copper plus bind copper. isEnoughMoney compares a cost with that
 * balance, and the make*String methods build "cost/owned" labels colored by that check.
 * getProtoMoneyString turns a ProtoMoney into text from localized pieces looked up with LanUtil.
 * Color tags use the "[RRGGBB]text[-]" form that NGUI labels read.
 */
using AssemblyCSharp;
using Proto;

/**  
 * @file MoneyConfig.cs
 * @brief 货币相关接口
 */


public class MoneyConfig
{

    /// <summary>
    /// Filled from LanUtil when the class initializes.
    /// </summary>
    public static string[] MONEY_TYPE_ARR = { LanUtil.getValue("100208"), LanUtil.getValue("100209"), LanUtil.getValue("100210"), LanUtil.getValue("100211") };

    /// <summary>
    /// 元宝
    /// </summary>
    public const int GOLD = 3;
    /// <summary>
    /// 绑定元宝
    /// </summary>
    public const int BIND_GOLD = 2;
    /// <summary>
    /// 铜钱
    /// </summary>
    public const int COPPER = 1;
    /// <summary>
    /// 绑定铜钱
    /// </summary>
    public const int BIND_COPPER = 0;
    /// <summary>
    /// 总铜钱
    /// </summary>
    public const int TOTAL_COPPER = 4;

    public MoneyConfig()
    {
    }

    /// <summary>
    /// 获取钱 "50银钱  30铜钱"
    /// </summary>
    /// <param name="money">金钱数</param>
    /// <param name="no_bind_copper">是否显示绑定铜钱</param>
    /// <param name="no_copper">是否显示铜钱</param>
    /// <returns></returns>
    public static string getProtoMoneyString(ProtoMoney money, bool no_copper = true, bool no_bind_copper = true)
    {
        // Each positive amount adds the same prefix text, the number and a per-currency suffix,
        // each after a space except gold, so the result starts with a space when gold is 0. Zero
        // or negative amounts add nothing, and all zero gives "".
        string tempStr = "";
        if (money.gold > 0) tempStr += LanUtil.getValue("100220") + money.gold + LanUtil.getValue("100211");
        
        if (money.bind_gold > 0) tempStr += " " + LanUtil.getValue("100220") + money.bind_gold + LanUtil.getValue("100210");

        if (money.copper > 0)
        {
            // Copper is shown only while no_copper is true, its default; bind copper follows
            // no_bind_copper the same way.
            if (no_copper) tempStr += " " + LanUtil.getValue("100220") + money.copper + LanUtil.getValue("100209"); ;
        }

        if (money.bind_copper > 0)
        {
            if (no_bind_copper) tempStr += " " + LanUtil.getValue("100220") + money.bind_copper + LanUtil.getValue("100208");
        }

        return tempStr;
    }

    /// <summary>
    /// 是否足够此类金钱
    /// </summary>
    /// <param name="cost"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool isEnoughMoney(int cost, int type)
    {
        bool enough = false;

        // A type outside 0 to 4 leaves enough false.
        if (type == 0)
        {
            enough = PlayerData.getInstance().data.moneyData.bind_coppper >= cost;
        }
        else if (type == 1)
        {
            enough = PlayerData.getInstance().data.moneyData.copper >= cost;
        }
        else if (type == 2)
        {
            enough = PlayerData.getInstance().data.moneyData.bind_gold >= cost;
        }
        else if (type == 3)
        {
            enough = PlayerData.getInstance().data.moneyData.gold >= cost;
        }
        else if (type == 4)
        {
            // Type 4 sums both copper balances, so 30 copper plus 20 bind copper covers a cost of
            // 50.
            enough = PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper >= cost;
        }

        return enough;
    }

    public static string makeNormalString(int cost, int ownCount)
    {
        string colorStr = "[FFFFFF]";
        // Example: cost 5 with 3 owned gives "[FF0000]5[-]/3"; cost 3 with 5 owned gives
        // "[FFFFFF]3[-]/5".
        if (cost > ownCount)
        {
            colorStr = "[FF0000]";
        }
        return colorStr + cost.ToString() + "[-]/" + ownCount.ToString();
    }

    public static string makeMoneyString(int cost, int type, bool needColor = true)
    {
     
        string str = "";
        string colorStr = "FFFFFF";
        string tempMoneyStr="";

        // An unknown type is never enough, so it shows red with an empty owned amount.
        if (!isEnoughMoney(cost, type)) colorStr = "ff0000";
        
        if (type == 0)
        {
            tempMoneyStr = PlayerData.getInstance().data.moneyData.bind_coppper.ToString();
        }
        else if (type == 1)
        {
            tempMoneyStr = PlayerData.getInstance().data.moneyData.copper.ToString();
        }
        else if (type == 2)
        {
            tempMoneyStr = PlayerData.getInstance().data.moneyData.bind_gold.ToString();
        }
        else if (type == 3)
        {
            tempMoneyStr = PlayerData.getInstance().data.moneyData.gold.ToString();
        }
        else if (type == 4)
        {
            tempMoneyStr = (PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper).ToString();
        }

        if (needColor)
            str = string.Format("{0}/{1}", cost, FontConfig.makeColorStr(tempMoneyStr, colorStr));
        else
            str = string.Format("{0}/{1}", cost, tempMoneyStr);

        return str;
    }

    public static string makeMoneyString2(int cost, int type, bool needColor = true)
    {
        string str="";
        // A dark default color when affordable, red when not.
        string colorStr = "1A251B";
        if (!isEnoughMoney(cost, type)) colorStr = "ff0000";

        str = cost.ToString() ;
        str += "/";

        if (type == 0)
        {
            str += PlayerData.getInstance().data.moneyData.bind_coppper.ToString();
        }
        else if (type == 1)
        {
            str += PlayerData.getInstance().data.moneyData.copper.ToString();
        }
        else if (type == 2)
        {
            str += PlayerData.getInstance().data.moneyData.bind_gold.ToString();
        }
        else if (type == 3)
        {
            str += PlayerData.getInstance().data.moneyData.gold.ToString();
        }
        else if (type == 4)
        {
            str += (PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper).ToString();
        }

        if (needColor)
        {
            // Here the whole "cost/owned" text is wrapped; type 1, cost 50 and 30 copper gives
            // "[ff0000]50/30[-]".
            str = string.Format("[{0}]{1}[-]", colorStr, str);
        }

        return str;
    }
}
