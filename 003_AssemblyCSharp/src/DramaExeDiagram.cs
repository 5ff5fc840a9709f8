/*
 * Freezes player movement and opens a DiagramPanel in a new UI panel at depth 20; when the diagram
 * reports back, onOver is called and the object it passes is destroyed.
 */
using AssemblyCSharp;
using UnityEngine;

//京城地图展示
public class DramaExeDiagram {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    public void start() {
        DramaControl.getInstance().canMove=false;
		UIPanel panel;
        panel=panel=NGUITools.AddChild<UIPanel>(DataUtils.getMainUIGo);
		panel.depth=20;
        var diagram=UICreate.create<DiagramPanel>(panel.gameObject, 0, 0, 0);
        diagram.onOver=onClick;
    }

    private void onClick(GameObject g) {
        onOver(null);
        GameObject.Destroy(g);
    }
}
