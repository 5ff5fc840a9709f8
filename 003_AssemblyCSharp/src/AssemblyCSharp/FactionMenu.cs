/*
 * Pop-up menu for one faction member. Awake builds a backdrop, a name line, three stacked buttons
 * and a close icon. setData binds the member, and each button sends its request with the member
 * id, then hides the menu. setDepth needs the widgets built in Awake.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Actions on one member: change post ("sfactionPostMan"), hand over the lead
	/// ("sfactionChangeToLeager", the leader only) and remove from the faction ("sLeaveFaction").
	/// Each hides the menu ("rHideFactionMenu").
	/// </summary>
	public class FactionMenu : MonoBehaviour
	{
		private UISprite bg;
		private UILabel nameLabel;
		private Button postBtn;
		private Button leaderBtn;
		private Button kickBtn;
		private MemberItemVO data;

		void Awake()
		{
			bg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 0, 0, null, null, 0);
			bg.SetDimensions(160, 250);
			nameLabel = UICreate.createLabel(gameObject, "", 0, 95, 150, 30, 20);
			nameLabel.pivot = UIWidget.Pivot.Center;
			// The buttons sit 60 units apart (45, -15, -75) below the name at 95, each shifted 60
			// left by createMenuButton.
			postBtn = createMenuButton("任命", 45, onPost);
			leaderBtn = createMenuButton("转让城主", -15, onLeader);
			kickBtn = createMenuButton("踢出", -75, onKick);
			UICreate.createUISprite(gameObject, "close_up", 70, 115, onClose);
		}

		private Button createMenuButton(string text, int y, UIEventListener.VoidDelegate click)
		{
			Button btn = UICreate.createButton(gameObject, text, 0, 0, 125, 60, 24);
			btn.setSize(120, 50);
			btn.setLocation(-60, y, 0);
			btn.onClick = click;
			return btn;
		}

		public void setLocation(int x, int y, int z)
		{
			transform.localPosition = new Vector3(x, y, z);
		}

		public void setDepth(int d)
		{
			// The background takes d and every other widget d + 1, so they draw above it.
			bg.depth = d;
			nameLabel.depth = d + 1;
			postBtn.setDepth(d + 1);
			leaderBtn.setDepth(d + 1);
			kickBtn.setDepth(d + 1);
		}

		public void setData(MemberItemVO vo)
		{
			data = vo;
			nameLabel.text = vo.name;
			// The hand-over button shows only while the local player leads the faction, checked
			// again on each setData.
			leaderBtn.gameObject.SetActive(FactionUtil.isLeader());
		}

		private void onPost(GameObject go)
		{
			send("sfactionPostMan");
		}

		private void onLeader(GameObject go)
		{
			send("sfactionChangeToLeager");
		}

		private void onKick(GameObject go)
		{
			send("sLeaveFaction");
		}

		private void onClose(GameObject go)
		{
			AppFacade.getInstance().SendNotification("rHideFactionMenu");
		}

		/// <summary>The member id goes as a long, as FactionCommand unboxes it.</summary>
		private void send(string noti)
		{
			// Without a bound member, no request is sent, but the menu still hides.
			if (data != null)
				AppFacade.getInstance().SendNotification(noti, data.id);
			AppFacade.getInstance().SendNotification("rHideFactionMenu");
		}
	}
}
