/*
 * Shows a small overlay with three icon rows, each with a description label, built only after the
 * fuben atlas finishes loading. setData looks up the "zhanfa" config entry keyed "id.lvl" and
 * writes its desc into the row that matches the id. Ids 34, 35 and 36 map to rows one to three,
 * and any other id changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class TaiXuInfoPanel2 : MonoBehaviour
{
    private UILabel lblDesc1;
    private UILabel lblDesc2;
    private UILabel lblDesc3;

    private List<UISprite> iconList;

    private List<ProtoSkill> skillList = new List<ProtoSkill>() { new ProtoSkill(), new ProtoSkill(), new ProtoSkill() };

    private void Start()
    {
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);
    }

    private void initUI(LoadParam param)
    {
        UIAtlas atlas = param.uiatlas;

        UISprite bg = UICreate.createUISprite(gameObject, "black_bg", 0, 0);
        bg.alpha = 0.2f;
        bg.depth = -1;
        bg.SetDimensions(220, 100);

        iconList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            iconList.Add(UICreate.createUISprite(gameObject, "fazhen_icon" + (i + 1), -90f, 33 - i * 33, null, atlas));
            iconList[i].SetDimensions(30, 30);
        }
        
        lblDesc1 = UICreate.createLabel(gameObject, LanUtil.getValue("102639"), -70, 33, 100, 30, 20);
        lblDesc2 = UICreate.createLabel(gameObject, LanUtil.getValue("102639"), -70, 0, 100, 30, 20);
        lblDesc3 = UICreate.createLabel(gameObject, LanUtil.getValue("102639"), -70, -33, 100, 30, 20);
        lblDesc1.fontSize = 16;
        lblDesc2.fontSize = 16;
        lblDesc3.fontSize = 16;
    }

    /// <summary>
    /// The config lookup happens before the guard, but nothing is written until initUI has built
    /// the labels, and level 0 leaves the default text in place.
    /// </summary>
    public void setData(int id, int lvl)
    {
        Dictionary<string, object> json = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("zhanfa"), id + "." + lvl) as Dictionary<string, object>;

        if (lblDesc1 == null || lvl == 0)
            return;

        // The description is wrapped in an NGUI colour tag, [31dd65]…[-], which tints it green.
        if (id == 34)
            lblDesc1.text = "[31dd65]" + json["desc"] + "[-]";
        if (id == 35)
            lblDesc2.text = "[31dd65]" + json["desc"] + "[-]";
        if (id == 36)
            lblDesc3.text = "[31dd65]" + json["desc"] + "[-]";
    }

}
