/*
 * Shows one nearby player's name and level in a drag list. Clicking it makes it the single
 * highlighted cell through NearUserPanel.selectCell, stops HookControl and auto-routes to that
 * player's scene and position. setData colours both labels from ToolUtil.nameColor, selected
 * creates the highlight sprite on first use, and clean blanks the labels and drops references.
 */
using UnityEngine;
using System;
using String = System.String;
using AssemblyCSharp;

/// <summary>
/// 附近玩家cell
/// </summary>
public class NearCell : DragListCell
{
    private UILabel nameLabel;
    private UILabel lvlLabel;
    private UISprite selectBg;

    private FriendVO vo;
	protected override void createChildren ()
	{
        this.onClick = onAllClick;
        base.createChildren();

        nameLabel = UICreate.createLabel(this.gameObject, "", 10, 0, 100, 30);
        nameLabel.name = "nameLabel";
        nameLabel.depth = 1;
     

        lvlLabel = UICreate.createLabel(this.gameObject, "", 150, 0, 100, 30);
        lvlLabel.name = "lvlLabel";
        lvlLabel.depth = 1;
	}

    private void onAllClick(GameObject go) 
    {
        // Clicks do nothing until setData has supplied a player.
        if (vo == null)
            return;

        // The previous cell is unhighlighted first so only one stays selected.
        if (NearUserPanel.selectCell != null)
        {
            NearUserPanel.selectCell.selected(false);
        }
        NearUserPanel.selectCell = this;
        this.selected(true);
        HookControl.Instance.Stop();
        WorldMapUtil.endPoint = new AutoRouteVO()
        {
            absolute = new Vector2(vo.posX, vo.posY),
            sceneId = vo.sceneId
        };
        WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        // The same player id goes to both FightConfig.selectedId and FriendUtil.nearId.
        FightConfig.selectedId = vo.id;
        FriendUtil.nearId = vo.id;
    }
   
    protected override void setData(object data)
    {
        base.setData(data);
        vo = data as FriendVO;
        // name_color is offset by 98: a value of 98 picks index 0, 100 picks index 2.
        nameLabel.color = ToolUtil.nameColor[vo.name_color - 98];
        nameLabel.text = vo.name;
        lvlLabel.color = ToolUtil.nameColor[vo.name_color - 98];
        lvlLabel.text = PlayerInfoUtil.ChangeLvl(vo.lvl);
    }

    public override void selected(bool s)
    {
        base.selected(s);
        // The sprite is created on the first call even for selected(false), then shown or hidden.
        if (selectBg == null)
        {
            selectBg = UICreate.createUISprite(this.gameObject, "task_select", 118, 0);
            selectBg.name = "selectBg";
            selectBg.SetDimensions(235, 35);
            selectBg.depth = 0;
        }
        if (selectBg) selectBg.gameObject.SetActive(s);
      
    }

    public override void clean()
    {
        base.clean();
        if (nameLabel)
        {
            nameLabel.text = "";
            nameLabel = null;
        }
        if (lvlLabel)
        {
            lvlLabel.text = "";
            lvlLabel = null;
        }
        if (selectBg)
        {
            selectBg = null;
        }
    }
}
