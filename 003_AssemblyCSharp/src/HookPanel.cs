/*
 * Builds a two-column hooking settings panel of sliders and check boxes, seeding every control
 * from the static fields of HookUtil and writing each change straight back into those fields.
 * OnStart must run first, since it fills the arrays that all callbacks index into. Check boxes are
 * told apart by their GameObject names, which the callbacks parse as numbers or switch on, so
 * names and handlers must match. Closing sends the collected settings through
 * HookUtil.SendHookingData.
 */
using UnityEngine;
using AssemblyCSharp;

public class HookPanel : BasePanel
{
	private UISlider[] slider = new UISlider[4];
	private UILabel[] lblSliderShow = new UILabel[2];
	private CheckBox[] autoUseDruagCheckBox = new CheckBox[3];
	private CheckBox[] autoPickUpCheckBox = new CheckBox[4];
	private CheckBox[] autoUseScrollCheckBox = new CheckBox[2];
	/// <summary>
	/// Last chosen drug sub-option (1 or 2), kept while the master box is off so switching it back
	/// on restores that choice.
	/// </summary>
	private int index = 0;

	protected override void OnStart () 
	{
		transform.localPosition = new Vector3(175f, -40f);
		Button closebtn = UICreate.createButton(this.gameObject, LanUtil.getValue(101800), 730, 435, 125, 60, 24);
		closebtn.onClick = OnHookBtnClick;

		UISprite bg = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 190f, -242f); bg.SetDimensions(393, 450);
		UISprite tBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0f, 200f); tBg.SetDimensions(354, 33);	tBg.depth = 1;
		UILabel lbl = UICreate.createColorLabel(tBg.gameObject, LanUtil.getValue(101801), 0, 0, 100, 30, 20);	lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = Vector3.zero;	lbl.depth = 2;

		int startX = -167;
		int posY = 165;
		for(int i=0; i<2; ++i) 
		{
			lblSliderShow[i] = UICreate.createLabel(bg.gameObject, LanUtil.getValue(101802 + i), 0, 0, 100, 30, 20);
			lblSliderShow[i].pivot = UIWidget.Pivot.Center;
			lblSliderShow[i].transform.localPosition = new Vector3(0f, posY);
			posY-=30;
			
			// Maps a stored value v to a slider fraction (v-1)/(max-min); with a range of 1 to 100
			// and v = 50 this gives 49/99, about 0.495.
			float rate = (HookUtil.lifeAndMagic[i]-1) / (float)(HookUtil.SliderRange[1] - HookUtil.SliderRange[0]);
			slider[i] = UICreate.createSlider(bg.gameObject, 0, posY, 351, 9, rate, "sliderBg", "sliderThumb");
			slider[i].onChange.Add(new EventDelegate(OnAutoUseDrugChange)); posY-=35;
		}

		tBg = UICreate.createUISprite(bg.gameObject, "cutoffRule", 0f, 45f); tBg.SetDimensions(365, 3);	//分割

		for(int i=0; i<3; ++i)
		{
			// Box 0 is the master switch; boxes 1 and 2 are its sub-options, indented 30 units and
			// placed at y 15, -15 and -45.
			autoUseDruagCheckBox[i] = UICreate.createCheckBox(bg.gameObject, LanUtil.getValue(101804+i), i==0 ? startX : startX+30, 15-i*30);
			autoUseDruagCheckBox[i].gameObject.name = i.ToString();
			autoUseDruagCheckBox[i].onSelect = OnClickOfAutoUseDrug;
		}

		// A value of 0 means drug use is off: sub-option 1 is preselected but both sub-options are
		// grayed out.
		if(HookUtil.autoUseDrug == 0)
		{
			index = 1;
			autoUseDruagCheckBox[1].Selected = true;
			autoUseDruagCheckBox[1].SetGray(true);
			autoUseDruagCheckBox[2].SetGray(true);
		}
		else
		{
			index = HookUtil.autoUseDrug;
			autoUseDruagCheckBox[0].Selected = true;
			// HookUtil.autoUseDrug is used directly as an array index here, so a nonzero value
			// must be 1 or 2.
			autoUseDruagCheckBox[HookUtil.autoUseDrug].Selected = true;
		}

		CheckBox box = UICreate.createCheckBox(bg.gameObject, LanUtil.getValue(101807), startX, -77);	box.gameObject.name = "autoBuy";
		box.onSelect = OnSelect;	box.Selected = HookUtil.autoBuyDrug;

		tBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0f, -120f); tBg.SetDimensions(354, 33);	tBg.depth = 1;
		lbl = UICreate.createColorLabel(tBg.gameObject, LanUtil.getValue(101808), 0, 0, 100, 30, 20);	lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = Vector3.zero;	lbl.depth = 2;

		for(int i=0; i<2; ++i)
		{
			box = UICreate.createCheckBox(bg.gameObject, LanUtil.getValue(101809+i), startX, -160-i*40);
			box.onSelect = OnSelect;
			if(i==0) {	box.gameObject.name = "autoRevive";		box.Selected = HookUtil.autoRevive;	}
			else {	box.gameObject.name = "autoAvoidBoss";		box.Selected = HookUtil.autoAvoidBoss;	}
		}

		bg = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 594f, -242f); bg.SetDimensions(393, 450);
		tBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0f, 200f); tBg.SetDimensions(354, 33);	tBg.depth = 1;
		lbl = UICreate.createColorLabel(tBg.gameObject, LanUtil.getValue(101822), 0, 0, 100, 30, 20);	lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = Vector3.zero;	lbl.depth = 2;
		
		posY = 165;
		for(int i=0; i<2; ++i)
		{
			autoUseScrollCheckBox[i] = UICreate.createCheckBox(bg.gameObject, "", startX, posY);
			// Only the first scroll box gets a callback, which adds a clickable link to its label.
			if(i==0) autoUseScrollCheckBox[i].callBack = AddHreflLabel;
			autoUseScrollCheckBox[i].SetTextSize(345, 100);
			autoUseScrollCheckBox[i].Selected = HookUtil.autoUseScroll[i];
			autoUseScrollCheckBox[i].gameObject.name = "autoUseScroll" + i;	autoUseScrollCheckBox[i].onSelect = OnSelect;
			
			posY -= i==1 ? 40 : 50;
			
			float rate = (HookUtil.transferHp[i]-1) / (float)(HookUtil.SliderRange[1] - HookUtil.SliderRange[0]);
			slider[2+i] = UICreate.createSlider(bg.gameObject, 0, posY, 351, 9, rate, "sliderBg", "sliderThumb");
			slider[2+i].onChange.Add(new EventDelegate(OnAutoUseScrollChange)); posY-=55;
		}
		
		tBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0f, -15f); tBg.SetDimensions(354, 33);	tBg.depth = 1;
		lbl = UICreate.createColorLabel(tBg.gameObject, LanUtil.getValue(101811), 0, 0, 100, 30, 20);	lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = Vector3.zero;	lbl.depth = 2;
		
		for(int i=0; i<4; ++i)
		{
			// Lays the four boxes out as a 2x2 grid: i%2 picks the column (offset 0 or 175) and
			// i/2 picks the row (y -70 or -140).
			autoPickUpCheckBox[i] = UICreate.createCheckBox(bg.gameObject, LanUtil.getValue(101812+i), startX + (i%2)*175, -70*(i/2+1));
			autoPickUpCheckBox[i].gameObject.name = i.ToString();
			autoPickUpCheckBox[i].onSelect = OnPickUpSelect;
		}

		// HookUtil.autoPickUp must be 0 to 3 to index this array.
		autoPickUpCheckBox[HookUtil.autoPickUp].Selected = true;
	}

	private void AddHreflLabel()
	{
		// The label gets a collider so that the HreflLabel component added below can receive
		// clicks; an existing collider is reused.
		GameObject textGo = autoUseScrollCheckBox[0].label.gameObject;
		BoxCollider bc = textGo.GetComponent<BoxCollider>();
		if(bc == null)	bc = textGo.AddComponent<BoxCollider>();	
		UILabel lbl= autoUseScrollCheckBox[0].label;
		bc.size = new Vector3(lbl.width, 40);
		// The collider is centred half a label width to the right and 20 units down, so the clickable
		// area covers the text.
		bc.center = new Vector3(lbl.width / 2f, -20);
		textGo.AddComponent<HreflLabel>();
	}

	private void OnAutoUseDrugChange()
	{
		int dif = HookUtil.SliderRange[1] - HookUtil.SliderRange[0];
		for(int i=0; i<2; ++i)
		{
			// Inverts the mapping used in OnStart: 1 + round(0.495 * 99) = 50. Either slider
			// changing rewrites both stored values and labels.
			HookUtil.lifeAndMagic[i] = 1 + Mathf.RoundToInt(slider[i].value * dif);
			lblSliderShow[i].text = string.Format( LanUtil.getValue( 101802+i ), HookUtil.lifeAndMagic[i] );
		}
	}

	private void OnAutoUseScrollChange()
	{
		int dif = HookUtil.SliderRange[1] - HookUtil.SliderRange[0];
		for(int i=0; i<2; ++i)
		{
			// Same inversion as for the drug sliders, writing the scroll HP thresholds and putting
			// the value into each scroll box's text.
			HookUtil.transferHp[i] = 1 + Mathf.RoundToInt(slider[2+i].value * dif);
			autoUseScrollCheckBox[i].setText( string.Format( LanUtil.getValue( 101820+i ), HookUtil.transferHp[i] ) );
		}
	}

	private void OnClickOfAutoUseDrug(CheckBox go, bool state)
	{
		// The box's name, set in OnStart, is its array index.
		int i =int.Parse(go.gameObject.name);
		if(i == 0)
		{
			// The master box grays the sub-options when off and stores either the remembered
			// sub-option or 0.
			autoUseDruagCheckBox[1].SetGray(!state);	autoUseDruagCheckBox[2].SetGray(!state);
			HookUtil.autoUseDrug = state ? index : 0;
		}
		else
		{
			// Keeps the two sub-options mutually exclusive: 3-i is the other one, so picking 1
			// clears 2 and picking 2 clears 1.
			autoUseDruagCheckBox[i].Selected = true;
			autoUseDruagCheckBox[3-i].Selected = false;
			// The choice is remembered in index, and only stored while the master box is on.
			index = i;
			if(HookUtil.autoUseDrug != 0) HookUtil.autoUseDrug = i;
		}
	}

	private void OnPickUpSelect(CheckBox go, bool state)
	{
		int i = int.Parse(go.gameObject.name);

		if(i == HookUtil.autoPickUp)
		{	//禁止取消选项
			go.Selected = true;
		}
		else
		{
			// Clears the previous mode before storing the new one, so exactly one pick-up box
			// stays selected.
			autoPickUpCheckBox[HookUtil.autoPickUp].Selected = false;
			HookUtil.autoPickUp = i;
		}
	}

	private void OnSelect(CheckBox go, bool state)
	{
		switch(go.gameObject.name)
		{
		case "autoBuy":
			// Auto-buy is allowed only when vipType is above 0; otherwise an alert is shown and
			// the box is unticked again.
			if(PlayerData.getInstance().data.vipType > 0)
				HookUtil.autoBuyDrug = state;
			else
			{
				OperateAlert.getInstance().show(LanUtil.getValue(101816));
				go.Selected = false;
			}
			break;
		case "autoRevive":
			HookUtil.autoRevive = state;
			break;
		case "autoAvoidBoss":
			HookUtil.autoAvoidBoss = state;
			break;
		case "autoUseScroll0":
			HookUtil.autoUseScroll[0] = state;
			break;
		case "autoUseScroll1":
			HookUtil.autoUseScroll[1] = state;
			break;
		}
	}

	void OnHookBtnClick(GameObject go)
	{
		// Opens the settings window through a notification, then resets and restarts hooking so it
		// runs with the current settings.
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SettingWindow", -1, 2));

        HookControl.Instance.Reset(false);
        HookControl.Instance.Start();
	}

	public override void dispose()
	{
		// Pushes the edited settings out when the panel closes, and while hooking is active lets
		// pick-up resume.
		HookUtil.SendHookingData();
		if(GlobalVar.hooking) HookControl.Instance.IsCanPickUp = true;
	}
}
