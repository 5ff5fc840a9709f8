/*
 * Entry window for a field dungeon: a fixed-size window with a preview image, two description
 * texts, a row of reward item icons and a button that sends sEnterFieldFuben and closes the
 * window.
 */
using Proto;
using UnityEngine;
using AssemblyCSharp;
public class GreenFieldFubenWindow : Window
{
	protected override void OnStart ()
	{
		setSize (974,535);
		initUI ();
	}

	private Image img;
	private UILabel lblDesc;
	private Button btnGo;
	private void initUI(){
		UISprite bg1 = UICreate.createUISprite (content,"defaultBaseboard3",242f,-161f);
		bg1.SetDimensions(410,280);
		UISprite bg2 = UICreate.createUISprite (content,"defaultBaseboard2",620f,-161f);
		bg2.SetDimensions(334,280);
		UISprite bg3 = UICreate.createUISprite (content,"defaultBaseboard3",411f,-385f);
		bg3.SetDimensions(750,151);

		img = UICreate.create<Image> (gameObject,242,-210);
		img.setSize (407,276);
		img.enable = false;
		img.Url = UrlManager.GetImagesPath ("fuben/50101.jpg");


		lblDesc = UICreate.createLabel (gameObject,LanUtil.getValue("102359"),463,-141,100,30,20);
		lblDesc.spacingY = 3;
		lblDesc.effectStyle = UILabel.Effect.None;

		UILabel lblDesc2 = UICreate.createLabel (gameObject,LanUtil.getValue("102360"),48,-380,100,30,20);
		lblDesc2.effectStyle = UILabel.Effect.None;

		btnGo = UICreate.createButton (gameObject,LanUtil.getValue("102361"),728,-477,125,60,24);
		btnGo.onClick = onEnter;


		// Seven item ids are turned into ToolVO icons laid out 80 px apart from x 81, so the last
		// one sits at 81 + 6 * 80 = 561.
		int[] allTools = {201201014,207000007,201203002,201203003,201205000,201205001,201100000};
		for(int i=0;i <allTools.Length;i++){
			ToolVO vo = new ToolVO();
			vo = MoreUtil.PackVo(allTools[i].ToString());
			ToolImage img = UICreate.create<ToolImage>(content,0,0,0);
			img.Value = vo;
			img.cellType = Constant.Pack_Cell_Type_12;
			img.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			img.setLocation(81 + i * 80, -393, 0);
		}

	}

	/// <summary>
	/// The window closes right after sending, leaving the rest of the entry to whatever handles
	/// sEnterFieldFuben.
	/// </summary>
	void onEnter(GameObject g){
		AppFacade.getInstance().SendNotification ("sEnterFieldFuben");
		destroy ();
	}
}
