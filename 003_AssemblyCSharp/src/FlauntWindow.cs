/*
 * Pop-up window that shows details for one shared entry. setData picks a child panel by
 * FlauntVO.type, builds it under this transform, and lets the panel size the background through
 * setBGsize. The UI is built in initUI during OnStart, so a setData call that arrives earlier is
 * stored in thisVO and replayed once isCreate is set. show registers a FlauntMediator and destroy
 * removes it again; destroy also re-enables the pet views that PetSkillIntro disabled. Clicks
 * delivered to the parent object close the window through onClose.
 */
using UnityEngine;
using Proto;
using System;
using AssemblyCSharp;

public class FlauntWindow : Window
{
	/// <summary>
	/// Listener on the parent object, not on this window; it is destroyed on close so the parent
	/// stops calling onClose.
	/// </summary>
	UIEventListener listener;
	protected UISlicedSprite bg;
	/// <summary>
	/// isCreate, isWaiting and thisVO form the deferred setData: a call made before initUI finishes
	/// is replayed at its end.
	/// </summary>
	private bool isCreate = false;
	private FlauntItem flauntItem;
	private FlauntEquip flauntEquip;
	private FlauntGift flauntGift;
	private FlauntEgg flauntEgg;
	private FlauntFashion flauntFashion;
	private FlauntMountEquip flauntMountEquip;
	private PetSkillIntro petSkillIntro;
	private int height = 100;
	private bool isWaiting = false;
	private FlauntVO thisVO;
	public int width = 350;
	private bool isClick=false;
	private void MyStart()
	{
		transform.localPosition = new Vector3(-112f,240f,0f);
		gameObject.name ="flaunt";
		setSize(width,height);
		initUI();
		transform.localScale = Vector3.one;
		if(gameObject.transform.parent != null)
		{
			listener = UIEventListener.Get(gameObject.transform.parent.gameObject);
			listener.onClick  = onClose;
		}
	}
	protected override void OnStart ()
	{
		base.OnStart ();
		MyStart();
		// Hides the base window's own background and close button; the sprite created in initUI
		// serves as the visible background instead.
		if(GetBg() != null)
			GetBg().gameObject.SetActive(false);
		btnClose.gameObject.SetActive(false);
	}
	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		updateReaderQ(3410);
		// Centres horizontally: with width 350 the x offset is -175. setBGsize later recomputes
		// this position once the content height is known.
		base.gameObject.transform.localPosition = new Vector3(-width/2,50f,-300f);
	}
	protected void initUI()
	{
		bg = NGUITools.AddWidget<UISlicedSprite>(gameObject);
		bg.depth = -1;
		bg.pivot = UIWidget.Pivot.TopLeft;
		bg.name = "Background";
		// The sprite depends on whether PetSkillPanel is open. Each name is looked up in atlas,
		// then atlas2, then atlas3, and the first atlas containing it is used.
		if(PetSkillPanel.instance)
		{
			if(MyUISettings.atlas.GetSprite("cellbg1") != null)
				bg.atlas = MyUISettings.atlas;
			else if(MyUISettings.atlas2.GetSprite("cellbg1") != null)
				bg.atlas = MyUISettings.atlas2;
			else if(MyUISettings.atlas3.GetSprite("cellbg1") != null)
				bg.atlas = MyUISettings.atlas3;
			bg.spriteName = "cellbg1";
		}
		else
		{
			if(MyUISettings.atlas.GetSprite("defaultBaseboard7") != null)
				bg.atlas = MyUISettings.atlas;
			else if(MyUISettings.atlas2.GetSprite("defaultBaseboard7") != null)
				bg.atlas = MyUISettings.atlas2;
			else if(MyUISettings.atlas3.GetSprite("defaultBaseboard7") != null)
				bg.atlas = MyUISettings.atlas3;
			bg.spriteName = "defaultBaseboard7";
		}	
		bg.transform.localScale = Vector3.one;
		bg.transform.localPosition = Vector3.one;
		// Kept hidden until setData has built a child panel.
		bg.gameObject.SetActive(false);
		isCreate = true;
		// Replays a setData call that arrived before the UI existed.
		if(isWaiting)
		{
			isWaiting = false;
			setData(thisVO);
		}
	}
	public void onClose(GameObject gameobject)
	{
		// Detaches the parent listener before anything else. A null argument only detaches it and
		// leaves the window open.
		GameObject.Destroy(listener);
		if(gameobject == null) return;
		destroy();
	}
	public override void show()
	{
		AppFacade.getInstance().RegisterMediator(new FlauntMediator(this));
		base.show();
	}
	public override void destroy()
	{
		GameObject.Destroy(listener);
		// Re-enables the pet views that PetSkillIntro.setDatas disabled. When PetSkillPanel and
		// AllSkillPanel are both present, the second call wins and the effect ends switched off.
		if(PetProtect.instance != null)
			PetProtect.instance.SetPetEnable(true);
		if(PetInfomations.instance != null)
			PetInfomations.instance.SetPetEnable(true);
		if(PetSkillPanel.instance != null)
			PetSkillPanel.instance.SetEffect(true);
		if(PetSkillPanel.instance != null && AllSkillPanel.instance != null)
			PetSkillPanel.instance.SetEffect(false);
		flauntItem = null;
		flauntEquip = null;
		petSkillIntro = null;
		if(bg != null)
			bg.gameObject.SetActive(false);
		if(gameObject == null) return;
		// Removes by name the mediator that show registered.
		AppFacade.getInstance().RemoveMediator("FlauntMediator");
		base.destroy();
	}
	public void setData(FlauntVO vo)
	{
		// A null entry is ignored and the previous thisVO stays.
		if(vo == null)	return;
		thisVO = vo;
		if(!isCreate)
		{
			isWaiting = true;
		}
		else
		{
			// Item entries are decoded from Proto10002 to check the tool type. Type 3003 rewrites
			// vo.type to FLAUNT_GIFT and 3002 to FLAUNT_PETEGG, so the switch builds the gift or
			// egg panel instead. The change is made on the caller's vo object.
			if(vo.type == FlauntUtil.FLAUNT_ITEM)
			{
				byte[] st = vo.msg;
				Proto10002 _proto10002 = MsgUtil.unSerialize(st, typeof(Proto10002)) as Proto10002;
				ToolVO toolvo = new ToolVO();
				toolvo = MoreUtil.PackVo(_proto10002.item_id.ToString());
				toolvo.bind = _proto10002.bind_status;
				if(toolvo.type == 3003)
				{
					vo.type = FlauntUtil.FLAUNT_GIFT;
				}
				if(toolvo.type == 3002)
				{
					vo.type = FlauntUtil.FLAUNT_PETEGG;
				}
			}
			// Each case creates a new child GameObject holding the matching panel, nested under
			// this transform at z -0.1. It passes vo and this window so the panel can call
			// setBGsize or destroy. A type with no case builds nothing but still shows the
			// background.
			switch(vo.type)
			{
			case FlauntUtil.FLAUNT_PETEGG:
				GameObject flauntEggObject = new GameObject();
				flauntEgg = flauntEggObject.AddComponent<FlauntEgg>();
				flauntEggObject.transform.parent = this.transform;
				flauntEggObject.transform.localPosition = new Vector3(0,0,-0.1f);
				flauntEgg.name = "flauntEgg";
				flauntEgg.transform.localScale = new Vector3(1,1,1);
				flauntEgg.setDatas(vo,this);
				break;
			case FlauntUtil.FLAUNT_GIFT:
				GameObject flauntGiftObject = new GameObject();
				flauntGift = flauntGiftObject.AddComponent<FlauntGift>();
				flauntGiftObject.transform.parent = this.transform;
				flauntGiftObject.transform.localPosition = new Vector3(0,0,-0.1f);
				flauntGift.name = "flauntGift";
				flauntGift.transform.localScale = new Vector3(1,1,1);
				flauntGift.setDatas(vo,this);
				break;
			case FlauntUtil.FLAUNT_ITEM:
				GameObject flauntItemObject = new GameObject();
				flauntItem = flauntItemObject.AddComponent<FlauntItem>();
				flauntItemObject.transform.parent = this.transform;
				flauntItemObject.transform.localPosition = new Vector3(0,0,-0.1f);
				flauntItem.name = "FlauntItem";
				flauntItem.transform.localScale = new Vector3(1,1,1);
				flauntItem.setDatas(vo,this);
				break;
			case FlauntUtil.FLAUNT_FASHION:
				GameObject flauntFashionObj = new GameObject();
				flauntFashion = flauntFashionObj.AddComponent<FlauntFashion>();
				flauntFashionObj.transform.parent = this.transform;
				flauntFashionObj.transform.localPosition = new Vector3(0,0,-0.1f);
				flauntFashion.name = "FlauntFashion";
				flauntFashion.transform.localScale = new Vector3(1,1,1);
				flauntFashion.setDatas(vo,this);
				break;
			case FlauntUtil.FLAUNT_EQUIP:
				byte[] bytes = vo.msg;
				Proto10003 _proto10003 = MsgUtil.unSerialize(bytes, typeof(Proto10003)) as Proto10003;
				// Integer division by 1000000 keeps the leading digits of item_id. For example,
				// 104000123 gives 104 and gets FlauntMountEquip, while 101000005 gives 101 and
				// gets FlauntEquip. Both children are named FlauntEquip.
				if(Convert.ToInt32(_proto10003.item_id) / 1000000 != 104)
				{
					GameObject flauntEquipObject = new GameObject();
					flauntEquip = flauntEquipObject.AddComponent<FlauntEquip>();
					flauntEquipObject.transform.parent = this.transform;
					flauntEquipObject.transform.localPosition = new Vector3(0,0,-0.1f);
					flauntEquip.name = "FlauntEquip";
					flauntEquip.transform.localScale = new Vector3(1,1,1);
					flauntEquip.setDatas(vo,this);
					break;
				}
				else
				{
					GameObject obj = new GameObject();
					flauntMountEquip = obj.AddComponent<FlauntMountEquip>();
					obj.transform.parent = this.transform;
					obj.transform.localPosition = new Vector3(0,0,-0.1f);
					flauntMountEquip.name = "FlauntEquip";
					flauntMountEquip.transform.localScale = new Vector3(1,1,1);
					flauntMountEquip.setDatas(vo,this);
					break;
				}
			case FlauntUtil.PET_SKILLINTRO:
				GameObject petSkillIntroObj = new GameObject();
				petSkillIntro = petSkillIntroObj.AddComponent<PetSkillIntro>();
				petSkillIntroObj.transform.parent = this.transform;
				petSkillIntroObj.transform.localPosition = new Vector3(0,0,-0.1f);
				petSkillIntro.name = "PetSkillIntro";
				petSkillIntro.transform.localScale = new Vector3(1,1,1);
				petSkillIntro.setDatas(vo,this);
				break;
			}
			bg.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Child panels call this with their content height. The background gets 20 extra pixels and
	/// the window is re-centred: width 350 and height 186 give a 350x206 background at (-175, 93,
	/// -300).
	/// </summary>
	public void setBGsize(int height)
	{
		bg.SetDimensions(width,height+20);
		setSize(width,height);
		gameObject.transform.localPosition = new Vector3(-width/2,height/2,-300f);
	}
	RaycastHit hit;
	public void onFrame()
	{
		// isClick is set on the first left-button release while NewBieWindow is not shown, so
		// later releases skip this block.
		if(!isClick && !NewBieWindow.isShow)
		if(Input.GetMouseButtonUp(0))
		{
			isClick=true;
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100))
			{
				if(hit.collider != null)
				{
					if(hit.transform.parent != null && hit.transform.parent.name == "flaunt" || hit.collider.name == "flaunt")
					{
						
					}
					else
					{
					}
				}
			}
		}
	}
	public void Update ()
	{
	}
}
