/*
 * Recommended-item tile for the mall, showing an item's icon and name, its original, current and
 * VIP prices each with a money icon, and tag icons. Start builds the widgets. setData stores the
 * MallItemVO and schedules waitwait 0.1 s later, which builds a ToolVO from the item id and fills
 * the widgets. waitwait therefore depends on Start having already run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

/**
 * 商城推荐界面的物品
**/
public class RecMallItemCell : MonoBehaviour
{	
	private UISprite delLineImage;	//删除线
	
	//价格文本
	private UILabel itemBasePriceText;		//旧价格
	private UILabel itemCurrPriceText;		//新价格
	private UILabel itemVIPPriceText;		//会员的价格
	
	private UILabel itemNameText;			//物品名称

	private UILabel serverLimitText;		//全服的限购多少
	private UILabel personLimitText;		//个人的限购多少
	private ToolImage itemImage;			//物品图片
	
	private UIPanel imageContain;	
	
	private UISlicedSprite itemBg;			//底板

	//类型图片
	private List<UIAtlasSimpleBg> typeImageArr = new List<UIAtlasSimpleBg>();
	
	private ToolVO toolData;				//数据
	private MallItemVO mallVO;				//商城物品数据

	/// <summary>
	/// Indexes 0, 1 and 2 pair with the original, current and VIP price rows at y -50, -75 and -95.
	/// </summary>
	private List<UISlicedSprite> moneyIconArr = new List<UISlicedSprite>();
	
	private bool hiddenBg = false;			//当前界面是否隐藏的标识
	
	public RecMallItemCell()
	{
		
	}
	
	/// <summary>
	/// Releases the tag icon images held in typeImageArr.
	/// </summary>
	public void dispose(){
		DestoryUtil.disposeUIAtlasSimpleBg (typeImageArr);
	}

	private void Start()
	{
		// 初始化缩放值
		gameObject.transform.localScale = Vector3.one;
		
		//删除线		
		delLineImage = UICreate.createUISprite(gameObject , "del_line" , 120f , -49f);
		delLineImage.depth = 5;
		delLineImage.SetDimensions(110,5);
		
		//原价
		itemBasePriceText = UICreate.createLabel(gameObject , "" , 60 , -40 , 100 , 30 , 20);
		itemBasePriceText.name = "itemBasePriceText";
		itemBasePriceText.pivot = UIWidget.Pivot.TopLeft;
		// The TopLeft pivot plus this explicit position anchor the label's top-left corner at (60,
		// -40).
		itemBasePriceText.transform.localPosition = new Vector3(60,-40,0);
		itemBasePriceText.SetDimensions(100,18);
		itemBasePriceText.depth = 2;
		
		//当前价
		itemCurrPriceText = UICreate.createLabel(gameObject , "" , 60 , -65 , 100 , 30 , 20);
		itemCurrPriceText.name = "itemCurrPriceText";
		itemCurrPriceText.pivot = UIWidget.Pivot.TopLeft;
		itemCurrPriceText.transform.localPosition = new Vector3(60,-65,0);
		itemCurrPriceText.SetDimensions(100,18);		
		itemCurrPriceText.depth = 2;
		
		//VIP说明
		itemVIPPriceText = UICreate.createLabel(gameObject , "" , 60 , -85 , 100 , 30 , 20);
		itemVIPPriceText.name = "itemVIPPriceText";
		itemVIPPriceText.pivot = UIWidget.Pivot.TopLeft;
		itemVIPPriceText.transform.localPosition = new Vector3(60,-85,0);
		itemVIPPriceText.depth = 2;
		
		//物品名称
		itemNameText = UICreate.createLabel(gameObject , "" , 2 , -27 , 100 , 30 , 20);
		itemNameText.name = "itemNameText";
		itemNameText.pivot = UIWidget.Pivot.Left;	
		itemNameText.depth = 2;
		
		//服务器限购
		serverLimitText = UICreate.createLabel(gameObject , "" , 0 , -120 , 100 , 30 , 20);
		serverLimitText.name = "serverLimitText";
		serverLimitText.pivot = UIWidget.Pivot.Left;
		serverLimitText.depth = 2;
		
		//单人限购
		personLimitText = UICreate.createLabel(gameObject , "", 115 , -120 , 100 , 30 , 20);
		personLimitText.name = "personLimitText";
		personLimitText.pivot = UIWidget.Pivot.Left;
		personLimitText.depth = 2;
				
		//图标
		GameObject imgO = new GameObject();		
		itemImage = imgO.AddComponent<ToolImage>();
		itemImage.name = "itemImage";
		imgO.layer = gameObject.layer;
		imgO.transform.parent = gameObject.transform;
		itemImage.setPackImageDepth(3);
		itemImage.setLocation(20f,-70f, -1f);
		itemImage.setSize (PackUtil.packImageWidth , PackUtil.packImageHeight);
		itemImage.showItemCount = false;
		itemImage.cellType = 9;

		moneyIconArr.Add (UICreate.createMoneyIcon (gameObject , 3 , 120 , -50 , 0.01f , 2));
		moneyIconArr.Add (UICreate.createMoneyIcon (gameObject , 3 , 120 , -75 , 0.01f , 2));
		moneyIconArr.Add (UICreate.createMoneyIcon (gameObject , 3 , 120 , -95 , 0.01f , 2));
		
	}
	
