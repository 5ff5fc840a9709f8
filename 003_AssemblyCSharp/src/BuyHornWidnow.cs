/*
 * Builds a small window for choosing a count and submitting it. initUI lays out a title, a number
 * input that starts at 1 and is capped at 999 through setMax, and add, reduce and batch-add
 * buttons whose clicks all go to onBtnClick. onBtnClick picks its action from the clicked
 * GameObject's name. Add and batch-add raise the count by 1 and 10, reduce stops at 1, and the
 * "mybutton" case sends "sBuyHorn" with the count and destroys the window. getInstance lazily
 * creates one shared instance on a new GameObject.
 */
using UnityEngine;
using AssemblyCSharp;

public class BuyHornWidnow : Window
{
		
		/// <summary>
		/// Filled by getInstance and returned to every later caller while it stays non-null.
		/// </summary>
		public static BuyHornWidnow instance;
		
		private UILabel lblTitle;
		
		
		
		private CustomInlayButton add;
		
		private CustomInlayButton reduce;
		
		private CustomInlayButton batchAdd;
		
		private NumTextInput numInput;
		
		protected override void OnStart ()
		{
			setBGStyle("cellbg1");
			initUI ();

			this.z = -700;
			updateReaderQ(3420);
		}

		public void showWindow(){
			this.show();
		}
		
		private void initUI ()
		{
			setSize(345,191);
			this.content.transform.localPosition = new Vector3(0,107);
			
			//小喇叭数量
			this.titleL = UICreate.createLabel(this.content,LanUtil.getValue(110238),33,-151,100,30,20);
			this.titleL.name = "titleLabel";
			this.titleL.fontSize =24;
			this.titleL.color = Color.black;
			this.titleL.depth = 1;
			this.titleL.effectStyle = UILabel.Effect.None;
			
			//增加数量
			this.add = UICreate.createCustomInlayButton(this.content,"add","add","add","",195,-200,new UIEventListener.VoidDelegate (onBtnClick),"mall",true);
			
			this.add.setSize(35,35);
			this.add.setDepth (2);
			
			//数量输入框
			this.numInput = UICreate.CreateNumTextInput(this.content,"numInput",95,25,77,-200,new VoidCallback(clampInputValue));
			this.numInput._depth = 2;
			this.numInput.text = 1;
			this.numInput.setMax(999);
			
			//减少数量
			this.reduce = UICreate.createCustomInlayButton(this.content,"reduce","reduce","reduce","",55,-200,new UIEventListener.VoidDelegate (onBtnClick),"mall",true);
			
			this.reduce.setSize(35,35);
			this.reduce.setDepth (2);
			
			//批量增加按钮
			this.batchAdd  = UICreate.createCustomInlayButton(this.content,"batchAdd","batchAdd","batchAdd","",265,-200,new UIEventListener.VoidDelegate (onBtnClick),"mall",false);
			this.batchAdd.setText(LanUtil.getValue(100929),true);
			this.batchAdd.setSize(90,35);
			this.batchAdd.setTextlabelPosition(Vector3.zero);
			this.batchAdd.setTextlabelColor(Color.white);
			this.batchAdd.setDepth (2);
			
			
			//购买按钮
			Button buy = UICreate.createButton(this.content,"button",0,0,125,60,24);
			buy.setText(LanUtil.getValue("100928"));
			buy.setLocation(170,-258,-10);
			buy.onClick = onBtnClick;
			
			
		}
		
		private void clampInputValue(){
		}
		/// <summary>
		/// Every button must have a GameObject name that matches one of these case labels; any
		/// other name falls through and does nothing.
		/// </summary>
		private void onBtnClick(GameObject go){
				switch (go.name) {
				case "add":
					numInput.text = numInput.text + 1;
					break;
				case "reduce":
					// Keeps the count at 1 or more: a count of 5 becomes 4, and at 1 the click is
					// ignored.
					if(numInput.text > 1)
						numInput.text = numInput.text - 1;
					break;
				case "batchAdd":
					numInput.text = numInput.text + 10;
					break;
				case "mybutton":
					// The count is read and sent before destroy, while the input still exists.
					AppFacade.getInstance().SendNotification("sBuyHorn",numInput.text);
					this.destroy();
					break;					
				}
		}
		
		public static BuyHornWidnow getInstance ()
		{
			// Only the first call creates the GameObject and component; later calls reuse them.
			if (instance == null) {
				GameObject gameObject = new GameObject ();
				instance = gameObject.AddComponent<BuyHornWidnow> ();
				gameObject.name = "ToolUseWindow";
			}
		return instance;
		}	
		
}
