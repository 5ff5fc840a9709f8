using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// OpenBoxWindow's reward popup: lists what a 10 or 50 draw gave. Proto51402104.award_item_list
/// holds, like the single draw's award_index, one slot of OpenBoxData.item_list per draw; equal
/// slots are added up into one icon each (at most the 12 ring slots, six to a row).
/// </summary>
public class OpenAwardPanel : Window
{
	private List<int> awardList;
	private List<LockImage> goodsList = new List<LockImage>();
	private bool isWinShow = false;

	protected override void OnStart()
	{
		gameObject.name = "OpenAwardPanel";
		setSize(480, 300);
		UISprite bgImage = UICreate.createUISprite(content, "defaultBaseboard2", 240, -125, null, null, 0);
		bgImage.SetDimensions(450, 190);
		bgImage.depth = 1;

		Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
		btn.name = "okBtn";
		btn.setText(LanUtil.getValue(11));
		btn.setLocation(240, -255, -10);
		btn.onClick = onClose;

		isWinShow = true;
		initGoods();
	}

	/// <summary>May run before OnStart; the icons are built once the window exists.</summary>
	public void SetRewardsInfo(List<int> list)
	{
		awardList = list;
		if (isWinShow)
			initGoods();
	}

	private void clearGoods()
	{
		foreach (LockImage image in goodsList)
		{
			image.Clean();
			Destroy(image.gameObject);
		}
		goodsList.Clear();
	}

	private void initGoods()
	{
		clearGoods();
		List<ProtoItem> items = OpenBoxData.getInstance().item_list;
		if (awardList == null || items == null)
			return;
		// Draw counts per slot, in the order the slots first came up.
		List<int> slots = new List<int>();
		Dictionary<int, int> times = new Dictionary<int, int>();
		foreach (int index in awardList)
		{
			if (index < 0 || index >= items.Count)
				continue;
			if (!times.ContainsKey(index))
			{
				times[index] = 0;
				slots.Add(index);
			}
			times[index]++;
		}
		for (int i = 0; i < slots.Count; i++)
		{
			ProtoItem item = items[slots[i]];
			ToolVO vo = MoreUtil.getVoById(item.id.ToString());
			vo.counts = item.amount * times[slots[i]];
			vo.bind = item.bind;

			GameObject go = new GameObject();
			LockImage lockImage = go.AddComponent<LockImage>();
			go.name = "rewardIcon" + i;
			go.layer = content.layer;
			go.transform.parent = content.transform;
			lockImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			lockImage.transform.localPosition = new Vector3(55 + 74 * (i % 6), -80 - 85 * (i / 6), 0);
			lockImage.cellType = (int)ToolVO.PropType.openBox;
			lockImage.Value = vo;
			lockImage.setPackImageDepth(2);
			goodsList.Add(lockImage);
		}
	}

	public override void destroy()
	{
		isWinShow = false;
		clearGoods();
		base.destroy();
	}
}
