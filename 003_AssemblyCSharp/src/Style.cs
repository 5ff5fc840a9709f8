/*
 * Keeps a static lookup from a style name plus a state key (such as upSkin or tabDownSkin) to a
 * string value, mostly sprite names. The table is built once, lazily: init fills it with push, and
 * getValue calls init if nobody has yet. Entries are only added inside init, so the set of pairs
 * is fixed after the first call. StartPanel.init calls Style.init, and widgets such as TabButton
 * read their skins through getValue.
 */
using UnityEngine;
using System.Collections.Generic;

public class Style {

    /// <summary>
    /// UI引用路径
    /// </summary>
    private static Dictionary<string, string> dicCss = null;

    /// <summary>
    /// Separator passed to LanUtil.StringProfile between the style name and key. Storing and lookup
    /// both go through getKey, so their keys always match.
    /// </summary>
    static string FIX_CLONE = ".";

    /// <summary>
    /// 初始化图片引用
    /// </summary>
    public static void init()
    {
        // Calling init again does nothing, which avoids duplicate-key exceptions from running
        // every push a second time.
        if (dicCss != null) return;

        dicCss = new Dictionary<string, string>();

        push("Button", "upSkin", "Button_defaultImage");
        push("Button", "downSkin", "Button_pressedImage");
        push("Button", "disabledSkin", "Button_disabledImage");
        push("Button", "overSkin", "Button_defaultImage");
        push("Button", "selectedUpSkin", "Button_pressedImage");

        // Each button-like style defines the same five states: up, down, disabled, over and
        // selected-up. Over usually reuses the up image.
        push("Button_yellow", "upSkin", "btn_yellow_default");
        push("Button_yellow", "downSkin", "btn_yellow_select");
        push("Button_yellow", "disabledSkin", "btn_yellow_enabled");
        push("Button_yellow", "overSkin", "btn_yellow_default");
        push("Button_yellow", "selectedUpSkin", "btn_yellow_select");

        push("ButtonEquip", "upSkin", "Button_defaultImage");
        push("ButtonEquip", "downSkin", "chatInput");
        push("ButtonEquip", "disabledSkin", "chatInput");
        push("ButtonEquip", "overSkin", "Button_defaultImage");
        push("ButtonEquip", "selectedUpSkin", "chatInput");

        // TabButton only has its two tab keys. TabButton.setSelect reads exactly these two.
        push("TabButton", "tabUpSkin", "tab_normal");
        push("TabButton", "tabDownSkin", "tab_selected");

        push("Button_login", "upSkin", "btnBlue_bg");
        push("Button_login", "downSkin", "btnGreen_bg");
        push("Button_login", "disabledSkin", "btnGreen_bg");
        push("Button_login", "overSkin", "btnGreen_bg");
        push("Button_login", "selectedUpSkin", "btnGreen_bg");

        push("Button_red", "upSkin", "button_bg_red");
        push("Button_red", "downSkin", "button_bg_red");
        push("Button_red", "disabledSkin", "button_bg_red");
        push("Button_red", "overSkin", "button_bg_red");
        push("Button_red", "selectedUpSkin", "button_bg_red");

        push("ButtonSwitch", "upSkin", "buttonListNormal");
        push("ButtonSwitch", "downSkin", "buttonListNormal");
        push("ButtonSwitch", "selectedUpSkin", "buttonListSelected");
        push("ButtonSwitch", "disabledSkin", "buttonListNormal");
        push("ButtonSwitch", "overSkin", "buttonListNormal");

        push("ButtonPetGrowUp", "upSkin", "petPromote");
        push("ButtonPetGrowUp", "downSkin", "petPromotePress");
        push("ButtonPetGrowUp", "selectedUpSkin", "petPromote");
        push("ButtonPetGrowUp", "disabledSkin", "petPromoteDisable");
        push("ButtonPetGrowUp", "overSkin", "petPromote");

        push("ButtonDot", "upSkin", "btnDotNormal");
        push("ButtonDot", "downSkin", "btnDotNormal");
        push("ButtonDot", "selectedUpSkin", "btnDotSelected");
        push("ButtonDot", "disabledSkin", "btnDotNormal");
        push("ButtonDot", "overSkin", "btnDotNormal");

        push("ButtonTask", "upSkin", "task_btn_icon2");
        push("ButtonTask", "downSkin", "task_btn_icon2");
        push("ButtonTask", "selectedUpSkin", "task_btn_icon2");
        push("ButtonTask", "disabledSkin", "task_btn_icon2");
        push("ButtonTask", "overSkin", "task_btn_icon2");

        push("closeButton", "upSkin", "close_up");
        push("closeButton", "downSkin", "close_press");
        push("closeButton", "overSkin", "close_up");

        push("closeBtn", "upSkin", "closebtn_up");
        push("closeBtn", "downSkin", "closebtn_press");
        push("closeBtn", "overSkin", "closebtn_up");

        push("skipButton", "upSkin", "skip1");
        push("skipButton", "downSkin", "skip2");
        push("skipButton", "overSkin", "skip1");

        // Here the keys are currency kinds, not widget states, and each maps to its coin icon.
        push("moneyLabel", "gold", "money_3");
        push("moneyLabel", "copper", "money_1");
        push("moneyLabel", "bindgold", "money_2");
        push("moneyLabel", "bindcopper", "money_0");

        push("ToggleButton", "upSkin", "TabbedPane_top_tab_defaultImage");
        push("ToggleButton", "downSkin", "TabbedPane_top_tab_pressedImage");
        push("ToggleButton", "overSkin", "TabbedPane_top_tab_rolloverImage");
        push("ToggleButton", "selectedSkin", "TabbedPane_top_tab_pressedImage");

        // tabGap holds a number stored as text. The caller has to parse it, unlike the sprite-name
        // values around it.
        push("TabbedPane", "tabGap", "5");
        push("TabbedPane", "contentRoundImage", "defaultBaseboard2");

        push("TabbedPane", "upSkin", "Button_defaultImage");
        push("TabbedPane", "downSkin", "Button_pressedImage");
        push("TabbedPane", "overSkin", "Button_defaultImage");
        push("TabbedPane", "selectedSkin", "Button_pressedImage");

        // CheckBox is the only style that also defines separate selected down, over and disabled
        // states, eight keys in all.
        push("CheckBox", "upSkin", "CheckBox_defaultImage");
        push("CheckBox", "downSkin", "CheckBox_pressedImage");
        push("CheckBox", "overSkin", "CheckBox_rolloverImage");
        push("CheckBox", "disabledSkin", "CheckBox_disabledImage");
        push("CheckBox", "selectedUpSkin", "CheckBox_selectedImage");
        push("CheckBox", "selectedDownSkin", "CheckBox_pressedSelectedImage");
        push("CheckBox", "selectedOverSkin", "CheckBox_rolloverSelectedImage");
        push("CheckBox", "selectedDisabledSkin", "CheckBox_disabledSelectedImage");

        push("CheckDots", "normal", "btnDotNormal");
        push("CheckDots", "selected", "btnDotSelected");

        push("RadioButton", "upSkin", "btnDotNormal");
        push("RadioButton", "selectedUpSkin", "btnDotSelected");

        push("ProgressBar", "trackSkin", "progressBar_bg2");
        push("ProgressBar", "barSkin", "progressBar_fg2");

        push("CustomProgressBarBg", "trackSkin", "customprogressBar_bg1");
        push("CustomProgressBarBg", "barSkin", "progressBar_fg2");

        push("ProgressBarGreen", "trackSkin", "progressBar_bg2");
        push("ProgressBarGreen", "barSkin", "progressBar_fg2");

        push("ProgressBarHp", "trackSkin", "progressBar_bg2");
        push("ProgressBarHp", "barSkin", "progressBar_fg4");

        push("ProgressBarEnergy", "trackSkin", "progressBar_bg2");
        push("ProgressBarEnergy", "barSkin", "progressBar_fg5");

        push("ProgressBarExp", "trackSkin", "progressBar_bg2");
        push("ProgressBarExp", "barSkin", "progressBar_fg6");

        // These values equal style names used elsewhere in this table rather than sprite names.
        // Code that reads FacSkin decides what to do with them.
        push("ProgressBarGreenFac", "FacSkin", "ProgressBarGreen");
        push("ProgressBarRedFac", "FacSkin", "ProgressBarRed");

        push("ComboBox", "inputSkin", "ComboBox_defaultImage");
        push("ComboBox", "listSkin", "alert_bg");

        push("TextInput", "upSkin", "ComboBox_defaultImage");
        push("TextInput", "disabledSkin", "ComboBox_defaultImage");

        push("GiftInput", "upSkin", "LoginGift_InputBoard");

        push("NumberInput", "upSkin", "numberIcon");
        push("NumberInput", "overSkin", "numberIcon");
        push("NumberInput", "downSkin", "numberIcon");

        push("openboxBtn", "upSkin", "openBoxIntroormal");
        push("openboxBtn", "downSkin", "openBoxIntroormal");
        push("openboxBtn", "selectedUpSkin", "openBoxIntroSeleted");
        push("openboxBtn", "disabledSkin", "openBoxIntroormal");
        push("openboxBtn", "overSkin", "openBoxIntroormal");
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the same name and key pair is pushed twice. Each
    /// pair below must be unique.
    /// </summary>
    static void push(string name, string key, string val)
    {
        if (dicCss == null)
        {
            init();
        }
        dicCss.Add(getKey(name, key), val);
    }

    static string getKey(string name, string key)
    {
        return LanUtil.StringProfile(name, FIX_CLONE, key);
    }

    /// <summary>
    /// 获取UI中的图片名称
    /// </summary>
    /// <param name="name"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string getValue(string name, string key)
    {
        if (dicCss == null)
        {
            init();
        }
        // The indexer throws KeyNotFoundException for a pair never pushed. Callers must ask only
        // for keys their style defines.
        return dicCss[getKey(name, key)];
    }
}
