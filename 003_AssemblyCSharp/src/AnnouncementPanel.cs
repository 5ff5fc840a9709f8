/*
 * Shows the announcement popup over the login screen. Start hides the server list entry and builds
 * the frame and a scroll container. The container's onComplete then requests the notice JSON over
 * HTTP, and initUI puts its "content" text into a label. onClose reactivates the hidden entry and
 * destroys the popup.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using AssemblyCSharp;

public class AnnouncementPanel : MonoBehaviour
{
    private ScrollContainer scroll;
    private UILabel lblContent;
    private void Start()
    {
        transform.parent.Find("serverListpanel2/gameObject").gameObject.SetActive(false);
        var widget = UICreate.createUISprite(this.gameObject, "defaultBaseboard7", 0, 0);
        widget.SetDimensions(427, 555);
        widget.depth = -1;
        UICreate.createUISprite(this.gameObject, "defaultBaseboard6", 0, -20).SetDimensions(393, 476);
        UICreate.createUISprite(this.gameObject, "announcement_title", 0, 241, null, Loginregister.atlas).SetDimensions(309, 36);
        UICreate.createUISprite(this.gameObject, "close_up", 213, 234, onClose).SetDimensions(84, 128);

        scroll = UICreate.createScrollContainer(this.gameObject);
        scroll.setSize(393, 460);
        scroll.setLocation(-190f, 205f, 0f);
        scroll.dragable = true;
        scroll.showBar(true);
        scroll.setDepth(5);
        // The notice is requested only once the scroll container reports ready, because initUI
        // fills scroll.content.
        scroll.onComplete = onComplete;
    }
    private void onComplete(GameObject g)
    {
        // The query carries channel, server sign and program version, so the reply can differ per
        // channel and build.
        LoadManager.getInstance().LoadJson("http://" + ServerConfig.center_server + "/hhsy/center/api.php?r=notice&channel=" + ServerConfig.channel + "&server=" + ServerConfig.sign + "&version=" + AssemblyCSharp.Version.PROGRAM_VERSION, initUI);
    }
    private void initUI(LoadParam param)
    {
        var dict = Json.Deserialize(param.text) as Dictionary<string, object>;
        lblContent = UICreate.createNormalLabel(scroll.content.gameObject, "label");
        lblContent.width = 380;
        // ResizeHeight keeps the width at 380 and grows the label downward, which is the height
        // the check below reads.
        lblContent.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblContent.text = dict["content"].ToString();
        // Dragging is enabled only when the printed text is taller than 450, just under the
        // 460-high viewport; shorter notices stay fixed.
        scroll.content.GetComponent<BoxCollider>().enabled = lblContent.printedSize.y > 450f;
        scroll.setBarLocation(new Vector3(383, -229, 0)); // 镜像对称的新坐标
    }
    private void onClose(GameObject g)
    {
        transform.parent.Find("serverListpanel2/gameObject").gameObject.SetActive(true);
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
