/*
 * Moves one effect instance along a list of 2D waypoints. load caches the first waypoint and
 * requests the effect bundle; loadBodyComplete places the instance at list[0] and hides it. start
 * requires loading to have finished: it shows the instance and, after 300 ticks, runs
 * onUpdatePosition every 2 ticks. The list is consumed as waypoints are reached, and the instance
 * is destroyed after the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeBallMove {
    public DramaExeVO data;
    private GameObject ball;
    private Vector2 nextPoint;
    private Vector3 curPoint;
    public List<Vector2> list;
    List<Vector2> list1 = new List<Vector2>() {
        new Vector2(1972,944),
        new Vector2(1960,864),
        new Vector2(2062,867),
        new Vector2(2082,758),
        new Vector2(2226,869),
        new Vector2(2190,775),
        new Vector2(2278,637),
        new Vector2(2372,741),
    };

    List<Vector2> list2 = new List<Vector2>() {
        new Vector2(3400,1071),
        new Vector2(3261,1141),
        new Vector2(3403,1243),
        new Vector2(3120,1230),
        new Vector2(3224,1339),
        new Vector2(1935,767),
        new Vector2(3414,1436),
        new Vector2(3295,1485),
    };
    public void load() {
        nextPoint = list[0];
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(data.cid, "sceneEffect"), loadBodyComplete, null, null, null);
    }

    public void start() {
        ball.gameObject.SetActive(true);
        FrameTimerManager.getInstance().add(300, 1, check);
    }

    public void loadBodyComplete(LoadParam param) {
        ball = GameObject.Instantiate(param.assetbundle.Load(data.cid)) as GameObject;
        ball.name = "ball";
        ball.transform.localScale = Vector3.one;
        EffectUitl.resetShader(ball.transform);
        ball.transform.localPosition = new Vector3(list[0].x, list[0].y, 200);
        ball.gameObject.SetActive(false) ;
    }

    private void check() {
        FrameTimerManager.getInstance().add(2, 0, onUpdatePosition);
    }

    float _x;
    float _y;
    private void onUpdatePosition() {
        curPoint = ball.transform.localPosition;
        // A waypoint counts as reached when both axes are within data.step. The first arrival is
        // immediate because the instance starts on list[0], which is still in the list, so that
        // first segment has zero steps.
        if (DataUtils.absFloat(curPoint.x - nextPoint.x) <= data.step && DataUtils.absFloat(curPoint.y - nextPoint.y) <= data.step) {
            if (list.Count == 0) {
                GameObject.Destroy(ball);
                FrameTimerManager.getInstance().remove(onUpdatePosition);
                return;
            }
            nextPoint = list[0];
            list.RemoveAt(0);

            // The step count is the larger axis distance divided by step, truncated. From
            // (434,2445) to (1142,2507) with step 80 that gives 8 steps of (88.5, 7.75), which
            // lands exactly on the target.
            int max = (int)(Mathf.Max(DataUtils.absFloat(nextPoint.x - curPoint.x), DataUtils.absFloat(nextPoint.y - curPoint.y)) / data.step);
            if (max < 1) max = -max;
            if (max == 0)
            {
                _x = _y = 0;
            }
            else
            {
                _x = (nextPoint.x - curPoint.x) / max;
                _y = (nextPoint.y - curPoint.y) / max;
            }
        }
        curPoint.x += _x;
        curPoint.y += _y;
        ball.transform.localPosition = curPoint;
    }
}
