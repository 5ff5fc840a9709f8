/*
 * Static delivery state shared across the module: the lazily cached "selfDelivery" config, the
 * chosen car tier, and the driving car's id, which is 0 when there is none.
 */
using System.Collections.Generic;
using AssemblyCSharp;
public class DeliveryData {
	private static Dictionary<string,object> config = null;
	public static int selectType = 0;
	public static long myCar = 0;
	public static Dictionary<string,object> getConfig(){
		if (config == null) {
			config = ConfigManager.getInstance().getMiniJson ("selfDelivery") as Dictionary<string,object>;
		}
		return config;
	}
}
