/*
 * Builds the login screen. Start first sets the shared GlobalVar.scaleRatio, which other UI such
 * as Joystick reads. It then lays out a full-screen background, server board, login button and two
 * labels, and Update pumps the default frame timer.
 */
using MiniJSON;
using UnityEngine;
using AssemblyCSharp;

public class LoginPanel : MonoBehaviour
{
    private UILabel lblServerName;
    private void Start()
    {
        // Wide screens fit height to 640, narrower ones width to 960. Example 1920x1080: ratio
        // 1.78, so 1080 / 640 = 1.6875 and the background is 1137x640 units.
        if ((double)Screen.width / Screen.height >= 1.5)
            GlobalVar.scaleRatio = Screen.height / 640f;
        else
            GlobalVar.scaleRatio = Screen.width / 960f;
        SimpleBg bg = UICreate.createSimpleBg(this.gameObject, "", 0, 0, (int)(Screen.width / GlobalVar.scaleRatio), (int)(Screen.height / GlobalVar.scaleRatio), 0);
        bg.Url = UrlManager.GetImagesPath("loading/login_bg.jpg");
        bg.depth = -1;
        UISprite serverBoard = UICreate.createUISprite(this.gameObject, "serverName_bg", 0, -54, onClick, Loginregister.atlas);
        serverBoard.SetDimensions(508, 55);
        // The collider is 400x50, smaller than the 508x55 sprite, so presses near its edges miss.
        serverBoard.GetComponent<BoxCollider>().size = new Vector3(400, 50, 0);
        UISprite loginBtn = UICreate.createUISprite(this.gameObject, "loginBtn", 0f, -155f, null, Loginregister.atlas);
        UILabel serverNameTitle = UICreate.createNormalLabel(this.gameObject, Lang.getValue("107483"), 100 + 1, -40, 100, 30, 20, 1);
        serverNameTitle.transform.localScale = Vector3.one * 1.2f;
        lblServerName = UICreate.createNormalLabel(this.gameObject, "", -160 - 6, -40, 200, 30, 20, 1);
        lblServerName.transform.localScale = Vector3.one * 1.2f;
    }

    private void onClick(GameObject g)
    {

    }

    private void Update()
    {
        FrameTimerManager.frameHandle();
    }
}
