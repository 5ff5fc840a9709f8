/*
 * Shows title awards one at a time in a popup window, working through a static queue. The static
 * addData wraps each award in a TitleData and appends it to the shared dataList. OnStart builds
 * the window and draws only the entry at index 0. Confirming or cancelling destroys the window and
 * removes that entry, and if entries remain it sends "menuOpen" for "titleauto" so the next window
 * draws the new head. Confirming also equips the head title unless the currently equipped title
 * has id 1000034.
 */
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{

	public class TitleWindow : Window
	{
		private Button btnConfirm;
		private Button btnCancel;
		public static TitleVo vo;
		private UISprite baseboard;
		private UILabel ps;
		/// <summary>
		/// Set by the constructor, so it points at the most recently constructed window.
		/// </summary>
		public static TitleWindow instance;
		public static bool isShowing = false;
		/// <summary>
		/// FIFO queue shared by every window: index 0 is the entry on screen, and openAnother
		/// removes it.
		/// </summary>
		public static List<TitleData> dataList = new List<TitleData>();

		public TitleWindow()
		{
			instance = this;
		}

		/// <summary>
		/// Only queues the award and opens no window; adding the same TitleVo twice queues it
		/// twice.
		/// </summary>
		public static void addData(TitleVo _data)
		{
			TitleData data = new TitleData();
			data.vo = _data;
			dataList.Add(data);
		}

		protected override void OnStart()
		{
			isShowing = true;
			setSize(360, 287);
			setBGStyle("defaultBaseboard7");
			this.gameObject.name = "titleauto";
			eo.depth = -1;
			// With an empty queue no title content is drawn, but the buttons, baseboard and label
			// are still built.
			if (dataList.Count != 0)
			{
				UnityEngine.GameObject titleGo = UICreate.createGameObject(content, 0, 50, 0);
				titleGo.name = "title";
				dataList[0].init(titleGo);
			}
			// Each widget is created only when its field is still null, so running OnStart again
			// on the same window does not duplicate it.
			if (btnConfirm == null)
			{
				btnConfirm = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
				// The value looked up for key 110288 is itself passed to getValue again to produce
				// the button text.
				btnConfirm.setText(LanUtil.getValue(LanUtil.getValue(110288)));
				btnConfirm.setLocation(182, -200, -10);
				btnConfirm.setSize(125, 60);
				btnConfirm.name = "btnConfirm";
				btnConfirm.onClick = onConfirm;
			}
			if (baseboard == null)
			{
				// Parented to the parent of content rather than content, so it is placed in that
				// parent's coordinates.
				baseboard = UICreate.createUISprite(content.transform.parent.gameObject, "defaultBaseboard2", 0, 0, null, null, 0);
				baseboard.pivot = UIWidget.Pivot.Top;
				baseboard.transform.localPosition = new Vector3(180, -14);
				baseboard.SetDimensions(336, 196);
			}
			if (ps == null)
			{
				string psText = LanUtil.getValue(110289);
				ps = UICreate.createLabel(content, psText, 0, 0, 100, 30, 20);
				ps.pivot = UIWidget.Pivot.Center;
				ps.effectStyle = UILabel.Effect.None;
				ps.transform.localPosition = new Vector3(175, -122);
				ps.fontSize = 22;
				ps.name = "ps";
				ps.spacingY = 13;
				ps.color = new Color32(27, 36, 27, 255);
			}
		}

		private void onConfirm(UnityEngine.GameObject btn)
		{
			FashionUtil.REFRESH = true;
			TitleVo current;
			// TryGetValue leaves current null when no title is stored under PART_TITLE.
			PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE, out current);
			// An equipped title with id 1000034 blocks the change: alert 101039 is shown, and the
			// queued entry is still dequeued below without being applied.
			if (current != null && current.id == 1000034)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(101039));
			}
			else if (dataList.Count != 0)
			{
				current = dataList[0].vo;
				// Entries with type 0 are neither sent nor stored. Any other type is sent as
				// "sChooseTitle" and written locally as the current title.
				if (current.type != 0)
				{
					AppFacade.getInstance().SendNotification("sChooseTitle", current);
					current.is_current = 1;
					PlayerData.getInstance().data.titleList[ToolUtil.PART_TITLE] = current;
				}
			}
			// openAnother expects at least one queued entry, because RemoveAt(0) on an empty list
			// throws ArgumentOutOfRangeException.
			base.destroy();
			openAnother();
		}

		private void openAnother()
		{
			dataList.RemoveAt(0);
			if (dataList.Count != 0)
			{
				// The window opened here draws the new index 0 entry in its own OnStart.
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("titleauto", 0, 1, null));
			}
		}

		private void onCancel(UnityEngine.GameObject btn)
		{
			isShowing = false;
			// Clears isShowing and asks for fresh title info before closing.
			AppFacade.getInstance().SendNotification("sGetTitleInfo");
			base.destroy();
			openAnother();
		}
	}

	public class TitleVo
	{
		public int id ;
		public int index;
		public string desc;
		public string output;
		public string name;
		public int type ;
		public int serverLeftTime ;
		public int permant ;
		public int can_convert ;
		public string prop;
		public int is_current;
		public int highlight;
		public int act;
	}

	/// <summary>
	/// 时装
	/// </summary>
	public class FashionVo
	{
		public int type;
		public int serverLeftTime;
		public int part;
		public int permant;
		public int can_convert;
		public int exipre_exist;
		public int configTime;
		public bool show;
		public int price = 0;
		public int shop_type = 0;
	}
	/// <summary>
	/// Builds the tip text and title image for one TitleVo under a given GameObject.
	/// </summary>
	public class TitleData
	{
		private UILabel tipsLabel;
		private string tips1;
		public TitleVo vo;
		private UISprite TitleImage;
		public void init(UnityEngine.GameObject go)
		{
			if (vo == null)
			{
				DebugManager.LogError("vo is null");
				return;
			}
			//固定称号
			if (vo.type == 0 && vo.serverLeftTime == 0)
				tips1 = string.Format(LanUtil.getValue(101022),vo.name);
			else
				tips1 = string.Format(LanUtil.getValue(101000),vo.name);
			// Id 1000001 gets an extra line with text 100510 followed by "50".
			if (vo.id == 1000001)
				tips1 = tips1 + "\n" + LanUtil.getValue(100510) + "50\n";

			// Each TitleData creates its label and image only once, and a second init call does
			// not refresh the text.
			if (tipsLabel == null)
			{   
				tipsLabel = UICreate.createBlackLabel(go, "label", 0, 0, 100, 30, 20);
				tipsLabel.depth = NGUITools.CalculateNextDepth(go);
				tipsLabel.name = "tipsLabel";
				tipsLabel.text = tips1;
				tipsLabel.fontSize = 22;
				tipsLabel.pivot = UIWidget.Pivot.Center;
				tipsLabel.alignment = NGUIText.Alignment.Center;
                tipsLabel.transform.localPosition = new Vector3(175, -115 , 0);

			}

			if (TitleImage == null)
			{
				// The sprite name is the id as text, so id 1000001 uses the sprite "1000001".
				string TitleImageName = vo.id.ToString();

				TitleImage = UICreate.createUISprite(go, TitleImageName, 178, -54, null, null, 0);

				TitleImage.SetDimensions(250, 65);
				TitleImage.depth = 1;
				TitleImage.name = "titleImage";
				TitleImage.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			}

		}
	}
}
