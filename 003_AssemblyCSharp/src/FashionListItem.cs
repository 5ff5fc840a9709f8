using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// One outfit of the fashion grid, bound to a PackUpdateVO of FashionProxy's list: the item icon,
/// its name and, for a timed outfit, the time left. Owned entries have pack type 3; display
/// entries carry only an id and fashionVo type 3 (shop) or 6 (VIP).
/// </summary>
public class FashionListItem : DragListCell {
	public PackUpdateVO vo;
	private ToolVO toolVo;
	private EquipImage icon;
	private UILabel nameLabel;
	private UILabel timeLabel;

	protected override void createChildren(){
		onClick = onCellClick;
		if (icon == null) {
			GameObject iconObj = new GameObject();
			icon = iconObj.AddComponent<EquipImage>();
			iconObj.name = "fashionImage";
			iconObj.layer = gameObject.layer;
			iconObj.transform.parent = gameObject.transform;
			icon.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			icon.setLocation(88 - PackUtil.packImageWidth / 2, 10, -2);
			icon.showItemCount = false;
			// A click on the icon opens the item detail and selects the cell as well.
			UIEventListener.Get(iconObj).onClick = onCellClick;
		}
		if (nameLabel == null) {
			nameLabel = UICreate.createLabel(gameObject, "", 88, -80, 160, 30, 20);
			nameLabel.name = "nameLabel";
			nameLabel.depth = 2;
		}
		if (timeLabel == null) {
			timeLabel = UICreate.createLabel(gameObject, "", 88, -105, 160, 30, 18);
			timeLabel.name = "timeLabel";
			timeLabel.depth = 2;
		}
		base.createChildren ();
	}

	private bool isOwned {
		get { return vo.packType == PackCategory.FASHION_PACK; }
	}

	private FashionVo fashion {
		get { return vo.equipData == null ? null : vo.equipData.fashionVo; }
	}

	protected override void setData(object data){
		vo = data as PackUpdateVO;
		if (vo == null) return;
		// An owned entry without equipment data cannot be filled from the pack; its plain item is
		// shown instead.
		toolVo = vo.equipData == null ? MoreUtil.getVoById(vo.id) : PackListUtil.getInstance().getVoByPackUpdateVO(vo) as ToolVO;
		if (toolVo == null) return;
		FashionVo f = fashion;
		// Detail view of the icon (ItemDetailWindow): 18 VIP outfit, 17 shop outfit, 16 owned timed
		// outfit (buy again or make permanent), 13 owned permanent outfit (flaunt only).
		if (!isOwned)
			icon.cellType = (f != null && f.type == 6) ? 18 : 17;
		else
			icon.cellType = (f != null && f.type == 4) ? 13 : 16;
		icon.Value = toolVo;
		nameLabel.text = toolVo.name;
		timeLabel.text = (isOwned && f != null && f.type != 4 && f.serverLeftTime > 0)
			? string.Format(LanUtil.getValue(101001), TimeTransform.getInstance().transSeconds1(f.serverLeftTime, true)) : "";
		EquipVO worn;
		if (isOwned && f != null && PlayerData.getInstance().data.fashionList.TryGetValue(f.part, out worn) && worn.id == vo.id)
			FashionUtil.showPinarelloBg(gameObject, true, -3);
	}

	/// <summary>
	/// Highlights the cell, previews the outfit on the model and makes it the selected outfit; a
	/// timed owned outfit becomes the one TipsWindow offers to make permanent.
	/// </summary>
	private void onCellClick(GameObject go){
		if (toolVo == null) return;
		FashionUtil.showLightBg(gameObject, true, -1);
		EquipVO equip = toolVo as EquipVO;
		if (equip != null) {
			FashionUtil.preViewVo.Clear();
			foreach (KeyValuePair<int, EquipVO> pair in PlayerData.getInstance().data.fashionList)
				FashionUtil.preViewVo[pair.Key] = pair.Value;
			FashionUtil.preViewVo[fashion != null ? fashion.part : equip.part] = equip;
			AppFacade.getInstance().SendNotification("showSelectedFashion", toolVo);
		}
		if (isOwned) {
			FashionUtil.tipsVo = toolVo;
			AppFacade.getInstance().SendNotification("setSelectFashionVo", toolVo);
		}
	}

	public override void clean(){
		vo = null;
		toolVo = null;
		base.clean();
	}
}
