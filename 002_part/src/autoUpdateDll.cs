// Scene-side launcher of the "AutoUpdate" scene: makes the scene's blank objects and adds UpdateResourceToSD, UpdateApk and AutoUpdate, which read its fields.
using UnityEngine;

public class autoUpdateDll : MonoBehaviour
{
    public UISlider progressBar;
    public UILabel proLabel;
    public UILabel currentLoadingLabel;

    void Awake()
    {
        // LoadingScreen hangs itself under "Anchor" ("AutoUpdate/Camera/Anchor" when the scene changes).
        GameObject cam = SceneDll.child(gameObject, "Camera");
        cam.AddComponent<Camera>();
        GameObject anchor = SceneDll.child(cam, "Anchor");
        progressBar = SceneDll.child<UISlider>(anchor, "progressBar");
        proLabel = SceneDll.child<UILabel>(anchor, "proLabel");
        currentLoadingLabel = SceneDll.child<UILabel>(anchor, "currentLoadingLabel");

        // UpdateResourceToSD -> UpdateApk.ResourceVersionCompare -> AutoUpdate.ResourceVersionCompare -> GameLogin
        gameObject.AddComponent<UpdateResourceToSD>();
        gameObject.AddComponent<UpdateApk>();
        gameObject.AddComponent<AutoUpdate>();
    }
}
