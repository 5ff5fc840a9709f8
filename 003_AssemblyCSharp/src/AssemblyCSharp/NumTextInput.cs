/*
 * Shows an integer in a clickable box. Clicking opens the shared number-input menu, and the value
 * confirmed there comes back through setPrice, which writes it to the label and then either calls
 * confirmCallBack or clamps it to the limit from setMax. setSize must run before Start, because
 * createChildren reads w and h only once, to size the background and centre the label. A value
 * assigned to text before then is kept in currentValue and shown when the label is built.
 */
using UnityEngine;
using System;
namespace AssemblyCSharp{
	public class NumTextInput : Window{
		protected UISlicedSprite inputBg;
		public UILabel numTxt;
		private int currentValue;
		public Complete onComplete;
		public VoidCallback confirmCallBack = null;
		private int w = 0;
		private int h = 0;

		private int x = 0;
		private int y = 0;
		
		public int _depth = 2;
		private int max = -1;
		public delegate void Complete();
		void Start(){
			createChildren();
		}
		/// <summary>
		/// Builds the Left-pivoted background so that it spans from the origin to w. The label is
		/// then placed at w/2 to sit in its middle, one depth step above the background. onComplete
		/// fires last, once numTxt exists.
		/// </summary>
		protected void createChildren(){
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			this.gameObject.transform.localPosition = new Vector3(x, y, 0);
			inputBg = NGUITools.AddWidget<UISlicedSprite>(gameObject);
			inputBg.name = "inputBg";
			inputBg.atlas = MyUISettings.atlas;
			inputBg.spriteName = Style.getValue("TextInput","upSkin");
			inputBg.pivot = UIWidget.Pivot.Left;
			inputBg.transform.localScale = new Vector3(w,h,0);
			inputBg.transform.localPosition = new Vector3(0,0,0);
			
			BoxCollider box = NGUITools.AddWidgetCollider(inputBg.gameObject);
			UIEventListener listener = UIEventListener.Get (inputBg.gameObject);
			listener.onClick = numClick;
			inputBg.depth = _depth;
			
			numTxt = UICreate.createLabel(gameObject,"",0,0,100,30,20);
			numTxt.pivot = UIWidget.Pivot.Center;
			numTxt.name = "numTxt";
			numTxt.text = "0";
			
			numTxt.depth = _depth+1;
			numTxt.gameObject.transform.localPosition = new Vector3(w/2,-2,0);
			text = currentValue;
			if(onComplete!=null)onComplete();
		}
		
		public void numClick(GameObject gameObject){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("numberInput",0,0,null));
			// The static hook is overwritten on each click, so the most recently clicked field
			// receives the next confirmed value.
			NumberInput.confirmHandle = setPrice;
		}

		private void setPrice(int v)
		{
			numTxt.text = v+"";
			// When confirmCallBack is set, the value is left unclamped. Otherwise, with max 99 and
			// v 150, the label becomes "99". A max of -1 means no limit.
			if(confirmCallBack!=null)
			{
				confirmCallBack();
			}
			//单次购买（铜钱）最大数量控制
			else if(max!=-1 && Convert.ToInt64(numTxt.text)>max)
			{
				numTxt.text = max+"";
				return;
			}
			else
			{
				numTxt.text = Convert.ToInt64(numTxt.text)+"";
			}
		}

		public void setSize(int w,int h){
			this.w = w;
			this.h = h;
		}
		
		public void setLocation(int x,int y)
		{
			this.x = x;
			this.y = y;
			this.gameObject.transform.localPosition = new Vector3(x,y, 0);
		}

		public void setMax(int max)
		{
			this.max = max;
		}

		public int text{
			get{
				// An empty label reads as 0.
				return int.Parse(numTxt.text==""?"0":numTxt.text);
			}
			set{
				currentValue = value;
				if(numTxt!=null){
					numTxt.text = value.ToString();
				}
			}
		}
	}
}
