/*
 * Shows every skill-book group listed under the pet config's "skillBook.id" in a draggable scroll
 * list. The window builds its frame in OnStart. When the scroll container finishes, addDetail
 * creates one MixSkillPanelItem per group and stacks them vertically. The static instance is set
 * in the constructor and cleared in destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class MixSkillPanel : Window {
	
	private GameObject myContent;
    private ScrollContainer scontainer;
    public static MixSkillPanel instance;
    protected override void OnStart()
    {
        base.OnStart();
        setBGStyle("defaultBaseboard7");
        setSize(w, h);
        myContent = UICreate.createGameObject(gameObject, w / 2, -211, 0);

        InitUI();
    }
    public override void destroy()
    {
        base.destroy();
        instance = null;
    }
    /// <summary>
    /// Initialised at construction, so the values are already set when OnStart calls setSize even
    /// though they are declared after it.
    /// </summary>
    private int w = 544;
    private int h=444;

    public MixSkillPanel()
    {
        instance = this;
    }

    private void InitUI()
    {
        UISprite bg1 = UICreate.createUISprite(myContent, "defaultBaseboard6", 0, -33, null, null, 0);
        bg1.SetDimensions(519, 370);
        bg1.depth = 1;
        UISprite bg2 = UICreate.createUISprite(myContent, "defaultBaseboard6", 0, -33, null, null, 0);
        bg2.SetDimensions(498, 356);
        bg2.depth = 2;
        UISprite bg3 = UICreate.createUISprite(myContent, "titleBg2", 0, 180, null, null, 0);
        bg3.SetDimensions(498, 37);
        bg3.depth=3;
        UILabel label = UICreate.createLabel(myContent, "label", 0, 0, 100, 30);
        label.pivot = UIWidget.Pivot.Center;
        label.depth = 4;
        label.text = "获得技能书";
        label.transform.localPosition = new Vector3(0, 179);
        scontainer = UICreate.createScrollContainer(myContent);
        scontainer.dragable = true;
        scontainer.setLocation(0, 118,0);
        scontainer.setSize(w, h);
        scontainer.onComplete = addDetail;
        scontainer.setDepth(getParentDepth() + 2);
    }

    private void addDetail(GameObject gameobject)
    {
        int index = 0;
        // Clips the scroll content to a region centred at (0, -153) that is the window width wide
        // and 346 high.
        scontainer.content.GetComponent<UIPanel>().baseClipRegion= new Vector4(0, -153, w, 346);

        Dictionary<string, object> json = ConfigManager.getInstance().getMiniJson("pet") as Dictionary<string, object>;
        List<object> idGenre = JsonUtil.getMiniObject(json, "skillBook.id") as List<object>;

        int lineCount=0;
        for (int i = 0; i < idGenre.Count; i++)
        {
            int line = GetLine(idGenre[i] as List<object>);
            GameObject item = UICreate.createGameObject(scontainer.content.gameObject, 0, lineCount, 0);
            // Moves the next group down by its height: 100 per row of five plus 54. A group of 7
            // ids takes 2 rows, so the next group starts 254 lower.
            lineCount -= line*100+54;
            MixSkillPanelItem itemScript = item.AddComponent<MixSkillPanelItem>();
            item.name = "cell_" + index;
            itemScript.SetData(idGenre[i] as List<object>,index);
            index++;
        }
    }
    /// <summary>
    /// Rounds the count up to whole rows of five. For example, 5 gives 1, 7 gives 2 and 0 gives 0.
    /// </summary>
    public int GetLine(List<object> list)
    {
        int all = list.Count;
        int line = all / 5;
        int tempLine = all % 5;
        if (tempLine != 0) line += 1;
        return line;
    }
}
