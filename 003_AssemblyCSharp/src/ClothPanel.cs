/*
 * Fashion panel for the cloth part: init sends "rFashionInfo" with ToolUtil.PART_CLOTH, and its
 * title is text 101002.
 */
using UnityEngine;
using AssemblyCSharp;

/**衣服展示*/
public class ClothPanel : FashionBasePanel{
	public override void init(){
		AppFacade.getInstance().SendNotification("rFashionInfo",ToolUtil.PART_CLOTH);
	}
	
	public override string getTitle () {
		return LanUtil.getValue(101002);
	}
	
	public override string getEnglishTitle () {
		return "cloth";
	}
}
