using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The player's own twelve equipment slots, model and fighting force (the counterpart of
/// OtherPlayerInfoPanel).
/// </summary>
public class PlayerInfoPanel : MonoBehaviour
{
	/// <summary>The open panel, or null.</summary>
	public static PlayerInfoPanel instance;
	/// <summary>Cell type of the slot images (7 in the info window, 8 in the bag).</summary>
	public int imageType = -1;
	private List<EquipImage> imageArr;
	private List<UIAtlasSimpleBg> equipSpriteList;
	private RotationPlayer playerModel;
	private UILabel forceLabel;
	private UIEffect intensifyRing;
	/// <summary>Positions of slots 1 to 12, as in OtherPlayerInfoPanel.</summary>
	private float[,] btnPos = new float[,]{
		{14f,5f}, {14f,-82f}, { 14f,-169f}, { 14f,-256f}, { 14f,-341f}, { 113f,-341f}, { 363f, 5f}
		,{ 363f,-341f},{ 363f,-256f},{ 363f,-169f},{ 363f,-82f},{ 267f,-341f}
	};

	void Start()
	{
		instance = this;
		createChildren();
		transform.localScale = Vector3.one;
		refreshList();
	}

	private void createChildren()
	{
		imageArr = new List<EquipImage>();
		equipSpriteList = new List<UIAtlasSimpleBg>();
		for (int i = 1; i <= 12; i++)
		{
			GameObject packImage = new GameObject();
			EquipImage image = packImage.AddComponent<EquipImage>();
			packImage.name = "equipImage" + i;
			packImage.layer = gameObject.layer;
			packImage.transform.parent = transform;
			image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			image.setLocation(btnPos[i - 1, 0], btnPos[i - 1, 1], 0);
			image.setPackImageDepth(5);
			image.showItemCount = false;
			image.showBind = false;
			image.cellType = imageType;
			image.ShowSingleGrid = false;
			imageArr.Add(image);

			UIAtlasSimpleBg type = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pack", "equip_" + (i - 1), "uiatlas"), 0, 0, 1, 1, 0);
			type.name = "GetEquipSprite_" + i;
			type.transform.localPosition = new Vector3(btnPos[i - 1, 0], btnPos[i - 1, 1], 0);
			type.depth = 5;
			equipSpriteList.Add(type);

			UIAtlasSimpleBg grid = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "single_grid", "uiatlas"), 0, 0, 1, 1, 0);
			grid.name = "single_grid";
			grid.depth = 4;
			grid.transform.localPosition = new Vector3(btnPos[i - 1, 0], btnPos[i - 1, 1], 0);
		}
		UISprite leftBg = UICreate.createUISprite(gameObject, "defaultBaseboard1", 189, -170, null, null);
		leftBg.SetDimensions(464, 465);
		leftBg.depth = 1;
		UICreate.createUISprite(gameObject, "playerBg", 190, -123, null, null).depth = 2;
		UISprite fighting = UICreate.createUISprite(gameObject, "fighting", 148, 6, null, null);
		fighting.SetDimensions(70, 34);
		fighting.depth = 2;
		forceLabel = UICreate.createLabel(gameObject, "", 190, 6, 120, 30, 22);
		forceLabel.name = "forceLabel";
		forceLabel.depth = 3;
		playerModel = new RotationPlayer(gameObject, "");
		playerModel.setLocation(183, -252, -250);
	}

	/// <summary>Fills every slot from the worn equipment and refreshes model and force.</summary>
	public void refreshList()
	{
		if (imageArr == null)
			return;
		for (int i = 1; i <= 12; i++)
			updateEquip(i);
		changeModel();
		changeForce();
	}

	/// <summary>Shows the worn piece of slot index (1 to 12), or the slot's empty picture.</summary>
	public void updateEquip(int index)
	{
		if (imageArr == null || index < 1 || index > imageArr.Count)
			return;
		EquipVO vo;
		PlayerInfoUtil.equipList.TryGetValue(index, out vo);
		imageArr[index - 1].Value = vo;
		equipSpriteList[index - 1].gameObject.SetActive(vo == null);
	}

	/// <summary>Rebuilds the model from the player's data, with the ring of the overall intensify level.</summary>
	public void changeModel()
	{
		if (playerModel == null)
			return;
		playerModel.updateModel(PlayerData.getInstance().data);
		if (intensifyRing != null)
			Destroy(intensifyRing.gameObject);
		intensifyRing = null;
		int lvl = PlayerData.getInstance().data.allIntensifyLvl;
		if (lvl > 0)
			intensifyRing = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_guanghuan" + lvl, "effects"), 190, -260, -250, null);
	}

	public void changeForce()
	{
		if (forceLabel != null)
			forceLabel.text = PlayerData.getInstance().data.fighting.ToString();
	}

	public void updateForce()
	{
		changeForce();
	}

	/// <summary>Plays the cast-light effect of upgrading the piece in slot index (weapon or cloth).</summary>
	public void upgradeEffect2(int index)
	{
		EquipVO vo;
		PlayerInfoUtil.equipList.TryGetValue(index, out vo);
		CastLightEffectPanel panel = UICreate.create<CastLightEffectPanel>(gameObject, 0, 0, 0);
		if (vo != null && vo.part == ToolUtil.PART_WEAPON)
			panel.upgradeWeapon(vo.id, vo.id);
		else if (vo != null)
			panel.upgradeCloth(vo.id, vo.id);
	}

	/// <summary>Shows again the slot that holds the refined piece.</summary>
	public void RefineEffect(int id)
	{
		foreach (KeyValuePair<int, EquipVO> item in PlayerInfoUtil.equipList)
		{
			if (item.Value != null && item.Value.id == id.ToString())
				updateEquip(item.Key);
		}
	}

	public void dispose()
	{
		if (instance == this)
			instance = null;
		if (intensifyRing != null)
			Destroy(intensifyRing.gameObject);
		intensifyRing = null;
		DestoryUtil.disposeEquipImage(imageArr);
		imageArr = null;
		if (playerModel != null)
			playerModel.destroy();
		playerModel = null;
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("pack", "uiatlas"));
		Destroy(gameObject);
	}
}
