/*
 * Builds a fixed 802x447 window with a title and three GiveFlowerCell entries at fixed x
 * positions, each given an item id and a price of 9, 99 or 999. Destroying the window shows the
 * RankModelPanel model again before the base teardown runs.
 */
using UnityEngine;
/// <summary>
/// 选择鲜花类型界面
/// </summary>
public class ChooseFlowerWindow : Window
{
	
	protected override void OnStart ()
	{
		InitUI();
	}
	
	private void InitUI()
	{
		setSize (802, 447);
		
		UISprite title =  UICreate.createUISprite( content,"titleBg2", 402+3, 16);	
		title.SetDimensions(314,34);
		
		UICreate.createLabel(content,LanUtil.getValue(110379),297, 16,200, 30, 20).fontSize=24;
		

		GiveFlowerCell flower1 = UICreate.create<GiveFlowerCell>(content, 145, -140);
		flower1.setValue(200001004);
		flower1.price = 9;
		
		GiveFlowerCell flower2 = UICreate.create<GiveFlowerCell>(content, 402, -140);
		flower2.setValue(200001005);
		flower2.price = 99;
		
		GiveFlowerCell flower3 = UICreate.create<GiveFlowerCell>(content, 660, -140);
		flower3.setValue(200001006);
		flower3.price = 999;

		eo.atlas = MyUISettings.atlas;
		eo.spriteName = "defaultBaseboard7";
	}
	

	
	public override void destroy ()
	{
		// The rank panel may not exist while this window is open, so its model is only made
		// visible again when an instance is present.
		if(RankModelPanel.instance != null)RankModelPanel.instance.SetModelVisible (true);
		base.destroy ();
	}
}
