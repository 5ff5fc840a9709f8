/*
 * Builds an announcement tab with a title, a scrollable clipped body, a row of reward icons and a
 * claim button. OnStart creates the widgets first and then sends "sGetAnnouncement".
 * SettingWindow.rGetAnnouncement passes the reply to setData, which fills the labels, sizes the
 * drag collider to the printed text, adds one icon per reward item and sets the button from
 * "hasReward". Clicking the button sends "S_GET_ANNOUNCE_REWARD", and setButtonState (called
 * through SettingWindow.rGetReward) then disables it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using Proto;

public class Announcement: BasePanel
{
    private UILabel panelTitle;
    private UIPanel PerPanel;
    private UISprite itemBg;
    private UILabel titleLabel;
    private UILabel contentLabel;
    private Hashtable data;
    private UISprite rightBg;
    private BoxCollider bc;
    /// <summary>
    /// Read once when the class is initialised; key 101181 is also the text setData gives the
    /// button whenever a reward is claimable or unknown.
    /// </summary>
    private static string TXT_REWARD = LanUtil.getValue(101181);
    private Button rewardButton;
    private List<LockImage> rewardList;

    protected override void OnStart()
    {
        rewardList = new List<LockImage>();
        data = new Hashtable();
        transform.localPosition = new Vector3(0, 15, 0);
        InitUI();
        // Sent after InitUI so that the labels and collider setData writes into already exist when
        // the reply arrives.
        AppFacade.getInstance().SendNotification("sGetAnnouncement");
    }

    private void InitUI()
    {
        PerPanel = gameObject.AddComponent<UIPanel>();
        // The content label's own panel is placed at depth + 5 below, so the clipped body draws
        // above this panel.
        PerPanel.depth = depth;
		  
		GameObject items = new GameObject("Items");
		items.transform.parent = PerPanel.transform;
		items.transform.localPosition = new Vector3(0, 0, -0.2f);
		items.transform.localScale = Vector3.one;
		
        // Background and item widgets go under the "Items" child, while the reward button and
        // reward icons are attached directly to the panel's own GameObject.
        rightBg = UICreate.createUISprite(items.gameObject, "defaultBaseboard3", 565, -296);
        rightBg.SetDimensions(800, 470);
        rightBg.depth = 0;
        rightBg.name = "announceBg";
        
        panelTitle = UICreate.createLabel(items, LanUtil.getValue(107142), 565, -80, 100, 30, 20);
        panelTitle.name = "PanelTitle";
        panelTitle.depth = 1;
        itemBg = UICreate.createUISprite(items, "defaultBaseboard6", 565, -270);
        itemBg.SetDimensions(785, 345);
        itemBg.name = "itemBg";
        itemBg.depth = 1;
		
        titleLabel = UICreate.createLabel(items, "", 565, -116, 100, 30, 20);
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.depth = 2;
        titleLabel.name = "TitleLabel";
        contentLabel = UICreate.createLabel(items, "", 210, -146, 100, 30, 20);
        contentLabel.pivot = UIWidget.Pivot.TopLeft;
        contentLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        contentLabel.effectStyle = UILabel.Effect.None;
        contentLabel.SetDimensions(715, 100);
        contentLabel.spacingY = 5;
        contentLabel.depth = 2;
        contentLabel.name = "ContentLabel";
        // A separate panel on the content label soft-clips long text to a 746 x 302 region centred
        // at (361, -144), and is what the drag components below act on.
        UIPanel panel = contentLabel.gameObject.AddComponent<UIPanel>();
        panel.depth = depth + 5;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(361, -144, 746, 302);
        // Gives the draggable panel a surface to receive touches; setData resizes it to the real
        // text height.
        bc = (panel.gameObject.AddComponent("BoxCollider") as BoxCollider);
        bc.size = new Vector2(565, 200);
        bc.center = new Vector2(271, -90);
        contentLabel.gameObject.AddComponent<HreflLabel>();
        UIDraggablePanel dpanel = panel.gameObject.AddComponent<UIDraggablePanel>();
        // A scale of (0, 1, 0) lets the content move only vertically, and disableDragIfFits stops
        // dragging when the text fits inside the clip region.
        dpanel.scale = new Vector3(0, 1, 0);
        dpanel.disableDragIfFits = true;
        panel.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = dpanel;
        rewardButton = UICreate.createButton(gameObject, TXT_REWARD, 880, -485, 125, 60, 24);
        rewardButton.name = "rewardButton";
        rewardButton.onClick = getRewardHandler;
        rewardButton.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.14117648f, 0, 1));
        rewardButton.setDepth(1);
    }

    /// <summary>
    /// Expects a Hashtable with "title", "content" (List&lt;string&gt;), "goods"
    /// (List&lt;ProtoItem&gt;) and "hasReward". Body lines are appended with += to whatever
    /// contentLabel already holds, which is the empty string set in InitUI.
    /// </summary>
    public override void setData(object data)
    {
		List<string> contentList = new List<string> ();
        this.data = data as Hashtable;
		contentList = this.data ["content"] as List<string>;
        titleLabel.text = this.data["title"].ToString();

        if (contentList != null && contentList.Count > 0)
        {
            for (int i = 0; i < contentList.Count; i++)
            {
                contentLabel.text += LanUtil.StringProfile(contentList[i], "\n");
            }
		}
        // Matches the collider to the text, e.g. a printed height of 400 gives centre y -200 and
        // size 715 x 400. The x of 360 is about half the 715 width, measured from the top-left
        // pivot, and z -1 brings it in front.
        bc.center = new Vector3(270f + 90f, -contentLabel.printedSize.y / 2f, -1f);
        bc.size = new Vector3(715f, contentLabel.printedSize.y, 0f);
		// Reward icons sit in one row at y -485, level with the button, 82 units apart from x 250;
		// the third item (i = 2) lands at x 414.
		if(this.data["goods"] != null){
            List<ProtoItem> packList = this.data["goods"] as List<ProtoItem>;
			ToolVO packVo = null;
            int count = packList.Count;
            for (int i = 0; i < count; i++)
            {
                ProtoItem pItem = packList[i];
				// Each ProtoItem is turned into a ToolVO from its id, then given the item's index,
				// amount and bind flag before being shown.
				packVo = MoreUtil.PackVo(pItem.id.ToString());
				packVo.index = pItem.index;
                packVo.counts = pItem.amount;
                packVo.bind = pItem.bind;
				GameObject obj = new GameObject();
				LockImage img = obj.AddComponent<LockImage>();
                obj.name = LanUtil.StringProfile("iconImage",i.ToString(),"_",i.ToString());
				obj.layer = gameObject.layer;
				obj.transform.parent = gameObject.transform;
				img.needBoxCollider = false;
				img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
				img.setLocation(250+(i * 82), -485, 0);
				img.cellType = 12;
				img.Value = packVo;
                img.setPackImageDepth(2);
				rewardList.Add(img);
            }
		}
        // "0" shows text 101182 with the button disabled; "1" shows 101181 and enables it; any
        // other value shows 101181 but leaves it disabled.
        if(this.data["hasReward"].ToString() == "0"){
            rewardButton.setText(LanUtil.getValue(101182));
            rewardButton.enable = false;
        }else if (this.data["hasReward"].ToString() == "1")
        {
            rewardButton.setText(LanUtil.getValue(101181));
            rewardButton.enable = true;
        }else{
            rewardButton.setText(LanUtil.getValue(101181));
            rewardButton.enable = false;
        }
    }

    /// <summary>
    /// Only sends the request; the button is disabled later, when the reward reply reaches
    /// setButtonState.
    /// </summary>
    private void getRewardHandler(GameObject go)
    {
        AppFacade.getInstance().SendNotification("S_GET_ANNOUNCE_REWARD");
    }

    public void setButtonState()
    {
        // Does nothing if InitUI has not created the button yet.
        if (rewardButton != null)
        {
            rewardButton.setText(LanUtil.getValue(101181));
            rewardButton.enable = false;
        }
    }
    /// <summary>
    /// Cleans each reward icon and destroys its LockImage component, then clears and nulls the list
    /// so a second call skips the loop.
    /// </summary>
    public override void dispose()
    {
        if (rewardList != null)
        {
            int len = rewardList.Count;
            LockImage limg;
            for (int i = 0; i < len; i++)
            {
                limg = rewardList[i];
                if (limg != null)
                {
                    limg.Clean();
                    UnityEngine.Object.Destroy(limg);
                    limg = null;
                }
            }
            rewardList.Clear();
            rewardList = null;
        }
        itemBg = null;
        rightBg = null;
        base.dispose();
    }
}
