/*
 * Builds two tab buttons and both map panels at the same spot, with the world map hidden at first.
 * It then registers MapWorldMediator. Teammate moves and removals from the mediator go only to the
 * current-map panel. destroy removes the mediator and disposes that panel before the base
 * teardown.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Two tabs: the map of the current scene (with teammates, through MapWorldMediator) and the
/// world map. Only the selected panel is active.
/// </summary>
public class MapWorldWindow : Window
{
	private CurrentMapPanel currentMap;
	private MapWorldPanel worldMap;
	private TabButton[] tabs = new TabButton[2];

	protected override void OnStart()
	{
		setSize(974, 535);
		for (int i = 0; i < tabs.Length; i++)
		{
			// The tabs sit at x = 20 and x = 144, each 120 wide with a 4-pixel gap.
			tabs[i] = UICreate.createTabButton(content, "", 20 + i * 124, 0, 120, 50);
			tabs[i].name = "tab" + i;
			tabs[i].onClick = onTab;
		}
		currentMap = UICreate.create<CurrentMapPanel>(content, 0, -50, 0);
		worldMap = UICreate.create<MapWorldPanel>(content, 0, -50, 0);
		worldMap.gameObject.SetActive(false);
		AppFacade.getInstance().RegisterMediator(new MapWorldMediator(this));
	}

	private void onTab(GameObject go)
	{
		// A click on the second tab makes the current map inactive and the world map active; a
		// GameObject that is neither tab would hide both.
		currentMap.gameObject.SetActive(go == tabs[0].gameObject);
		worldMap.gameObject.SetActive(go == tabs[1].gameObject);
	}

	public void teamerMove(UsData vo)
	{
		if (currentMap != null) currentMap.teamerMove(vo);
	}

	public void removeTeamer(long id)
	{
		if (currentMap != null) currentMap.removeIcon(id);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(MapWorldMediator.NAME);
		if (currentMap != null)
		{
			currentMap.dispose();
			currentMap = null;
		}
		base.destroy();
	}
}
