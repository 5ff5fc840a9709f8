/*
 * Non-modal debug window at a fixed screen position, holding a tabbed pane with an output tab and
 * the DebugPanel tab, opened on the DebugPanel tab.
 */
using System;namespace AssemblyCSharp
{
	public class DebugWindow : Window
	{
		public DebugWindow()
		{
			isModel = false;
		}
		public override void show ()
        {
            base.show();
            refreshBg();
            // The position is set after base.show, so it takes effect after whatever that call
            // does.
            gameObject.transform.localPosition = new UnityEngine.Vector3(-190f, 280f, 0f);
            if (btnClose != null)
            {
                btnClose.gameObject.SetActive(true);
            }
        }

        protected override void OnStart()
        {
            isScale = false;
            isDispose = true;
            gameObject.name = "test";
            setSize(420, 580);
			
			TabbedPane tabpane = UICreate.createTabbedPane(content);
            tabpane.setLocation(18, -6);
            tabpane.setSize(390, 470);
			tabpane.appendTab<OutPutPanel>();
            tabpane.appendTab<DebugPanel>();
			// Index 1 is DebugPanel, the second tab appended.
			tabpane.selectedIndex = 1;
		}
	}
}
