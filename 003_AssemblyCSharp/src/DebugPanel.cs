/*
 * Debug tab that builds a command input, a send button and a grid of test buttons, each with its
 * own click handler. The send button sends a parsed debug command over the "default" connection.
 * The grid buttons run client-side actions: an effect, garbage collection, movement, an arrow,
 * performance levels, rank data and opening modules. Several handlers read the TextInput created
 * in createChildren, so Start must run before any click. The ITabbed members return fixed values
 * for the tab strip.
 */
using System;
using UnityEngine;
/// <summary>
/// 调试面板
/// </summary>
public class DebugPanel :  MonoBehaviour,ITabbed
{
		private TextInput input;
        /// <summary>
        /// Counter for onTestClick; each click uses i*100 as the effect roleId, so successive
        /// effects get 1000, 1100, 1200 and so on.
        /// </summary>
        private int i = 10;
		void Start ()
		{
            createChildren();
        	
		}
		
		
        protected void createChildren()
        {
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = new Vector3 (50f,-20f,0);
            input = UICreate.createInput(gameObject, 0, 0, 100, 30);
            input.setSize(250,25);
            input.setLocation(-40,0,0);
			
			
			
			Button btn = UICreate.createButton(gameObject, "", 0, 0, 100, 50, 24);
            btn.setText("发送");
            btn.setLocation(270, -17, -10);
            btn.onClick = onBtnClick;
			
			
			// The UIGrid arranges the eight buttons added below in rows of three, with 130 by 60
			// cells, giving rows of 3, 3 and 2.
			GameObject newGo = UICreate.createGameObject(gameObject, 12f, -70f, 0f);
			UIGrid grid = newGo.AddComponent<UIGrid>();
			grid.cellWidth = 130;
			grid.cellHeight = 60;
			grid.maxPerLine = 3;
		
			Button btnTi = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi.setText("测试");
            btnTi.onClick = onTestClick;
			
			
			Button btnTi2 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi2.setText("GC");
            btnTi2.onClick = onTest2Click;
			
			// btnTi2 is only reused as a variable; each button created keeps the onClick assigned
			// to it.
			btnTi2 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi2.setText("寻路");
            btnTi2.onClick = onTest3Click;
			
			btnTi2 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi2.setText("商店");
            btnTi2.onClick = onTest4Click;
			
			
			Button btnTi5 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi5.setText("流畅");
            btnTi5.onClick = onTest5Click;
			
			Button btnTi6 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi6.setText("平衡");
            btnTi6.onClick = onTest6Click;
			
			Button btnTi7 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            btnTi7.setText("精美");
            btnTi7.onClick = onTest7Click;
			
			Button btnTi8 = UICreate.createButton(newGo, "", 0, 0, 110, 50, 24);
            // The label is chosen once, at creation, from SceneData.assembly and does not update
            // if that value changes later.
            btnTi8.setText(SceneData.assembly==null?"全部模块":"use DLL");
            btnTi8.onClick = onTest8Click;
        }
        private void onBtnClick(GameObject gameObject)
        {
			Proto.Proto11499999 _proto ;
			_proto = new Proto.Proto11499999();
			string _cmdLine = input.getText();
			// "newbie area" is handled locally and never sent, and an empty line sends nothing.
			if(_cmdLine == "newbie area") {
                MainWinUtil.OpenFunction("area", true);
                return;
            } 
			else if(_cmdLine == "") return;

			// The input is split on single spaces, so "cmd 5 10" gives cmd_name "cmd", param1 5
			// and param2 10. Words after the fourth are ignored. A non-numeric or empty parameter,
			// such as one from a double space, makes int.Parse throw before sending.
			string[] strs = _cmdLine.Split(new char[]{' '});
			_proto.cmd_name = strs[0];
			
			if(strs.Length > 1){
				_proto.param1 = int.Parse(strs[1]);
			}
			if(strs.Length > 2){
				_proto.param2 =int.Parse(strs[2]);
			}
			if(strs.Length > 3){
				_proto.param3 = int.Parse(strs[3]);
			}
			AssemblyCSharp.ConnectionManager.getConnection("default").sendMsg<Proto.Proto11499999>(_proto);
        }
		private void onTestClick (GameObject gameObject)
		{
			// Spawns an effect at the local player's current pixel position, then advances the
			// counter so the next effect gets a new roleId.
			AssemblyCSharp.ThingUtil.addEffect(new ScData(){roleId = i*100,kind = AssemblyCSharp.AnKind.EFFECT,category = "effects",srcCid = "410000001",px = AssemblyCSharp.GlobalVar.player.data.px,py = AssemblyCSharp.GlobalVar.player.data.py});
			i++;
		}
		private void onTest2Click (GameObject gameObject)
		{
			System.GC.Collect();
		}
		private void onTest3Click (GameObject gameObject)
		{
			int _x;int _y;
			// Expects "x,y" in the input, so "120,45" moves to (120, 45); text without a comma
			// throws IndexOutOfRangeException.
			_x = int.Parse(input.getText().Split(',')[0].ToString());
			_y = int.Parse(input.getText().Split(',')[1].ToString());
			AssemblyCSharp.GlobalVar.gameWorld.moveTo(new Vector2(_x,_y));
		}
		private void onTest4Click (GameObject gameObject)
		{
			string _str = input.getText();
			string[] _points = _str.Split(',');
			
			// Uses the same "x,y" format, parsed as floats, and passes true to ActiveArrow.
			WarmTip.GetInstance().ActiveArrow(true,float.Parse(_points[0]),float.Parse(_points[1]));
			
		}
		private void onTest5Click (GameObject gameObject)
		{
			// This button and the next set performance levels 1 and 2.
			AssemblyCSharp.SettingControl.getInstance().perpormance_level = 1;
		}
		private void onTest6Click (GameObject gameObject)
		{
			AssemblyCSharp.SettingControl.getInstance().perpormance_level = 2;
		}
		private void onTest7Click (GameObject gameObject)
		{
			// Replaces lastRankList with 20 fixed sample entries indexed 0 to 19, then opens
			// "factionExpressRankWindow" to display them.
			FactionExpressUtil.lastRankList.Clear();
			int _length = 20;
			for(int i = 0;i<_length;i++)
			{
				AssemblyCSharp.FubenRankVo rankVo = new AssemblyCSharp.FubenRankVo();
				rankVo.index = i;
				rankVo.name = "dasfasfasfdas";
				rankVo.px = 212314;
				rankVo.py = 324234;
				FactionExpressUtil.lastRankList.Add(rankVo);
			}
			AssemblyCSharp.AppFacade.getInstance().SendNotification("menuOpen",new AssemblyCSharp.ModuleParam("factionExpressRankWindow", 0, 0, null));

		}
		
		private void onTest8Click (GameObject gameObject)
		{
			// The flag is set to true just before the check below, so that block runs after
			// openAllModule unless openAllModule resets the flag.
			MainWinUtil.isFirstInit = true;
			MainWinUtil.openAllModule();
        // 限时活动开启需通知
        if (MainWinUtil.isFirstInit)
        {
            MainWinUtil.isFirstInit = false;
            ExpPanel.getInstance().updateOpenIconData();
            AssemblyCSharp.GlobalVar.mainPanel.topRightP.updateOpenIconData();
        }
			
		}
		public void init ()
		{
			
		}
	
		public void dispose ()
		{
		}
	
		/// <summary>
		/// Always reports true, so the tab container treats this panel as already built.
		/// </summary>
		public bool isCreated ()
		{
			return true;
		}
	
		public string getTitle ()
		{
			return "调试";
		}
		public string getEnglishTitle ()
		{
			return "tab2";
		}
}
