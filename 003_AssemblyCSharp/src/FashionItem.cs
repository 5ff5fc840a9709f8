/*
 * Builds the detail panel for a wearable costume item: labels, an icon, a price line and a
 * rotating character preview wearing the item. initComponet creates every widget. setDatas fills
 * the widgets and stacks the sections downward by subtracting each section's height from the
 * running cursor containMAXHeight. It then reports the total height to the owning
 * ItemDetailWindow. If setDatas arrives before initComponet has run, the data is stored and
 * replayed at the end of initComponet. getHeight exposes the final height, and dispose tears the
 * panel and its preview down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

	/**
	 * 时装界面内套装分类图标
	 * */
	public class FashionItem : BasePanel
	{
		/// <summary>
		/// Set to true only at the end of initComponet; setDatas checks it to decide whether to lay
		/// out now or defer.
		/// </summary>
		public bool isCreate = false;
		/// <summary>
		/// True when setDatas ran before the widgets existed; initComponet then replays the call
		/// with tempData and flawin.
		/// </summary>
		private bool isWaiting = false;
		
		private UILabel itemNameText;//名字
		private UILabel itemLvlText;//等级
		private UILabel itemBindText;//绑定信息
		private UILabel itemDesText;//描述
		private UILabel itemPriceText;//价格
		private UILabel itemlistDes;//来源独立出来
		private UILabel itemProText;//时装属性独立出来
		
		private ToolImage itemImage;
		
		private UISprite titleBg;
		private UISprite bg;
		private UISprite moneySprite;
		private UISprite separatorSprite1;
		private UISprite separatorSprite2;
		private UISprite separatorSprite3;
		
		/// <summary>
		/// Vertical layout cursor in local units, negative going down; -110 leaves room for the
		/// title and icon rows. Every setDatas call subtracts from the current value, and only
		/// dispose puts it back to -110.
		/// </summary>
		public int containMAXHeight=-110;
		private int thisID;
		private ToolVO tempData=null;
		
		private GameObject go;
		private GameObject petModel;
		
		private List<object> giftList;

		/// <summary>
		/// Cursor value just after the preview area is reserved; loadModelByID places the avatar 50
		/// units below it.
		/// </summary>
		private int tempHeight=0;
		
		/// <summary>
		/// Held only while a layout is pending or running; setDatas clears it right after calling
		/// setBGsize.
		/// </summary>
		private  ItemDetailWindow flawin;
		
		private string modelName="";
		
		public RotationPlayer avatar=null;
		UsData modelData;
		Dictionary<int, EquipVO> fashionDic;
		int sex=0;
		
		Dictionary<int ,int> careers=new Dictionary<int, int>
		{
			{1018,1},
			{1019,3},
			{1020,2}
		};
		void Start ()
		{
			// Widgets are built on Unity's Start, which may come after a caller has already passed
			// data.
			initComponet();
		}
		
		public void initComponet()
		{
			itemNameText = UICreate.createLabel(gameObject,"",0,0,100,30,20);
			itemNameText.name = "itemNameText";
			itemNameText.alignment = NGUIText.Alignment.Center;
			itemNameText.pivot = UIWidget.Pivot.Center;
			itemNameText.transform.localPosition = new Vector3(176,-26,0);
			
			itemLvlText = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
			itemLvlText.name = "itemLvlText";
			itemLvlText.pivot = UIWidget.Pivot.TopLeft;
			itemLvlText.transform.localPosition = new Vector3(111,-58,0);
			itemLvlText.spacingY = 4;
			
			itemBindText = UICreate.createLabel(gameObject,"",111,-95,100,30,20);
			itemBindText.name = "itemBindText";
			
			itemDesText = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
			itemDesText.name = "itemDesText";
			itemDesText.pivot = UIWidget.Pivot.TopLeft;
			itemDesText.transform.localPosition = new Vector3(30,-143,0);
			itemDesText.SetDimensions(300,100);
			itemDesText.spacingY = 4;
			itemDesText.overflowMethod = UILabel.Overflow.ClampContent;
			
			// No position yet: setDatas places this label under the description, whose printed
			// height is only known then.
			itemProText = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
			itemProText.name = "itemProText";
			itemProText.pivot = UIWidget.Pivot.TopLeft;
			itemProText.SetDimensions(300,100);
			itemProText.spacingY = 4;
			itemProText.overflowMethod = UILabel.Overflow.ClampContent;
			
			itemlistDes = UICreate.createBlackLabel(gameObject,LanUtil.getValue(105500),0,0,100,30,20);
			itemlistDes.pivot = UIWidget.Pivot.TopLeft;
			itemlistDes.name = "itemlistDes";
			itemlistDes.transform.localPosition = new Vector3(22,-111.8f,0);
			itemlistDes.SetDimensions(180,100);
			itemlistDes.spacingY = 7;
			itemlistDes.overflowMethod = UILabel.Overflow.ClampContent;
			itemlistDes.color = Color.white;
			
			go = UICreate.createGameObject(gameObject,0,0,0);
			
			itemImage = go.AddComponent<ToolImage>();
			itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			itemImage.setLocation(61,-93,-1);
			go.name = "items";
			itemImage.showItemCount = false;
			itemImage.enable = false;
			itemImage.setPackImageDepth(2);
			
			itemPriceText = UICreate.createLabel(gameObject,LanUtil.getValue(105501),0,0,100,30,20);
			itemPriceText.name = "itemPriceText";
			itemPriceText.pivot = UIWidget.Pivot.Right;
			itemPriceText.transform.localPosition = new Vector3(0,0,0);
			itemImage.showItemCount = false;
			
			moneySprite = UICreate.createMoneyIcon(gameObject,1,0,0,-0.01f);
			moneySprite.gameObject.SetActive(false);
			titleBg=UICreate.createUISprite(gameObject,"titleBg2",176,-26);
			titleBg.SetDimensions(277,33);
			
			bg=UICreate.createUISprite(gameObject,"defaultBaseboard2",0,0);
			bg.pivot = UIWidget.Pivot.TopLeft;
			bg.transform.localPosition = new Vector3(14,-47);
			
			separatorSprite1=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite1.transform.localPosition = new Vector3(175,-138,0);
			separatorSprite1.SetDimensions(300,3);
			separatorSprite1.depth=1;
			separatorSprite1.name="separatorSprite1";
			
			separatorSprite2=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite2.SetDimensions(300,3);
			separatorSprite2.depth=1;
			separatorSprite2.name="separatorSprite2";
			
			separatorSprite3=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite3.SetDimensions(300,3);
			separatorSprite3.depth=1;
			separatorSprite3.name="separatorSprite3";

			// The flag is raised before the replay so the replayed setDatas takes the layout
			// branch instead of deferring again.
			isCreate=true;
			
			if(isWaiting){
				isWaiting = false;
				setDatas(tempData,flawin);
			}
		}
		
		public void setDatas(ToolVO data,ItemDetailWindow fw)
		{
			if(data ==null)
				return;
			// Kept before the isCreate check so a deferred call still has the data when
			// initComponet replays it.
			tempData=data;
			flawin=fw;
			if(!isCreate)
			{
				isWaiting = true;
			}
			else
			{
				tempData=null;
				itemNameText.text = ToolUtil.getItemNameWithColor(data);
				itemLvlText.text = LanUtil.getValue("100546")+data.use_lvl;
				itemBindText.text = ToolUtil.BIND_TYPE_ARR[data.bind];
				itemDesText.text = data.des;
				if(data.sysPrice>0){
					itemPriceText.text = LanUtil.getValue(105501)+"   "+data.sysPrice;
					moneySprite.spriteName = "money_"+data.sellMoneyType;
				}else{
					itemPriceText.text = LanUtil.getValue(105502);
				}
				itemImage.Value = data;
				// printedSize reflects the text just assigned, so the next section starts below
				// the real wrapped description.
				float itemDesTextHight = itemDesText.printedSize.y;
				// Worked example: a 60-unit description moves the cursor from -110 to -170, and
				// the property block starts there.
				containMAXHeight -= (int)itemDesTextHight;
				itemProText.transform.localPosition = new Vector3(30,containMAXHeight,0);
				itemProText.text = equipDetail(data);
				float itemProTextHight = itemProText.printedSize.y;
				// The 20 units given back tighten the gap after the properties. With 80 units of
				// properties, the cursor goes from -170 to -110... -170 minus 60, i.e. -230, and
				// the separator sits at -229.5.
				containMAXHeight -= ((int)itemProTextHight-20);
				separatorSprite3.transform.localPosition = new Vector3(175,containMAXHeight+0.5f,0);
				// Reserves 176 units for the character preview. In the example the cursor becomes
				// -406 and tempHeight takes that value.
				containMAXHeight -=176;
				tempHeight=containMAXHeight;
				// This must follow the tempHeight assignment, because loadModelByID positions the
				// avatar from tempHeight.
				loadModelByID(data);
				containMAXHeight -=70;
				itemlistDes.text=HtmlUtil.Color(LanUtil.getValue(100584)+data.outputDes,HtmlUtil.black);
				itemlistDes.transform.localPosition = new Vector3(30,containMAXHeight,0);
				// Adds the click handler that opens linked menus or routes from the source text. A
				// new component is added on each call.
				itemlistDes.gameObject.AddComponent<HreflLabel>();
				float itemlistDesTextHight = itemlistDes.printedSize.y;
				containMAXHeight-=((int)itemlistDesTextHight+10);
				separatorSprite2.transform.localPosition = new Vector3(175,containMAXHeight+5,0);
				containMAXHeight-=20;
				itemPriceText.transform.localPosition=new Vector3(205,containMAXHeight+10,0);
				
				if(data.sysPrice>0){
					// The money icon is positioned later through FrameTimerManager rather than
					// immediately. setMoneyLocaiton then reads the cursor's final value, after the
					// last subtraction of 15.
					FrameTimerManager.getInstance("default").add(5,1,setMoneyLocaiton);
				}else{
					moneySprite.gameObject.SetActive(false);
				}
				containMAXHeight-=15;
				// The window background gets the absolute height. The inner baseboard is 55 units
				// shorter because it starts at y -47.
				flawin.setBGsize(DataUtils.absInt(containMAXHeight));
				bg.SetDimensions(322,DataUtils.absInt(containMAXHeight)-55);
				
				flawin=null;
			}
		}
		
		private void setMoneyLocaiton(){
			// The price label is right-pivoted, so its x position is its right edge. Subtracting
			// the scaled width w finds its left edge, and 67 shifts the icon from there. For
			// example, w = 100 gives x = 205 - 100 + 67 = 172.
			float w = NGUIMath.CalculateRelativeWidgetBounds(itemPriceText.transform).size.x*itemPriceText.transform.localScale.x;
			moneySprite.transform.localPosition = new Vector3(itemPriceText.transform.localPosition.x-w+67,containMAXHeight-5.5f+28,0);
			moneySprite.gameObject.SetActive(true);
		}
		
		void loadModelByID(ToolVO fashionVO)
		{
			// Gender comes from the parity of the id divided by 1000. For example, 20351 / 1000 =
			// 20 is even, so sex = 2; an odd quotient gives 1.
			int strID = Convert.ToInt32(fashionVO.id)/1000;
			if(strID%2==0)
				sex = 2;
			else
				sex = 1;
			fashionDic = new Dictionary<int, EquipVO>();
			modelData = new UsData();
			modelData.career = ToolUtil.getEquipCareer(fashionVO.id);
			modelData.gender = sex;
			modelData.category = "roles";
			modelData.srcCid = AnUtil.getUserCId(modelData.career, modelData.gender);
			modelData.nickname = "";
			modelData.hp = 1;
			modelData.kind = AnKind.USER;
			modelData.IsUI = true;
			modelData.px = 100;
			modelData.py = 300;
			fashionDic = new Dictionary<int, EquipVO>();
			// Part 2 dresses the cloth slot and explicitly empties the weapon slot. Part 11 fills
			// only the weapon slot.
			if(ToolUtil.getEquipsPart(fashionVO.id)==2)
			{
				fashionDic[ToolUtil.PART_CLOTH] = fashionVO as EquipVO;
				fashionDic[ToolUtil.PART_WEAPON] = null;
				modelData.fashionList = fashionDic;
			}
			else if(ToolUtil.getEquipsPart(fashionVO.id)==11)
			{
				fashionDic[ToolUtil.PART_WEAPON] = fashionVO as EquipVO;
				modelData.fashionList = fashionDic;
			}
			// Any previous preview object is destroyed before a new RotationPlayer is created.
			if(avatar != null && avatar.avatar != null)
			{
				UnityEngine.Object.Destroy(avatar.avatar);
				avatar = null;
			}
			if(ToolUtil.getEquipsPart(fashionVO.id)==2)
			{
				avatar = new RotationPlayer(gameObject,"",modelData,null,setClothAction1);
			}else if(ToolUtil.getEquipsPart(fashionVO.id)==11){
				avatar = new RotationPlayer(gameObject,"",modelData,null,setWeaponAction1);
			}
			avatar.setLocation(166,tempHeight-50,-150);
			avatar.setLocalScale(0.8f,0.8f,0.8f);
			// changeBody is called after location and scale are set, so the model is built with
			// the final transform in place.
			avatar.changeBody();
		}
		
		private void setClothAction1()
		{
			
		}
		
		private void setWeaponAction1()
		{
			// Invoke looks the method up by name and calls it after 0.2 seconds;
			// setWeaponActionDelay has an empty body.
			Invoke("setWeaponActionDelay",0.2f);
		}
		
		public void setWeaponActionDelay()
		{
		}
		
		/// <summary>
		/// Adds one line of the form "name：value" for each stat above zero, in the order attack,
		/// defence, health, hit, dodge, crit, toughness. For example, attack 120 and hp 500 give
		/// two lines. A non-EquipVO item, or one with no positive stats, returns an empty string.
		/// </summary>
		private string equipDetail(ToolVO tempVO){	
				EquipVO equipVO=tempVO as EquipVO;
				string dataStr="";
				if(equipVO == null)return "";
				if(equipVO.attack>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("attack")+"："+equipVO.attack+"\n";
				}
				if(equipVO.defence>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("defence")+"："+equipVO.defence+"\n";
				}
				if(equipVO.hp> 0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("health")+"："+equipVO.hp+"\n";
				}
				if(equipVO.hit>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("hit")+"："+equipVO.hit+"\n";
				}
				if(equipVO.dodge>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("dodge")+"："+equipVO.dodge+"\n";
				}
				if(equipVO.crit>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("crit")+"："+equipVO.crit+"\n";
				}
				if(equipVO.toughness>0)
				{
					dataStr+=IntensifyUtil.switchProStringToName("toughness")+"："+equipVO.toughness+"\n";
				}
				return dataStr;
		}
		
		/**返回控件顶部离包裹界面底部高度*/
		public override int getHeight()
		{
			// Callers get a positive height derived from the negative cursor.
			return DataUtils.absInt(containMAXHeight);
		}
		
		/// <summary>
		/// Puts the cursor back to -110 and drops cached data before destroying this object and the
		/// avatar preview.
		/// </summary>
		public void dispose()
		{
			CancelInvoke("setWeaponAction1");
			containMAXHeight=-110;
			tempData=null;
			petModel=null;
			giftList=null;
			GameObject.Destroy(gameObject);
			if(avatar!=null)
			{
				avatar.destroy();
				avatar=null;
			}
		}
		
		
		/// <summary>
		/// This getter always returns null.
		/// </summary>
		public GameObject itemModel { get { return null; } }
	}
