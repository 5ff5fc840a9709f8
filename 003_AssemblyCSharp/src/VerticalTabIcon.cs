/*
 * Drives one tab button of a vertical tabbed pane. setData binds the bg sprite and tabName label
 * children by name, styles the label and stores the tab's English title. changeBg swaps the
 * background sprite, size, position and outline color for the selected and normal states. setData
 * must run before changeBg, because changeBg uses the fields it fills.
 */
using UnityEngine;

/// <summary>
/// Tab Item
/// </summary>
public class VerticalTabIcon : MonoBehaviour
{
    public UISprite tabBg;
    public UILabel tabName;
    public string thisTitleName;

    /// <summary>
    /// 设置界面初始数据
    /// </summary>
    /// <param name="titleChineseName"></param>
    /// <param name="titleEnglishName"></param>
    public void setData(string titleChineseName, string titleEnglishName)
    {
        // Both lookups expect children named bg and tabName to already exist, as
        // VerticalTabbedPane.appendTab creates them; a missing child leaves nothing to call
        // GetComponent on.
        tabBg = this.transform.FindChild("bg").GetComponent<UISprite>();
        tabName = this.transform.FindChild("tabName").GetComponent<UILabel>();
        tabName.effectStyle = UILabel.Effect.None;
        tabName.color = Color.black;
        tabName.fontSize = 24;
        tabName.effectDistance = FontConfig.stroke_1;
        tabName.bitmapFont = MyUISettings.font;
        tabName.text = titleChineseName;
        thisTitleName = titleEnglishName;
    }

    /// <summary>
    /// 页签大小改变通知接口
    /// </summary>
    public void changeTitleIconSize()
    {

    }

    /// <summary>
    /// 页签位置改变通知接口
    /// </summary>
    public void changeTitleIconLocation()
    {

    }

    /// <summary>
    /// 切换背景图
    /// </summary>
    public void changeBg(bool seleted)
    {
        if (seleted)
        {
            tabBg.spriteName = "buttonListSelected";
            // The selected background is wider and sits 8 units further right than the normal one
            // (x 110 against 102).
            tabBg.SetDimensions(110, 70);
            tabBg.transform.localPosition = new Vector3(110f, -47f);
            tabName.effectColor = new UnityEngine.Color(0.34901962f, 0.13333334f, 0.06666667f);
        }
        else
        {
            tabBg.spriteName = "buttonListNormal";
            tabBg.SetDimensions(80, 70);
            tabBg.transform.localPosition = new Vector3(102f, -47f);
            tabName.effectColor = new UnityEngine.Color(0.08235294f, 0.16470589f, 0.29803923f);
        }
    }

    /// <summary>
    /// 设置红点状态
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="noticeNum"></param>
    public void noticeShowOrHide(bool isShow, int noticeNum)
    {
        if (isShow)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// 设置义务消耗和特权不足提示
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="obligateMsg"></param>
    public void obligateShowOrHide(bool isShow, string obligateMsg)
    {
    }


}
