/*
 * Plain holder for a shop type, a price and a sell money type, each defaulting to -1 until set.
 */
using AssemblyCSharp;

public class ShopData
{
    public int shopType = -1;
    public int shopPrice = -1;
    public int shopSellMoneyType = -1;
    public ShopData()
    {
    }
}
