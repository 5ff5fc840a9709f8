/*
 * Popup describing a dungeon: two fixed headings, a clamped description label, and a row of skill
 * icons with names. setData may run before OnStart. It stores the data and returns until isCreate
 * is set, and initUI then replays it. destroy releases the skill uiatlas resource after the base
 * teardown.
 */
using System.Collections.Generic;
using UnityEngine;

using AssemblyCSharp;

public class FubenDescPopup : Window{

	private UILabel lblDesc;
	private bool isCreate = false;
	private Dictionary<string,object> data;

	protected override void OnStart(){
		setSize (585, 390);
		initUI ();
	}

	private void initUI(){
		// Set first so that the setData replay below passes its isCreate check.
		isCreate = true;
		UISprite bg = UICreate.createUISprite(gameObject,"defaultBaseboard2",296,-195);
		bg.SetDimensions(559,370);
		UILabel lab = UICreate.createLabel(gameObject,LanUtil.getValue("102352"),31,-33);
		lab.fontSize = 19;
		lab.effectStyle = UILabel.Effect.Outline;
		lab.effectColor = new Color(0/255f,66/255f,131/255f);
		lab = UICreate.createLabel(gameObject,LanUtil.getValue("102353"),31,-220);
		lab.fontSize = 19;
		lab.effectStyle = UILabel.Effect.Outline;
		lab.effectColor = new Color(0/255f,66/255f,131/255f);
		lblDesc = UICreate.createLabel(gameObject,LanUtil.getValue("102354"),0,0);
		// ClampContent cuts off text that does not fit the 550x180 box set below.
		lblDesc.overflowMethod = UILabel.Overflow.ClampContent;
		lblDesc.pivot = UIWidget.Pivot.TopLeft;
		lblDesc.SetDimensions(550,180);
		lblDesc.transform.localPosition = new Vector3(31,-56,0);
		lblDesc.spacingY = 6;
		lblDesc.spacingX = 2;
		lblDesc.effectStyle = UILabel.Effect.Outline;
		UIAtlasSimpleBg itemImage = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("skill","lightBG","uiatlas"),85,-292,101,105);
		itemImage.name = "itemImage3";
		itemImage.depth = 1;
		UISprite itemBase = UICreate.createUISprite(gameObject,"defaultBaseboard3",347,-292);
		itemBase.depth = 1;
		itemBase.SetDimensions(421,101);

		if(data != null){
			setData(data);
		}
	}

	public void setData(Dictionary<string,object> data){
		this.data = data;
		// Before initUI runs the labels do not exist, so the data is only kept.
		if(!isCreate) return;
		lblDesc.text = data["desc"].ToString();
		// When the printed text is taller than 140, the label moves up 10 units (from -56 to -46)
		// so more of it fits.
		if(lblDesc.printedSize.y > 140){
			lblDesc.transform.localPosition = new Vector3(31,-46,0);
		}
		// data["skill"] is a list of skill ids. Icon and name i sit 105 units apart starting at
		// x=84, so i=2 lands at x=294. Each name is read from SkillConfig under "<id>.name".
		List<object> list = data["skill"] as List<object>;
		for (var i= 0;i<list.Count;i++) {
			UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("skillIcon",list[i].ToString(),"uiatlas"),84+105*i,-294).setDepth(2);
			UILabel lab = UICreate.createLabel(gameObject,JsonUtil.getString(SkillConfig.getConfig(),list[i]+".name"),0,0);
			lab.pivot = UIWidget.Pivot.Center;
			lab.transform.localPosition = new Vector3(84+105*i,-356,0);
			lab.effectStyle = UILabel.Effect.Outline;
			lab.effectDistance = new Vector2(0.8f,0.8f);


		}


	}

	public override void destroy ()
	{
		base.destroy ();
		LoadManager.getInstance().removeResource( UrlManager.ModelPath("skill","uiatlas") );
	}
}
