/*
 * A panel showing three option cells with indices 1–3 at x 215, 430 and 645, plus a confirm
 * button. choose(index) clears the other two cells and records the index; confirming sends
 * "sChooseCor" only once an index has been recorded. dispose cleans the widgets, destroys the cell
 * objects, unloads the module's atlas resource and then calls base.dispose.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class ChooseCorWindow : BasePanel
{


		private AssemblyCSharp.ChooseCorItem item1;
		private AssemblyCSharp.ChooseCorItem item2;
		private AssemblyCSharp.ChooseCorItem item3;
		private UIAtlasSimpleBg bg;
		private CustomInlayButton okBtn;
		private GameObject item1GameObject;
		private GameObject item2GameObject;
		private GameObject item3GameObject;
		/// <summary>
		/// -1 means nothing has been chosen yet; confirm clicks are ignored until then.
		/// </summary>
		private int currentSelectedIndex=-1;
		
		protected override void OnStart()
		{
			initUI();
		}
		
		protected void initUI()
		{
				bg = UICreate.createUIAtlasSimpleBg (this.gameObject,UrlManager.ModuleAtlasPath("fubenCornucopia","readyBg","uiatlas"), 397, -255, 700, 331 , 0f);
				bg.setLocation(484, - 346 , 0.1f);
			
			item1GameObject = new GameObject();
			item1 = item1GameObject.AddComponent<ChooseCorItem>();
			item1GameObject.transform.parent = this.gameObject.transform;
			item1.setLocation(215,-222,0f);
			item1.name = "item1";
			item1.transform.localScale = new Vector3(1f,1f,1f);
			item1.gameObject.SetActive(true);
			item1.setValue(1);
			
			item2GameObject = new GameObject();
			item2 = item2GameObject.AddComponent<ChooseCorItem>();
			item2GameObject.transform.parent = this.gameObject.transform;
			item2.setLocation(430,-222,0f);
			item2.name = "item2";
			item2.transform.localScale = new Vector3(1f,1f,1f);
			item2.gameObject.SetActive(true);
			item2.setValue(2);
			
			item3GameObject = new GameObject();
			item3 = item3GameObject.AddComponent<ChooseCorItem>();
			item3GameObject.transform.parent = this.gameObject.transform;
			item3.setLocation(645,-222,0f);
			item3.name = "item3";
			item3.transform.localScale = new Vector3(1f,1f,1f);
			item3.gameObject.SetActive(true);
			item3.setValue(3);

			okBtn = UICreate.createCustomInlayButton(this.gameObject, "enter", "enterNormal", "enterClick", "", 483, -474, onOkBtnClick,"fubenCornucopia",true);
			okBtn.setDepth(4);
		}
		
		private void onOkBtnClick(GameObject go)
		{
			if(currentSelectedIndex == -1) return;
			AppFacade.getInstance().SendNotification("sChooseCor",currentSelectedIndex);
		}
		
		/// <summary>
		/// Any index other than 1 or 2 deselects cells 1 and 2 as if it were 3, but the value is
		/// stored as given.
		/// </summary>
		public void choose(int index)
		{
			if(index == 1) 
			{
				item2.Selected = false;
				item3.Selected = false;
			}else if(index == 2)
			{
				item1.Selected = false;
				item3.Selected = false;
			}else
			{
				item2.Selected = false;
				item1.Selected = false;
			}
			currentSelectedIndex = index;
		}
		
		
		public override void dispose()
		{
			// Cells are cleaned before their GameObjects are destroyed below, and fields are
			// nulled so a repeated dispose skips them.
			if(item1!=null)
			{
				item1.clean();
				item1 = null;
			}
			if(item2!=null)
			{
				item2.clean();
				item2 = null;
			}
			if(item3!=null)
			{
				item3.clean();
				item3 = null;
			}
			if(bg!=null)
			{
				bg.Clean();
				bg = null;
			}
			if(okBtn!=null)
			{
				okBtn.dispose();
				okBtn = null;
			}
			if(item1GameObject!=null)
			{
				UnityEngine.Object.Destroy(item1GameObject);
				item1GameObject = null;
			}
			if(item2GameObject!=null)
			{
				UnityEngine.Object.Destroy(item2GameObject);
				item2GameObject = null;
			}
			
			if(item3GameObject!=null)
			{
				UnityEngine.Object.Destroy(item3GameObject);
				item3GameObject = null;
			}
		// The atlas is released only after every widget using it has been cleaned.
		AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenCornucopia","uiatlas"));
		base.dispose();
		}
}
