using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Dungeon ranking beside the task panel: a title line, three column heads, one row per
	/// FubenRankVo (rank, name, value in their colours) and a bottom line with the player's own
	/// rank. rankType names which ranking is shown.
	/// </summary>
	public class FubenRankPanel : MonoBehaviour
	{
		public static FubenRankPanel instance;

		public string rankType;

		private UILabel titleText;
		private UILabel[] heads = new UILabel[3];
		private UILabel[] bottom = new UILabel[3];
		private List<UILabel[]> rows = new List<UILabel[]>();

		public static FubenRankPanel getInstance()
		{
			if (instance == null)
			{
				UICreate.create<FubenRankPanel>(DataUtils.getMainUIGo, -142, 112, 0).name = "FubenRankPanel";
			}
			return instance;
		}

		void Awake()
		{
			instance = this;
			titleText = UICreate.createLabel(gameObject, "", 0, 0, 300, 30, 20);
			titleText.name = "titleText";
			for (int i = 0; i < 3; i++)
			{
				heads[i] = UICreate.createLabel(gameObject, "", i * 100, -30, 100, 30, 20);
				bottom[i] = UICreate.createLabel(gameObject, "", i * 100, -300, 100, 30, 20);
			}
		}

		/// <summary>
		/// Shown, it asks for the first page of its dungeon's ranking (FuBenUtil.sFubenRankData).
		/// </summary>
		public void show(bool isShow)
		{
			gameObject.SetActive(isShow);
			if (isShow)
				AppFacade.getInstance().SendNotification("sFubenRankData", 0);
		}

		public void setRankType(string type)
		{
			rankType = type;
		}

		public void setTitle(string index, string name, string value)
		{
			heads[0].text = index;
			heads[1].text = name;
			heads[2].text = value;
		}

		public void setTitleText(string text, Color color)
		{
			titleText.text = text;
			titleText.color = color;
		}

		public void setBottomText(string index, string name, string value)
		{
			bottom[0].text = index;
			bottom[1].text = name;
			bottom[2].text = value;
		}

		public void setData(List<object> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				FubenRankVo vo = list[i] as FubenRankVo;
				if (i == rows.Count)
				{
					UILabel[] row = new UILabel[3];
					for (int j = 0; j < 3; j++)
					{
						row[j] = UICreate.createLabel(gameObject, "", j * 100, -60 - i * 25, 100, 30, 18);
					}
					rows.Add(row);
				}
				rows[i][0].text = vo.index.ToString();
				rows[i][0].color = vo.indexColor;
				rows[i][1].text = vo.name;
				rows[i][1].color = vo.nameColor;
				rows[i][2].text = vo.value;
				rows[i][2].color = vo.valueColor;
			}
			for (int i = 0; i < rows.Count; i++)
			{
				for (int j = 0; j < 3; j++) rows[i][j].gameObject.SetActive(i < list.Count);
			}
		}

		public void dispose()
		{
			if (instance == this) instance = null;
		}

		void OnDestroy()
		{
			if (instance == this) instance = null;
		}
	}
}
