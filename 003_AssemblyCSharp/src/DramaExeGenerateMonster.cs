/*
 * Spawns one animal from a DramaExeVO as an NPC at the given point and reports done through onOver
 * two ticks later. For cid 806010001 it also waits each tick for the avatar to load, then shows
 * its gun, plays jump and, if a sound is set, plays it.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeGenerateMonster
{
    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private AnimalPlayer thing;

    public void start()
    { 
        AnData ad = new AnData();
        ad.roleId = data.thingId;
        ad.kind = AnKind.NPC;
        ad.cid = data.cid;
        // The nickname comes from the robot config, at the key cid + ".name".
        ad.nickname = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), data.cid + ".name");
        ad.px = (int)data.point.x;
        ad.py = (int)data.point.y;
        ad.dir = data.dir;
        thing = ThingUtil.addAnimal(ad);
        thing.updateInView();

        // onOver fires after 2 ticks whether or not the avatar setup in check has finished.
        FrameTimerManager.getInstance("default").add(2, 1, onEnd);

        if (data.cid == "806010001")
        {
            FrameTimerManager.getInstance("default").add(1, 0, check);
        }
    }

    private void check()
    {
        if ((thing.avatar != null))
        {
            thing.setTitlePoint(4395, 1035); 
            thing.avatar.transform.FindChild("506010001@gun").gameObject.SetActive(true);
            thing.avatar.animation.Play("jump");
            FrameTimerManager.getInstance("default").remove(check);
            if (data.sound != null )
                FrameTimerManager.getInstance("default").add(50, 1, delayPlay);
        }
    }

    private void delayPlay()
    {
        AudioManager.playBeginMusic(data.sound, AudioUtil.LEVEL_WINDOW);
    }

    private  void onEnd()
    {
        onOver(null); 
    }
}
