/*
 * Renders one fund card with a background sprite, a price label, an action button and a
 * remaining-times label, all parented to this object. CreateSubviews must run first: it builds the
 * widgets and a placeholder FundInfoVO, and after that the type setter and SetData redraw the
 * widgets from a VO. The button's action depends on the VO's buttonState, which decides between a
 * menuOpen request and an S_FundGetAward notification carrying the card type.
 */
using UnityEngine;
using AssemblyCSharp;

public class FundDetailView : MonoBehaviour
{
	/// <summary>
	/// Offset added to every widget depth in CreateSubviews, so the owner has to set it before
	/// calling that method.
	/// </summary>
	public int baseDepth;

	UIAtlasSimpleBg bgSprite;
	UILabel priceLabel;
	Button button;
	UILabel leftTimeLabel;

	private FundCardType _type;
	/// <summary>
	/// Setting the type after CreateSubviews resets the held VO to placeholder values (state 2, 0
	/// times, price 30) and redraws the card; before CreateSubviews vo is null, so only the type is
	/// stored.
	/// </summary>
	public FundCardType type
	{
		set
		{
			this._type = value;
			if (vo != null)
			{
				vo.buttonState = 2;
				vo.leftTimes = 0;
				vo.price = 30;
				this.SetData(vo);
			}
		}
		get
		{
			return this._type;
		}
	}

	FundInfoVO vo;

	public void CreateSubviews()
	{
		vo = new FundInfoVO();
		vo.buttonState = 2;
		vo.leftTimes = 0;
		vo.price = 30;

		bgSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fund", "bg_week", "uiatlas"), 0, -8, 1, 1);
		bgSprite.name = "BgSprite";
		bgSprite.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;

		priceLabel = UICreate.createLabel(gameObject, LanUtil.getValue(102505), 0, 0, 100, 30, 20);
		priceLabel.name = "PriceLabel";
		priceLabel.pivot = UIWidget.Pivot.Center;
		priceLabel.effectStyle = UILabel.Effect.None;
		priceLabel.transform.localPosition = new Vector3(0, -93, 0);
		priceLabel.fontSize = 18;
		priceLabel.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
		UICreate.addlabelShadow(priceLabel);

		button = UICreate.createButton(gameObject, LanUtil.getValue(110059), 0, -153, 125, 60, 24);
		button.name = "Button";
		button.onClick = OnButtonClick;
		button.setDepth(NGUITools.CalculateNextDepth(gameObject) + baseDepth);
		button.setSize(110, 50);

		leftTimeLabel = UICreate.createLabel(gameObject, string.Format(LanUtil.getValue(102503), 0), 0, 0, 100, 30, 20);
		leftTimeLabel.name = "LeftTimeLabel";
		leftTimeLabel.pivot = UIWidget.Pivot.Center;
		leftTimeLabel.effectStyle = UILabel.Effect.None;
		leftTimeLabel.transform.localPosition = new Vector3(0, -112, 0);
		leftTimeLabel.fontSize = 18;
		leftTimeLabel.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
	}

	public void DestroySubiews()
	{
		if (bgSprite != null)
		{
			bgSprite.Clean();
			bgSprite = null;
		}
		priceLabel = null;
		leftTimeLabel = null;
		button = null;
	}

	// 按钮事件
	public void OnButtonClick(GameObject obj)
	{
		// State 0 opens the pay window and state 1 claims the award; state 2 and any other value
		// do nothing here, which matches the disabled button.
		if (vo.buttonState == 0)
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
		}
		else if (vo.buttonState == 1)
		{
            // When the claim uses the last remaining time, the end tip for this card type is shown
            // before the claim is sent.
            if (vo.leftTimes == 1)
            {
                CardEndTip.getInstance().showWindow((int)type);
            }
		    
			AppFacade.getInstance().SendNotification("S_FundGetAward", (int)type);
		}
	}

	private void OnOKButtonClick()
	{
		AppFacade.getInstance().SendNotification("S_FundBuy", (int)type);
	}

	// 设置数据
	public void SetData(FundInfoVO vo)
	{
		this.vo = vo;
		bgSprite.Url = UrlManager.ModuleAtlasPath("fund", FundUtil.GetTitleSpriteNameWithType(type), "uiatlas");
		priceLabel.text = string.Format(LanUtil.getValue(102504), vo.price);
		priceLabel.effectStyle = UILabel.Effect.None;
		ChangeButtonState(vo.buttonState);
		// With no times left, the label shows the recharge total and the price; otherwise, for
		// example with leftTimes 3, it shows the remaining count.
		if (vo.leftTimes == 0)
		{
			leftTimeLabel.text = string.Format(LanUtil.getValue(102519), vo.recharge, vo.price);
		}
		else
		{
			leftTimeLabel.text = string.Format(LanUtil.getValue(102503), vo.leftTimes);
		}
	}

	// 改变按钮状态
	private void ChangeButtonState(int buttonState)
	{
		vo.buttonState = buttonState;
		// Values other than 0, 1 and 2 store the state but leave the button text and enabled flag
		// unchanged.
		switch (buttonState)
		{
		case 0:
			button.setText(LanUtil.getValue(110059));
			button.enable = true;
			break;
		case 1:
			button.setText(LanUtil.getValue(102501));
			button.enable = true;
			break;
		case 2:
			button.setText(LanUtil.getValue(102502));
			button.enable = false;
			break;
		}
	}
}
