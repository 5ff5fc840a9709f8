/*
 * Static trade state shared by the proxy, the trade windows and TradeMediator.
 */
using System.Collections;

public class TradeUtil
{
	public static bool inTrade;
	public static long traderId=0;
	public static string traderName="";
	public static Hashtable packClone;
	public static bool isLock=false;
}
