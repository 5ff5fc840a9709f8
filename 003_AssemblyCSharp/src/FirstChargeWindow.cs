/*
 * Shows the first-charge reward window: a background, a claim button, a charge button, six reward
 * slots in a three-by-two grid, two table effects, and a weapon model and a wing model that load
 * asynchronously. OnStart builds the UI, registers the mediator and sends "sGetChargeInfo";
 * SetData later receives a Hashtable that fills the slots and enables the claim button. Once the
 * weapon is loaded, Frame runs on the default frame timer and lets the user drag-rotate it by
 * touch or mouse, after a raycast has hit its collider. Models and effects are collected in
 * effectList so setEffectActive can toggle them together, and destroy releases the controls, the
 * mediator, the timer callback and the atlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using System;
using AssemblyCSharp;

public class FirstChargeWindow : Window
{
	private FirstChargeMediator mediator;
	private SimpleBg bg;
	private CustomInlayButton chargeBtn;
	private CustomInlayButton getBtn;
	private Hashtable data;
	public static FirstChargeWindow instance;

	private CustomInlayButton closeBtn;
	private GameObject weapon;
	private GameObject wing;
	
	private List<ToolImage> imageArr;	
	
	private UIEffect tableEffect;
	private List<ProtoItem> itemList;
	

	/// <summary>
	/// Indexed by career - 1, so careers 1 to 3 pick the effect bundle that setWeaponEffect loads
	/// onto the weapon.
	/// </summary>
	private List<string> weaponEffectRootList = new List<string>{"GUI_SC_ZW","GUI_SC_TS","GUI_SC_YM"};
	/// <summary>
	/// Names of wing children that LoadWingComplete hides after instantiating the wing.
	/// </summary>
	private List<string> wingHideEffectList = new List<string>{"tx03","tx04","tx07"};

	private string weaponEffectRoot;
	private EquipVO equip;
	/// <summary>
	/// Weapon asset names inside the role bundle, also indexed by career - 1.
	/// </summary>
	private List<string> weaponList = new List<string>{"weapon_10004","weapon_20004","weapon_30004"};
	/// <summary>
	/// Everything setEffectActive toggles: the two table effects, the wing, the weapon and the two
	/// slot glows.
	/// </summary>
	private List<GameObject> effectList = new List<GameObject>();
	/// <summary>
	/// Glow effects for slots 0 and 1, kept so that a repeated SetData does not stack a second
	/// effect on the same slot.
	/// </summary>
	private GameObject[] glowEffects = new GameObject[2];

	/// <summary>
	/// InitUI runs before the mediator is registered and the info request goes out, because SetData
	/// uses getBtn and imageArr and needs them to exist when data arrives.
	/// </summary>
	protected override void OnStart()
	{
		setSize(974,535);
		imageArr = new List<ToolImage>();
		InitUI();
		mediator = new FirstChargeMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		AppFacade.getInstance().SendNotification("sGetChargeInfo");
	}

	private void InitUI()
	{
		instance = this;
		eo.gameObject.SetActive(false);
		// The window's own closeBtn, created below, takes the place of this base close button.
		btnClose.gameObject.SetActive(false);

		closeBtn = UICreate.createCustomInlayButton(content,"closeBtn","closebtn_up","closebtn_press","",975,-13,OnCloseClick,"MyUISettings",true);
		closeBtn.setDepth(10);
		
		bg = UICreate.createSimpleBg(content.gameObject,UrlManager.GetImagesPath("firstCharge/bg.png"),511,-263+ 19,0,0,0);

		getBtn = UICreate.createCustomInlayButton(content,"getBtn","chargeBtn","btn_select","btn_enabled",420,-445,OnGetClick,"firstCharge");
		getBtn.fontSize = 24;
		getBtn.setText(LanUtil.getValue(100105),true);
		getBtn.setTextlabelColor(Color.white);
		getBtn.setTextlabelPosition(Vector3.zero);
		getBtn.setDepth(1);
		chargeBtn = UICreate.createCustomInlayButton(content,"chargeBtn","chargeBtn","btn_select","btn_enabled",605,-445,OnChargeClick,"firstCharge");
		chargeBtn.fontSize = 24;
		chargeBtn.setText(LanUtil.getValue(100905),true);
		chargeBtn.setTextlabelColor(Color.white);
		chargeBtn.setTextlabelPosition(Vector3.zero);
		chargeBtn.setDepth(1);

		GameObject itemList = UICreate.createGameObject(content,524, - 224);
		itemList.name = "itemList";
		string str = "equipImage";
		string tempStr;
		// Slot i sits in column i%3 and row i/3; for example i = 4 gives x = -116 + 105 = -11 and
		// y = -40 - 90 = -130.
		for(int i = 0;i < 6;i++)
		{
			tempStr = LanUtil.StringProfile(new string[]{str, i.ToString()});
			GameObject imageGo = UICreate.createGameObject(itemList,0,0);
			ToolImage image;
			
			if(i == 0)
			{
				image = imageGo.AddComponent<ToolImage>();
				image.name = tempStr;
			}
			else
			{
				image = imageGo.AddComponent<ToolImage>();
				image.name = tempStr;
			}
			image.setLocation(-116+105*(i%3),-40-i/3*90,-1);
			image.setPackImageDepth(5);
			image.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			image.cellType = 12;

			imageArr.Add(image);
			
		}
		
		// Two identical effects at mirrored x positions 173 and 835; the field ends up holding
		// only the second, but both are tracked in effectList.
		tableEffect = UICreate.createEffect(content,UrlManager.ModelPath("GUI_shouChong","effects/weaponEffect"),167 + 6 ,-430 + 34 ,0);
		effectList.Add(tableEffect.gameObject);
		tableEffect = UICreate.createEffect(content,UrlManager.ModelPath("GUI_shouChong","effects/weaponEffect"),829 + 6 ,-430 + 34,0);
		effectList.Add(tableEffect.gameObject);

		// The role bundle name is "u" followed by the career number, so career 2 loads "u2";
		// LoadWeaponComplete then picks the weapon asset from weaponList.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("u" + AssemblyCSharp.PlayerData.getInstance().data.career,"roles"),LoadWeaponComplete);

		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("chibang1","roles"),LoadWingComplete);
	}

	private void LoadWingComplete(LoadParam param)
	{
		GameObject wingGO = UICreate.createGameObject(base.gameObject,0,0);
		wingGO.name = "wingModel";
		wingGO.AddComponent<UILabel>();

		// The wing is turned 180 degrees about Y and placed at a fixed spot on the right side of
		// the window.
		wing = GameObject.Instantiate(param.assetbundle.Load("chibang1",typeof(GameObject))) as GameObject;
		wing.transform.parent = wingGO.transform;
		wing.transform.localScale = Vector3.one;
		wing.transform.localPosition = new Vector3(840, -370,-200);
		wing.transform.localEulerAngles = new Vector3(0,180);

		effectList.Add(wing);
		for (int i = 0; i < wingHideEffectList.Count; i++) 
		{	
			Transform effect = wing.transform.Find(wingHideEffectList[i]);
			if(effect != null)
				effect.gameObject.SetActive(false);
		}

		EffectUitl.resetShader(wing.transform);
	}

	/// <summary>
	/// Builds a holder named "weaponModel", puts the weapon under it and gives the holder a trigger
	/// collider, so that RayControl can match the hit by name and a click opens the item detail.
	/// The Frame callback is registered only at the end, so Frame never runs before weapon exists.
	/// </summary>
	private void LoadWeaponComplete(LoadParam param)
	{
		GameObject weaponGO = UICreate.createGameObject(base.gameObject,0,0);
		weaponGO.name = "weaponModel";
		weaponGO.AddComponent<UILabel>();

		weapon = GameObject.Instantiate(param.assetbundle.Load(weaponList[AssemblyCSharp.PlayerData.getInstance().data.career - 1],typeof(GameObject))) as GameObject;
		weapon.transform.parent = weaponGO.transform;
		weapon.transform.localPosition = Vector3.zero;

		BoxCollider collider = NGUITools.AddWidgetCollider(weaponGO);
		collider.isTrigger = true;
		collider.center = new Vector3(-100,0);
		collider.size = new Vector3(300,150);

		effectList.Add(weapon);

		// Each career gets its own scale, holder position and tilt; career 2 also widens the
		// collider to 400 and centres it. Any other career keeps the defaults set above.
		switch (AssemblyCSharp.PlayerData.getInstance().data.career) {
		case 1:
			weapon.transform.localScale = 1.5f * Vector3.one;
			weaponGO.transform.localPosition = new Vector3(270,-248,-100);
			weaponGO.transform.localEulerAngles = new Vector3(0,0,60);
			weapon.transform.localEulerAngles = Vector3.zero;
			break;
		case 2:
			weapon.transform.localScale = 1.5f * Vector3.one;
			weapon.transform.localEulerAngles = Vector3.zero;
			weaponGO.transform.localPosition = new Vector3(215,-286,-100);
			weaponGO.transform.localEulerAngles = new Vector3(0,0,58);
			collider.center = new Vector3(0,0);
			collider.size = new Vector3(400,150);
			break;
		case 3:
			weapon.transform.localScale = 1.7f * Vector3.one;
			weaponGO.transform.localPosition = new Vector3(190,-325,-100);
			weapon.transform.localEulerAngles = new Vector3(0,0,0);
			weaponGO.transform.localEulerAngles = new Vector3(0,0,70);
			break;
		}
		UIEventListener listener = weaponGO.AddComponent<UIEventListener>();
		listener.onClick = OnWeaponClick;

		EffectUitl.resetShader(weapon.transform);

		FrameTimerManager.getInstance("default").add(0,0,Frame);
		setWeaponEffect();
	}

	private RaycastHit hit;
	private bool hitPlayer;
	/// <summary>
	/// Casts a ray up to 100 units from the mouse position. hitPlayer changes only when something
	/// is hit, so a ray that hits nothing leaves the previous value in place.
	/// </summary>
	private void RayControl()
	{
		if(UICamera.mainCamera != null)
		{
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit,100))
			{
				if(hit.collider != null && hit.collider.transform.name == "weaponModel")
				{
					hitPlayer = true;
				}else
				{
					hitPlayer = false;
				}
			}
		}

	}

	private float newx;
	private int rotationX;
	private Touch tTouch;
	/// <summary>
	/// Rotation uses only the direction of movement, not its size: each frame with movement adds or
	/// takes away 5 degrees about X. The value wraps from above 360 to 0 and from below 0 to 360;
	/// for example, rotationX 0 dragged right gives -5, which becomes 360.
	/// </summary>
	private void Frame()
	{
		if (Input.touchCount > 0)
		{
			tTouch = Input.GetTouch(0);
			if(tTouch.phase == TouchPhase.Began)
			{
				RayControl();	
			}else if(hitPlayer == true && tTouch.phase == TouchPhase.Moved)
			{
				newx = tTouch.deltaPosition.x;
				if(newx < 0)
				{
					
					rotationX += 5;
					if(rotationX > 360)
					{
						rotationX = 0;
					}
				}else if(newx > 0)
				{
					rotationX -=5;
					if(rotationX < 0)
					{
						rotationX = 360;
					}
				}
				weapon.transform.localEulerAngles = new Vector3(rotationX,0);
			}
			else if(hitPlayer == true && tTouch.phase == TouchPhase.Ended){
				hitPlayer = false;
			}
		}
		
		// The mouse path is checked every frame apart from the touch path, so either input can
		// start a drag.
		if(Input.GetMouseButtonDown(0))RayControl();
		if (hitPlayer == true && Input.GetMouseButton(0)) {
			float dir = Input.GetAxis("Mouse X");
			if (dir > 0) {
				rotationX -= 5;
				if(rotationX < 0)rotationX = 360;
			} else if (dir < 0) {
				rotationX += 5;
				if(rotationX > 360)rotationX = 0;
			}
			
			weapon.transform.localEulerAngles = new Vector3(rotationX,0);
		}
	}

	private string id;
	private int intensifyLevel;
	/// <summary>
	/// Uses the id and intensifyLevel that SetData stored from the "weapon" entry, so it needs
	/// SetData to have run first.
	/// </summary>
	private void OnWeaponClick(GameObject go)
	{
		EquipVO d = new EquipVO();
		d =	d.getInstanceEquipVo(d,id);
		d.intensifyLevel = intensifyLevel;

		ItemDetailUtil.openDetail(12,d);
	}

	/// <summary>
	/// Sends the same menuOpen notification that rGetAward sends after a claim.
	/// </summary>
	private void OnCloseClick(GameObject go)
	{
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("FirstCharge",0,2,null));
	}

	/// <summary>
	/// Expects the keys "hasAward" (nonzero enables claiming), "award" (a List of ProtoItem) and
	/// "weapon" (a ProtoItem whose id and index are kept for OnWeaponClick). At most six awards are
	/// shown. Slot 0 ignores award[0] and shows the career weapon from WeaponIdHandle with counts 0
	/// and bind 1. Slots that get no award keep whatever they held before.
	/// </summary>
	public void SetData(object v)
	{
		data = v as Hashtable;

		getBtn.setEnable(!(Convert.ToInt32(data["hasAward"]) == 0));
		itemList = data["award"] as List<ProtoItem>;
		ProtoItem info = data["weapon"] as ProtoItem;
		id = info.id.ToString();
		intensifyLevel = info.index;
	
		for(int i = 0;i < itemList.Count; i++)
		{
			if(i >= 6)break;
			ToolVO d;
			if(i == 0)
			{
				d = MoreUtil.getVoById(WeaponIdHandle());
				d.counts = 0;
				d.bind = 1;
				imageArr[0].Value = d;
				if(glowEffects[0] != null) continue;
				UIEffect gemPowerEffect = UICreate.createEffect(imageArr[i].gameObject,UrlManager.ModelPath("GUI_qianghua_gold","effects/equipEffect"),0,0,0);
				glowEffects[0] = gemPowerEffect.gameObject;
				effectList.Add(gemPowerEffect.gameObject);			
			}
			else
			{
				d = MoreUtil.getVoById(itemList[i].id.ToString());
				d.counts = itemList[i].amount;
				d.bind = itemList[i].bind;
				imageArr[i].Value = d;

				if(i == 1 && glowEffects[1] == null)
				{
					UIEffect gemPowerEffect = UICreate.createEffect(imageArr[i].gameObject,UrlManager.ModelPath("GUI_qianghua_gold","effects/equipEffect"),0,0,0);
					glowEffects[1] = gemPowerEffect.gameObject;
					effectList.Add(gemPowerEffect.gameObject);				
				}
			}
		}
	}

	/// <summary>
	/// Maps careers 1 to 3 to a fixed item id and returns an empty string for any other career.
	/// </summary>
	private string WeaponIdHandle()
	{
		int career = PlayerData.getInstance().data.career;
		string id = "";
		switch(career)
		{
		case 1:
			id = "206000086";
			break;
		case 2:
			id = "206000087";
			break;
		case 3:
			id = "206000088";
			break;
		}

		return id;
	}

	private void setWeaponEffect()
	{
		weaponEffectRoot = weaponEffectRootList[AssemblyCSharp.PlayerData.getInstance().data.career - 1]; 

		// The effect bundle loads only when the weapon has no child of that name yet. The name is
		// passed as the custom parameter so that the callback knows which asset to load.
		if(weapon.transform.FindChild (weaponEffectRoot)==null ) {
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(weaponEffectRoot,"effects/weaponEffect"),initWeaponEffectRoot,weaponEffectRoot);
		}
	}

	/// <summary>
	/// Returns early if the weapon is gone by the time the load completes. Naming the instance
	/// after the asset lets setWeaponEffect's FindChild check find it later.
	/// </summary>
	private void initWeaponEffectRoot(LoadParam param)
	{
		if (weapon == null) return;

		GameObject effectRoot = GameObject.Instantiate(param.assetbundle.Load(param.customParam.ToString(),typeof(GameObject))) as GameObject;
		effectRoot.name = param.customParam.ToString();
		effectRoot.transform.parent = weapon.transform;
		effectRoot.transform.localScale = Vector3.one;
		effectRoot.transform.localPosition = Vector3.zero;
		effectRoot.transform.localEulerAngles = Vector3.zero;

		EffectUitl.resetShader(effectRoot.transform);
	}

	private void OnGetClick(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sGetChargeAward");
	}

	private void OnChargeClick(GameObject go)
	{
		// Opens the pay window only when charging is allowed; otherwise it shows the alert text
		// 102219.
		if(MainWinUtil.isOpenCharge)
		{
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,0,null));
		}
		else
		{
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
		}
	}

	/// <summary>
	/// Disposes the buttons, then cleans each slot and destroys the ToolImage components; the slot
	/// GameObjects themselves are left in place. Removing Frame matters because Frame keeps reading
	/// weapon after the window is gone.
	/// </summary>
	public override void destroy()
	{
		if(chargeBtn != null)
		{
			chargeBtn.dispose();
			chargeBtn = null;
		}
		if(getBtn != null)
		{
			getBtn.dispose();
			getBtn = null;
		}
		if(closeBtn != null)
		{
			closeBtn.dispose();
			closeBtn = null;
		}
		if(imageArr != null)
		{
			if(imageArr.Count > 0)
			{
				ToolImage tempV;
				int len = imageArr.Count;
				for(int i = 0;i < len; i++)
				{
					tempV = imageArr[i];
					tempV.Clean();
					MonoBehaviour.Destroy(tempV);
				}
				imageArr.Clear();
				imageArr = null;
			}
		}
		if(bg != null)
		{
			bg.Unload();
			MonoBehaviour.Destroy(bg.gameObject);
			bg = null;
		}

		base.destroy();
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		FrameTimerManager.getInstance("default").remove(Frame);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge","uiatlas"));
	}

	internal void rGetAward()
	{
		// Disables claiming, then reopens the module the same way the close button does.
		if(getBtn) getBtn.setEnable(false);
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("FirstCharge",0,2,null));
	}

	/// <summary>
	/// Only affects objects already in effectList; a model whose load finishes later stays active
	/// until the next call.
	/// </summary>
	public void setEffectActive(bool active)
	{
		for(int i = 0; i < effectList.Count; i++)
		{
			effectList[i].SetActive(active);
		}
	}
	
	/// <summary>
	/// Sends the same info request as OnStart, so the window data is refreshed.
	/// </summary>
	public void updateGold()
	{
		AppFacade.getInstance().SendNotification("sGetChargeInfo");
	}
}
