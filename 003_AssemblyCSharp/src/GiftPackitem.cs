/*
 * Builds the detail panel for a gift bag item and lists the items it contains. It uses the same
 * create-then-replay handshake as the costume panel: data given to setDatas before initComponet
 * runs is stored and applied afterwards. setDatas stacks sections downward on the cursor
 * containMAXHeight. It reads the bag's contents from the "itemGiftbag" config and lays one
 * ToolImage per entry on a three-column grid. Finally it sizes the ItemDetailWindow background to
 * the total height.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class GiftPackitem : BasePanel
{
		public bool isCreate = false;
		bool isWaiting = false;
		
		UILabel itemNameText;//名字
		UILabel itemLvlText;//等级
		UILabel itemDesText;//描述
		UILabel itemPriceText;//价格
		UILabel itemlistDes;
		
		ToolImage itemImage;
		
		ToolImage tempitemImage;
		
		UISprite moneySprite;
		UISprite separatorSprite1;
		UISprite separatorSprite2;
		UISprite separatorSprite3;
		
		/// <summary>
		/// Running vertical cursor, starting below the title and icon; each section subtracts its
		/// height and getHeight returns the absolute value.
		/// </summary>
		public int containMAXHeight=-110;
		
		int thisID;
		ToolVO tempData=null;
		GameObject go;
		
		List<object> giftList;
		
		ItemDetailWindow flawin;
	
		void Start ()
		{
			initComponet();
		}
		
		public void initComponet()
		{
			itemNameText = UICreate.createLabel(gameObject,"",0,0,100,30,20);
			itemNameText.alignment = NGUIText.Alignment.Center;
			itemNameText.pivot = UIWidget.Pivot.Center;
			itemNameText.transform.localPosition = new Vector3(114,-15,0);
			
			itemLvlText = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
			itemLvlText.transform.localPosition = new Vector3(84,-50,0);
			
			itemDesText = UICreate.createBlackLabel(gameObject,"",0,0,100,30,20);
			itemDesText.pivot = UIWidget.Pivot.TopLeft;
			itemDesText.transform.localPosition = new Vector3(22,-111.8f,0);
			
			itemDesText.SetDimensions(180,100);
			itemDesText.spacingY = 4;
			itemDesText.overflowMethod = UILabel.Overflow.ClampContent;
			
			itemlistDes = UICreate.createBlackLabel(gameObject,LanUtil.getValue(107497),0,0,100,30,20);
			itemlistDes.pivot = UIWidget.Pivot.TopLeft;
			itemlistDes.transform.localPosition = new Vector3(22,-111.8f,0);
			itemlistDes.SetDimensions(180,100);
			itemlistDes.spacingY = 7;
			itemlistDes.overflowMethod = UILabel.Overflow.ClampContent;
			
			go = UICreate.createGameObject(gameObject,0,0,0);
			itemImage = go.AddComponent<ToolImage>();
			itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			itemImage.setLocation(41,-62,-1);
			go.name = "items";
			itemImage.showItemCount = false;
			itemImage.enable = false;
			
			itemPriceText = UICreate.createLabel(gameObject,LanUtil.getValue(105001)+"  23450",0,0,100,30,20);
			itemPriceText.pivot = UIWidget.Pivot.TopRight;
			itemPriceText.transform.localPosition = new Vector3(0,0,0);
			itemImage.showItemCount = false;
			
			moneySprite = UICreate.createMoneyIcon(gameObject,1,0,0,-0.01f);
			moneySprite.gameObject.SetActive(false);
			
			separatorSprite1=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite1.transform.localPosition = new Vector3(109,-101.6f,0);
			separatorSprite1.SetDimensions(238,2);
			
			separatorSprite2=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite2.SetDimensions(238,2);
			
			separatorSprite3=UICreate.createUISprite(gameObject,"cutoffRule2",0,0);
			separatorSprite3.SetDimensions(238,2);
		
			isCreate=true;
			
			// Replays a setDatas call that arrived before the widgets existed.
			if(isWaiting){
				isWaiting = false;
				setDatas(tempData,flawin);
			}
		}
		
		public void setDatas(ToolVO data,ItemDetailWindow fw)
		{
			if(data ==null)
				return;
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
				// Bind text is appended to the description here, so it is included in the measured
				// height.
				itemDesText.text = data.des+"\n"+ToolUtil.BIND_TYPE_ARR[data.bind];
				if(data.sysPrice>0){
					itemPriceText.text = LanUtil.getValue(105501)+"   "+data.sysPrice;
					moneySprite.spriteName = "money_"+data.sellMoneyType;
				}else{
					itemPriceText.text = LanUtil.getValue(105502);
				}
				itemImage.Value = data;
				float itemDesTextHight = itemDesText.printedSize.y;
				// Example: a 70-unit description moves the cursor from -110 to -190, and the
				// separator is placed at -189.5.
				containMAXHeight -= ((int)itemDesTextHight+10);
				separatorSprite3.transform.localPosition = new Vector3(109,containMAXHeight+0.5f,0);
				containMAXHeight-=10;
				itemlistDes.transform.localPosition=new Vector3(22,containMAXHeight,0);
				containMAXHeight-=50;
				//礼包
				giftList=JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("itemGiftbag"),data.id+".itemList") as List<object>;
				int len=giftList.Count;
				for(int i=0;i<len;i++)
				{
					// The go field is reassigned on every pass, so after the loop it refers to the
					// last gift icon's object.
					go = UICreate.createGameObject(gameObject,0,0,0);
					
					tempitemImage = go.AddComponent<ToolImage>();
					tempitemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
					tempitemImage.setLocation(41,-62,-1);
					go.name = "items";
					ToolVO tempItemData =MoreUtil.getVoById(JsonUtil.getInt(giftList,i+".0").ToString());
					tempItemData.counts=JsonUtil.getInt(giftList,i+".1");
					tempItemData.bind=JsonUtil.getInt(giftList,i+".2");
					tempitemImage.Value = tempItemData;
					// Grid of three columns 55 units apart. Entry i goes in column i%3 and row
					// i/3. For example, i = 4 lands at x = 110 and y = cursor - 55.
					tempitemImage.setLocation((i%3)*55+55,-(i/3)*55+containMAXHeight,0);
				}
				// Reserves 50 units per started row; four gifts make ceil(4/3) = 2 rows, or 100
				// units.
				containMAXHeight-=50*Mathf.CeilToInt((len)/3f);
				separatorSprite2.transform.localPosition = new Vector3(109,containMAXHeight+0.5f,0);
				containMAXHeight-=10;
				
				itemPriceText.transform.localPosition=new Vector3(205,containMAXHeight,0);
				
				if(data.sysPrice>0){
					FrameTimerManager.getInstance("default").add(5,1,setMoneyLocaiton);
				}else{
					moneySprite.gameObject.SetActive(false);
				}
				containMAXHeight-=25;
				flawin.setBGsize(DataUtils.absInt(containMAXHeight));
				flawin=null;
			}
		}
		
		private void setMoneyLocaiton(){
			float w = NGUIMath.CalculateRelativeWidgetBounds(itemPriceText.transform).size.x*itemPriceText.transform.localScale.x;
			// Same placement as the costume panel, but with offsets 55 and 25 - 7.5 to suit this
			// panel's top-right-pivoted price label.
			moneySprite.transform.localPosition = new Vector3(itemPriceText.transform.localPosition.x-w+55,containMAXHeight-7.5f+25,0);
			moneySprite.gameObject.SetActive(true);
		}
			
		/**返回控件顶部离包裹界面底部高度*/
		public override int getHeight()
		{
			return DataUtils.absInt(containMAXHeight);
		}
}
