using System;
using UnityEngine;

/// <summary>
/// One card of the dungeon-end draw. It shows its back until play() turns it over; setTool
/// puts the item on its face. A click (or setSelected) reports the card through onClick.
/// </summary>
public class PlayCard : MonoBehaviour
{
	public Action<GameObject> onClick;
	private UISprite back;
	private UISprite face;
	private UISprite selectedMark;
	private ToolImage image;
	private UILabel multipleLabel;
	private BoxCollider box;

	void Awake()
	{
		face = UICreate.createUISprite(gameObject, "card_front", 0, 0);
		face.SetDimensions(150, 200);
		face.depth = 1;
		face.gameObject.SetActive(false);
		image = UICreate.create<ToolImage>(gameObject, 0f, 20f, 0f);
		image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		image.setPackImageDepth(2);
		image.gameObject.SetActive(false);
		multipleLabel = UICreate.createLabel(gameObject, "", 0, -60, 100, 30, 20);
		multipleLabel.pivot = UIWidget.Pivot.Center;
		multipleLabel.depth = 3;
		back = UICreate.createUISprite(gameObject, "card_back", 0, 0);
		back.SetDimensions(150, 200);
		back.depth = 4;
		selectedMark = UICreate.createUISprite(gameObject, "card_select", 0, 0);
		selectedMark.SetDimensions(160, 210);
		selectedMark.depth = 5;
		selectedMark.gameObject.SetActive(false);
		box = gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3(150, 200, 0);
		UIEventListener.Get(gameObject).onClick = onCardClick;
	}

	private void onCardClick(GameObject go)
	{
		selectedMark.gameObject.SetActive(true);
		if (onClick != null)
			onClick(gameObject);
	}

	/// <summary>Picks this card as if it were clicked (the popup's random pick on time-out).</summary>
	public void setSelected()
	{
		onCardClick(gameObject);
	}

	/// <summary>No more clicks: a card is picked.</summary>
	public void setEnable()
	{
		box.enabled = false;
	}

	/// <summary>Turns the card over.</summary>
	public void play()
	{
		back.gameObject.SetActive(false);
		face.gameObject.SetActive(true);
		image.gameObject.SetActive(true);
		iTween.ScaleFrom(gameObject, new Vector3(0f, 1f, 1f), 0.3f);
	}

	/// <summary>The card's item; a VIP multiple above 1 is written under it ("x2").</summary>
	public void setTool(int itemId, int multiple)
	{
		image.Value = MoreUtil.PackVo(itemId.ToString());
		multipleLabel.text = multiple > 1 ? "x" + multiple : "";
	}
}
