using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One faction member: name, post, level, fighting, donations and online state. A click
	/// asks the faction window for the member menu.
	/// </summary>
	public class MemberManListItem : DragListCell
	{
		private UISprite bg;
		private UILabel nameLabel;
		private UILabel postLabel;
		private UILabel lvLabel;
		private UILabel fightingLabel;
		private UILabel donateLabel;
		private UILabel onLineLabel;
		private MemberItemVO itemData;

		protected override void createChildren()
		{
			onClick = onItemClick;
			base.createChildren();
			if (bg == null)
			{
				bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0, null, null, 0);
				bg.depth = NGUITools.CalculateNextDepth(gameObject);
				bg.transform.localPosition = new Vector3(216, 0, 0.2f);
				bg.SetDimensions(643, 54);
				nameLabel = createCellLabel("nameLabel", -90);
				postLabel = createCellLabel("postLabel", 30);
				lvLabel = createCellLabel("lvLabel", 120);
				fightingLabel = createCellLabel("fightingLabel", 210);
				donateLabel = createCellLabel("donateLabel", 320);
				onLineLabel = createCellLabel("onLineLabel", 450);
			}
		}

		private UILabel createCellLabel(string labelName, int x)
		{
			UILabel label = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
			label.name = labelName;
			label.depth = NGUITools.CalculateNextDepth(gameObject);
			label.transform.localPosition = new Vector3(x, -2, 0);
			return label;
		}

		/// <summary>Non-MemberItemVO values are ignored.</summary>
		protected override void setData(object v)
		{
			MemberItemVO data = v as MemberItemVO;
			if (data == null) return;
			itemData = data;
			nameLabel.text = data.name;
			postLabel.text = postName(data.post);
			lvLabel.text = data.lv + LanUtil.getValue(100660);
			fightingLabel.text = data.fighting.ToString();
			donateLabel.text = data.currentDonate + "/" + data.totalDonate;
			// leftTime is the time since the member went off line; 0 while on line.
			onLineLabel.text = data.leftTime == 0 ? LanUtil.getValue(100649) : LanUtil.getValue(100653);
		}

		/// <summary>Post names as FactionUtil names the posts.</summary>
		private static string postName(int post)
		{
			if (post == FactionUtil.LEADER_TYPE) return "城主";
			if (post == FactionUtil.ASSISTANT_LEADER_TYPE) return "副城主";
			return "庶民";
		}

		private void onItemClick(GameObject go)
		{
			// Only a leader or assistant has the menu (FactionMainPanel.showMenu creates it for them alone).
			if (itemData != null && itemData.name != PlayerData.getInstance().data.nickname && FactionUtil.isLeaderOrAssistant())
				AppFacade.getInstance().SendNotification("showFactionMenu", itemData);
		}

		public override void clean()
		{
			UIPool.retrunUISprite(bg);
			UIPool.retrunUILabel(nameLabel);
			UIPool.retrunUILabel(postLabel);
			UIPool.retrunUILabel(lvLabel);
			UIPool.retrunUILabel(fightingLabel);
			UIPool.retrunUILabel(donateLabel);
			UIPool.retrunUILabel(onLineLabel);
		}
	}
}
