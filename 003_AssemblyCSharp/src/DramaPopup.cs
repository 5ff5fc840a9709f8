/*
 * Holds the dialogue id for the story popup and turns its "newbie" config entry into DramaVO
 * records. play locks movement, stores the id on the singleton and asks for the "npcTalk" module
 * through "menuOpen". getData reads the list stored under dramaID and fills each record's NPC,
 * effect, name, speech, audio and model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using AssemblyCSharp;

/**
 * 剧情对话框
 * */
public class DramaPopup
{
    public UIEventListener.VoidDelegate onPlayEnd;
    public static DramaPopup instance;
    public string dramaID;
    public bool isShowUI = true;
    public bool isShowModel = true;

    public static void play(string id)
    {
        // Movement stays locked until a callback re-enables it, as DramaFubenControl's step
        // handlers do.
        DramaControl.getInstance().canMove = false;
        if(instance == null){
            instance = new DramaPopup();
        }
        instance.dramaID = id;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("npcTalk", 0, 1, null));
    }

    /// <summary>
    /// Clearing the static instance makes the next play create a fresh one.
    /// </summary>
    public static void Destory()
    {
        instance = null;
    }

    public DramaVO[] getData()
    {
        List<object> list = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("newbie"), dramaID) as List<object>;
        bool isTaskId = false;
        // An id with no matching list yields null, not an empty array.
        if (list == null){
            return null;
        }

        DramaVO[] arr = new DramaVO[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            arr[i] = new DramaVO();
            arr[i].npcId = JsonUtil.getString(list, i + ".npcId");
            arr[i].effectSrc = JsonUtil.getString(list, i + ".effectSrc");
            arr[i].npcName = JsonUtil.getString(list,i + ".npcName");
            // With no name in the entry, the name comes from the "robot" config by npcId.
            if (arr[i].npcName == null) arr[i].npcName = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), arr[i].npcId + ".name");

            arr[i].speak = JsonUtil.getString(list, i + ".speak.0");
            if (isTaskId && arr[i].npcId == "0")
            {
                arr[i].npcId = TaskCell.Instance.value.completeNPC.ToString();
            }

            List<object> audio = JsonUtil.getMiniObject(list, i + ".audio") as List<object>;
            List<object> modelSrc = JsonUtil.getMiniObject(list, i + ".modelSrc") as List<object>;
            
            if (audio != null) {
                // Two audio entries are chosen by gender: gender 1 reads index 0, gender 2 reads
                // index 1; any other count uses the first entry.
                if (audio.Count == 2)
                    arr[i].audio = audio[PlayerData.getInstance().data.gender - 1].ToString();
                else
                    arr[i].audio = audio[0].ToString();
            }
            if (modelSrc != null)
            {
                // Model source is always indexed by gender minus one, so gender 2 reads index 1
                // without a count check.
                arr[i].src = modelSrc[PlayerData.getInstance().data.gender - 1].ToString();
            }
        }
        return arr;
    }
}
