using AssemblyCSharp;
using UnityEngine;

// 停止粒子
public class DramaExeCloud {
    public UIEventListener.VoidDelegate onOver;

    public DramaExeVO data;

    private GameObject cloud;

    /// <summary>
    /// Stops emission first and destroys the object 5 seconds later so existing particles can fade
    /// out.
    /// </summary>
    public void start() {
        FrameTimerManager.getTimer().add((int) data.delay, 1, stop);
        FrameTimerManager.getTimer().add((int) (data.delay + 5), 1, destroy);
    }

    private void stop() {
        // Looked up by name only when the timer fires, so the object need not exist at start.
        cloud=GameObject.Find("100");
        cloud.transform.GetChild(0).particleSystem.emissionRate=0;
    }

    private void destroy() {
        GameObject.Destroy(cloud);
    }
}
