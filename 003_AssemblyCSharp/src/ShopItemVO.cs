/*
 * Carries one shop entry from ShopProxy to ShopListItem. All fields are public and filled by the
 * proxy. counts defaults to 1, so price times counts gives the unit price.
 */
using AssemblyCSharp;
using System.Collections;

public class ShopItemVO
{
    public string id = "";
    public ArrayList materialArr = null;
    public int moneyType = 0;
    public int price = 0;
    public int shopType = -1;
    public int itemType = -1;
    public int counts = 1;
    public int bind = 0;
    public int index = -1;
    public int aifuben_price = 0;
    public int reputation = 0;
    public int exploit = 0;
    public int buyed_counts = 0;
    public ShopItemVO()
    {
    }
}
