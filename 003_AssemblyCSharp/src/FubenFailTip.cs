/*
 * Failure tip built entirely in Start on its own UIPanel at depth 100. It shows a dimmed backdrop
 * that closes the tip on click, a tip image, and invisible label hotspots named box1 and box2. A
 * third hotspot, box3, is added only when "FirstCharge" is open and the weapon power estimate from
 * equipDetail is below 2776. Start sends "menuOpen" for welfare and "hideAllMainPanel" 2. destroy
 * sends "hideAllMainPanel" 1 only if no hotspot opened a menu. A frame timer closes the tip when
 * the player's scene id changes.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class FubenFailTip : MonoBehaviour {

	private int sceneId;

	void Start () {
		sceneId = PlayerData.getInstance ().data.sceneId;

		this.gameObject.AddComponent<UIPanel> ().depth = 100;
		UISprite bg = UICreate.createUISprite (this.gameObject, "black_bg", 0, 0, onClick);
		bg.transform.localPosition = new Vector3 (0, 0, 1);
		bg.alpha = 0.5f;
		bg.depth = -1;
		// The backdrop is 1.3 times the full screen size, so it covers past the screen edges.
		bg.SetDimensions ((int)(GlobalVar.fullScreenWidth * 1.3f), (int)(GlobalVar.fullScreenHeight * 1.3f));
		UISprite utipBg=UICreate.createUISprite(this.gameObject,"defaultBaseboard7",0,0);
		utipBg.SetDimensions(570,276);
		bg = UICreate.createUISprite (this.gameObject, "defaultBaseboard2", 0, 0);
		bg.SetDimensions (545, 228);
		bg.depth = 0;
		UILabel lblTitle = UICreate.createNormalLabel (this.gameObject,LanUtil.getValue(110299), -13, 107, 300, 100, 20);
		lblTitle.fontSize = 24;
		lblTitle.depth = 2;

		Image tips = UICreate.create<Image> (this.gameObject, -57, 47, 0);
		tips.enable = false;
		tips.Url = UrlManager.GetImagesPath ("fuben/failTip_bg.png");
		tips.onClick = onClick;

		UILabel lab = UICreate.createLabel (this.gameObject, "", 126, -3);
		lab.name = "box1";
		BoxCollider box = lab.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (0, 10, 0);
		box.size = new Vector3 (302, 49, 0);
		UIEventListener.Get (lab.gameObject).onPress = onClick;

		lab = UICreate.createLabel (this.gameObject, "", 126, -50);
		lab.name = "box2";
		box = lab.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3 (0, 8, 0);
		box.size = new Vector3 (350, 50, 0);
		UIEventListener.Get (lab.gameObject).onPress = onClick;


		// A weapon in equipList is used first, with fashionList as the fallback. With neither,
		// fightNum stays 0, so box3 appears whenever FirstCharge is open.
		double fightNum = 0;
		if (PlayerData.getInstance ().data.equipList.ContainsKey (ToolUtil.PART_WEAPON))
			fightNum = equipDetail (PlayerData.getInstance ().data.equipList [ToolUtil.PART_WEAPON]);
		else if (PlayerData.getInstance ().data.fashionList.ContainsKey (ToolUtil.PART_WEAPON))
			fightNum = equipDetail (PlayerData.getInstance ().data.fashionList [ToolUtil.PART_WEAPON]);


		if (MainWinUtil.IsOpenedFunction("FirstCharge",false) && fightNum < 2776)
		{ 
			lab = UICreate.createLabel (this.gameObject, "", 126, -97);
			lab.name = "box3";
			lab.depth = 4;
			box = lab.gameObject.AddComponent<BoxCollider> ();
			box.center = new Vector3 (0, 8, 0);
			box.size = new Vector3 (350, 50, 0);
			UIEventListener.Get (lab.gameObject).onPress = onClick;

			tips = UICreate.create<Image> (this.gameObject, 99, -90, 0);
			tips.enable = false;
			tips.Url = UrlManager.GetImagesPath ("fuben/failTip_bg2.png");
			tips.setDepth (3);
		}
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("welfare",-1,2));
		AppFacade.getInstance().SendNotification("hideAllMainPanel",2);

		FrameTimerManager.getInstance ().add (30, 0, check, null, -1);
	}

	private void check(){
		if(sceneId != PlayerData.getInstance().data.sceneId)
			destroy ();
	}

	/// <summary>
	/// A hotspot press sets this flag, telling destroy to skip the "hideAllMainPanel" 1
	/// notification because a menu was opened.
	/// </summary>
	private bool isOpen = false;

	//equip计算
	private double equipDetail(ToolVO tempVO)
	{
		// intensifyProArray must be filled before it is indexed below.
		IntensifyUtil.initIntensifyProArray();
		double fightEquip = 0;
		EquipVO equip = tempVO as EquipVO;
		Dictionary<string, object> dic = JsonUtil.getMiniObject(IntensifyConfig.getConfig() ,"1")as Dictionary<string,object>;
		// Scans config "1" for the refine_result entry whose equip_part matches. The loop breaks
		// on the first match, and with no match the result is 0.
		int len = (JsonUtil.getMiniObject(dic,"refine_result") as List<object>).Count;
		for (int i = 0; i < len; i++)
		{
			if(JsonUtil.getInt(dic,"refine_result."+i+".equip_part") == equip.part )
			{
				
				Dictionary<string, object> dictionary = JsonUtil.getMiniObject(dic,"refine_result."+i) as Dictionary<string, object>;
				// Part is 1-based here, so part 1 reads row 0.
				List<string> proArray =IntensifyUtil.intensifyProArray[equip.part-1];
				for (int j = 0; j < proArray.Count; j++)
				{
					// At intensifyLevel 0 both bonuses are 0. At level 2 they are read from keys
					// like "attack.1.0" and "attack.1.1".
					int minValue = equip.intensifyLevel==0 ? 0 : JsonUtil.getInt(dictionary, proArray[j]+"."+(equip.intensifyLevel-1)+".0");
					int maxValue = equip.intensifyLevel==0 ? 0 : JsonUtil.getInt(dictionary, proArray[j]+"."+(equip.intensifyLevel-1)+".1");
					// Attack, hit and dodge add the full sum. Defence divides it by 2.5, health by
					// 10, and crit and toughness by 2. For example, attack 100 at level 0 adds
					// 100.
					switch(proArray[j])
					{
					case "attack":
						fightEquip += equip.attack+minValue+maxValue;
						break;
					case "defence":
						fightEquip += (equip.defence+minValue+maxValue)/2.5;
						break;
					case "health":
						fightEquip += (equip.hp+minValue+maxValue)/10;
						break;
					case "hit":
						fightEquip += equip.hit+minValue+maxValue;
						break;
					case "dodge":
						fightEquip += equip.dodge+minValue+maxValue;
						break;
					case "crit":
						fightEquip += (equip.crit+minValue+maxValue)/2;
						break;
					case "toughness":
						fightEquip += (equip.toughness+minValue+maxValue)/2;
						break;
					}
				}
				break;
			}
		}
		// The total is doubled, so the attack-only example of 100 returns 200.
		fightEquip *= 2;
		return fightEquip;
	}
	

	private void destroy(){
		// Main panels are restored only when the tip closes without opening another menu.
		if (!isOpen)
			AppFacade.getInstance ().SendNotification ("hideAllMainPanel", 1);
		FrameTimerManager.getInstance ().remove (check);
		Destroy (this.gameObject);
	}

	private void onClick(GameObject g){
		destroy ();
	}

	private void onClick(GameObject g, bool b){
		// Only the press-down event is handled. isOpen is set before destroy so that destroy skips
		// the panel restore.
		if (!b)
			return;
		isOpen = true;
		if(g.name == "box3"){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("FirstCharge",0,0));
		}else if(g.name == "box2"){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("cutePet",0,0));
		}else if(g.name == "box1"){
			SettingWindow.tabIndex = 1;
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("equipintensify",0,0));
		}
		
		destroy ();
		
	}
}
