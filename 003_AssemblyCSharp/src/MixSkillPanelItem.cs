/*
 * Builds one titled group of skill books: a title label and background, then a grid of MixMixItem
 * icons, five to a row. Each SetData call creates new children, so it is meant to run once per
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MixSkillPanelItem : MonoBehaviour
{
	private UILabel lblTitle;

	private UISprite spriteBg;

	private bool isChange = false;

	public void SetData(List<object> list, int num)
	{
		// The title is taken from the pet config list skillBook.title at position num.
		object miniObject = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("pet"), "skillBook.title");
		List<object> list2 = miniObject as List<object>;
		this.lblTitle = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.lblTitle.text = list2[num].ToString();
		this.lblTitle.pivot = UIWidget.Pivot.Center;
		this.lblTitle.transform.localPosition = Vector3.zero;
		this.lblTitle.depth = 5;
		this.spriteBg = UICreate.createUISprite(base.gameObject, "titleBg2", 0f, 0f, null, null);
		this.spriteBg.SetDimensions(498, 37);
		this.spriteBg.depth = 2;
		// For example, 12 books give 2 full rows (num2) and 2 left over (num3). num4 walks the
		// list across all rows.
		int count = list.Count;
		int num2 = count / 5;
		int num3 = count % 5;
		int num4 = 0;
		if (num3 == 0)
		{
			for (int i = 0; i < num2; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					GameObject gameObject = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
					// x runs from -200 to 200 for columns 0 to 4. Rows start at y -75 and go down
					// 100 each.
					gameObject.transform.localPosition = new Vector3((j - 2) * 100, -75 - i * 100);
					MixMixItem mixMixItem = gameObject.AddComponent<MixMixItem>();
					mixMixItem.Init();
					mixMixItem.SetData(list[num4].ToString());
					mixMixItem.gameObject.name = "item_" + num4;
					num4++;
				}
			}
		}
		else
		{
			int i = 0;
			for (int j = 0; j < num2; j++)
			{
				for (int k = 0; k < 5; k++)
				{
					GameObject gameObject = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
					gameObject.transform.localPosition = new Vector3((k - 2) * 100, -75 - j * 100);
					MixMixItem mixMixItem = gameObject.AddComponent<MixMixItem>();
					mixMixItem.Init();
					mixMixItem.SetData(list[num4].ToString());
					mixMixItem.gameObject.name = "item_" + num4;
					num4++;
				}
			}
			// The leftover items go on the row after the full rows, starting from the left column.
			// With 12 books they sit at y -275, x -200 and -100.
			i = num2;
			for (int j = 0; j < num3; j++)
			{
				GameObject gameObject = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
				gameObject.transform.localPosition = new Vector3((j - 2) * 100, -75 - i * 100);
				MixMixItem mixMixItem = gameObject.AddComponent<MixMixItem>();
				mixMixItem.Init();
				mixMixItem.SetData(list[num4].ToString());
				mixMixItem.gameObject.name = "item_" + num4;
				num4++;
			}
		}
	}
}
