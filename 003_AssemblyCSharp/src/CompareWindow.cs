/*
 * Shows a popup that compares equipment. setData stores two items, and 0.1 s later setUI builds a
 * comparison child for the worn item and then activates the window, which initUI had left hidden.
 * A click on the parent object closes the popup, and destroy then sends a menuOpen notification
 * for itemDetail. setBGsize lets a caller fit the background height to the content.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// 装备比较窗口
/// </summary>
public class CompareWindow : Window {
    /// <summary>
    /// Background height. It starts at 100, and setBGsize replaces it with the requested height
    /// plus 10.
    /// </summary>
    private int height = 100;
    private const int width = 350;
    private UIEventListener listener;
    private ToolVO _dressData;
    private ToolVO _clickData;
    //装备类型
    private CompareItem compareTips;
    //坐骑装备
    private MountEquipCompareItem meCompareTips;
    public static CompareWindow instance;

    /// <summary>
    /// Each construction overwrites the static instance, so it points at the most recently created
    /// window.
    /// </summary>
    public CompareWindow()
    {
        instance = this;
    }
    protected override void OnStart()
    {
        this.z = -600;
        this.gameObject.name = "CompareWindow";
        this.btnClose.gameObject.SetActive(false);
        initUI();
        // The parent panel gets a fresh popup depth, and the content panel sits three above the
        // parent depth.
        getParent().GetComponent<UIPanel>().depth = PopupUtil.getNewDepth();
        this.content.name = "CompareWindow";
        UIPanel panel = this.content.AddComponent<UIPanel>();
        panel.depth = getParentDepth() + 3;
        if (this.gameObject.transform.parent!=null)
        {
            // Clicks on the parent object, not on the window itself, close the popup. Without a
            // parent, no close handler is attached.
            listener = UIEventListener.Get(this.gameObject.transform.parent.gameObject);
            listener.onClick = this.onClick;
        }
        updateReaderQ(3420);
    }

    protected void initUI()
    {
        this.gameObject.SetActive(false);
        this.setSize(width, height);
        this.setBGStyle("defaultBaseboard7");
        this.gameObject.name = "CompareWindow";
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void setData(ToolVO dressData, ToolVO clickData)
    {
        // Both items are required. A null in either one leaves the previous data and UI untouched.
        if (dressData == null || clickData == null) return;
        _clickData = clickData;
        _dressData = dressData;
        // setUI is called by name, so renaming it stops the window from ever appearing.
        Invoke("setUI",0.1f);
    }

    private void setUI()
    {
        createDetail();
        this.gameObject.SetActive(true);
    }

    private void createDetail()
    {
        removeDetail();
        // Mount-equipment items get the mount comparison view. Other EquipVO items get the normal
        // view unless their id divided by 1,000,000 (integer division) is 103, e.g. 103000500. In
        // every other case no child is built, but setUI still activates the window.
        if (_dressData.packType == PackCategory.MOUNT_EQUIP_PACK)
        {
            GameObject obj = new GameObject();
            this.meCompareTips = obj.AddComponent<MountEquipCompareItem>();
            obj.transform.parent = this.transform;
            obj.transform.localPosition = new Vector3(0,0,-0.1f);
            this.meCompareTips.name = "CompareItem";
            this.meCompareTips.transform.localScale = new Vector3(1,1,1);
            this.meCompareTips.setDatas(this._dressData, this);
        }
        else if (_dressData is EquipVO && System.Convert.ToInt32(_dressData.id) / 1000000 != 103) 
        {
            GameObject obj = new GameObject();
            this.compareTips = obj.AddComponent<CompareItem>();
            obj.transform.parent = this.transform;
            obj.transform.localPosition = new Vector3(0,0,-0.1f);
            this.compareTips.name = "CompareItem";
            this.compareTips.transform.localScale = new Vector3(1, 1, 1);
            this.compareTips.setDatas(this._dressData, this);
        }
    }

    private void removeDetail()
    {
        if (compareTips != null)
        {
            UnityEngine.GameObject.Destroy(compareTips);
            compareTips = null;
        }
    }

    private void onClick(GameObject go)
    {
        // The handler is cleared first, so a second click cannot start another close.
        listener.onClick = null;
        if(isShow)
        {
            destroy();
        }
    }
    public void setBGsize(int _height)
    {
        // Adds 10 to the requested height (200 becomes 210), then repositions vertically using
        // h/2.
        this.height = _height+10;
        this.setSize(width, height);
        this.setLocation(transform.localPosition.x,h/2,-10);
    }

    public override void destroy()
    {
        base.destroy();
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("itemDetail", -1, 2));
    }
} 
