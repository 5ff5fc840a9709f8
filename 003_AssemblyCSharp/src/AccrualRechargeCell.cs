/*
 * Builds one row of a recharge-reward list from a JSON-like data object. The row has a background,
 * a label showing the "money" amount, a claim button driven by "state", and one item icon for each
 * entry of "award". The data field must be assigned before Unity calls Start, because every widget
 * reads it there. A click sends the "sAccrualRecharge" notification carrying the row's "index"
 * value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class AccrualRechargeCell : MonoBehaviour {
    private UIAtlasSimpleBg bgSprite;
    private UILabel lblDesc;
    private Button btnAward;
    /// <summary>
    /// Assigned by whoever creates the cell. It is read once in Start and again on every click, so
    /// it must stay set for the cell's lifetime.
    /// </summary>
    public object data;

    void Start () {
        bgSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("dailyTask", "dt_bg", "uiatlas"), 0, 0, 740, 97);
        bgSprite.name = "BgSprite";
        bgSprite.depth = NGUITools.CalculateNextDepth(this.gameObject);
        bgSprite.type = UISprite.Type.Sliced;
        lblDesc = UICreate.createNormalLabel(gameObject, string.Format(LanUtil.getValue("101914"),JsonUtil.getInt(data, "money")), -337, 8, 250, 50, 20, 1);
        lblDesc.color = new Color(14/255f, 94/255f, 154/255f);
        lblDesc.depth = 2;
        lblDesc.pivot = UIWidget.Pivot.TopRight;
        lblDesc.transform.localPosition = new Vector3(-140, 8);
        btnAward = UICreate.createButton(gameObject, LanUtil.getValue("101904"), 291, 0, 125, 60, 24);
        btnAward.setDepth(2);
        btnAward.onClick = btnClick;
        int state = JsonUtil.getInt(data, "state");
        btnAward.enable = state == 1; // 1待领取 2已领取
        // Any state above 1 gets the second caption, not just 2. A state of 0 or below keeps the
        // first caption on a disabled button.
        if (state > 1) btnAward.setText(LanUtil.getValue("101905"));
        // award
        List<object> award = JsonUtil.getMiniObject(data, "award") as List<object>;
        // The "award" entry must be a list. Icons start at x -80 and step 85 to the right, so the
        // third icon (i = 2) sits at x 90.
        for (int i = 0; i < award.Count; i++) {
            ToolImage toolImage = UICreate.create<ToolImage>(gameObject);
            toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            toolImage.cellType = 12;
            ToolVO vo = new ToolVO();
            // When an award's "id" is a list, the key is built from the player's gender minus one,
            // so gender 1 reads "id.0" and gender 2 reads "id.1".
            if(JsonUtil.getMiniObject(award[i], "id") is IList)
                vo = MoreUtil.PackVo(JsonUtil.getString(award[i],"id."+(PlayerData.getInstance().data.gender-1)));
            else
                vo = MoreUtil.PackVo(JsonUtil.getString(award[i], "id"));
            
            vo.counts = JsonUtil.getInt(award[i], "count");
            vo.bind = JsonUtil.getInt(award[i], "bind");
            toolImage.Value = vo;
            toolImage.setPackImageDepth(2);
            toolImage.setLocation(-80 + i * 85, 0);
        }

    }

    void btnClick(GameObject g) {
        // The claim is identified by the row's own "index" value from data, not by its position in
        // the list.
        AppFacade.getInstance().SendNotification("sAccrualRecharge", JsonUtil.getInt(data, "index"));
    }

}
