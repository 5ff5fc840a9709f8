/*
 * Builds a 140-pixel map of the current scene with a dot for the player, then the "default"
 * FrameTimerManager calls refresh repeatedly. Each refresh reloads the picture when the scene
 * changes and moves the dot to the player's position scaled onto the map. A tap on the map sends
 * "menuOpen", and OnDestroy removes the timer.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Small map of the current scene (maps/sNNN/sNNN_s.jpg) with a dot for the player; a tap opens
/// the map window ("mapWorld").
/// </summary>
public class MiniMapPanel : MonoBehaviour
{
	public static MiniMapPanel instance;

	private const int SIZE = 140;

	private Image mapImage;
	private UISprite playerDot;
	private string sceneId;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		gameObject.name = "miniMapPanel";
		mapImage = UICreate.createImage(gameObject, "", 0, 0, SIZE, SIZE);
		mapImage.name = "miniMapImage";
		mapImage.setLocation(-SIZE / 2, SIZE / 2, 0);
		mapImage.onClick = onMapClick;
		mapImage.enable = true;
		playerDot = UICreate.createUISprite(gameObject, "miniMapPlayer", 0, 0);
		playerDot.name = "playerDot";
		playerDot.depth = 2;
		FrameTimerManager.getInstance("default").add(10, 0, refresh);
	}

	private void refresh()
	{
		// The picture is loaded only when the scene id changes, and the scene id "0" is skipped.
		if (MapConfig.currSceneId != sceneId && MapConfig.currSceneId != "0")
		{
			sceneId = MapConfig.currSceneId;
			int src = MapUtil.getSceneSrc(int.Parse(sceneId));
			mapImage.Url = UrlManager.GetMapPath("s" + src, "s" + src + "_s.jpg");
		}
		ThingPlayer player = GlobalVar.player;
		if (player == null || MapConfig.width <= 0 || MapConfig.height <= 0) return;
		// Maps x across the map width onto -70..70 and flips y, so the top of the map is at +70.
		float px = player.currentPoint.x / MapConfig.width * SIZE - SIZE / 2;
		float py = SIZE / 2 - player.currentPoint.y / MapConfig.height * SIZE;
		playerDot.transform.localPosition = new Vector3(px, py, -0.01f);
	}

	private void onMapClick(GameObject go)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mapWorld"));
	}

	void OnDestroy()
	{
		FrameTimerManager.getInstance("default").remove(refresh);
		if (instance == this) instance = null;
	}
}
