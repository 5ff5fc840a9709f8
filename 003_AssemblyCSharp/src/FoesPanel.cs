/*
 * Shows the player's foes as a drag list of FriendItem cells on a background, with a tip label
 * when the list is empty. init builds the UI once, guarded by IsCreated, then requests data with
 * "sFoesInfo" and marks the foes window as current, so cells switch to the foe layout. Because
 * setData stores its data, a reply that arrives before CreateUI is replayed when the UI is built.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;


/// <summary>
/// 仇人列表
/// </summary>
public class FoesPanel : MonoBehaviour, ITabbed
{
    private DragList dragList;
    private UILabel tipLabel;
    /// <summary>
    /// The last list passed to setData. CreateUI replays it when the UI is built later.
    /// </summary>
    private System.Object data;

    // 是否已经创建了面板
    private bool IsCreated = false;

    void Start()
    {
        gameObject.name = "FoesPanel";
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        //增加黑名单滑动列表
        if (dragList == null)
        {
            // Cleared before any cell is created, so foe rows get no flower button.
            FriendItem.showSendFlowerButton = false;

            // 设置仇人列表的样式
            dragList = new DragList(gameObject, new Vector4(400, -148, 886, 396), DragList.Horizontal, "dragList");
            dragList.setCell<FriendItem>(105, 438, 2, 1, 183);
            dragList.setLocation(53, -67, -2);
            dragList.setBarVisible(false);
            dragList.depth = PopupUtil.getNewDepth();
        }
        //背景
        if (bgSprite == null)
        {
            bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard3", 457, -215);
            bgSprite.SetDimensions(900, 400);
            bgSprite.depth = 1;
        }

        // 设置仇人列表的深度
        FriendUtil.friendMenuDepth = PopupUtil.getNewDepth();
        
        if (data != null)
        {
            this.setData(data);

        }
        //标注初始化完毕
        IsCreated = true;
    }

    public void setData(System.Object d)
    {
        data = d;
        // The tip shows first. When the list exists, it stays only for an empty list; for example,
        // three foes hide it.
        setNoDataTip(true); // 打开滑动列表的时候直接显示出不能点击的提示框
        if (dragList != null)
        {
            dragList.setListData(d as List<object>); // 数据初始化
            setNoDataTip((d as List<object>).Count > 0 ? false : true); // 仇人列表中是否存在数据来判断点击效果
        }
    }

    // 设置仇人列表的提示框判断
    public void setNoDataTip(bool isShow)
    {
        // 提示(初始化判断）
        if (tipLabel == null)
        {
            // Created when first needed, so setData can call this before CreateUI has run.
            tipLabel = UICreate.CreateTipLabel(gameObject, LanUtil.getValue(100071), 470, -210);
            tipLabel.fontSize = 30;
            tipLabel.depth = PopupUtil.getNewDepth();
        }
        tipLabel.gameObject.SetActive(isShow);
    }

    public void init()
    {
        //初始化一些UI
        if (!IsCreated)
            CreateUI();
        // 初始化的时候获取与服务器交互的数据
        AppFacade.getInstance().SendNotification("sFoesInfo");
        FriendUtil.currentWinIndex = FriendUtil.TYPE_FOES_WINDOW;
    }


    public void dispose()
    {
        if (tipLabel != null)
        {
            tipLabel = null;
            
        }

        //删除滑动列表
        if (dragList != null)
        {

            dragList.dispose();
            dragList = null;
        }

        if (bgSprite != null)
        {
            bgSprite = null;
        }
        // Reset so the next init builds the UI again.
        IsCreated = false;
    }

    public bool isCreated()
    {
        return true;
    }


    public string getTitle()
    {
		return LanUtil.getValue(100070);
    }

    public string getEnglishTitle()
    {
        return "FoesPanel";
    }

    private UISprite bgSprite;
}
