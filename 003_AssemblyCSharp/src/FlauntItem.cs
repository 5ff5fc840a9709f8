/*
 * Shows one item from a flaunt message as a tooltip-style panel: `Start` builds the sprites and
 * labels once, and `setDatas` fills them and stacks them vertically. `setDatas` can be called
 * before the widgets exist. In that case it keeps the data and window, and `initComponet` replays
 * the call once creation finishes. During layout, `containMAXHeight` runs downward as a negative y
 * offset. Its final magnitude sizes both this panel's background and the owning `FlauntWindow`,
 * and `getHeight` returns it.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class FlauntItem : BasePanel {
		/// <summary>
		/// Running y position, negative and growing downward, of the next widget during layout.
		/// After `setDatas` it holds the panel's total (negative) height.
		/// </summary>
		public  int containMAXHeight=-140;
		public bool isCreate=false;
		/// <summary>
		/// Set when `setDatas` arrives before `initComponet` has run, so the end of `initComponet`
		/// knows to replay it.
		/// </summary>
		bool isWaiting=false;
		UISprite bgSprite;
		UISprite nameBg;
		UILabel itemNameText;
		UILabel itemLvlText;
		UILabel itemDesText;
		UILabel itemBindText;

		UILabel itemPriceText;
		ToolImage itemImage;
		UISprite moneySprite;
		UILabel itemlistDes;

		UISprite separatorSprite1;
		UISprite separatorSprite2;

		int thisID;//当前工具ID
	
		private GameObject go=null;
		/// <summary>
		/// Holds data passed to `setDatas` while the widgets are not yet built. It is cleared once
		/// the data is actually applied.
		/// </summary>
		private object tempData=null;
		void Start () {
				initComponet();
			    
		}

		public void initComponet(){
				//===========================分隔线及名字框背景=================
				nameBg = UICreate.createUISprite(gameObject,"titleBg2",175,-25,null,null,0);
				nameBg.SetDimensions(300,30);
				nameBg.name="nameBg";
				nameBg.depth=0;
				bgSprite = UICreate.createUISprite(gameObject,"defaultBaseboard2",0,0,  null,null,0);
				bgSprite.pivot=UIWidget.Pivot.TopLeft;//左侧对齐
				bgSprite.transform.localPosition=new Vector3(15f,-42, 0);
				bgSprite.name="bg";
				bgSprite.depth=0;
	
				//=========================道具名字制作==========================
				itemNameText =UICreate.createLabel(gameObject,"",0,0,100,30);//名称文本框
				itemNameText.alignment=NGUIText.Alignment.Center;  //水平居中对齐
				itemNameText.pivot=UIWidget.Pivot.Center;
				itemNameText.transform.localPosition=new Vector3(175,-25,0);
				itemNameText.name="itemNameText";
				itemNameText.depth=1;
				
				// The icon lives on its own child object because `ToolImage` is added as a
				// component rather than created through `UICreate`.
				go = UICreate.createGameObject(gameObject,0,0,0);
			 itemImage =go.AddComponent<ToolImage>();
			 itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			 itemImage.setLocation(65, -90 , 0);
			go.name = "itemImage";
			 itemImage.setPackImageDepth(2);
			 itemImage.showItemCount=false;
			 itemImage.enable=false;
		
				separatorSprite1 =UICreate.createUISprite(this.gameObject,"cutoffRule2",0,0,null,null,0);
				separatorSprite1.name="separatorSprite1";
				separatorSprite1.transform.localPosition=new Vector3(175f,-135,0);
				separatorSprite1.SetDimensions(300,3);

					//===============道具等级=========================								
				itemLvlText=UICreate.createLabel(gameObject,"",0,0,100,30);
				itemLvlText.transform.localPosition=new Vector3(115,-92f,0);
				itemLvlText.name="itemLvlText";
				itemLvlText.depth=2;
				// `ResizeHeight` lets the description grow downward. `setDatas` reads its
				// `printedSize` to place the widgets below it.
				itemDesText=UICreate.createNormalLabel(gameObject,"",0,0,100,30,20,1);
				itemDesText.overflowMethod=UILabel.Overflow.ResizeHeight;  //自动增加高度换行内容
				itemDesText.pivot = UIWidget.Pivot.TopLeft;
				itemDesText.name="itemDesText";
				itemDesText.SetDimensions(300,20);
				itemDesText.spacingY=4;  //行间距
				//===========道具绑定==========================
				itemBindText=UICreate.createLabel(this.gameObject,"",22,-170,100,30);
				itemBindText.name="itemBindText";

				separatorSprite2 =UICreate.createUISprite(this.gameObject,"cutoffRule2",0,0,  null,null,0);
				separatorSprite2.name="separatorSprite3";
				separatorSprite2.SetDimensions(300,3);

				itemlistDes=UICreate.createNormalLabel(this.gameObject,LanUtil.getValue(105500),0,0,100,30,20,1);
				itemlistDes.pivot=UIWidget.Pivot.TopLeft;
				itemlistDes.name="itemlistDes";
				itemlistDes.overflowMethod=UILabel.Overflow.ResizeHeight;  //自动增加高度换行内容
				itemlistDes.SetDimensions(300,20);
				itemlistDes.color=Color.white;
				itemlistDes.spacingY =7;
		
				itemPriceText =UICreate.createLabel(this.gameObject,LanUtil.getValue(105501) + "  "+"23450",0,0,100,30);
				itemPriceText.pivot=UIWidget.Pivot.TopLeft;
				itemPriceText.name="itemPriceText";
				// The money icon stays hidden until `setDatas` finds an item with a positive
				// system price.
				moneySprite=UICreate.createMoneyIcon(this.gameObject,1,0,0,-0.01f,0);
				moneySprite.gameObject.SetActive(false);
				isCreate=true;
				
				// Replays a `setDatas` call that came in early, using the stored data and the
				// window it kept in `flawin`.
				if(isWaiting)
				{
					isWaiting=false;
					setDatas(tempData,flawin);
				}


		}

		FlauntWindow flawin;

		/// <summary>
		/// Null data is ignored and leaves earlier state untouched. Before creation, only the data
		/// and window are stored for the replay.
		/// </summary>
		public void setDatas(object data,FlauntWindow fw) 
		{
				if(data==null) return;
				tempData=data;
				flawin=fw;
				if(!isCreate)
				{
					isWaiting=true;
					return ;
				}
				tempData=null;
				FlauntVO vo1=data as FlauntVO;
				// The item ID and bind status come from a `Proto10002` deserialized from the
				// message bytes. The item's configuration is then looked up by that ID.
				Proto10002 proto=MsgUtil.unSerialize(vo1.msg,typeof(Proto10002))as Proto10002;
				thisID=proto.item_id;
				ToolVO itemVO=new ToolVO();
				itemVO=MoreUtil.PackVo(thisID.ToString());//通过工具ID获得配表数据
				
				itemVO.bind=proto.bind_status;//更改工具绑定类型
				//1图标	
				itemImage.Value=itemVO;
				//2名称
				
				itemNameText.text=ToolUtil.getItemNameWithColor(itemVO);
				
				//3等级				
				itemLvlText.text=LanUtil.getValue("100546") + itemVO.use_lvl;
				//4道具功能描述
				itemDesText.text=HtmlUtil.Color(itemVO.des,HtmlUtil.black);
				
				itemDesText.gameObject.AddComponent<HreflLabel>();

				// containMAXHeight starts again at -140 on every call, so each layout begins at
				// the top.
				containMAXHeight=-140;
				itemDesText.transform.localPosition=new Vector3(30,containMAXHeight,0);
				// Example: a description printed 40 high moves the cursor from -140 to -190,
				// leaving a 10-unit gap.
				containMAXHeight=containMAXHeight-(int)itemDesText.printedSize.y - 10;
				
				//5道具绑定
				itemBindText.text=ToolUtil.BIND_TYPE_ARR[itemVO.bind];
				itemBindText.transform.localPosition=new Vector3(30,containMAXHeight,0);

				// Example: with the cursor at -190 and a 30-high bind label, the cursor goes to
				// -218, tucking the next widget 2 units into the label's box.
				containMAXHeight=containMAXHeight-((int)itemBindText.printedSize.y-2);
				
				separatorSprite2.transform.localPosition=new Vector3(175,containMAXHeight,0);
				containMAXHeight=containMAXHeight-5;
				////6道具实际功能描述
				itemlistDes.text=HtmlUtil.Color(LanUtil.getValue(100584)+itemVO.outputDes,HtmlUtil.black);
				itemlistDes.transform.localPosition=new Vector3(30,containMAXHeight,0);
				itemlistDes.gameObject.AddComponent<HreflLabel>();

				// With no output description, the label shows only the localized prefix. The step
				// is then shortened by 25 instead of padded by 5.
				if(itemVO.outputDes ==  "")
					containMAXHeight=containMAXHeight-((int)itemlistDes.printedSize.y -25);
				else
					containMAXHeight=containMAXHeight-(int)itemlistDes.printedSize.y -5;
				

				
				//7道具售价
				if(itemVO.sysPrice>0)
				{
					itemPriceText.transform.localPosition=new Vector3(30,containMAXHeight,0);
					itemPriceText.text=LanUtil.getValue(105501)+ "    " +itemVO.sysPrice;
					moneySprite.spriteName="money_"+itemVO.sellMoneyType;
					moneySprite.transform.localPosition=new Vector3(97,containMAXHeight-10,0);
					moneySprite.gameObject.SetActive(true);
					
				}else{
					itemPriceText.transform.localPosition=new Vector3(30,containMAXHeight,0);
					itemPriceText.text=LanUtil.getValue(105502);
					moneySprite.gameObject.SetActive(false);
				}

				// Reserves 35 units for the price row, so the final value covers the whole
				// content.
				containMAXHeight=containMAXHeight-35;

				// The window gets the full content height. The inner background is 50 shorter and
				// 30 narrower than the window.
				flawin.setBGsize(DataUtils.absInt(containMAXHeight));
				bgSprite.SetDimensions(fw.width-30,DataUtils.absInt(containMAXHeight)-50);
				flawin=null;
		}
		
		/// <summary>
		/// 获取窗口在pack栏时的显示高度，根据内容
		/// </summary>
		/// <returns>The height.</returns>
		public override int getHeight ()
		{
			return DataUtils.absInt(containMAXHeight);
		}
}
