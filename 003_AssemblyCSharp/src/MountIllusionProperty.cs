/*
 * Popup that compares mount illusion property values at the current level with those at the next
 * level. showWindow stores the level and shows the window. OnStart builds seven fixed rows and
 * then fills them from MountEvolutionConfig under "illusionProperty". The class is a lazily
 * created singleton on its own GameObject. destroy cleans the arrow sprites and releases the
 * mountIllusion atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class MountIllusionProperty : Window {

    private List<UILabel> nowPropList = new List<UILabel>();
    private List<UILabel> nextPropList = new List<UILabel>();
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    /// <summary>
    /// Read by setdata to choose the config rows. It has to be set through showWindow before the
    /// rows are filled.
    /// </summary>
    private int level;

    /// <summary>
    /// Created on first getInstance call and reused after that.
    /// </summary>
    private static MountIllusionProperty instance;

    private Dictionary<string, object> config;

    protected override void OnStart() {
        initUI();
        setdata();
        z = -600;
        updateReaderQ(3410);
    }
    private void initUI() {
        setSize(422, 378);
        setBGStyle("defaultBaseboard7");
        config = MountEvolutionConfig.getConfig();

        UISprite middleSpr = UICreate.createUISprite(content, "defaultBaseboard2", 210f, -140f);
        middleSpr.SetDimensions(395, 350);

        UISprite topSpr = UICreate.createUISprite(content, "defaultBaseboard6", 210f, -159f);
        topSpr.SetDimensions(374, 298);
        topSpr.depth = 1;

        UISprite titleSpr = UICreate.createUISprite(content, "titleBg2", 210f, 13f);
        titleSpr.SetDimensions(334, 33);
        titleSpr.depth = 1;

        // Builds seven rows spaced 37 units apart, starting at y -63, so row 6 sits at -285. Each
        // row has a stat-name label on the left, an arrow, and a green next-value label on the
        // right.
        for (int i = 0; i < 7; i++) {
            UIAtlasSimpleBg arrow = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("sworn", "arrow", "uiatlas"), 222, (-63 - 37 * i), 1, 1);
            arrow.depth = 2;
            // The arrows are collected here so that destroy can call Clean on each of them.
            cleanList.Add(arrow);
            // Row names come from consecutive text ids starting at 110714. setdata later appends
            // the current value to this text.
            UILabel lvlLabel = UICreate.createLabel(content, LanUtil.getValue(110714 + i), 37, (-63 - 37 * i));
            lvlLabel.name = "lblNowProp" + i;
            lvlLabel.effectStyle = UILabel.Effect.None;
            lvlLabel.depth = 2;
            nowPropList.Add(lvlLabel);
            UILabel expLabel = UICreate.createLabel(content, "", 284, (-63 - 37 * i));
            expLabel.name = "lblNextProp" + i;
            expLabel.effectStyle = UILabel.Effect.None;
            expLabel.depth = 2;
            expLabel.color = Color.green;
            nextPropList.Add(expLabel);
        }
        UISprite line = UICreate.createUISprite(content, "cutoffRule2", 209f, -44f);
        line.depth = 2;
        line.SetDimensions(350, 3);
        UILabel lblNow = UICreate.createLabel(content, LanUtil.getValue(110712), 117, -29, 100, 30, 20);
        lblNow.name = "lblNow";
        lblNow.effectStyle = UILabel.Effect.None;
        lblNow.depth = 2;

        UILabel lblNext = UICreate.createLabel(content, LanUtil.getValue(110713), 282, -29, 100, 30, 20);
        lblNext.name = "lblNext";
        lblNext.effectStyle = UILabel.Effect.None;
        lblNext.depth = 2;

        UILabel lblTitle = UICreate.createLabel(titleSpr.gameObject, LanUtil.getValue(110762), -38, 0, 100, 30, 20);
        lblTitle.name = "lblTitle";
        lblTitle.effectStyle = UILabel.Effect.None;
        lblTitle.depth = 2;
    }
    private void setdata() {
        // The current-level values are the list stored under the level's key inside
        // "illusionProperty".
        List<object> nowlist = JsonUtil.getMiniObject(config, "illusionProperty." + level) as List<object>;
        List<object> nextlist = null;
        Dictionary<string, object> lvlDict = JsonUtil.getMiniObject(config, "illusionProperty") as Dictionary<string, object>;
        // The number of entries under "illusionProperty" is used as the top level. With 10 entries
        // and level 10 there is no next list, so the right-hand labels stay empty.
        int MaxLvl = lvlDict.Count;
        if (level < MaxLvl) {
            nextlist = JsonUtil.getMiniObject(config, "illusionProperty." + (level + 1)) as List<object>;
        }
        // Runs once per row, so both config lists need at least seven entries.
        for (int i = 0; i < nowPropList.Count; i++) {
            // Appends to the stat name set in initUI rather than replacing it.
            nowPropList[i].text += nowlist[i].ToString();
            if (nextlist != null)nextPropList[i].text = nextlist[i].ToString();
        }
    }
    public override void destroy() {
        for (int i = 0; i < cleanList.Count; i++) {
            cleanList[i].Clean();
        }
        cleanList.Clear();
        // Releases the mountIllusion atlas resource before unloading unused assets.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("mountIllusion", "uiatlas"));
        LoadManager.UnloadUnusedAssets();
        base.destroy();
    }
    public static MountIllusionProperty getInstance() {
        if (instance == null) {
            GameObject obj = new GameObject();
            instance = obj.AddComponent<MountIllusionProperty>();
            obj.name = "MountIllusionProperty";
        }
        return instance;
    }

    internal void showWindow(int level) {
        this.level = level;
        show();
    }
}
