/*
 * Draws the background of a pack grid cell instead of an item, and handles clicks on cells in the
 * UNUSE state. Setting bgType runs setBg, which sets the visibility, atlas sprite and depth. Both
 * the single-click override and the onClick delegate call onBgClickHandler, which acts on packType
 * and, for warehouse cells, on cellType. packType, money and moneyType are plain stored values
 * that start at -1.
 */
using System;
using System.Collections;

using UnityEngine;
using AssemblyCSharp;

public class PackCellImage : PackImage
{
    /// <summary>
    /// 背景类型
    /// </summary>
    public enum BGType
    {
        UNVISIBLE = 0,
        USE = 1,
        UNUSE = 2,
    }
    public PackCellImage()
    {

    }
    protected override void createChildren()
    {
        // This must be set before base.createChildren, which reads baseDepth for its child depths;
        // the base strength label, for example, gets a depth of 4 + (-2) = 2.
        this.baseDepth = -2;
        this.isBindImageShow = false;
        this.isCountLabelShow = false;
        this.isBgImageShow = false;
        base.createChildren();
        this.setPackImageDepth(0 - 2);
        this.setDepth(0);
        this.onClick = onBgClickHandler;
    }
    public int packType
    {
        get
        {
            return _packType;
        }
        set
        {
            _packType = value;
        }
    }
    public int bgType
    {
        get { return _bgType; }
        set
        {
            // Going straight from UNUSE to USE hides the cell and skips setBg, so the sprite and
            // depth set for UNUSE stay as they were.
            if (_bgType == (int)BGType.UNUSE && value == (int)BGType.USE)
            {
                this.gameObject.SetActive(false);
                _bgType = value;
                return;
            }
            _bgType = value;
            this.setBg();
        }
    }
    public int money
    {
        get
        {
            return _money;
        }
        set
        {
            _money = value;
        }
    }
    public int moneyType
    {
        get
        {
            return _moneyType;
        }
        set
        {
            _moneyType = value;
        }
    }

    //处理单击事件
    protected override void onSingeClickHandle()
    {
        this.onBgClickHandler(null);
    }

    private UIAtlasImage imageBg;
    private int _bgType = -1;
    private int _packType = -1;
    private int _money = -1;
    private int _moneyType = -1;

    private void onBgClickHandler(GameObject go)
    {
        // A bag cell still in the UNUSE state requests that cell's opening info by notification,
        // keyed by this cell's index, and then plays the click sound.
        if (packType == PackCategory.BAG_PACK && bgType.Equals((int)BGType.UNUSE))
        {
            Hashtable hash = new Hashtable();
            hash.Add("packType", 2);
            hash.Add("index", this.index);
            hash.Add("fromClick", true);
            AppFacade.getInstance().SendNotification("sGetPackCellOpenInfo", hash);
            destoryUnuseEffect();
            AudioUtil.playClickBtnSound();
        }
        // A warehouse cell in the UNUSE state acts on cellType: 22 sends the enable notification
        // with the index, 27 shows a localized alert, and any other value does nothing.
        if (packType == PackCategory.WAREHOUSE_PACK&& bgType.Equals((int)BGType.UNUSE))
        {
            if(cellType==22)
            AppFacade.getInstance().SendNotification("sEnableWarehouse", this.index);
            else if(cellType==27)
                OperateAlert.getInstance().show(LanUtil.getValue(110037));
        }
    }

    /// <summary>
    /// Any other value, including the starting -1, falls through without changing anything.
    /// </summary>
    private void setBg()
    {
        switch (_bgType)
        {
            case (int)BGType.UNVISIBLE:
                this.gameObject.SetActive(false);
                break;
            case (int)BGType.UNUSE:
                this.gameObject.SetActive(true);
                this.ShowSingleGrid = false;
                this.Url = UrlManager.ModuleAtlasPath("toolIcon", "unuse_grid", "uiatlas");
                setPackImageDepth(6);
                setDepth(6);
                break;
            // USE also deactivates the object and restores the depths that createChildren set.
            case (int)BGType.USE:
                this.gameObject.SetActive(false);
                this.ShowSingleGrid = false;
                this.Url = UrlManager.ModuleAtlasPath("toolIcon", "single_grid", "uiatlas");
                setPackImageDepth(0 - 2);
                setDepth(0);
                break;
        }
    }
}
