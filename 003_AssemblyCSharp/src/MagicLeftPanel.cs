using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Elevator of the magic tower: up and down buttons pick the floor, which is asked for with
/// "sGetWindowInfo" (answered from config by MagicTowerProxy). The elevator effect is hidden while
/// another window lies over it.
/// </summary>
public class MagicLeftPanel : BasePanel
{
	public int select = 1;

	private UILabel floorLabel;
	private GameObject effect;

	protected override void OnStart()
	{
		UISprite bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
		bg.SetDimensions(300, 420);
		bg.depth = 0;
		effect = UICreate.createGameObject(gameObject, 0, 0, 0);
		effect.name = "effect";
		floorLabel = UICreate.createLabel(gameObject, "", -20, 0, 100, 30, 30);
		floorLabel.name = "floorLabel";
		Button btnUp = UICreate.createButton(gameObject, "", -62, 170, 125, 60, 24);
		btnUp.name = "btnUp";
		btnUp.onClick = onUp;
		Button btnDown = UICreate.createButton(gameObject, "", -62, -110, 125, 60, 24);
		btnDown.name = "btnDown";
		btnDown.onClick = onDown;
		selectFloor(select);
	}

	public void SetEffect(bool isShow)
	{
		if (effect != null) effect.SetActive(isShow);
	}

	private void onUp(GameObject go)
	{
		selectFloor(select + 1);
	}

	private void onDown(GameObject go)
	{
		if (select > 1) selectFloor(select - 1);
	}

	private void selectFloor(int floor)
	{
		select = floor;
		floorLabel.text = floor.ToString();
		AppFacade.getInstance().SendNotification("sGetWindowInfo", floor);
	}
}
