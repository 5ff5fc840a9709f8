/*
 * Runs a scripted scene in map 60300. A 10-tick poll waits until loading is done, the player
 * exists and no other copy is active. It then queues a talk, a walk check and a second talk, and
 * runs them one at a time through next, with each step calling next when it ends. While active it
 * puts a tip panel where the task panel was and moves that panel offscreen, and check2 undoes this
 * if the player leaves the scene. updateState is driven from outside by wave number, and wave 2
 * starts a poll for dropped items that ends in leaving the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeFuben2
{
    /// <summary>
    /// Set when a run starts; check will not start while it is non-null, and check2 clears it when
    /// the player leaves the scene.
    /// </summary>
    public static DramaExeFuben2 instance;

    private List<DramaExeVO> lstExe;

    private GameObject infoPanel;
    private UILabel lblTips;
    private Vector3 pos;

    private int step = 0;

    public void start()
    {
        FrameTimerManager.getInstance("default").add(10, 0, check);
    }

    /// <summary>
    /// Counts checkExit polls; after twenty polls the wait for drops ends.
    /// </summary>
    private int count = 0;
    DramaExeWalk exe;
    private void check()
    {
        // If task 100100050 is absent the poll is removed, but the scene checks below still run
        // for this call.
        if (TaskControl.getInstance().getTaskVO(100100050) == null)
            FrameTimerManager.getInstance("default").remove(check);
        if (LoadingScreen.isShow || ( MapConfig.currSceneId != "60300" || GlobalVar.player.self == null || instance != null)) return;

        instance = this;
        FrameTimerManager.getInstance("default").remove(check);
        FrameTimerManager.getInstance("default").add(10, 0, check2);


        lstExe = new List<DramaExeVO>();
        DramaExeVO vo;
        vo = new DramaExeVO()
        { 
            exeType = "talk",
            talk_id = "5",
            isShow = true
        };
        lstExe.Add(vo);

        vo = new DramaExeVO()
        {
            exeType = "checkWalk",
            point = new Vector2(2024,1198)
        };
        lstExe.Add(vo);

        vo = new DramaExeVO()
        {
            exeType = "talk",
            talk_id = "6"
        };
        lstExe.Add(vo);

        // Saved so check2 can put the task panel back after it is moved to x -2000 below.
        pos = TaskAndTeamPanel.instance.pos;
        infoPanel = UICreate.createGameObject(DataUtils.getMainUIGo, pos.x, pos.y, 0);
        // Clicking the dark tip box walks the player toward the selected target (see onClick).
        UISprite spr = UICreate.createUISprite(infoPanel, "black_bg", 83, -49, onClick);
        spr.SetDimensions(180, 62);
        spr.alpha = 0.4f;
        spr.depth = 10;
        lblTips = UICreate.createLabel(infoPanel, LanUtil.getValue(110464), 18, -50, 100, 30, 20);
        lblTips.depth = 11;
        UICreate.createUISprite(infoPanel, "task_btn_icon", 39, 0);
        TaskAndTeamPanel.instance.setLocation(-2000, 0, 0);
        AppFacade.getInstance().SendNotification("sDramaFubenStep", 1);
        next(null);
    }

    private void check2()
    {
        if (MapConfig.currSceneId != "60300")
        {
            instance = null;
            if (infoPanel != null) UnityEngine.Object.Destroy(infoPanel);
            GlobalVar.isDramaing = false;
            FrameTimerManager.getInstance("default").remove(check);
            FrameTimerManager.getInstance("default").remove(check2);
            TaskAndTeamPanel.instance.setLocation((int)pos.x, (int)pos.y, 0);
            if (exe != null) exe.dispose();
        }
    }

    /// <summary>
    /// Pops the head of lstExe and passes next as its end callback, so the queue moves on only when
    /// the current step reports it is done. An empty queue calls over. An exeType not matched here
    /// starts nothing, and nothing calls next again.
    /// </summary>
    private void next(GameObject g)
    {
        if (lstExe.Count == 0)
        {
            over();
        }
        else
        {
            DramaExeVO vo = lstExe[0];
            lstExe.RemoveAt(0);

            if (vo.exeType == "action")
            {
                new DramaExeAction() { data = vo, onOver = next }.start();
            }
            else if (vo.exeType == "checkWalk")
            {
                exe = new DramaExeWalk();
                exe.data = vo;
                exe.onOver = next;
                exe.start();
                exe = exe;
                // A walk step marks a drama as running and sends hideAllMainPanel with 2; over
                // later sends it with 1.
                GlobalVar.isDramaing = true;
                AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
            }
            else if (vo.exeType == "talk")
            {
                DramaPopup.play(vo.talk_id);
                DramaPopup.instance.onPlayEnd = next;
            }
        }
    }

    private void over()
    {
        GlobalVar.isDramaing = false;
        if (!GlobalVar.hooking)
            NewBieUtil.ShowGuiding(TopRightPanel.instance.hookIcon, null, 1);
        AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
    }

    /// <summary>
    /// By now the three queued steps are used up, so when talk 7 ends, next finds an empty list and
    /// calls over again.
    /// </summary>
    public void updateState(int wave)
    {
        if (wave == 1)
        {
            step = 1;
            DramaPopup.play("7");
            DramaPopup.instance.onPlayEnd = next;
            lblTips.text = LanUtil.getValue(110465);
            HookControl.Instance.Stop();
            AppFacade.getInstance().SendNotification("sDramaFubenStep", 2);
        }
        if (wave == 2)
        {
            if (MapConfig.currSceneId == "60300") DramaPopup.play("8");
            if (infoPanel != null) UnityEngine.Object.Destroy(infoPanel);
            FrameTimerManager.getInstance("default").add(30, 0, checkExit);
        }
    }

    /// <summary>
    /// Each poll looks for any DropItemThing in the scene. Once none remain, or after 20 polls,
    /// exit is scheduled once, 150 ticks later, and polling stops. If the player has already left
    /// 60300, the poll only clears the drama flag and stops.
    /// </summary>
    private void checkExit()
    {
        count++;

        bool flag = false;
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

        if (MapConfig.currSceneId == "60300")
        {
            if (count >= 20 || !flag)
            {
                FrameTimerManager.getInstance("default").add(150, 1, exit);
                FrameTimerManager.getInstance("default").remove(checkExit);
            }
        }
        else
        {
            GlobalVar.isDramaing = false;
            FrameTimerManager.getInstance("default").remove(checkExit);
        }
    }

    /// <summary>
    /// Picks up every remaining drop and closes an open alert before sending sFubenExit, but only
    /// if the player is still in 60300 when the delay ends.
    /// </summary>
    private void exit()
    {
        if (MapConfig.currSceneId == "60300")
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
        GlobalVar.isDramaing = false;
    }

    /// <summary>
    /// With no selected target (id 0), the player walks to the fixed scene point (1077, 886)
    /// instead.
    /// </summary>
    private void onClick(GameObject g)
    {
        if (FightConfig.selectedId != 0)
            GlobalVar.player.moveToObject(ThingUtil.getThingById(FightConfig.selectedId), RolePlayer.FIGHT);
        else
            GlobalVar.player.moveToObject(new Vector2(1077, 886), RolePlayer.SCENE);
    }
}