	/// <summary>
	/// Forwards the click to the item icon as a press, so the icon's own press handling runs.
	/// </summary>
	public void onCellClick(GameObject go) {
		itemImage.onPress (go , true);
	}

	public void hideBg() {
	}
	
	/// <summary>
	/// money_type 2 switches the icon to cell type 17; otherwise the cell type is left as it is, 9
	/// from Start.
	/// </summary>
	public	void waitwait () {
		toolData = MoreUtil.PackVo(mallVO.id.ToString());
		toolData.counts = 1;
		toolData.mallData = mallVO;
		//bind为0，1表示邦定状态，可以显示boder图片
		toolData.bind = mallVO.item_bind;
		
		
		//判断是不是兑换铜钱界面的，如果是的话那么，就设计CELL类型(决定图标的大小)
		if(toolData.mallData.money_type == 2) {
			itemImage.cellType = 17;
		}
		
		itemImage.Value = toolData;
		
		itemNameText.text = toolData.name; // 物品名称
		
		//原价
		if (mallVO.base_price>0 ){
			// The original price, its money icon and the strike line appear only for a positive
			// base_price.
			itemBasePriceText.text = LanUtil.getValue ("100910") + "    " + mallVO.base_price;
			moneyIconArr[0].gameObject.SetActive(true);
			delLineImage.gameObject.SetActive(true);
		}
		else {
			itemBasePriceText.text = "";
			moneyIconArr[0].gameObject.SetActive(false);
			delLineImage.gameObject.SetActive(false);
		}

		//当前价格
		if (mallVO.curr_price > 0) {
			//物品现价
			itemCurrPriceText.text = LanUtil.getValue ("100911") + "    " + mallVO.curr_price;
			moneyIconArr[1].spriteName = "money_"+mallVO.money_type;
			moneyIconArr[1].gameObject.SetActive(true);
		}
		else {
			itemCurrPriceText.text = "";
			moneyIconArr[1].gameObject.SetActive(false);
		}
		
		//Vip价格
		if (mallVO.vip_price > 0) {
            // The VIP row follows the same rule, using vip_price and the third money icon.
            itemVIPPriceText.text = LanUtil.getValue("100912") + "    " + mallVO.vip_price;
			moneyIconArr[2].spriteName = "money_"+mallVO.money_type;
			moneyIconArr[2].gameObject.SetActive(true);
		} else {
            itemVIPPriceText.text = "";
			moneyIconArr[2].gameObject.SetActive(false);
		}

		// For each tag slot k, typeList entry k picks the image: 1003 gives "push", 1001 gives
		// "hot", any other type an empty name. Slots past the end of typeList are unloaded.
		for(int k = 0; k < typeImageArr.Count; k++) {
			string url = "";
			if (k < mallVO.typeList.Count) {
				switch (mallVO.typeList[k]) {
					case 1003:
						url = "push";
						break;
					case 1001:
						url = "hot";
						break;
				}
				typeImageArr[k].Url = UrlManager.ModuleAtlasPath("mall" , url , "uiatlas");
			}else {
				typeImageArr[k].Unload ();
			}
		}
	}

	/// <summary>
	/// Stores the item and lets Unity's Invoke call waitwait by name after 0.1 s. A value that is
	/// not a MallItemVO makes mallVO null through the as cast.
	/// </summary>
	public void setData (object v , bool hidden=true) {		
		hiddenBg = false;
		mallVO = v as MallItemVO;
		
		Invoke ("waitwait" , 0.1f);
	}
}
