/*
 * Plays a weapon scene. The player walks to a point, a dark mask and a scrolling word image
 * appear, and then weapon effects, monster spawns and slash effects run from a queue built in
 * start. Each executor calls onOver, which waits current.delay before calling next, so steps run
 * strictly in order. Slash effects kill monster 50001. After the final effect, all eight ring
 * monsters are killed, and over restores the player and removes the scene objects. A skip button
 * near the top-right corner drops the queue and jumps to the same cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class DramaExeFubenEffect
{
    public Proto80400906 data;

    private UIPanel clip;
    private UISprite mask;
    private Image wordImg;
    private Button overBtn;

    private List<DramaExeVO> lstExe;

    /// <summary>
    /// Ring of eight spawn points: x and y are scene coordinates, and z is the facing that
    /// generateMonster passes as dir.
    /// </summary>
    private List<Vector3> lst = new List<Vector3>()
    {
        new Vector3(622, 894, 135),
        new Vector3(500, 776, 180),
        new Vector3(597, 645, -135),
        new Vector3(784, 610, -90),
        new Vector3(925, 668, -45),
        new Vector3(1042, 776, 0),
        new Vector3(784, 981, 45),
        new Vector3(931, 850, 90)
    };

    /// <summary>
    /// Subtracted from each queued point in next; for example (778, 616) becomes (1513, 1196).
    /// </summary>
    private Vector3 offset = new Vector3(-735, -580);

    /// <summary>
    /// Horizontal clip offset for the word image. Each move call lowers it by 2, taking it from 412
    /// to 0 over 206 calls.
    /// </summary>
    private int _x = 412;

    public void start()
    {

        GameObject go = DataUtils.getUIRootCamera.transform.Find("Anchor").gameObject;
        Vector3 v = MainPanel.topRight.transform.localPosition;
        overBtn = UICreate.createButton(go.transform.parent.gameObject, "", (int)v.x - 100, (int)v.y - 100, 125, 60);
        overBtn.name = "over";
        overBtn.setDepth(5);
        overBtn.onClick = onSkip;
        overBtn.atlas = MyUISettings.atlas2;
        overBtn.styleName = "skipButton";
        overBtn.setSize(72, 72);
         
        lstExe = new List<DramaExeVO>();

        DramaExeVO vo;
        vo = new DramaExeVO()
        {
            exeType = "checkWalk",
            point = new Vector3(778, 777)
        };
        lstExe.Add(vo);
         
        vo = new DramaExeVO()
        {
            exeType = "effectMove",
            point = new Vector2(778, 616),
            targetPoint = new Vector2(778, 616),
            step = 1,
            delay = 1.5f,
            destroyDelay = 3,
            effectCategory = "effects"
        };
        // Gender 1 picks the nan effect; any other value picks nv.
        if (PlayerData.getInstance().data.gender == 1)
            vo.cid = "nan_WP_IN";
        else
            vo.cid = "nv_WP_IN";
        lstExe.Add(vo);

        // No index is passed, so these first three spawns all use thingId 50001, the id that each
        // following slash kills.
        generateMonster(new Vector3(500, 776, 180)); 
        // onOver reads the delay set on this spawn as the wait before the next step, here the
        // slash.
        lstExe[lstExe.Count - 1].delay = 0.3f;
        vo = new DramaExeVO()
        {
            exeType = "effectMove",
            point = new Vector2(820, 333),
            targetPoint = new Vector2(820, 333),
            cid = "nan_nv_cut",
            step = 1,
            delay = 0.3f,
            rotation = new Vector3(0, 0, -45),
            destroyDelay = 3,
            effectCategory = "effects"
        };
        lstExe.Add(vo);

        generateMonster(new Vector3(767, 962, -90));
        lstExe[lstExe.Count - 1].delay = 0.3f;
        vo = new DramaExeVO()
        {
            exeType = "effectMove",
            point = new Vector2(567, 1059),
            targetPoint = new Vector2(567, 1059),
            cid = "nan_nv_cut",
            step = 1,
            delay = 0.3f,
            rotation = new Vector3(0, 0, -45),
            destroyDelay = 3,
            effectCategory = "effects"
        };
        lstExe.Add(vo);

        generateMonster(new Vector3(1042, 776, 0));
        lstExe[lstExe.Count - 1].delay = 0.3f;
        vo = new DramaExeVO()
        {
            exeType = "effectMove",
            point = new Vector2(927, 776),
            targetPoint = new Vector2(927, 776),
            cid = "nan_nv_cut",
            step = 1,
            delay = 0.3f, 
            rotation = new Vector3(0, 0, -45),
            destroyDelay = 3,
            effectCategory = "effects"
        };
        lstExe.Add(vo);

        // Indexes 0 to 7 give ids 50001 to 50008, the ids that dead later kills. Only the last
        // spawn waits 0.5 before the final effect.
        for (int i = 0, max = lst.Count; i < max; i++)
        {
            generateMonster(lst[i], i);
        }
        lstExe[lstExe.Count - 1].delay = 0.5f;
        vo = new DramaExeVO()
        {
            exeType = "effectMove",
            point = new Vector2(777, 658),
            targetPoint = new Vector2(777, 658),
            step = 1,
            rotation = new Vector3(0, 0, -180),
            destroyDelay = 5,
            effectCategory = "effects"
        };
        if (PlayerData.getInstance().data.gender == 1)
            vo.cid = "nan_wuQi_HD";
        else
            vo.cid = "nv_wuQi_HD";
        lstExe.Add(vo);

        next();
    }

    public DramaExeVO current;
    /// <summary>
    /// Returns at once when the queue is null (after a skip) or empty.
    /// </summary>
    private void next()
    {
        if (lstExe == null || lstExe.Count == 0) return;

        DramaExeVO vo = lstExe[0];
        current = vo;
        lstExe.RemoveAt(0);

        // The first effectMove arrives before the mask exists. It is put back on the queue below,
        // and its offset is applied on the second pass, so each point has the offset subtracted
        // only once.
        if (vo.exeType == "effectMove" && mask == null)
        {

        }
        else
        {
            // Zero points are left untouched, so a step without coordinates stays at zero.
            if (vo.point != Vector3.zero)
                vo.point -= offset;
            if (vo.targetPoint != Vector2.zero)
                vo.targetPoint = new Vector2(vo.targetPoint.x - offset.x, vo.targetPoint.y - offset.y);
        }

        if (vo.exeType == "checkWalk")
        {
            exe = new DramaExeWalk();
            exe.data = vo;
            exe.onOver = onOver;
            exe.start();
            // Player control and auto-hooking stay stopped for the whole scene; over sets canMove
            // back.
            DramaControl.getInstance().canMove = false;
            HookControl.Instance.Stop();
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
        }
        else if (vo.exeType == "effectMove")
        {
            // First effect only: builds the half-transparent 2000x2000 mask, starts the word
            // scroll, and re-queues this step so it runs after the scroll.
            if (mask == null)
            {
                mask = UICreate.createUISprite(DataUtils.getThingGo, "black_bg", 0, 0);
                mask.gameObject.AddComponent<UIPanel>();
                mask.transform.localPosition = new Vector3(1500, 1300, 100);
                mask.SetDimensions(2000, 2000);
                mask.alpha = 0.5f;

                showWord();
                lstExe.Insert(0, vo);
            }
            else
            {
                new DramaExeEffectMove() { data = vo, onOver = onOver }.start();
                // The player and pet stay hidden while effects play; over shows them again.
                GlobalVar.player.avatar.SetActive(false);
                if (GlobalVar.player.pet != null)
                    GlobalVar.player.pet.avatar.SetActive(false);
                if (wordImg != null)
                {
                    UnityEngine.Object.Destroy(wordImg.transform.parent.gameObject);
                    wordImg = null;
                }
                if (vo.cid == "nan_nv_cut")
                    deadEffect(50001);
            }
        } 
        else if (vo.exeType == "generateMonster")
        {
            new DramaExeGenerateMonster() { data = vo, onOver = onOver  }.start();
        }
    }

    /// <summary>
    /// Queues a spawn with id 50001 + index and monster cid 502030001. The facing comes from
    /// point.z, and z is dropped from the position.
    /// </summary>
    private void generateMonster(Vector3 point, int index = 0)
    {
        DramaExeVO tmpVO= new DramaExeVO()
        {
            exeType = "generateMonster",
            thingId = 50001 + index,
            cid = "502030001",
            dir = (int)point.z,
            point = new Vector3(point.x, point.y)
        };
        lstExe.Add(tmpVO);
    }

    private void dead()
    {
        for (int i = 0, max = lst.Count; i < max; i++)
        {
            deadEffect(50001 + i);
        }
    }

    /// <summary>
    /// Forces an existing animal into the dead state as a monster and runs its hit handling with
    /// the player as attacker. An id that is not found as an AnimalPlayer is ignored.
    /// </summary>
    private void deadEffect(int id)
    {
        AnimalPlayer thing = ThingUtil.getThingById(id) as AnimalPlayer;
        if (thing == null) return;
        ProtoFightInfo pfi = new ProtoFightInfo();
        pfi.type = 1;
        thing.isDead = true;
        thing.data.kind = AnKind.MONSTER;
        thing.actionState = AnimalPlayer.DEAD;
        AttackVO attackVO = new AttackVO();
        attackVO.attackPlayer = GlobalVar.player;
        thing.attacked(attackVO);
    }

    private void showWord()
    {
        GameObject go = UICreate.createGameObject(DataUtils.getMainUIGo, 150, 0);
        clip = go.AddComponent<UIPanel>();
        clip.clipping = UIDrawCall.Clipping.SoftClip;
        clip.clipOffset = new Vector2(_x, 0);
        clip.baseClipRegion = new Vector4(0, 0, 430, 500);

        wordImg = UICreate.create<Image>(go, 0, 0);
        wordImg.Url = UrlManager.GetImagesPath("fuben/weapon_word.png");
        wordImg.setDepth(50);
         
        // Calls move 206 times, one tick apart, with next handed to the timer as the follow-up
        // that continues the queue after the scroll.
        FrameTimerManager.getInstance("default").add(1, 206, move, next);
    }

    private void move()
    {
        // The decrement happens before the assignment, so the first call sets the offset to 410.
        clip.clipOffset = new Vector2(_x -= 2, 0);
    }

    private void moveOver()
    {
        FrameTimerManager.getInstance("default").add(60, 1, next);
    }

    private DramaExeWalk exe;
    /// <summary>
    /// An empty queue here means the final effect has ended. Its effect object is placed at (777,
    /// 658, 300) minus offset, i.e. (1512, 1238, 300); dead runs after 30 ticks and over after 180.
    /// The delay is multiplied by 30 to give timer ticks, so 0.3 becomes 9. On the final step, next
    /// then returns on the empty queue.
    /// </summary>
    private void onOver(GameObject g)
    {
        if (lstExe != null && lstExe.Count == 0)
        {
            if (GameObject.Find("effect_" + current.cid) != null)
                GameObject.Find("effect_" + current.cid).transform.localPosition = new Vector3(777, 658, 300) - offset;
            FrameTimerManager.getInstance("default").add(180, 1, over);
            FrameTimerManager.getInstance("default").add(30, 1, dead);
        }
        if (current.delay != 0)
            FrameTimerManager.getInstance("default").add((int)(current.delay * 30), 1, next);
        else next();
    }

    /// <summary>
    /// Undoes the scene state. Both gender weapon effects are looked up by name, and whichever one
    /// exists is hidden.
    /// </summary>
    private void over()
    {
        DramaControl.getInstance().canMove = true;
        GlobalVar.player.avatar.SetActive(true);
        if (GlobalVar.player.pet != null)
            GlobalVar.player.pet.avatar.SetActive(true);
        UnityEngine.Object.Destroy(mask);
        if (wordImg != null) UnityEngine.Object.Destroy(wordImg.transform.parent.gameObject);
        if (overBtn != null) UnityEngine.Object.Destroy(overBtn.gameObject);

        GameObject go = GameObject.Find("effect_nan_wuQi_HD");
        if (go != null)
        {
            go.SetActive(false);
        }
        go = GameObject.Find("effect_nv_wuQi_HD");
        if (go != null)
        {
            go.SetActive(false);
        }

        FrameTimerManager.getInstance("default").remove(move);
    }

    /// <summary>
    /// Setting lstExe to null makes any pending next return. The monsters are then killed and
    /// cleanup runs at once.
    /// </summary>
    private void onSkip(GameObject g)
    {
        lstExe = null;
        if (current is IExeAction)
            (current as IExeAction).dispose(); 
        dead();
        over();
    }

    /// <summary>
    /// True only in scene 20301 during chapter 1.
    /// </summary>
    public static bool check()
    {
        if (PlayerData.getInstance().data.sceneId == 20301)
        {
            if (FuBenUtil.chapter == 1)
            {  
                return true;
            }
        }
        return false;
    }
}
