/*
 * Holds static state shared by the ranking cells: the selected list cell and the selected
 * rank-type image, each with its index, where -1 means none. It also loads the "rankHang" config
 * lazily and caches it.
 */
using System.Collections.Generic;
using AssemblyCSharp;

public class RankDataCenter
{

	public static int currentSelectedIndex=-1;//当前点击到的cell的index
	public static RankingListCell currentSelectedIndexCell=null;//当前点击到的cell
	
	public static int currentSelectedImage=-1;//当前点击到的type的index
	public static RankImageCell currentSelectedImageCell=null;//当前点击到的cell
	
	public static Dictionary<string,object> getConfig(){
		if(config==null){
			config=ConfigManager.getInstance ().getMiniJson ("rankHang") as Dictionary<string,object>;
		}
		return config;
	}
	
	private static Dictionary<string,object> config=null;
	
}
