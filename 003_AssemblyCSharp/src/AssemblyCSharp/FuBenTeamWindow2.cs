/*
 * Builds a recruit picker window and a team list row. RecruitAvatarWindow creates a scroll
 * container and registers its mediator. It builds its widgets only when the container reports
 * completion. onAvatarList, onChooseFirst and onAvatarClick are the public entry points that fill
 * and drive the list. Pressing recruit sends one notification per checked row and then closes the
 * window, and closing unregisters the mediator by name. RecruitListCell shows either a team member
 * or a teamer record, and its button sends an apply or an invite notification.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Proto;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class RecruitAvatarWindow : Window
	{
		/// <summary>
		/// Registered with the facade under the name that destroy later removes; show registers
		/// this same instance again.
		/// </summary>
		RecruitAvatarMediator mediator;
		ScrollContainer container;
		TileList lstRecruit;

		Button btnRecruit;
		Button btnClear;

		protected override void OnStart ()
		{	
			setSize (583, 535);
			setBGStyle ("defaultBaseboard7");
			container = UICreate.createScrollContainer (content);
			container.dragable = true;
			container.setSize (490, 310);
			container.setLocation (36, -82, 0);
			// Widget building waits for the container's completion callback, because initUI places
			// the tile list inside container.content.
			container.onComplete = initUI;

			mediator = new RecruitAvatarMediator ("RecruitAvatarMediator", this);
			AppFacade.getInstance ().RegisterMediator (mediator);
		}

		void initUI (GameObject gameobjec)
		{
			content.transform.localPosition = Vector3.zero;
			UISprite sprite = UICreate.createUISprite (content, "defaultBaseboard2", 290, -212, null, null, 0);
			sprite.transform.localScale = new Vector3 (534, 393, 1);
			sprite = UICreate.createUISprite (content, "titleBg2", 286, -48, null, null, 0);
			sprite.SetDimensions (500, 44, 1);
			sprite.depth = 0;
			sprite.type = UISprite.Type.Sliced;
			sprite = UICreate.createUISprite (content, "defaultBaseboard6", 287, -236, null, null, 0);
			sprite.SetDimensions (504, 320, 1);
			sprite.depth = 0;
			sprite.type = UISprite.Type.Sliced;
			UICreate.createLabel (content, LanUtil.getValue ("102600"), 73, -49, 100, 30, 25).effectStyle = UILabel.Effect.None;
			UICreate.createLabel (content, LanUtil.getValue ("102601"), 281, -49, 100, 30, 25).effectStyle = UILabel.Effect.None;
			UICreate.createLabel (content, LanUtil.getValue ("102602"), 395, -49, 100, 30, 25).effectStyle = UILabel.Effect.None;
			UICreate.createLabel (content, LanUtil.getValue (110313), 175, -49, 100, 30, 25).effectStyle = UILabel.Effect.None;
			lstRecruit = UICreate.createTileList (container.content.gameObject);
			lstRecruit.setCell<RecruitAvatarCell> ();
			lstRecruit.maxPerLine = 1;
			lstRecruit.selectedRule = 1;		
			// How many rows the player may check at once comes from a static on FuBenTeamWindow,
			// read once when the list is built.
			lstRecruit.maxSelectCount = FuBenTeamWindow.canRecruitNum;
			lstRecruit.cellWidth = 480;
			lstRecruit.cellHeight = 50;
			container.setBarLocation (new Vector3 (395, -153, 0));
			container.setDepth (getParentDepth () + 1);

			btnRecruit = UICreate.createButton (content, LanUtil.getValue ("102624"), 485, -489, 135, 60, 24);
			btnRecruit.onClick = onRecruit;
			UILabel label = UICreate.createLabel (content, "", 0, 0, 100, 30, 20);
			label.alignment = NGUIText.Alignment.Left;
			label.text = LanUtil.getValue ("102625");
			label.transform.localPosition = new Vector3 (27, -445, 0);
			label.fontSize = 24;
			label.effectStyle = UILabel.Effect.None;
			// Sent only after lstRecruit exists, since onAvatarList, onChooseFirst and onRecruit
			// all dereference it.
			AppFacade.getInstance ().SendNotification ("sRecruitNewbie", 0);
		}

		/// <summary>
		/// Copies the roles in order into an ArrayList for setListData; an empty list gives an
		/// empty picker with dragging turned off.
		/// </summary>
		public void onAvatarList (List<ProtoRpmRoleInfo> list)
		{
			ArrayList all = new ArrayList ();
			ProtoRpmRoleInfo rpm;
			int len = list.Count;
			for (int i = 0; i < len; i++) {
				rpm = list [i];
				all.Add (rpm);
			}
			lstRecruit.setListData (all);
			// Six rows of 50 make 300 units, which fit inside the 310-high container, so dragging
			// is off at six or fewer rows; seven rows (350) need scrolling.
			if (all.Count <= 6) {
				container.dragPanel.GetComponent<UIDraggablePanel> ().enabled = false;
			}
			// setBox runs half a second later by name through Unity's Invoke and reads
			// lstRecruit.items at that time.
			Invoke ("setBox", 0.5f);
		}

		void setBox ()
		{
			BoxCollider b = container.dragPanel.gameObject.GetComponent<BoxCollider> ();
			// Example: 10 items give a collider 480 wide and 50 * 10 / 2 = 250 high.
			b.size = new Vector3 (lstRecruit.cellWidth, lstRecruit.cellHeight * lstRecruit.items.Count / 2, 1);
			// Centres the box half its width to the right and half its height down, so it extends
			// downward from the panel origin like the rows do.
			b.center = new Vector3 (lstRecruit.cellWidth / 2, -b.size.y / 2);
		}

		/// <summary>
		/// Recruits whatever is currently checked, the same as pressing the button.
		/// </summary>
		public void onAvatarClick ()
		{
			onRecruit (null);
		}

		public void onChooseFirst ()
		{
			// Returns quietly if initUI has not built the list yet or the list has no rows.
			if (lstRecruit == null || lstRecruit.transform == null || lstRecruit.transform.childCount == 0)
				return;
			RecruitAvatarCell cell = lstRecruit.transform.GetChild (0).GetComponent<RecruitAvatarCell> ();
			if (cell != null) {
				cell.selected (true);
			}
		}

		/// <summary>
		/// The GameObject argument is unused, which lets onAvatarClick pass null.
		/// </summary>
		void onRecruit (GameObject g)
		{
			int indexCount = 0;
			// Walks the list's child transforms, not its data, so each child must carry a
			// RecruitAvatarCell whose data is a ProtoRpmRoleInfo.
			for (int index=0; index<lstRecruit.transform.childCount; index++) {
				RecruitAvatarCell cell = lstRecruit.transform.GetChild (index).GetComponent<RecruitAvatarCell> ();
				if (cell.isChecked ()) {
					indexCount++;
					AppFacade.getInstance ().SendNotification ("sFubenRecruit", (cell.data as ProtoRpmRoleInfo).role_id);
				}
			}
			// The window closes only when at least one recruit was sent; with nothing checked it
			// stays open.
			if (indexCount > 0)
				destroy ();
		}

		public override void show ()
		{
			base.show ();
			// mediator is null until OnStart runs, so calling show before that registers nothing.
			if (mediator != null) {
			
				AppFacade.getInstance ().RegisterMediator (mediator);
			}
		}

		public override void destroy ()
		{
			base.destroy ();
			// Removes the mediator by the same name used to register it in OnStart.
			AppFacade.getInstance ().RemoveMediator ("RecruitAvatarMediator");
		}
	}

	public class RecruitListCell : ListCell
	{
		UISprite bg;
		UISprite lineBg;
		UILabel lblName;
		UILabel lblLvl;
		UILabel lblBattle;
		Button btnReceive;
		Button btnInvite;

		protected override void createChildren ()
		{
			lblName = UICreate.createLabel (this.gameObject, LanUtil.getValue ("101411"), 33, -25, 100, 30, 20);
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.gameObject.name = "lblName";
			lblLvl = UICreate.createLabel (this.gameObject, LanUtil.getValue ("102601"), 137, -25, 100, 30, 20);
			lblLvl.pivot = UIWidget.Pivot.Center;
			lblLvl.gameObject.name = "lblLvl";
			lblBattle = UICreate.createLabel (this.gameObject, LanUtil.getValue ("102602"), 264, -25, 100, 30, 20);
			lblBattle.pivot = UIWidget.Pivot.Center;
			lblBattle.gameObject.name = "lblBattle";
			lblBattle.gameObject.transform.localPosition = new Vector3 (264, -25);
			// btnReceive and btnInvite sit at the same spot and share one handler; setData shows
			// exactly one of them.
			btnReceive = UICreate.createButton (this.gameObject, LanUtil.getValue ("102626"), 356, -25, 83, 49, 24);
			btnReceive.onClick = onInvite;
			btnReceive.setDepth (1);
			btnInvite = UICreate.createButton (this.gameObject, LanUtil.getValue ("102627"), 356, -25, 83, 49, 24);
			btnInvite.onClick = onInvite;
			btnInvite.setDepth (2);
			// Selection highlight, drawn behind the labels at depth -1 and hidden until
			// selected(true).
			bg = UICreate.createUISprite (this.gameObject, "defaultBaseboard6", 0, 0, null, null, 0);
			bg.SetDimensions (385, 45, 1);
			bg.transform.localPosition = new Vector3 (193, -25, 0.5f);
			bg.gameObject.SetActive (false);
			bg.depth = -1;
		}

		protected override void setData (object obj)
		{
			// Anything that is not a TeamMemVo goes to showFriend through an as cast to
			// ProtoTeamer.
			if (obj is TeamMemVo)
				showMember (obj as TeamMemVo);
			else
				showFriend (obj as ProtoTeamer);
		}

		/// <summary>
		/// Splits a packed level into its thousands part and the remainder. Example: 2035 gives 2
		/// and 35, which are formatted through text 110215; 85 gives 0 and 85, so the plain string
		/// "85" is returned.
		/// </summary>
		private string ChangeLvl (int lv)
		{
			int lv1 = lv / 1000;
			int lv2 = lv % 1000;
		
			if (lv1 == 0)
				return lv2 + "";
			else
				return string.Format (LanUtil.getValue (110215), lv1, lv2);
		}

		void showMember (TeamMemVo vo)
		{
		
			lblName.text = vo.name;

			lblLvl.text = ChangeLvl (vo.lv);
			lblBattle.text = vo.fighting.ToString ();
			btnReceive.gameObject.SetActive (true);
			btnInvite.gameObject.SetActive (false);
		}

		void showFriend (ProtoTeamer vo)
		{
			lblName.text = vo.role_name.ToString ();
			lblLvl.text = ChangeLvl (vo.role_level);
			lblBattle.text = vo.role_force.ToString ();
			btnReceive.gameObject.SetActive (false);
			btnInvite.gameObject.SetActive (true);
		}

		public override void selected (bool b)
		{
			bg.gameObject.SetActive (b);
			if (b) {
				AudioUtil.playClickBtnSound ();
			}
		}

		/// <summary>
		/// Chooses the notification by data type: a ProtoTeamer sends its role_id alone, and a
		/// TeamMemVo sends its id wrapped in a one-item list.
		/// </summary>
		void onInvite (GameObject g)
		{
			if (data is ProtoTeamer)
				AppFacade.getInstance ().SendNotification ("sFubenInviteToTeam", (data as ProtoTeamer).role_id);
			else
				AppFacade.getInstance ().SendNotification ("sFubenApplyToTeam", new List<long>(){(data as TeamMemVo).id});
		}

	}
}
