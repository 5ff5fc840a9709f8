/*
 * World map panel that places one icon button for each hard-coded scene over a background image.
 * Clicking an icon moves the shared SmallMapItem pop-up onto it and rebuilds the pop-up for that
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;



public class MapWorldPanel : BasePanel
{
	/// <summary>
	/// Each entry packs the scene id into x and the icon's local position into y and z. For
	/// example, (10200, 357, -306) is scene 10200 placed at (357, -306).
	/// </summary>
	private	List<Vector3> scenes;
	public SmallMapItem buttonItem;
	public MapWorldPanel()
    {
		scenes = new List<Vector3>();
		Vector3 temp = new Vector3(10200, 357, -306);
		scenes.Add(temp);
		temp = new Vector3(10100, 592, -362);
		scenes.Add(temp);
		temp = new Vector3(10300, 168, -240);
		scenes.Add(temp);
		temp = new Vector3(10500, 663, -195);
		scenes.Add(temp);
		temp = new Vector3(10400, 461, -142);
		scenes.Add(temp);
    }
	
	protected override void OnStart()
	{

		UICreate.createUISprite(gameObject, "defaultBaseboard3", 386, -284).SetDimensions(745,485);
		buttonItem = UICreate.create<SmallMapItem>(gameObject, 0,0,0);
		
		Image bgimage = UICreate.create<Image>(gameObject, 388, -284, 0);
		bgimage.enable = false;
		bgimage.Url = UrlManager.GetImagesPath("worldMap/worldmap_bg.png");
		
		for (int i = 0; i < scenes.Count; i++ )
		{
			BaseVo vo = new BaseVo();
			vo.sceneId = (int)scenes[i].x;
			// Sprite names come from the scene id, for example "10200" and "10200_click". The name
			// i + "_mapIcon" puts the list index first.
			CustomInlayButton btn = UICreate.createCustomInlayButton(gameObject, "item_" + vo.sceneId, vo.sceneId + "", vo.sceneId + "_click", "", (int)scenes[i].y, (int)scenes[i].z, onItemClick, "mapicon");
			btn.data = vo;
			btn.setDepth(2);
			btn.SetBoxSize(new Vector3(184, 161, 0));
			btn.name = i + "_mapIcon";
		}
	}
	public void onItemClick(GameObject go)
	{
		CustomInlayButton btn = go.GetComponent<CustomInlayButton>();
		
		BaseVo vo = btn.data as BaseVo;
		// iscurrent is left at its default of false, so a first build includes the open button.
		// The pop-up is then moved to the clicked icon's local position.
		buttonItem.InitButton(vo, go.gameObject);
		buttonItem.gameObject.SetActive(true);
		buttonItem.name = vo.sceneId + "button";
		
		int index = int.Parse(btn.name.Substring(0,1));
		buttonItem.transform.localPosition = go.transform.localPosition; 
		
	}
}
