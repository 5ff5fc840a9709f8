/*
 * One selectable car card inside the car-choice window. InitUI must run first to create the
 * sprites, labels and checkbox. SetData then fills them from vo, picking a text colour and car
 * image by tier and writing a cost caption. Checking the box reports the car's tier to
 * OnSelectHandler, and Destroy cleans the car image and clears the label references.
 */
using UnityEngine;
public class DeliveryCarCell : MonoBehaviour {
	private UISprite bgSprite;
	private UIAtlasSimpleBg carSprite;
	private UILabel nameLabel;
	private UILabel healthLabel;
	public CheckBox selectBox;
	public CarSelectedHandler OnSelectHandler;
	public CarVo vo;
	public void InitUI(){
		bgSprite = UICreate.createUISprite (gameObject, "defaultBaseboard11", 0, 0);
		bgSprite.name = "BgSprite";
		bgSprite.SetDimensions (287, 363);
		bgSprite.depth = 5;
		
		// Starts on the green car image; SetData swaps it according to the tier.
		carSprite = UICreate.createUIAtlasSimpleBg	(gameObject, UrlManager.ModuleAtlasPath("factionExpress","greenCar","uiatlas"),3,49,1,1);
		carSprite.name = "CarSprite";
		carSprite.depth = 6;
		
		nameLabel = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		nameLabel.name = "NameLabel";
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.transform.localPosition = new Vector3(0, -74);
		nameLabel.depth = 6;
		
		healthLabel = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		healthLabel.name = "healthLabel";
		healthLabel.pivot = UIWidget.Pivot.Center;
		healthLabel.transform.localPosition = new Vector3(0, -105);
		healthLabel.depth = 6;
		
		selectBox = UICreate.createCheckBox (gameObject, "", -80, -138);
		selectBox.name = "SelectBox";
		selectBox.onStateChange = OnSelectBoxClick;
		selectBox.setDepth (6);
		// Runs the checked path once, but it reaches OnSelectHandler only if a handler is already
		// assigned.
		OnSelectBoxClick (true);
	}
	
	public void SetData(){
		// Without vo nothing is filled. A type outside the three CarType cases leaves the labels
		// and image unchanged.
		if(vo == null)return;
		switch(vo.type){
		case (int)CarType.Bronze:
			// Each tier wraps its text in an NGUI colour tag closed by [-]. The health line is a
			// localized prefix followed by the number.
			healthLabel.text = LanUtil.StringProfile(new string[]{"[6cdd91]",LanUtil.getValue(107307),vo.health.ToString(),"[-]"});
			nameLabel.text = LanUtil.StringProfile(new string[]{"[6cdd91]",vo.name,"[-]"});
			break;
		case (int)CarType.Silver:
			healthLabel.text = LanUtil.StringProfile(new string[]{"[04d9da]",LanUtil.getValue(107307),vo.health.ToString(),"[-]"});
			nameLabel.text = LanUtil.StringProfile(new string[]{"[04d9da]",vo.name,"[-]"});
			break;
		case (int)CarType.Gold:
			healthLabel.text = LanUtil.StringProfile(new string[]{"[ffff00]",LanUtil.getValue(107307),vo.health.ToString(),"[-]"});
			nameLabel.text = LanUtil.StringProfile(new string[]{"[ffff00]",vo.name,"[-]"});
			break;
		}
		switch(vo.type){
		case (int)CarType.Bronze:
			carSprite.Url = UrlManager.ModuleAtlasPath ("factionExpress", "greenCar", "uiatlas");
			break;
		case (int)CarType.Silver:
			carSprite.Url = UrlManager.ModuleAtlasPath ("factionExpress", "blueCar", "uiatlas");
			break;
		case (int)CarType.Gold:
			carSprite.Url = UrlManager.ModuleAtlasPath ("factionExpress", "goldCar", "uiatlas");
			break;
		}
		// A zero cost shows the free caption. Otherwise the amount and the ToolUtil.Money name for
		// moneyType fill the format string.
		if (vo.money == 0)
			selectBox.setText (LanUtil.getValue(107308));
		else
			selectBox.setText (string.Format (LanUtil.getValue(107309), vo.money,ToolUtil.Money[vo.moneyType]));	
	}

	public void OnSelectBoxClick(bool state){
		// Only a checked state is forwarded, so unchecking a box notifies nobody. vo.type is cast
		// straight to CarType.
		if(OnSelectHandler != null && state)
			OnSelectHandler ((CarType)vo.type,state);
	}
	
	public void Destroy(){
		if(bgSprite != null)
			bgSprite = null;
		if(carSprite != null)
		{
			carSprite.Clean();
			carSprite = null;
		}
		if (nameLabel != null) {
			nameLabel.text = "";
			nameLabel = null;
		}
		if (healthLabel != null) {
			healthLabel.text = "";
			healthLabel = null;
		}
	}
}
