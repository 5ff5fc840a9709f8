/*
 * Drag-list cell that shows one scene name. Clicking it highlights its pressed background and
 * starts auto-routing to that entry's position.
 */
using UnityEngine;
using AssemblyCSharp;

public class MapListCell : DragListCell
{
    private UILabel nameLabel;
    private UISprite bg;
    private UISprite unSelectbg;
	/// <summary>
	/// Shared by all cells, so only the pressed background of the most recently clicked cell stays
	/// visible.
	/// </summary>
	private static UISprite last;
	
    private BaseVo infovo = null;
	private object data;

    private Color32 labelColor = new Color32(4, 77, 131, 255);
    protected override void createChildren()
    {
        transform.localScale = Vector3.one;
        onClick = onAllClick;

        // The default background stays at the lowest depth, the pressed background sits above it
        // at depth 1, and the label is on top at depth 2.
        unSelectbg = UICreate.createUISprite(gameObject, "Button_defaultImage", 0, 0);
		unSelectbg.SetDimensions(180, 50);
        bg = UICreate.createUISprite(gameObject, "Button_pressedImage", 0, 0);
		bg.depth = 1;
		bg.SetDimensions(180, 50);
        bg.gameObject.SetActive(false);
		nameLabel = UICreate.createLabel(gameObject, "", 0, -1, 100, 30, 20);
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.name = "nameLabel";
		nameLabel.depth = 2;
        nameLabel.fontSize = 24;
        base.createChildren();
    }

    private void onAllClick(GameObject go)
    {
		if (last != bg)
		{
	        if (last != null) last.gameObject.SetActive(false);
        	last = bg;
       	 	last.gameObject.SetActive(true);
		}
		HookControl.Instance.Stop();
		// Needs setData to have supplied a BaseVo before any click, because the route reads infovo
		// directly.
		WorldMapUtil.endPoint = new AutoRouteVO {absolute = new Vector2(infovo.posX, infovo.posY), sceneId = infovo.sceneId};
        WorldMapUtil.moveTo(WorldMapUtil.endPoint);
    }

    protected override void setData(object v)
	{
		data = v;
		initData();
	}

	private void initData()
	{
		infovo = data as BaseVo;
		// nameLabel is null until createChildren runs, so data set before then leaves the label
		// text unset.
		if (infovo != null && nameLabel != null)
		{
			nameLabel.text = infovo.name;
		}
    }
    public void resetSelecte(bool light)
    {

    }


    public override void clean()
    {
        base.clean();
    }
}
