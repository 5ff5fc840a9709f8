/*
 * Runs a scripted tutorial dungeon as a queue of DramaExeVO steps: start fills the queue in play
 * order and next takes one step at a time from the front. Each step either finishes at once and
 * calls next again, or hands a completion callback to a helper object or popup. That callback is
 * usually onOver, which puts next on the frame timer. The field data holds the running step, and
 * the callbacks read it. updateWave and updateState drop queued steps up to a marker and resume.
 * The run ends in over, reached when the queue empties or through the skip button's onSkip.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class DramaExeFuben0
{
    /// <summary>
    /// Set in start and cleared in updateState and over, so code reaching the drama through this
    /// handle loses it once either has run.
    /// </summary>
    public static DramaExeFuben0 instance;
    /// <summary>
    /// Reset to null at the start of every step; onSkip disposes whatever it holds.
    /// </summary>
    public static IExeAction currentExe;
    List<DramaExeVO> lstExe;
    GameObject arrowEffect;
    DramaExeVO data;
    /// <summary>
    /// Holds only the checkWalk2 helper so that updateWave can dispose it; other branches of next
    /// declare locals with the same name that shadow this field.
    /// </summary>
    DramaExeCheckWalk exe;
    /// <summary>
    /// Created by the showSkip step; later steps hide or re-show its button, and over destroys it.
    /// </summary>
    DramaExeShowSkip skip;
    /// <summary>
    /// Builds every step before anything runs, then sets the drama globals, places the camera and
    /// the player, and waits for check. For moveToFight steps, cid is a localized name matched
    /// against monster nicknames.
    /// </summary>
    public void start()
    {
        instance = this;
        lstExe = new List<DramaExeVO>();
        DramaExeVO vo = new DramaExeVO();
        vo.exeType = "showSkip";
        lstExe.Add(vo);

        vo = new DramaExeVO();
        vo.exeType = "camera";
        // onOver waits this many frames before the following step; steps left at delay 0 wait 10
        // frames.
        vo.delay = 210;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "20";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(1239, 3687);
        vo.targetPoint = new Vector2(0,83);
        vo.rotation = new Vector3(49,-78,94);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(400, 3575);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "21";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideSkill";
        vo.id = 0;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideSkill";
        vo.id = 0;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(1716, 3419);
        vo.targetPoint = new Vector2(0, 83);
        vo.rotation = new Vector3(49,-78,94);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(745, 4065);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "22";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideSkill";
        vo.id = 1;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideSkill";
        vo.id = 2;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideSkill";
        vo.id = 4;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "23";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "24";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(2590, 2500);
        vo.targetPoint = new Vector2(0, 83);
        vo.rotation = new Vector3(49, -78, 94);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(1791, 4840);
        lstExe.Add(vo);

        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(1716, 3419);
        vo.targetPoint = new Vector2(2, 96);
        vo.rotation = new Vector3(39,84,-105);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(2325, 3945);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "25";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideBattleModel";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "26";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "27";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(3861, 1000);
        vo.targetPoint = new Vector2(-5, 86);
        vo.rotation = new Vector3(-54,76,-84);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(1826, 2407);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "effect";
        vo.cid = "fangXiang";
        vo.point = new Vector3(3861, 1000);
        vo.targetPoint = new Vector2(-12, 102);
        vo.rotation = new Vector3(47,77,-104);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk2";
        vo.point = new Vector3(2835, 1275);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "28";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkBlood";
        vo.cid = LanUtil.getValue(110372);
        // Only this checkBlood step, with step 95, also makes next schedule setSelect; the later
        // one with step 30 does not.
        vo.step = 95;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk";
        vo.point = new Vector3(3195, 645);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "29";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "guideUseTool";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "30";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "moveToFight";
        vo.cid = LanUtil.getValue(110372);
        lstExe.Add(vo);

        vo = new DramaExeVO();
        vo.exeType = "checkBlood";
        vo.cid = LanUtil.getValue(110372);
        vo.step = 30;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "31";
        vo.delay = 10;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "checkWalk";
        vo.point = new Vector3(4070, 705);
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "select";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "32";
        vo.delay = 30;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "pickup";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "33";
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "moveToFight";
        vo.cid = LanUtil.getValue(110439);
        // With next false this step does not advance the queue; the step after it is talk 34,
        // which updateState jumps to.
        vo.next = false;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "34";
        vo.delay = 30;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "35";
        vo.delay = 60;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "talk";
        vo.talk_id = "36";
        vo.delay = 30;
        lstExe.Add(vo);
        vo = new DramaExeVO();
        vo.exeType = "black_screen";
        vo.world = LanUtil.getValue(110440);
        lstExe.Add(vo);
        GlobalVar.isDramaing = true;
        GlobalVar.isMovingCam = true;
        CameraControl.Instance.transform.localPosition = new Vector3(4216, 0, 658);
        GlobalVar.player._currentPoint = new Vector2(4223, 658);
        GlobalVar.hooking = true;
        HookControl.Instance.isPause = true;
        // check runs on this timer until the loading screen is gone, then removes itself and
        // starts the queue.
        FrameTimerManager.getInstance().add(30, 0, check);
        FpsControl.isAutoCheckScene = false;
    }
    void check()
    {
        if (!LoadingScreen.isShow)
        {
            DataUtils.getChatGo.SetActive(false);
            TaskAndTeamPanel.instance.Hide(true);
            FrameTimerManager.getInstance().remove(check);
            FubenTypeVo vo = new FubenTypeVo();
            vo.showFuBenPanelIndex = 0;
            vo.fubenExitState = 0;
            AppFacade.getInstance().SendNotification("HideSettingIcon", false);
            AppFacade.getInstance().SendNotification("fubenButton", vo);
            AppFacade.getInstance().SendNotification("hideNpcHead");
            AppFacade.getInstance().SendNotification("sDramaFubenStep", 1);
            AppFacade.getInstance().SendNotification("hookIconState", 0);
            next();
        }
    }
    /// <summary>
    /// Advances after data.delay frames, or after 10 when delay is 0; for example the camera step
    /// waits 210 frames and talk 31 waits 10. The GameObject argument is ignored, so this method
    /// fits the helpers' onOver callbacks.
    /// </summary>
    void onOver(GameObject g)
    {
        if(data.delay!=0)
            FrameTimerManager.getInstance().add((int)data.delay, 1, next);
        else
            FrameTimerManager.getInstance().add(10, 1, next);
    }
    /// <summary>
    /// Re-pins the player's logical point to the opening position and refreshes scene coordinates;
    /// the camera step schedules it and onSkip removes it.
    /// </summary>
    void updateCamera()
    {
        GlobalVar.player._currentPoint = new Vector2(4223, 658);
        GlobalVar.player.updateSceneXY();
    }
    void Log(List<DramaExeVO> list)
    {
        string s = "";
        for (int i = 0; i < list.Count; i++)
        {
            s += "  " + list[i].exeType;
        }
        Debug.Log(s);
    }
    /// <summary>
    /// Pops the front step into data and dispatches on exeType; an empty queue ends the drama
    /// through over.
    /// </summary>
    void next()
    {
        if (lstExe.Count == 0)
        {
            over();
            return;
        }
        data = lstExe[0];
        lstExe.RemoveAt(0);
        currentExe = null;
        // Re-shows the skip button at each step, undoing the hide done by the guideBattleModel and
        // guideUseTool steps.
        if (skip != null)
            skip.overBtn.gameObject.SetActive(true);
        if (data.exeType == "showSkip")
        {
            skip = new DramaExeShowSkip();
            skip.onOver = onSkip;
            skip.start();
            // showSkip, effect and pickup steps call next directly, so several such steps run
            // within one call.
            next();
        }
        else if (data.exeType == "camera")
        {
            CameraControl.Instance.transform.localPosition = new Vector3(3544, 0, 723);
            GlobalVar.player._currentPoint = new Vector2(4223, 658);
            GlobalVar.player.updateSceneXY();
            FrameTimerManager.getInstance().add(30, 2, updateCamera);
            AppFacade.getInstance().SendNotification("sDramaFubenStep", 4);
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
            // This step calls onOver itself, so the following talk starts after its 210-frame
            // delay.
            onOver(null);
        }
        else if (data.exeType == "action")
        {
            DramaExeAction exe = new DramaExeAction();
            exe.data = data;
            exe.onOver = onOver;
            exe.start();
        }
        else if (data.exeType == "checkWalk2")
        {
            exe = new DramaExeCheckWalk();
            exe.data = data;
            exe.onOver = onOver;
            exe.start();
        }
        else if (data.exeType == "checkWalk")
        {
            DramaExeWalk exe = new DramaExeWalk();
            exe.data = data;
            exe.onOver = onOver;
            exe.start();
            GlobalVar.isDramaing = true;
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
        }
        else if (data.exeType == "talk")
        {
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
            GlobalVar.player.stopMove();
            GlobalVar.isDramaing = true;
            // A destroyed Unity object compares equal to null, so after this the next effect step
            // creates a new arrow.
            if (arrowEffect != null)
            {
                GameObject.Destroy(arrowEffect);
            }
            if (data.talk_id == "20")
            {
                // Talk 20 runs the DramaExeBoss2 sequence first and shows its popup through
                // delayTalk only when that ends.
                DramaExeBoss2 de = new DramaExeBoss2();
                de.start();
                de.onOver = delayTalk;
            }
            else
            {
                if (data.talk_id == "25")
                    AppFacade.getInstance().SendNotification("sDramaFubenStep", 3);
                if (data.talk_id == "31")
                    AppFacade.getInstance().SendNotification("sDramaFubenStep", 5);
                if (data.talk_id == "35")
                {
                    // Talk 35 runs DramaExeBoss1 and advances when it ends, without a popup from
                    // delayTalk.
                    DramaExeBoss1 de = new DramaExeBoss1();
                    de.start();
                    de.onOver = onOver;
                }
                else
                {
                    // Every other talk shows its popup 5 frames later.
                    FrameTimerManager.getInstance().add(5, 1, delayTalk);
                }
            }
        }
        else if (data.exeType == "effect")
        {
            // The arrow is created once under the main UI at targetPoint; later effect steps only
            // move and rotate it. The step's point is not read here.
            if (arrowEffect == null)
            {
                arrowEffect = UICreate.createEffect(DataUtils.getMainUIGo, UrlManager.ModelPath(data.cid, "effects"), data.targetPoint.x, data.targetPoint.y).gameObject;
                arrowEffect.transform.localEulerAngles = data.rotation;
            }
            else
            {
                arrowEffect.transform.localPosition = new Vector2(data.targetPoint.x, data.targetPoint.y);
                arrowEffect.transform.localEulerAngles = data.rotation;
            }
            if (data.cid == "fangXiang" && Joystick.instance != null)
                Joystick.instance.ShowNewbie();
            next();
        }
        else if (data.exeType == "select")
        {
            setSelect2();
            GlobalVar.isDramaing = false;
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
        }
        else if (data.exeType == "black_screen")
        {
            showBlackScreen();
        }
        else if (data.exeType == "guideBattleModel")
        {
            // Hides skip while the battle-mode guide is shown; onFight re-shows it but does not
            // call next, so this step does not advance the queue itself.
            skip.overBtn.gameObject.SetActive(false);
            NewBieUtil.callBack = onFight;
            BattleMode.Instance.ShowNewbie();
        }
        else if (data.exeType == "guideUseTool")
        {
            GlobalVar.isDramaing = false;
            skip.overBtn.gameObject.SetActive(false);
            // useToolEffect is the window's callback; it plays the tool effect and advances
            // through onOver.
            NewBieEquip.getInstance().showWindow(LanUtil.getValue(106000), "201201018", LanUtil.getValue(100218), useToolEffect, false, true, true);
        }
        else if (data.exeType == "guideSkill")
        {
            // Peeks at the following step: while another guideSkill is queued, check2 is the
            // callback, and the last guideSkill in a run gets none. For ids 1, 2 and 4, only 1 and
            // 2 get check2.
            if (lstExe[0].exeType != "guideSkill")
                SkillIconPanel.getInstance().ShowNewbie(data.id, null);
            else
                SkillIconPanel.getInstance().ShowNewbie(data.id, check2);
        }
        else if (data.exeType == "pickup")
        {
            checkPickup();
            next();
        }
        else if (data.exeType == "moveToFight")
        {
            moveToFight();
            // In the queue built by start, no moveToFight step passes both tests, since the one
            // with this cid has next false; such a step leaves the queue waiting.
            if (data.cid == LanUtil.getValue(110439) && data.next)
                next();
        }
        else if (data.exeType == "checkBlood")
        {
            DramaExeCheckBlood exe = new DramaExeCheckBlood();
            exe.data = data;
            exe.onOver = onOver;
            exe.start();
            // Only the step-95 check schedules setSelect on the timer as well.
            if (data.step == 95)
            {
                FrameTimerManager.getInstance().add(30, 5, setSelect);
            }
        }
    }
    /// <summary>
    /// Disposes any checkWalk2 helper, drops queued steps up to a marker for the given wave and
    /// resumes with next. Each loop needs its marker to still be queued. For example, wave 1 with
    /// talk 21 at the front drops that talk and both guideSkill 0 steps, then resumes at the effect
    /// at (1716, 3419).
    /// </summary>
    public void updateWave(int wave)
    {
        if (exe != null)
        {
            exe.dispose();
            exe = null;
        }
        if (wave == 1)
        {
            while (lstExe[0].exeType != "effect")
                lstExe.RemoveAt(0);
            next();
            AppFacade.getInstance().SendNotification("sDramaFubenStep", 2);
        }
        if (wave == 2)
        {
            // Drops leading guideSkill steps and talk 22 together; starting from talk 22, it
            // removes that talk and guideSkills 1, 2 and 4, then resumes at talk 23.
            while (lstExe[0].exeType == "guideSkill" || lstExe[0].talk_id == "22")
                lstExe.RemoveAt(0);
            next();
        }
        if (wave == 3)
        {
            next();
        }
        if (wave == 5)
        {
            while (lstExe[0].talk_id != "32")
                lstExe.RemoveAt(0);
            next();
        }
        // Every wave collects drops 150 frames later; waves 1 to 3 also call changeMpt and remove
        // thing 100+wave-1, which is 102 for wave 3.
        FrameTimerManager.getInstance().add(150, 1, checkPickup);
        if(wave<=3){
            FuBenUtil.getInstance().changeMpt(60100, wave);
            ThingUtil.removeThing(100+wave-1);
        }
    }
    /// <summary>
    /// Selects the first animal whose nickname equals data.cid and sends the player to fight it; if
    /// none matches, nothing happens.
    /// </summary>
    void moveToFight()
    {
        Dictionary<string, ThingPlayer> dics = ThingUtil.things();
        foreach (KeyValuePair<string, ThingPlayer> p in dics)
        {
            AnimalPlayer animal = p.Value as AnimalPlayer;
            if (animal != null && animal.data.nickname == data.cid)
            {
                animal.selected = true;
                FightConfig.selectedId = animal.data.roleId;
                GlobalVar.player.moveToObject(animal, RolePlayer.FIGHT);
                break;
            }
        }
    }
    /// <summary>
    /// Selects the animal named by LanUtil value 110441 while it is alive.
    /// </summary>
    void setSelect2()
    {
        Dictionary<string, ThingPlayer> dics = ThingUtil.things();
        foreach (KeyValuePair<string, ThingPlayer> p in dics)
        {
            AnimalPlayer animal = p.Value as AnimalPlayer;
            if (animal != null && animal.data.nickname == LanUtil.getValue(110441))
            {
                if (!animal.isDead)
                {
                    animal.selected = true;
                    FightConfig.selectedId = animal.data.roleId;
                }
                else
                {
                    FrameTimerManager.getInstance().remove(setSelect2);
                }
            }
        }
    }
    /// <summary>
    /// Jumps the queue to talk 34, then stops the player and shakes the screen. The remaining steps
    /// still run through timers and callbacks after instance is cleared.
    /// </summary>
    public void updateState()
    {
        while (lstExe[0].talk_id != "34")
            lstExe.RemoveAt(0);
        next();
        GlobalVar.player.stopMove();
        ShakeUtil.beginShake(3, 3);
        GlobalVar.isDramaing = true;
        instance = null;
    }
    /// <summary>
    /// Removes the BoxCollider of each UserPlayer not named by value 110439 and selects the animal
    /// that is.
    /// </summary>
    void setSelect()
    {
        Dictionary<string, ThingPlayer> dics = ThingUtil.things();
        foreach (KeyValuePair<string, ThingPlayer> p in dics)
        {
            AnimalPlayer animal = p.Value as AnimalPlayer;
            if(animal is UserPlayer && animal.data.nickname != LanUtil.getValue(110439)){
                if (animal.avatar != null && animal.avatar.GetComponent<BoxCollider>() != null)
                {
                    animal.avatar.GetComponent<BoxCollider>().enabled = false;
                    GameObject.Destroy(animal.avatar.GetComponent<BoxCollider>());
                }
            }
            else if (animal != null && animal.data.nickname == LanUtil.getValue(110439))
            {
                animal.selected = true;
                FightConfig.selectedId = animal.data.roleId;
            }
        }
    }
    void useToolEffect()
    {
        DramaExeZhuFuYouEffect exe = new DramaExeZhuFuYouEffect();
        exe.start();
        exe.onOver = onOver;
    }
    /// <summary>
    /// The black screen is the last queued step, so its onOver leads to next on an empty queue and
    /// then to over.
    /// </summary>
    void showBlackScreen()
    {
        skip.overBtn.gameObject.SetActive(false);
        DramaExeBlackScreen exe = new DramaExeBlackScreen();
        exe.data = data;
        exe.start();
        exe.onOver = onOver;
    }
    /// <summary>
    /// Plays the popup for the current talk and advances when it ends. Talk 23 gets no end
    /// callback; instead checkPickup moves on once talk 24 is at the front.
    /// </summary>
    void delayTalk()
    {
        GlobalVar.isDramaing = false;
        DramaPopup.play(data.talk_id);
        DramaPopup.instance.onPlayEnd = onOver;
        if (data.talk_id == "23")
            DramaPopup.instance.onPlayEnd = null;
    }
    /// <summary>
    /// Waits 30 frames before checkMonster tries to advance.
    /// </summary>
    void check2()
    {
        FrameTimerManager.getInstance().add(30, 1, checkMonster);
    }
    /// <summary>
    /// The battle-mode guide calls this through NewBieUtil.callBack; clearing the callback means it
    /// fires only once.
    /// </summary>
    void onFight()
    {
        NewBieUtil.callBack = null;
        skip.overBtn.gameObject.SetActive(true);
        AppFacade.getInstance().SendNotification("sNewBieFubenFight");
    }
    /// <summary>
    /// Sends a pick-up for every drop item, then finishes them in a second pass outside the loop
    /// over things().
    /// </summary>
    void checkPickup()
    {
        Dictionary<string, ThingPlayer> dics = ThingUtil.things();
        List<DropItemThing> lst = new List<DropItemThing>();
        foreach (KeyValuePair<string, ThingPlayer> p in dics)
        {
            DropItemThing item = p.Value as DropItemThing;
            if (item != null)
            {
                lst.Add(item);
                PlayerConnect.pickUp((item.data as DropItemData).id);
            }
        }
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i] != null)
                lst[i].finish();
        }
        // Talk 24 is at the front only after talk 23, whose popup has no end callback, so this is
        // what advances past talk 23.
        if (lstExe[0].talk_id == "24")
        {
            DramaExePutEquipEffect exe = new DramaExePutEquipEffect();
            exe.start();
            if(NpcTalkPopup.instance!=null)
                NpcTalkPopup.instance.destroy();
            next();
        }
    }

    /// <summary>
    /// Disposes the active helper, empties the queue and removes the timer callbacks the steps may
    /// have left pending, then clears the newbie guides and ends the drama.
    /// </summary>
    public void onSkip(GameObject g)
    {
        if (currentExe != null){
            currentExe.dispose();
        }
        if (NpcTalkPopup.instance != null)
            NpcTalkPopup.instance.destroy();
        lstExe.Clear();
        if (arrowEffect != null)
            GameObject.Destroy(arrowEffect);
        FrameTimerManager.getInstance().remove(updateCamera);
        FrameTimerManager.getInstance().remove(next);
        FrameTimerManager.getInstance().remove(delayTalk);
        FrameTimerManager.getInstance().remove(setSelect);
        FrameTimerManager.getInstance().remove(checkPickup);
        FrameTimerManager.getInstance().remove(checkMonster);
        Joystick.instance.removeNewbie();
        SkillIconPanel.getInstance().NewbieOver();
        AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
        over();
    }
    /// <summary>
    /// Advances only while a guideSkill is still at the front, so a guide already dropped by
    /// updateWave does not cause a second advance.
    /// </summary>
    void checkMonster()
    {
        if (lstExe[0].exeType == "guideSkill")
            next();
    }
    /// <summary>
    /// Restores the globals, panels and chat that start and check changed, destroys the skip button
    /// and sends sFubenExit.
    /// </summary>
    void over()
    {
        instance = null;
        GlobalVar.isDramaing = false;
        GlobalVar.isMovingCam = false;
        GlobalVar.player.isDead = false;
        TaskAndTeamPanel.instance.Hide(false);
        FpsControl.isAutoCheckScene = true;
        DataUtils.getChatGo.SetActive(true);
        WarmTip.GetInstance().Show(TipOption.None, false);
        if (skip.overBtn != null)
            GameObject.Destroy(skip.overBtn.gameObject);
        AppFacade.getInstance().SendNotification("sFubenExit");
        AppFacade.getInstance().SendNotification("HideSettingIcon", true);
    }
}
