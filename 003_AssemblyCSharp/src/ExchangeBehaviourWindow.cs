/*
 * Shows a window that converts experience into cultivation and sells items. initUI creates
 * backgrounds, empty labels and the exchange button, then sends "sEnterExchange". setData fills
 * the labels from Proto51402704, keeps need_exp, adds one Item row per list entry and stores gold
 * in the static gold_num. ClickExchange sends "sDoExchange", and ShowResult refreshes experience,
 * cultivation and remaining count from Proto51402703. Item rows check gold_num before sending
 * "sQuickBuy", and ShowBuyResult updates gold and cultivation when flag is 1. destroy sends
 * "sEnterChangeLife" after the base teardown.
 */
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class ExchangeBehaviourWindow : Window
{
		private UILabel lbl_title;
		
		private UILabel lbl_exchange_title;
		
		private UILabel lbl_buy_title;
		
		private UILabel lbl_exchange, lbl_current_exp, lbl_current_behaviour, lbl_exp_to_behaviour, lbl_need_money,lbl_last_num;
		
		private Button btn_exchange;
		
		private Item item_one,item_two;
	
		/// <summary>
		/// It is static so Item rows can read it without a reference to the window. It stays 0
		/// until setData or ShowBuyResult runs, so before then any price above 0 fails the gold
		/// check.
		/// </summary>
		public static int gold_num = 0;
		
		/// <summary>
		/// Kept from setData so ShowResult can pick the same label format without the full data.
		/// While it is 0, format 107524 is chosen unless extra_exp is negative.
		/// </summary>
		private int m_need_exp = 0;
		
		
	
		private UISprite middle_bg,all_bg,bg1,bg2,bg3,line1,line2,money;
	
	
		protected override void OnStart ()
		{	
			initUI ();
		}
		private void initUI(){
			setSize(455,583);
			setBGStyle("defaultBaseboard7");
			
			money = UICreate.createUISprite(content,"money_0",210f,-166);
			money.name = "money";
			money.SetDimensions(32,26);
			money.depth = 2;
			
			middle_bg = UICreate.createUISprite(content,"titleBg2",233f,12.5f);
			middle_bg.name = "middle_bg";
			middle_bg.SetDimensions(308,36);
			middle_bg.depth = 1;
			
			all_bg = UICreate.createUISprite(content,"defaultBaseboard2",230f,-240f);
			all_bg.name = "all_bg";
			all_bg.SetDimensions(399,553);
			all_bg.depth = -1;
			
			
			bg1 = UICreate.createUISprite(content,"defaultBaseboard6",230f,-178);
			bg1.name = "bg1";
			bg1.SetDimensions(343,189);
			bg1.depth = 0;
			
			
			bg2 = UICreate.createUISprite(content,"defaultBaseboard6",230f,-369);
			bg2.name = "bg2";
			bg2.SetDimensions(343,189);
			bg2.depth = 0;
			
			
			bg3 = UICreate.createUISprite(content,"defaultBaseboard3",230f,-252);
			bg3.name = "bg3";
			bg3.SetDimensions(391,491);
			bg3.depth = -1;
			
			line1 = UICreate.createUISprite(content,"cutoffRule2",230f,-124.1f);
			line1.name = "line1";
			line1.SetDimensions(263,3);
			line1.depth = 2;
			
			line2 = UICreate.createUISprite(content,"cutoffRule2",230f,-300);
			line2.name = "line2";
			line2.SetDimensions(263,3);
			line2.depth = 2;
			
			// All labels start empty; their text comes only from setData, ShowResult and
			// ShowBuyResult.
			lbl_title = UICreate.createColorLabel(content,"",0,0,100,30,20);
			lbl_title.pivot = UIWidget.Pivot.Center;
			lbl_title.transform.localPosition = new Vector3(233f,12.5f);
			lbl_title.gameObject.name = "title";
			lbl_title.depth = 2;
			
			lbl_exchange_title = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_exchange_title.pivot = UIWidget.Pivot.Center;
			lbl_exchange_title.transform.localPosition = new Vector3(230f,-19.8f);
			lbl_exchange_title.gameObject.name = "exchange_title";
			lbl_exchange_title.effectStyle = UILabel.Effect.None;
			
			
			lbl_current_exp = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_current_exp.transform.localPosition = new Vector3(85f,-44);
			lbl_current_exp.gameObject.name = "current_exp";
			lbl_current_exp.effectStyle = UILabel.Effect.None;
			
			lbl_current_behaviour = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_current_behaviour.transform.localPosition = new Vector3(85f,-70);
			lbl_current_behaviour.gameObject.name = "current_behaviour";
			lbl_current_behaviour.effectStyle = UILabel.Effect.None;
			
			lbl_exchange = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_exchange.transform.localPosition = new Vector3(233f,-107f);
			lbl_exchange.pivot = UIWidget.Pivot.Center;
			lbl_exchange.gameObject.name = "exchange";
			lbl_exchange.effectStyle = UILabel.Effect.None;
			
			
			lbl_exp_to_behaviour = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_exp_to_behaviour.pivot = UIWidget.Pivot.TopLeft;
			lbl_exp_to_behaviour.transform.localPosition = new Vector3(102f,-130f);
			lbl_exp_to_behaviour.gameObject.name = "exp_to_behaviour";
			lbl_exp_to_behaviour.effectStyle = UILabel.Effect.None;
			
			lbl_need_money = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_need_money.pivot = UIWidget.Pivot.TopLeft;
			lbl_need_money.transform.localPosition = new Vector3(102f,-156);
			lbl_need_money.gameObject.name = "need_money";
			lbl_need_money.effectStyle = UILabel.Effect.None;
			
			
			btn_exchange =UICreate.createButton(content,LanUtil.getValue(107521),230,-209,125,60,24);
			btn_exchange.gameObject.name = "btn_exchange";
			btn_exchange.setDepth(1);
			btn_exchange.onClick = ClickExchange;
			btn_exchange.effectStyle(UILabel.Effect.None,new Color(0f,0f,0f,0f));
			
			lbl_last_num = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_last_num.pivot = UIWidget.Pivot.Center;
			lbl_last_num.transform.localPosition = new Vector3(230,-250);
			lbl_last_num.gameObject.name = "last_num";
			lbl_last_num.effectStyle = UILabel.Effect.None;
			
			
			lbl_buy_title = UICreate.createLabel(content,"",0,0,100,30,20);
			lbl_buy_title.pivot = UIWidget.Pivot.Center;
			lbl_buy_title.transform.localPosition = new Vector3(230,-286.7f);
			lbl_buy_title.gameObject.name = "buy_title";
			lbl_buy_title.effectStyle = UILabel.Effect.None;
			
			
			
			
			// setData writes to every label created above, so it must not run before initUI has
			// finished.
			AppFacade.getInstance().SendNotification("sEnterExchange");
			
		}
		
		public void ClickExchange(GameObject go){
			AppFacade.getInstance ().SendNotification ("sDoExchange");
		}
		
		public void setData(Proto51402704 data){
			m_need_exp = data.need_exp;
			lbl_title.text = LanUtil.getValue(107522);
			lbl_exchange_title.text = LanUtil.getValue(107523);
			// Chooses the format by comparing the two values: with need_exp 100 and extra_exp 60,
			// format 107525 is used; with extra_exp 100 or more, format 107524 is used.
			if(data.need_exp>data.extra_exp){
				lbl_current_exp.text = string.Format(LanUtil.getValue(107525),data.extra_exp);
			}else{
				lbl_current_exp.text = string.Format(LanUtil.getValue(107524),data.extra_exp);
			}
			lbl_current_behaviour.text = string.Format(LanUtil.getValue(107526),data.cultivation);
			lbl_exchange.text = LanUtil.getValue(107527);
			lbl_exp_to_behaviour.text = string.Format(LanUtil.getValue(107528),data.need_exp,data.get_cultivation);
			lbl_need_money.text = string.Format(LanUtil.getValue(107529),data.copper);
			lbl_last_num.text = string.Format(LanUtil.getValue(107530),data.left_times);
			lbl_buy_title.text = LanUtil.getValue(107531);
			
			
			 // Row i is placed at y = -342 - 82*i, giving -342, -424 and so on. Row 1 is yellow
			 // and every other row is red.
			 for(int i=0;i<data.Item_list.Count;i++){
				ProtoMallItem item = data.Item_list[i];
				Color color = Color.red;
				if(i == 1){
					color = Color.yellow;
				}
				
				// Rows are not stored or cleared, so each setData call adds another set of
				// children under content.
				Item nitem = new Item(127,-342-82*i,content,item.item_id+"",item.cur_price+"",color);
			}
			gold_num = data.gold;
		}

		public void ShowResult(Proto51402703 data){
			lbl_current_behaviour.text = string.Format(LanUtil.getValue(107526),data.cultivation);
			// Makes the same choice as setData, but against the stored m_need_exp.
			if(m_need_exp>data.extra_exp){
				lbl_current_exp.text = string.Format(LanUtil.getValue(107525),data.extra_exp);
			}else{
				lbl_current_exp.text = string.Format(LanUtil.getValue(107524),data.extra_exp);
			}
			lbl_last_num.text = string.Format(LanUtil.getValue(107530),data.left_times);
			OperateAlert.getInstance().show(LanUtil.getValue(107533));
			
		}
		
		public void ShowBuyResult(Proto51402705 data){
			// Any flag other than 1 leaves gold, labels and alerts unchanged.
			if(data.flag==1){
				OperateAlert.getInstance().show(string.Format(LanUtil.getValue(107534),data.get_cultivation));
				gold_num = data.gold;
				lbl_current_behaviour.text = string.Format(LanUtil.getValue(107526),data.cultivation);
			}
		}
		
		public override void destroy(){
			base.destroy ();
			AppFacade.getInstance().SendNotification("sEnterChangeLife");
		}
	
		private static ExchangeBehaviourWindow instance;
		
		
		public static ExchangeBehaviourWindow Instance{
			get{
				if (instance == null) {
					GameObject go = new GameObject();
					instance = go.AddComponent<ExchangeBehaviourWindow>();
				}
				return instance; 
			}
	
		}

		
	/// <summary>
	/// Builds one purchasable row. _name carries the item id as a string and is used to look up the
	/// item and to send the purchase; _money is the price as a string.
	/// </summary>
	public class Item{
		private UISprite bg;
		
		private UIAtlasSimpleBg icon;
		
		private UILabel lbl_good_name,lbl_need_money;
		
		private Button btn_buy;
		
		private UISprite sprite_money;
		
		private string name;
		
		private int money;
		
		public Item(int x,int y,GameObject content,string _name,string _money,Color color){
			
			GameObject go = new GameObject(_name);
			go.transform.parent = content.transform;
			go.transform.localScale = new Vector3(1, 1, 1);
			go.transform.localPosition = new Vector3(x, y,1);
			
			
			bg = UICreate.createUISprite(go,"single_grid",0f,0f);
			
			// The new ToolVO is replaced straight away by the PackVo result.
			ToolVO goodsData = new ToolVO ();
			goodsData = MoreUtil.PackVo(_name);
			ToolImage image = UICreate.create<ToolImage> (go, 0, 0);
			image.Value =  goodsData ;
			image.cellType = 12;
			image.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
			image.setLocation (0, 0, 0);
			
			
			
			// This label first shows the raw id; the constructor's last line replaces it with the
			// colored item name.
			lbl_good_name = UICreate.createLabel(go,_name,66,24,100,30,20);
			lbl_good_name.effectStyle = UILabel.Effect.None;
			
			
			lbl_need_money = UICreate.createLabel(go,_money,83,-21,100,30,20);
			lbl_need_money.effectStyle = UILabel.Effect.None;
			
			
			btn_buy = UICreate.createButton(go,LanUtil.getValue(107535),196,-11,107,52,18);
			btn_buy.effectStyle(UILabel.Effect.None, new Color(0f, 0f, 0f, 0f));
		
			
			sprite_money = UICreate.createUISprite(go,"money_3",0f,0f);
			sprite_money.transform.localPosition = new Vector3(62.8f,-19f);
			sprite_money.SetDimensions(34,24);
			name = _name;
			// Convert.ToInt32 throws on text that is not a number; setData always passes an int
			// turned into a string.
			money = Convert.ToInt32(_money);
			
			btn_buy.onClick = ClickButton;
			
			// goodsData.color must be a valid index into QuasInt_1, or this line throws.
			lbl_good_name.text = FontConfig.makeColorStr(goodsData.name,ToolUtil.QuasInt_1[goodsData.color].ToString());
			
			
		}
		private void ClickButton(GameObject g){
			// With gold_num 50 and a price of 80, the alert opens and nothing is sent; with
			// gold_num 80 or more, the purchase notification goes out.
			if(ExchangeBehaviourWindow.gold_num < money){
				MyAlert.getInstance ().showWindow(LanUtil.getValue("101906"), firme, "", close);
				
				return;
			}
			
			// The id string kept in name is parsed back to an int for the notification.
			AppFacade.getInstance().SendNotification("sQuickBuy",Convert.ToInt32(name));
		}
		
		/// <summary>
		/// This is the alert's confirm callback; it opens the "PayWindow" module.
		/// </summary>
		private void firme(){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,0,null));
			
			
		}
		
		private void close(){
			
		}		
		
		
		/// <summary>
		/// Overwrites both labels as plain text, without the color markup the constructor applies.
		/// </summary>
		public void setItem(string name,string money){
			lbl_good_name.text = name;
			lbl_need_money.text = money;
		}
		
		
	}
	
}
