/*
 * A window for creating a team. The player picks one of five icons and types a name, and the
 * create button checks the name before sending the icon number with it. A validator attached one
 * second after setup limits input to CJK ideographs, Latin letters and digits.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class PeakCreateTeamWindow : Window
{
    private Button btnSure;
    private TextInput nameInput;
    private UISprite teamIcon, selectBg, bg1;

    protected override void OnStart()
    {
        setBGStyle("defaultBaseboard7");
        initUI();
    }

    void initUI()
    {
        setSize(520, 327);
        eo.depth = -1;
        bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 260, -106);
        bg1.SetDimensions(480, 170);
        bg1.depth = 1;
        UICreate.createUISprite(content, "defaultBaseboard2", 261, -114).SetDimensions(487, 284);
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg", "uiatlas"), 245, 1).depth = 1;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "creat", "uiatlas"), 256, 3).depth = 2;
        UICreate.createNormalLabel(content, "[1b241b]创建战队需要消耗[00ff00]10W[-]绑铜[-]", 160, -167, 290, 30, 20).depth = 2;
        nameInput = UICreate.createInput(content, 129, -127, 315, 30);
        // The hint is written as the real input text, padded with spaces. changeName strips the
        // spaces and treats the bare hint as an empty name.
        nameInput.setText("                   请输入战队名");
        nameInput.maxLines = 1;
        nameInput.maxBytes = 12;
        nameInput.setDepth(1);
        for (int i = 0; i < 5; i++)
        {
            // Five icon slots 85 apart, at x 76, 161, 246, 331 and 416, named team_1 to team_5.
            // The name doubles as the sprite name onSelect copies into the preview. The selection
            // frame starts on the first slot.
            UISprite grid = UICreate.createUISprite(content, "single_grid", 76 + i * 85, -63, onSelect);
            grid.name = "team_" + (i + 1);
            grid.SetDimensions(76, 76);
            UICreate.createUIAtlasSimpleBg(grid.gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_" + (i + 1), "uiatlas")).depth = 2;
            if (i == 0)
            {
                selectBg = UICreate.createUISprite(grid.gameObject, "cellSelect");
                selectBg.depth = 1;
                selectBg.SetDimensions(82, 82);
            }
        }
        UISprite line = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 251, -107);
        line.depth = 1;
        line.SetDimensions(439, 2);
        UICreate.createUISprite(content, "single_grid", 76, -150).SetDimensions(76, 76);
        teamIcon = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "team_1", "uiatlas"), 76, -150);
        teamIcon.depth = 2;
        btnSure = UICreate.createButton(content, LanUtil.getValue("创 建"), 256, -225, 123, 57, 24);
        btnSure.onClick = changeName;
        Invoke("delay", 1);
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        this.btnClose.transform.localPosition = new Vector3(520f, -42f, 0f);

    }
    void delay()
    {
        nameInput.GetComponent<UIInput>().onValidate = OnRoleNameValidate;
    }

    char OnRoleNameValidate(string text, int charIndex, char addedChar)
    {
        // 0x4E00 to 0x9FA5 is the CJK Unified Ideographs block. Letters and digits are also
        // allowed, and returning char 0 makes the input drop any other character, spaces included.
        if (addedChar >= 0x4E00 && addedChar <= 0x9FA5)
        {
            return addedChar;
        }
        else if (addedChar >= 'A' && addedChar <= 'Z')
        {
            return addedChar;
        }
        else if (addedChar >= 'a' && addedChar <= 'z')
        {
            return addedChar;
        }
        else if (addedChar >= '0' && addedChar <= '9')
        {
            return addedChar;
        }
        else
        {
            return (char)0;
        }
    }

    void onSelect(GameObject go)
    {
        teamIcon.spriteName = go.name;
        // The frame is moved by reparenting it to the clicked slot and zeroing its local position,
        // so it sits on that slot.
        selectBg.transform.parent = go.transform;
        selectBg.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 创建战队
    /// </summary>
    void changeName(GameObject go)
    {
        string nametext = nameInput.getText().Replace(" ", "");
        if (nametext.Length == 0 || nametext == "请输入战队名")
        {
            OperateAlert.getInstance().show(LanUtil.getValue("请先输入战队名称"));
            return;
        }
        if (FilterText.GetInstance().IsInvalid(nametext)|| nametext.Contains("\\") )
        {
            OperateAlert.getInstance().show(Lang.getValue("100686"));
            return;
        }
        // The icon number is the sprite name without its team_ prefix, e.g. team_3 sends 3.
        AppFacade.getInstance().SendNotification("sPeakCreateTeam", new List<string> { teamIcon.spriteName.Replace("team_", ""), nameInput.getText() });
    }
}
