/*
 * Runs a scripted opening in map 60400. A 10-tick poll waits for the scene and the player, turns
 * off FpsControl's automatic scene check, queues talk 11 and a blood-check step, and runs them
 * through next. Starting the blood-check step also registers starHook with the newbie guide.
 * starHook points at the hook icon and keeps re-selecting the current target. When the queue
 * empties, a speech bubble appears over the selected target for 60 ticks. fubenOver, called from
 * outside, restores the scene check and starts the drop-item poll and exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeFuben3
{
    public static DramaExeFuben3 instance;

    private List<DramaExeVO> lstExe;

    private GameObject speakObj;

    public void start()
    {
        FrameTimerManager.getInstance("default").add(10, 0, check);
    }

    private int count = 0;
    private void check()
    {
        if (TaskControl.getInstance().getTaskVO(100100053) == null)
            FrameTimerManager.getInstance("default").remove(check);

        // There is no instance guard here; the poll removes itself as soon as these conditions
        // pass.
        if (LoadingScreen.isShow || MapConfig.currSceneId != "60400" || GlobalVar.player.self == null) return;
        FpsControl.isAutoCheckScene = false; 
        FrameTimerManager.getInstance("default").remove(check);

        instance = this;
        lstExe = new List<DramaExeVO>();
        DramaExeVO vo;
        vo = new DramaExeVO()
        {
            exeType = "talk",
            talk_id = "11",
            isShow = true
        };
        lstExe.Add(vo);

        vo = new DramaExeVO()
        {
            exeType = "checkBlood",
            cid = LanUtil.getValue(110466),
            step = 50
        };
        lstExe.Add(vo);
        FrameTimerManager.getInstance("default").add(30, 2, GlobalVar.player.stopMove);

        next(null);
    }

    /// <summary>
    /// While steps remain, pops the head and passes next as its end callback. Once the queue is
    /// empty it builds the bubble on the selected target; if nothing is selected it returns and no
    /// bubble is made.
    /// </summary>
    private void next(GameObject go)
    {
        if (lstExe.Count == 0)
        {
            ThingPlayer thing = ThingUtil.getThingById(FightConfig.selectedId);
            if (thing == null) return;
            speakObj = UICreate.createGameObject(thing.avatar, 50, 0);
            // Rotates the bubble by 90 minus the target's direction, so a direction of 90 gives no
            // turn. The negative scales below mirror the background and the label.
            speakObj.transform.Rotate(new Vector3(0, 90 - thing.direction, 0));
             
            UISprite spr = UICreate.createUISprite(speakObj, "chat_roleFunc_bg", -100, 280);
            spr.transform.localScale = new Vector3(-1, -1, 1);
            spr.SetDimensions(221, 100);

            UILabel lbl = UICreate.createNormalLabel(speakObj, LanUtil.getValue(110467), 0, 290, 250, 50, 20);
            lbl.fontSize = 24;
            lbl.transform.localScale = new Vector3(-1, 1, 1);
             
            FrameTimerManager.getInstance("default").add(60, 1, over);
        }
        else
        {
            DramaExeVO vo = lstExe[0];
            lstExe.RemoveAt(0);

            if (vo.exeType == "checkBlood")
            {
                new DramaExeCheckBlood() { data = vo, onOver = next }.start();
                NewBieUtil.callBack = starHook;
                BattleMode.Instance.ShowNewbie();
            }
            else if (vo.exeType == "talk")
            {
                DramaPopup.play(vo.talk_id);
                DramaPopup.instance.onPlayEnd = next;
            }
        }
    }

    /// <summary>
    /// Clears instance and restores the automatic scene check turned off in check, then starts the
    /// drop poll and stops the target re-selection timer.
    /// </summary>
    public void fubenOver()
    {
        instance = null;
        FpsControl.isAutoCheckScene = true;
        FrameTimerManager.getInstance("default").add(30, 0, checkExit);
        FrameTimerManager.getInstance("default").remove(setSelect);
    }

    /// <summary>
    /// Waits until no DropItemThing remains or 20 polls have passed, then schedules exit once,
    /// after 150 ticks. If the player has left 60400, the poll simply stops.
    /// </summary>
    private void checkExit()
    {
        count ++;

        bool flag=false;
        Dictionary<string, ThingPlayer> dic = ThingUtil.things();
        DropItemThing thing;
        foreach (KeyValuePair<string, ThingPlayer> kv in dic)
        {
            thing = kv.Value as DropItemThing;
            if (thing != null)
            { 
                flag = true;
                break;
            }
        }

        if (MapConfig.currSceneId == "60400")
        {
            if (count >= 20 || !flag)
            {
                FrameTimerManager.getInstance("default").add(150, 1, exit);
                FrameTimerManager.getInstance("default").remove(checkExit);
            }
        }
        else
            FrameTimerManager.getInstance("default").remove(checkExit);
    }

    private void exit()
    { 
        if (MapConfig.currSceneId == "60400")
        {
            Dictionary<string, ThingPlayer> dic = ThingUtil.things();
            DropItemThing thing;
            foreach (KeyValuePair<string, ThingPlayer> kv in dic)
            {
                thing = kv.Value as DropItemThing;
                if (thing != null)
                {
                    thing.pickup();
                }
            }
             
            if (MyAlert.isWinShow) MyAlert.getInstance().destroy();
            AppFacade.getInstance().SendNotification("sFubenExit");
        }
    }

    /// <summary>
    /// Clears the guide callback first so this runs once. Shows the hook guide unless hooking is
    /// already on, then schedules setSelect every 30 ticks with a timer count of 20.
    /// </summary>
    private void starHook()
    {
        NewBieUtil.callBack = null;
        if (!GlobalVar.hooking)
            NewBieUtil.ShowGuiding(TopRightPanel.instance.hookIcon, NewBieUtil.GuideOver, 1);
        AppFacade.getInstance().SendNotification("sDramaFubenStep", 1);
        FrameTimerManager.getInstance("default").add(30, 20, setSelect);
    }

    /// <summary>
    /// Marks the selected thing and sends its data to showNpcHead; an id with no matching thing
    /// does nothing.
    /// </summary>
    private void setSelect()
    {
        ThingPlayer thing = ThingUtil.getThingById(FightConfig.selectedId);
        if (thing != null)
        {
            thing.selected = true;
            AppFacade.getInstance().SendNotification("showNpcHead", thing.data);
        }
    }

    private void over()
    {
        UnityEngine.Object.Destroy(speakObj);
    }
}
