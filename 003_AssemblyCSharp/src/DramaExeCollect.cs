/*
 * Plays the item pickup sequence. A sword image is placed in the world, and a DramaExeCheckWalk
 * waits for the player to reach it. Arrival runs step1, step2 and step3, chained by 40- and
 * 60-frame timers. These show a vanish effect, attach a pickup effect to the avatar and report the
 * task, then open an overlay with a book effect and DramaPopup script "1". When that popup ends,
 * the overlay and the world effects are destroyed.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

// 收集道具动作
public class DramaExeCollect {
    private UIEffect effect1;
    private UIEffect effect2;
    private UIEffect effect3;

    private SimpleBg bg;

    private GameObject container;

    public void start() {
        // If the thing root already has a child named bg, nothing is created and no walk check
        // starts.
        if(DataUtils.getThingGo.transform.Find("bg")!=null)return;
        bg=UICreate.createSimpleBg(DataUtils.getThingGo, UrlManager.GetImagesPath("newbie/sword.png"), 0, 0, 0, 0);
        bg.transform.Rotate(new Vector3(-40, 180, 180));
        bg.transform.position=new Vector3(2290, -45, 4985);
        var v=new DramaExeVO();
        v.point=new Vector2(2290, 5230);
        // The walk target is read as (x, z) = (2290, 5230), near the image's x and z.
        new DramaExeCheckWalk{data=v,onOver=step1}.start();
    }

    private void onMask(GameObject g) {
    }

    private void step1(GameObject g) {
        HookControl.Instance.Stop();
        GlobalVar.player.stopWalking();
        // isDramaing stays true until dispose.
        GlobalVar.isDramaing=true;
        effect2=UICreate.createEffect(DataUtils.getThingGo, UrlManager.ModelPath("swordVanish", "effects/newbie"), 2200, -100, 5200, null);
        effect2.transform.Rotate(new Vector3(0, 0, 180));
        FrameTimerManager.getInstance().add(40, 1, step2, null, -1);
    }

    private void step2() {
        effect3=UICreate.createEffect(GlobalVar.player.avatar, UrlManager.ModelPath("swordGet", "effects/newbie"), 0, 0, 0, null);
        effect3.transform.localRotation=new Quaternion(0, 0, 0, 0);
        AppFacade.getInstance().SendNotification("dramaTaskFinish", 100100003);
        FrameTimerManager.getInstance().add(60, 1, step3, null, -1);
    }

    private void step3() {
        container=UICreate.createGameObject(DataUtils.getMainUIGo, 0, 0, 0);
        container.AddComponent<UIPanel>().depth=10;
        var bg=UICreate.createUISprite(container, "black_bg", 0, 0, onMask);
        bg.depth=-1;
        bg.SetDimensions((int) (Screen.width/GlobalVar.scaleRatio+200), (int) (Screen.height/GlobalVar.scaleRatio + 200), 1);
        effect1=UICreate.createEffect(container, UrlManager.ModelPath("GUI_tianShu", "effects/newbie"), 0, 0, -200, null);
        effect1.transform.localRotation=new Quaternion(0, 0, 0, 0);
        effect1.SetScale(0.1f, 0.1f, 0.1f);
        // The book effect grows from 0.1 to full scale over one second.
        TweenScale.Begin(effect1.gameObject, 1, Vector3.one);
        DramaPopup.play("1");
        DramaPopup.instance.onPlayEnd=onEnd;
        // Five frames later, every speaker name in the running talk is replaced with localized
        // text 110371.
        FrameTimerManager.getInstance().add(5, 1, changeName, null, -1);
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("welfare", -1, 2));
    }
    
    private void changeName() {
        if(NpcTalkPopup.instance==null)return;
        DramaVO[] talkVoList=NpcTalkPopup.instance.getSpeakList();
        for (int i=0; i < talkVoList.Length; i++) {
            talkVoList[i].npcName=LanUtil.getValue(110371);
        }
    }

    private void onEnd(GameObject g) {
        // effect1 is a child of container, so destroying the container removes it as well; dispose
        // removes the objects placed in the world.
        UnityEngine.Object.Destroy(container);
        dispose();
    }

    private void dispose() {
        GlobalVar.isDramaing=false;
        UnityEngine.Object.Destroy(bg.gameObject);
        UnityEngine.Object.Destroy(effect2.gameObject);
        UnityEngine.Object.Destroy(effect3.gameObject);
    }
}
