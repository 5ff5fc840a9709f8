/*
 * A row cell for a drag list that shows one faction's rank, name, level, leader, member count and
 * fighting value. createChildren builds a separator sprite and six labels, once each, laid out as
 * columns by their x positions. setData fills the labels from a FactionVo. The row whose faction
 * index matches the player's own faction is drawn in green with shadows, and other rows use the
 * default blue label color.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp {
public class OtherFactionListItem : DragListCell {
    protected UILabel nameLabel;
    protected UILabel lvLabel;
    protected UILabel indexLabel;
    protected UILabel countLabel;
    protected UILabel fightingLabel;
    protected UILabel leaderNameLabel;

    /// <summary>
    /// Holds the last FactionVo given to setData, which is compared against the player's own
    /// faction.
    /// </summary>
    private FactionVo factionVo = null;
    private bool isApply = false;

    protected UISprite bg1;
    public OtherFactionListItem() {

    }

    /// <summary>
    /// Each child is created only while its field is null, so calling this again keeps the existing
    /// widgets and rebuilds only what clean released. The base call runs after all the children
    /// exist.
    /// </summary>
    protected override void createChildren() {
        if(bg1 == null) {
            // A thin translucent separator, 735 by 6 at 48% alpha, placed 20 units below the row's
            // text line.
            bg1 = UICreate.createUISprite(this.gameObject, "cutoffRule2", 0, 0);
            bg1.depth = NGUITools.CalculateNextDepth(gameObject);
            bg1.transform.localPosition = new Vector3(337, -20, 0.05f);
            bg1.SetDimensions(735, 6);
            bg1.color = new Color(1, 1, 1, 0.48f);
        }

        if(indexLabel == null) {
            indexLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            indexLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            indexLabel.name = "indexLabel";
            indexLabel.transform.localPosition = new Vector3(-4, -2, 0);
            indexLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            indexLabel.effectStyle = UILabel.Effect.None;
            indexLabel.color = HtmlUtil.fontBule;
        }

        if(nameLabel == null) {
            nameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            nameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            nameLabel.name = "nameLabel";
            nameLabel.transform.localPosition = new Vector3(65, -2, 0);
            nameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            nameLabel.effectStyle = UILabel.Effect.None;
            nameLabel.color = HtmlUtil.fontBule;
        }
        if(lvLabel == null) {
            lvLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            lvLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            lvLabel.name = "lvLabel";
            lvLabel.transform.localPosition = new Vector3(245, -2, 0);
            lvLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            lvLabel.effectStyle = UILabel.Effect.None;
            lvLabel.color = HtmlUtil.fontBule;
        }
        if(countLabel == null) {
            countLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            countLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            countLabel.name = "countLabel";
            countLabel.transform.localPosition = new Vector3(493, -2, 0);
            countLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            countLabel.effectStyle = UILabel.Effect.None;
            countLabel.color = HtmlUtil.fontBule;
        }
        // Unlike the other labels, this one is centered on its x position, so the fighting value
        // stays centered in its column whatever its length.
        if(fightingLabel == null) {
            fightingLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            fightingLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            fightingLabel.name = "fightingLabel";
            fightingLabel.pivot = UIWidget.Pivot.Center;
            fightingLabel.transform.localPosition = new Vector3(638, -2, 0);
            fightingLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            fightingLabel.effectStyle = UILabel.Effect.None;
            fightingLabel.color = HtmlUtil.fontBule;
        }

        if(leaderNameLabel == null) {
            leaderNameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
            leaderNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            leaderNameLabel.name = "leaderNameLabel";
            leaderNameLabel.transform.localPosition = new Vector3(350, -2, 0);
            leaderNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
            leaderNameLabel.effectStyle = UILabel.Effect.None;
            leaderNameLabel.color = HtmlUtil.fontBule;
        }
        base.createChildren();
    }

    /// <summary>
    /// Anything that is not a FactionVo, including null, is ignored and leaves the previous text in
    /// place.
    /// </summary>
    protected override void setData(System.Object v) {
        FactionVo vo = v as FactionVo;
        if(vo == null)
            return;

        this.factionVo = vo;
        this.indexLabel.text = vo.rank.ToString();
        this.nameLabel.text = vo.name.ToString();
        this.lvLabel.text = vo.lvl.ToString();
    
        this.leaderNameLabel.text = vo.leaderName.ToString();
        // Shows the current member count over the cap for the faction's level. For example, a
        // count of 12 with FactionUtil.maxMember(lvl) returning 20 gives "12/20".
        this.countLabel.text = vo.count + "/" + FactionUtil.maxMember(vo.lvl);
        this.fightingLabel.text = vo.fighting.ToString();

        // Compares the index field against the faction held in PlayerData, so the highlight
        // follows the faction's identity rather than the object instance.
        if(factionVo.index == PlayerData.getInstance().data.factionVo.index) {
            indexLabel.color = Color.green;
            nameLabel.color = Color.green;
            lvLabel.color = Color.green;
            leaderNameLabel.color = Color.green;
            countLabel.color = Color.green;
            fightingLabel.color = Color.green;
            indexLabel.effectStyle = UILabel.Effect.Shadow;
            nameLabel.effectStyle = UILabel.Effect.Shadow;
            lvLabel.effectStyle = UILabel.Effect.Shadow;
            leaderNameLabel.effectStyle = UILabel.Effect.Shadow;
            countLabel.effectStyle = UILabel.Effect.Shadow;
            fightingLabel.effectStyle = UILabel.Effect.Shadow;
        } else {
            indexLabel.color = HtmlUtil.fontBule;
            nameLabel.color = HtmlUtil.fontBule;
            lvLabel.color = HtmlUtil.fontBule;
            leaderNameLabel.color = HtmlUtil.fontBule;
            countLabel.color = HtmlUtil.fontBule;
            fightingLabel.color = HtmlUtil.fontBule;
        }
    }


    /// <summary>
    /// Only the separator reference is dropped and the label references stay, so a later
    /// createChildren recreates just bg1.
    /// </summary>
    override public void clean() {
        bg1 = null;
    }


}
}
