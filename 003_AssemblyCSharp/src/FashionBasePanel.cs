using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Outfit tab of one body part: a grid of FashionListItem cells, three per line, filled from the
/// "sFashionInfo" reply. A subclass asks for its part's list in init.
/// </summary>
public class FashionBasePanel : MonoBehaviour,ITabbed {
	public DragList dragList;

	void Start () {
		createChildren();
	}

	/// <summary>
	/// The list is created only while its field is null, so a second call builds nothing.
	/// </summary>
	protected virtual void createChildren(){
		gameObject.transform.localScale = Vector3.one;
		if (dragList == null) {
			dragList = new DragList (gameObject,new Vector4(264,-190,528,380), DragList.Horizontal);
			dragList.setCell<FashionListItem>(190, 176, 3, 2, 88f, -55);
			dragList.setLocation(0, -40, -2);
			dragList.setBarVisible(false);
			dragList.depth = FashionUtil.depth;
		}
	}

	/// <summary>
	/// The list holds PackUpdateVO entries; the worn mark is hidden first and shown again by the
	/// cell of the worn outfit.
	/// </summary>
	public void setListData(List<object> arr){
		FashionUtil.showPinarelloBg(gameObject, false, -1);
		dragList.setListData(arr);
	}

	/// <summary>
	/// Rebinds every cell showing this outfit id to its current entry in FashionUtil.fashionDic (a
	/// new time left, a change to permanent).
	/// </summary>
	public void updateSingleItem(string id){
		PackUpdateVO vo;
		if (dragList == null || !FashionUtil.fashionDic.TryGetValue(id, out vo)) return;
		foreach (ListCell cell in dragList.list.cellList) {
			FashionListItem item = cell as FashionListItem;
			if (item != null && item.vo != null && item.vo.id == id)
				item.setValue(vo);
		}
	}

	public virtual void init(){
	}

	public virtual void dispose () {
	}

	public virtual bool isCreated () {
		return true;
	}

	public virtual string getTitle () {
		return "";
	}

	public virtual string getEnglishTitle () {
		return "";
	}
}
