/*
 * Launches a series of DramaExeBallMove instances that fly from fixed start points to a shared
 * target point. load must run first so each instance has time to load its effect. start turns off
 * DramaControl.canMove and begins a 30-tick repeating timer that starts one ball per firing. When
 * all balls are started, the timer removes itself, and a one-shot timer restores canMove and calls
 * onOver while the balls may still be moving.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeBallMove2 {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private GameObject ball;
    private List<DramaExeBallMove> ballList;
    private Vector2 targetPoint = new Vector2(1142, 2507);
    private List<Vector2> list = new List<Vector2>() {
        new Vector2(434,2445),
        new Vector2(1064,2746),
        new Vector2(463,2504),
        new Vector2(1247,2145),
        new Vector2(851,2477),
        new Vector2(1517,2295),
        new Vector2(1063,2655),
        new Vector2(526,2562),
        new Vector2(1304,2058),
        new Vector2(1007,2565),
        new Vector2(1426,2027),
        new Vector2(702,2561),
        new Vector2(1515,2087),
        new Vector2(943,2504),
        new Vector2(1543,2176),
        new Vector2(586,2593),
    };

    public void load() {
        ballList = new List<DramaExeBallMove>();
        for (int i = 0; i < list.Count; i++) {
            // Each ball gets a two-entry path (its start point, then targetPoint), step 80 and the
            // redPoint effect; the ball consumes this list as it moves.
            DramaExeBallMove bm = new DramaExeBallMove() { data = new DramaExeVO() { cid="redPoint",step=80},
                list = new List<Vector2>() { list[i], targetPoint }
            };
            bm.load();
            ballList.Add(bm);
            i++;
        }
    }

    int index = 0;
    public void start() {
        DramaControl.instance.canMove = false;
        FrameTimerManager.getInstance().add(30, 0, onUpdatePosition);
    }

    private void onEnd() {
        DramaControl.instance.canMove = true;
        onOver(null);
    }

    private void onUpdatePosition() {
        if (index < ballList.Count) {
            ballList[index].start();
            index++;
        } else {
            FrameTimerManager.getInstance().remove(onUpdatePosition);
            FrameTimerManager.getTimer().add(1, 1, onEnd);
        }
    }
}
