/*
 * Runs a scripted dungeon story as a lazily created singleton. step1, step2 and step4 open a
 * dialogue popup and hook its end callback; the step1, step2 and step4 callbacks report progress
 * through "sDramaFubenStep", and the step1 and step2 callbacks also hide menu icons and restore
 * movement. The step2 callback records the current scene id and registers check and step3 with
 * FrameTimerManager. check calls over once the player is in another scene and no loading screen
 * shows. over sets isPlay, after which start sends nothing.
 */
using UnityEngine;
using System;
using String = System.String;
using Object = UnityEngine.Object;
using AssemblyCSharp;

public class DramaFubenControl
{
    public static DramaFubenControl instance;
    private bool isPlay = false;
    private int sceneId;

    public void start()
    {
        // isPlay is only set by over, so the start notification goes out just while the sequence
        // has not finished.
        if (!isPlay)
        {
            AppFacade.getInstance().SendNotification("sDramaFubenStart", 60200);
        }
    }

    //地宫剧情
    public void step1()
    {
        DramaPopup.play("10000");
        // The callback is assigned after play because play creates DramaPopup.instance when it is
        // null.
        DramaPopup.instance.onPlayEnd = onStep1;
    }

    public void onStep1(GameObject g)
    {
        hideIcon();
        DramaControl.instance.canMove = true;
        AppFacade.getInstance().SendNotification("sDramaFubenStep", 1);
    }

    public void step2()
    {
        DramaPopup.play("10001");
        DramaPopup.instance.onPlayEnd = onStep2;
    }
    public void onStep2(GameObject g)
    {
        hideIcon();
        DramaControl.instance.canMove = true;
        AudioManager.play("skillReinforcedSound");
        // Saved so check can tell when the player has left this scene.
        sceneId = PlayerData.getInstance().data.sceneId;
        FrameTimerManager.getInstance().add(5, 0, check);
        FrameTimerManager.getInstance().add(315, 1, step3);
    }

    public void step3()
    {
        DramaExeVO dramaVO = new DramaExeVO();
        dramaVO.step = 4;
        DramaExeMask mask = new DramaExeMask();
        mask.data = dramaVO;
        mask.start();
        // Reactivates the parent object of the player's avatar.
        GlobalVar.player.avatar.transform.parent.gameObject.SetActive(true);
        AppFacade.getInstance().SendNotification("sDramaFubenStep", 3);
    }

    public void step4()
    {
        DramaPopup.play("10002");
        DramaPopup.instance.onPlayEnd = onStep4;
    }

    public void onStep4(GameObject g)
    {
        AppFacade.getInstance().SendNotification("sDramaFubenStep", 5);
    }

    private void check()
    {
        if (sceneId != PlayerData.getInstance().data.sceneId)
        {
            // While a loading screen is shown, check keeps waiting even though the scene id has
            // changed.
            if (!LoadingScreen.isShow)
            {
                // check unregisters itself before calling over, so over is reached only once from
                // here.
                FrameTimerManager.getInstance().remove(check);
                over();
            }
        }
    }

    public void over()
    {
        isPlay = true;
        DramaControl.instance.canMove = true;
        if (NewBieSkill.isShowWin)
        {
            NewBieSkill.getInstance().destroy();
        }
        SettingUtil.showAnnounceIcon(true);
    }

    private void hideIcon()
    {
        FubenTypeVo fVo = new FubenTypeVo();
        // Sent with "fubenButton" as exit state 0.
        fVo.fubenExitState = 0;
        AppFacade.getInstance().SendNotification("hideTopMenu", false);
        AppFacade.getInstance().SendNotification("fubenButton", fVo);
        SettingUtil.showAnnounceIcon(false);
    }


    public static DramaFubenControl getInstance()
    {
        if (instance == null)
            instance = new DramaFubenControl();
        return instance;
    }
}
