/*
 * Shows data.world as vertically typed text on a new UI panel at depth 210 under the main UI. When
 * TypeWord finishes, onOver fires immediately and the panel is destroyed 30 ticks later.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeBlackScreen {

    public UIEventListener.VoidDelegate onOver;
    public DramaExeVO data;
    private UIPanel panel;

    public void start() {
        panel = NGUITools.AddChild<UIPanel>(DataUtils.getMainUIGo);
        panel.transform.localPosition = Vector3.zero;
        panel.depth = 210;
        TypeWord tw = UICreate.create<TypeWord>(panel.gameObject);
        tw.setType("vertical");
        DramaVO dvo = new DramaVO();
        dvo.speak = data.world;
        tw.setData(dvo, false);
        tw.onOver = onPlayOver;
    }

    private void onPlayOver(GameObject g) {
        onOver(null);
        FrameTimerManager.getInstance().add(30, 1, dispose);
    }

    private void dispose() {
        GameObject.Destroy(panel.gameObject);
    }
    
}
