/*
 * Builds a popup window, opened from FourXiangInfoPanel's icons, that explains the four icons in
 * rows under three column headers. OnStart sizes the window and draws its backing, then the atlas
 * loads asynchronously and initUI builds the rows. Each row copies the tint of the matching icon
 * from iconList, so iconList must be assigned, with at least four entries, before the atlas
 * arrives.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class FourXiangPanel : Window
{
	/// <summary>
	/// Each language value must contain a comma: the text before it fills the middle column and the
	/// text after it fills the right column.
	/// </summary>
	private string[] str = new string[]{"102308","102309","102310","102311"};
    public UISprite[] iconList;
    override protected void OnStart()
    {
        setSize(585, 340);
        UISprite bg1 = UICreate.createUISprite(gameObject, "defaultBaseboard2", 296, -170, null,null,0);
        bg1.SetDimensions(559, 320);
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);
    }
    private void initUI(LoadParam param)
    {
        UIAtlas atlas = param.uiatlas;
        UILabel text = UICreate.createLabel(gameObject, LanUtil.getValue("102305"), 40, -40, 150, 50, 20);
        text.effectStyle = UILabel.Effect.Outline;
        text.effectColor = new Color(0f, 66 / 255f, 126 / 255f);

        text = UICreate.createLabel(gameObject, LanUtil.getValue("102306"), 151, -40, 150, 50, 20);
        text.effectStyle = UILabel.Effect.Outline;
        text.effectColor = new Color(0f, 66 / 255f, 126 / 255f);

        text = UICreate.createLabel(gameObject, LanUtil.getValue("102307"),  353, -40, 150, 50, 20);
        text.effectStyle = UILabel.Effect.Outline;
        text.effectColor = new Color(0f, 66 / 255f, 126 / 255f);

        for (int i = 0; i < 4; i++)
        {
            UISprite icon = UICreate.createUISprite(gameObject, "fourxiang_icon" + (i + 1), 73, -85 - i*68, onClick, atlas,0);
            // Copies the HUD icon's grey or white tint, so unlocked entries show up here too.
            icon.color = iconList[i].color;
            icon.depth = 1;
            text = UICreate.createNormalLabel(gameObject, LanUtil.getValue(str[i]).Split(new char[] { ',' })[0], 155,-75 - i * 68, 180, 50, 20,1);
            text.effectDistance = new Vector2(0.6f, 0.6f);
            text.effectStyle = UILabel.Effect.Outline;
            text.spacingY = 3;

            // Text containing a line break after its first character moves up 7 units (-68 instead
            // of -75), which keeps two-line text aligned with its icon.
            if (text.text.IndexOf("\n") > 0)
                text.transform.localPosition = new Vector3(155, -68 - i * 68, 0);
            text = UICreate.createNormalLabel(gameObject, LanUtil.getValue(str[i]).Split(new char[] { ',' })[1], 355, -75 - i * 68, 200, 50, 20,1);
            text.effectDistance = new Vector2(0.6f, 0.6f);
            text.effectStyle = UILabel.Effect.Outline;
            text.spacingY = 3;
            if (text.text.IndexOf("\n") > 0)
                text.transform.localPosition = new Vector3(355, -68 - i * 68, 0);
        }
    }
    void onClick(GameObject g)
    {
    }
}
