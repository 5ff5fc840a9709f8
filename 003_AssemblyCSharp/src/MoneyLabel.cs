/*
 * Currency icon with an amount label beside it. Setters only record the new text, colour, icon
 * visibility or currency type and raise isChange. Update then applies all pending changes in one
 * changeSize call, so several setter calls in one frame cost a single refresh. Depth applies at
 * once and the effect style on the next frame, while the pivot is read only when Start creates the
 * label.
 */
using UnityEngine;
using AssemblyCSharp;

public class MoneyLabel : MonoBehaviour
{
	public UISprite moneySprite;
	private UILabel label;
	private bool isChange;
	private string text;

	private bool isShow = true;
	public int fontSize = 22;
	public int x = 22;
	private int moneyType = 3;
	private int depth = 0;
	private Color c = Color.white;
	private UILabel.Effect labelEffect = UILabel.Effect.Shadow;
	private UIWidget.Pivot pivot = UIWidget.Pivot.Left;
	private bool labelEffectChanged = false;

	void Start()
	{
		createChildren();
	}

	protected void createChildren()
	{
		GameObject parent = gameObject;
		gameObject.transform.localScale = new Vector3(1f,1f,1f);
		// Keeps the current x and y but forces z to 0.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
		moneySprite = UICreate.createMoneyIcon(parent, 3, 0, 0, -0.01f, 0);
		moneySprite.depth = depth;
		setIconVisible(isShow);
		if(MyUISettings.HeitiFont != null)
		{
			// The label is created only when the shared font is set. changeSize skips it when it
			// is missing.
			label = NGUITools.AddWidget<UILabel>(parent);
			label.name = "label";
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = "button";
			label.keepCrispWhenShrunk = UILabel.Crispness.Never;
			label.effectStyle = UILabel.Effect.Shadow;
			label.pivot = pivot;
			label.transform.position = new Vector3(x, label.transform.position.y, 0);
			label.transform.localScale = FontConfig.normal_size;
		}
	}

	public void setIconVisible(bool isShow)
	{
		if(moneySprite != null)
		{
			moneySprite.gameObject.SetActive(isShow);
		}
		this.isShow = isShow;
		isChange = true;
	}

	public void setLabelColor(Color c)
	{
		this.c = c;
		isChange = true;
	}

	public void setText(string txt)
	{
		text = txt;
		isChange = true;
	}

	public string getText()
	{
		return text;
	}

	public void changeMoney(int type)
	{
		moneyType = type;
		isChange = true;
	}

	public void setLocation(float x, float y, float z = 0)
	{
		gameObject.transform.localPosition = new Vector3(x, y, z);
	}

	/// <summary>
	/// Offsets the label by x when the icon is shown and moves it to 0 when the icon is hidden, so
	/// the text takes the icon's place. The sprite name is built from moneyType; for example, type
	/// 3 gives money_3.
	/// </summary>
	private void changeSize()
	{
		if(label != null)
		{
			label.text = text;
			label.color = c;
			if(isShow)
			{
				label.transform.localPosition = new Vector3(x, -1, 0);
			}
			else
			{
				label.transform.localPosition = new Vector3(0, -1, 0);
			}
			label.fontSize = fontSize;
		}
		moneySprite.spriteName = "money_" + moneyType;
		moneySprite.MakePixelPerfect();
		isChange = false;
	}

	public void setDepth(int depth)
	{
		this.depth = depth;
		if(moneySprite != null)
		{
			moneySprite.depth = depth;
		}
	}

	public void setLabelEffct(UILabel.Effect effect)
	{
		// Only a real change sets the flag, so Update does not reassign an unchanged effect.
		if(labelEffect != effect)
		{
			labelEffect = effect;
			labelEffectChanged = true;
		}
	}

	public void setLabelPivot(UIWidget.Pivot pivot)
	{
		this.pivot = pivot;
	}

	void Update()
	{
		if(isChange)
		{
			changeSize();
		}
		if(labelEffectChanged)
		{
			labelEffectChanged = false;
			if(label != null) label.effectStyle = labelEffect;
		}
	}
}
