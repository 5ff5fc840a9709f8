/*
 * Disables player movement and registers onTimer on the frame timer; onTimer and onEnd have empty
 * bodies. getMonster returns the first AnimalPlayer in ThingUtil.things() whose cid equals its
 * argument.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

// 怪物特效
public class DramaExeEffect {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;
    private int index=0;

    public void start() {
        FrameTimerManager.getTimer().add(1, 0, onTimer);
        DramaControl.getInstance().canMove=false;
    }

    private void onTimer() {}

    private void onEnd() {}

    private AnimalPlayer getMonster(string cid) {
        Dictionary<string, ThingPlayer> dic=ThingUtil.things();
        foreach (KeyValuePair<string, ThingPlayer> pair in dic) {
            var monster=pair.Value as AnimalPlayer;
            if (monster!=null && monster.data.cid==cid) {
                return monster;
            }
        }
        return null;
    }
}
