/*
 * Panel listing nearby players. Start builds the background, title and a horizontal DragList of
 * NearCell, then Invoke calls SetData after 0.2 seconds to load PlayerData's nearList. UpdateData
 * refreshes cells whose player matches a role id, and setVisible toggles the panel and resets the
 * list's clip range.
 */
using UnityEngine;
using System;
using String = System.String;
using Object = UnityEngine.Object;
using AssemblyCSharp;


/// <summary>
/// 附近玩家相关操作
/// </summary>
public class NearUserPanel : MonoBehaviour
{
    private UISprite teambg;
    private UILabel titleLabel;
    private DragList dragList;
    /// <summary>
    /// Shared with NearCell to track the highlighted cell across clicks.
    /// </summary>
    public static NearCell selectCell;

    public static NearUserPanel instance;

    public NearUserPanel()
    {
        instance = this;
    }


    void Start()
    {
        this.gameObject.name = "NearUserPanel";
        teambg = UICreate.createUISprite(this.gameObject, "task_bg", 120, -75);
        teambg.depth = -1;
        teambg.SetDimensions(248, 224);
     
        titleLabel = UICreate.createLabel(this.gameObject, LanUtil.getValue("100001"), 73, 20, 100, 30);
        titleLabel.name = "titleLabel";
        titleLabel.depth = 1;
        dragList = new DragList(this.gameObject, new Vector4(128, -80, 256, 188), DragList.Horizontal, "dragList");
        dragList.setCell<NearCell>(35, 236, 1, 1, 118);
        dragList.setLocation(0, -15, -1);
        dragList.setBarVisible(false);
        dragList.depth = 5;

        Invoke("SetData", 0.2f);
    }

    public void SetData()
    {
        // Calls before Start has built the list are ignored.
        if (dragList == null)
            return;

        dragList.setListData(PlayerData.getInstance().data.friendList.nearList);
        // Dragging is enabled only with five or more players; four leaves the panel disabled.
        dragList.uiDPanel.enabled = PlayerData.getInstance().data.friendList.nearList.Count >= 5;
    }

    public void UpdateData(long roleId)
    {
        if (dragList == null)
            return;

        // Every cell holding the given role id is redrawn with its own data object.
        for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
        {
            FriendVO fd = dragList.getTileList.cellList[i].data as FriendVO;
            if (fd.id == roleId)
            {
                dragList.getTileList.cellList[i].setValue(fd);
            }
        }
    }

    public void setVisible(bool isVisible)
    {
        this.gameObject.SetActive(isVisible);
        if (isVisible && dragList != null)
            dragList.updateClipRange(new Vector4(128, -80, 256, 188));
    }
}
