/*
 * Reward dialog for activity 100000043 that opens after drama 10012 finishes. The player's current
 * buff, held in the static buff field, is matched against the four ids in BuffId, and its index
 * selects both the material sent back to the server and the award list shown. InitUI stacks three
 * panels above the NPC talk popup: a full-screen clickable backdrop that just closes the dialog,
 * and a layer with a claim button and item icons that SetData fills from the config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class KillPeopleTalk : MonoBehaviour
{
    public static List<object> awardList;
    private List<ToolImage> toolList;
    private Button btnGet;
    /// <summary>
    /// Material ids from the config, read by the same index as BuffId, so the two lists must line
    /// up entry for entry.
    /// </summary>
    private static List<object> needMaterial = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("activity"), "100000043" + ".sceneMaterial") as List<object>;
    private static int[] BuffId = { 505000021, 505000022, 505000023, 505000024 };
    public static int buff;
    public static string material;
    private GameObject boxObj;
    private object dic;

    public static bool HaveBuff()
    {
        for (int i = 0; i < BuffId.Length; i++)
        {
            if (BuffId[i] == buff)
            {
                return true;
            }
        }
        return false;

    }

    private static KillPeopleTalk instance;

    public static KillPeopleTalk Instance
    {
        get
        {
            if (instance == null)
                instance = UICreate.create<KillPeopleTalk>(DataUtils.getMainUIGo, 0, 0, 0);
            return instance;
        }
    }
    private string GetMaterialId()
    {

        for (int i = 0; i < BuffId.Length; i++)
        {
            if (BuffId[i] == buff)
            {
                return needMaterial[i].ToString();
            }
        }
        // Without a matching buff the material id is "0".
        return "0";
    }
    private int GetBuffIndex()
    {
        for (int i = 0; i < BuffId.Length; i++)
        {
            if (BuffId[i] == buff)
            {
                return i;
            }
        }
        // An unmatched buff falls back to index 0, so the first award list is shown while
        // GetMaterialId still returns "0".
        return 0;
    }

    int depth;

    public void StartWindow()
    {
        DramaPopup.play("10012");
        // InitUI runs only from the drama's end callback, so the dialog is built after the
        // cutscene.
        DramaPopup.instance.onPlayEnd = InitUI;
    }
    GameObject myGameObject;
    void InitUI(GameObject go)
    {
        // Depth starts from the NPC talk popup's parent panel when one exists, otherwise from the
        // field's default 0, and each layer goes one higher.
        if (NpcTalkPopup.instance != null)
            depth = NpcTalkPopup.instance.transform.parent.gameObject.GetComponent<UIPanel>().depth;
        gameObject.AddComponent<UIPanel>().depth = depth + 1;

        //背景层
        myGameObject = UICreate.createGameObject(gameObject, 0, 0, 0);
        myGameObject.gameObject.AddComponent<UIPanel>().depth = depth + 2;
        myGameObject.gameObject.AddComponent<BoxCollider>().size = new Vector3(GlobalVar.fullScreenWidth, GlobalVar.fullScreenHeight);

        // Clicking anywhere on the backdrop restores movement, reopens the npcTalk menu and
        // destroys the dialog without claiming.
        UIEventListener.Get(myGameObject.gameObject).onClick = (GameObject btn) =>
        {
            DramaControl.instance.canMove = true;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", -1, 2, null));
            Destroy(gameObject);
        };

        boxObj = UICreate.createGameObject(gameObject, 0, 0, 0);
        boxObj.AddComponent<UIPanel>().depth = depth + 3;

        btnGet = UICreate.createButton(boxObj, "领取奖励", 409, -253, 125, 60, 24);
        btnGet.onClick = (GameObject obj) =>
        {
            Proto.Proto10401402 vo = new Proto.Proto10401402();
            // The selected material id goes in the sort field of Proto10401402, sent with
            // sSendMaterial after the npcTalk menu is reopened.
            vo.sort = System.Convert.ToInt32(GetMaterialId());
            DramaControl.instance.canMove = true;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", -1, 2, null));
            AppFacade.getInstance().SendNotification("sSendMaterial", vo);
            Destroy(gameObject);
        };

        dic = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("activity"), "100000043" + ".sceneNeedAward." + GetBuffIndex().ToString());
        awardList = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("activity"), "100000043" + ".sceneNeedAward." + GetBuffIndex().ToString()) as List<object>;
        toolList = new List<ToolImage>();
        for (int i = 0; i < awardList.Count; i++)
        {
            // Icons are spaced 100 px from x -124, so three awards land at -124, -24 and 76.
            ToolImage itemImage = UICreate.create<ToolImage>(boxObj, -124 + i * 100, -252, 0);
            itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            itemImage.showBind = true;
            itemImage.showItemCount = true;
            itemImage.cellType = Constant.Pack_Cell_Type_12;
            itemImage.setPackImageDepth(5);
            toolList.Add(itemImage);
        }
        // The transparent backdrop sprite is added half a second later through Invoke.
        Invoke("AddSprite", 0.5f);
        SetData();
    }

    /// <summary>
    /// 透明遮罩用于多层次移动
    /// </summary>
    void AddSprite()
    {
        UISprite spr = UICreate.createUISprite(myGameObject, "black_bg", 0, 0, null, null);
        spr.color = new Color(1, 1, 1, 0);
    }
    void SetData()
    {
        for (int i = 0; i < toolList.Count; i++)
        {
            ToolVO vo = new ToolVO();
            // Each award entry is a list read as item id, count and bind flag in positions 0, 1
            // and 2.
            List<object> dic = JsonUtil.getMiniObject(awardList, i.ToString()) as List<object>;
            vo = MoreUtil.getVoById(dic[0].ToString());
            vo.bind = System.Convert.ToInt32(dic[2].ToString());
            vo.counts = System.Convert.ToInt32(dic[1].ToString());

            toolList[i].Value = vo;
        }
    }


    void Destroy()
    {
        instance = null;
    }
}
