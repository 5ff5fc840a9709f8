/*
 * Polls for the monster named by data.cid and calls onOver once its health falls below data.step
 * percent.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

// 查询怪物血量小于多少
public class DramaExeCheckBlood : IExeAction {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;
    private bool flag=false;

    private AnimalPlayer animal;

    public void start() {
        DramaExeFuben0.currentExe=this;
        FrameTimerManager.getInstance().add(2, 0, check, null);
    }

    private void check() {
        if (animal==null) {
            // The first tick only looks the monster up; if none is found the field stays null and
            // the next tick retries.
            animal=getMonster(data.cid);
        } else {
            if (data.step > 0) {
                // This is the float ratio hp/maxHp: 300 of 1000 gives 0.3, which is below 0.4 for
                // step 40, so it ends. A step of 0 or less never ends.
                if (animal.anData.hp*0.1f/animal.anData.maxHp/0.1f < data.step/100f) {
                    FrameTimerManager.getInstance().remove(check);
                    if (onOver != null) onOver(null);
                }
            }
        }
    }

    private AnimalPlayer getMonster(string cid) {
        Dictionary<string, ThingPlayer> dic=ThingUtil.things();
        foreach (KeyValuePair<string, ThingPlayer> pair in dic) {
            var monster=pair.Value as AnimalPlayer;
            // Matches either cid or nickname; the first match in dictionary order wins.
            if (monster!=null && (monster.data.cid==cid || monster.data.nickname==cid)) {
                return monster;
            }
        }
        return null;
    }

    public void dispose() {
        FrameTimerManager.getInstance().remove(check);
    }
}
