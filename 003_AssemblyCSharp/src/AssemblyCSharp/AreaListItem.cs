using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Shows an AreaVo as a card: the career picture area/card_{career}.png (area/card_0.png for the
	/// padding entries), rank, name, level and fighting power. Clicking another player's card marks
	/// it and challenges that rank, buying a challenge first when none is left and offering to
	/// clear a running cooldown, as AreaWindow's callbacks continue.
	/// </summary>
	public class AreaListItem : DragListCell
	{
		private SimpleBg cardBg;
		private UILabel rankText;
		private UILabel nameText;
		private UILabel levelText;
		private UILabel fightingText;
		private AreaVo vo;

		protected override void createChildren()
		{
			this.onClick = onCardClick;
			base.createChildren();
			rankText = createText("rankText", 100, 22);
			nameText = createText("nameText", -190, 20);
			levelText = createText("levelText", -215, 20);
			fightingText = createText("fightingText", -240, 20);
			setData(data);
		}

		private UILabel createText(string name, int y, int fontSize)
		{
			UILabel label = UICreate.createLabel(gameObject, "", 0, 0, 200, 30, fontSize);
			label.name = name;
			label.pivot = UIWidget.Pivot.Center;
			label.depth = 6;
			label.transform.localPosition = new Vector3(-5, y, 0);
			return label;
		}

		protected override void setData(object v)
		{
			vo = v as AreaVo;
			if (vo == null || rankText == null)
				return;
			string url = UrlManager.GetImagesPath("area/card_" + (vo.isEmptyData ? 0 : vo.data.career) + ".png");
			if (cardBg == null)
			{
				cardBg = UICreate.createSimpleBg(gameObject, url, -5, -64, 216, 384, 0);
				cardBg.setLocation(-5, -64, 0);
				cardBg.depth = 4;
			}
			else
			{
				cardBg.Url = url;
			}
			rankText.text = LanUtil.getValue("110500") + vo.rank;
			nameText.text = vo.isEmptyData ? "" : vo.data.nickname;
			levelText.text = vo.isEmptyData ? "" : "Lv." + vo.data.lvl;
			fightingText.text = vo.isEmptyData ? "" : LanUtil.getValue("110501") + vo.data.fighting;
		}

		private void onCardClick(GameObject go)
		{
			if (vo == null || vo.isEmptyData || vo.data.roleId == PlayerData.getInstance().data.roleId)
				return;
			AreaUtil.showSelectedBg(transform);
			AreaUtil.autoRank = vo.rank;
			if (AreaUtil.left_times <= 0)
			{
				// rGetAreaTimeMoney asks to buy one; rByTime then fights autoRank.
				AreaUtil.isAutoBuy = true;
				AppFacade.getInstance().SendNotification("sGetAreaTimeMoney");
			}
			else if (AreaUtil.left_coolTime > 0)
			{
				// rClearCoolTime fights autoRank once the cooldown is cleared.
				AreaWindow areaWindow = ModuleConfig.getInstance().getModule("area", false) as AreaWindow;
				if (areaWindow != null)
					areaWindow.judgeTime();
			}
			else
			{
				AreaUtil.autoFight();
			}
		}

		public override void clean()
		{
			if (cardBg != null)
			{
				cardBg.Unload();
				cardBg = null;
			}
			base.clean();
		}
	}
}
