/*
 * Vertical tab container: tab buttons are stacked in a tabContent child, and one panel per tab
 * sits in a contents child. Panel types added before Start are queued in list and built by
 * createChildren; types added later are built at once. Each panel component is used through
 * ITabbed for its titles and for init and dispose. Child i of tabContent, child i of contents and
 * list[i] all belong to the same tab. Layout, selection and size changes are only flagged here and
 * are applied in the next Update.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Vertical Tabbed Pane
/// 抽象的竖直虚拟标签容器,右边是选项区域,左边是标签.
/// </summary>
public class VerticalTabbedPane : MonoBehaviour
{
    protected GameObject tabContent;
    protected GameObject content;

    /// <summary>
    /// Refers only to the most recently built tab button; each call to appendTab(Type) overwrites
    /// it.
    /// </summary>
    private GameObject TabbedPaneIconPrab;

    public string styleName = "TabbedPane";

    public UISlicedSprite bg;

    /// <summary>
    /// 标题高度
    /// </summary>
    private int tabHeight = 60;
    /// <summary>
    /// 标题间隔
    /// </summary>
    private int tabOffset = 10;

    private int w, h;

    /// <summary>
    /// Set by setSize and cleared in the next Update through changeSize.
    /// </summary>
    private bool isChange;

    private bool isCreate = false;

    /// <summary>
    /// 面板列表
    /// </summary>
    private List<System.Type> list = new List<System.Type>();

    /// <summary>
    /// 当前选中的序号
    /// </summary>
    private int _selectedIndex = -1;
    /// <summary>
    /// 页签和内容之间距离
    /// </summary>
    protected int tabGap = 10;

    /// <summary>
    /// Raised by each appendTab(Type), so Update restacks all tab buttons once.
    /// </summary>
    private bool isLayout = false;

    /// <summary>
    /// Raised by the selectedIndex setter; Update then calls setSelected, which clears it.
    /// </summary>
    private bool selectedChange = false;

    /// <summary>
    /// 点击次数
    /// </summary>
    private int isAlreadyClickCount = 0;

    private int depth = 1;

    // Use this for initialization
    void Start()
    {
        createChildren();
    }
   
    /// <summary>
    /// Runs from Start, so appendTab(Type) cannot be called before it: the content and tabContent
    /// holders it uses do not exist until then.
    /// </summary>
    protected void createChildren()
    {
        GameObject ob = this.gameObject;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        ob.transform.localScale = new Vector3(1, 1, 1);
        tabContent = new GameObject("tabContent");
        tabContent.layer = ob.layer;
        tabContent.transform.parent = ob.transform;
        tabContent.transform.localPosition = new Vector3(-16, -80, 0);
        tabContent.transform.localScale = new Vector3(1, 1, 1);
        content = new GameObject("contents");
        content.layer = ob.layer;
        content.transform.parent = ob.transform;
        content.transform.localPosition = new Vector3(0, 30, 0);
        content.transform.localScale = new Vector3(1, 1, 1);
        // Set before the queued tabs are built; from here on, appendTab<T> builds new tabs
        // immediately instead of only queuing them.
        isCreate = true;

        for (int i = 0; i < list.Count; i++)
            appendTab(list[i]);
    }

    /// <summary>
    /// 添加一个面板 类型继承Container
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void appendTab<T>() where T : Component
    {
        // The type is always kept in list; tabs added after creation are also built at once
        // through appendTab(Type).
        if (!isCreate)
        {
            list.Add(typeof(T));
        }
        else
        {
            list.Add(typeof(T));
            appendTab(typeof(T));
        }
    }


    /// <summary>
    /// 添加一个面板 类型继承Container，并为其添加标签
    /// </summary>
    /// <param name="type"></param>
    public void appendTab(System.Type type)
    {
        // Builds one panel and its tab button. The component added must implement ITabbed, because
        // its titles are read through that interface.
        GameObject ct = new GameObject();

        //add container to content
        Component component = ct.AddComponent(type);

        ct.name = "content";
        ct.layer = content.layer;
        ct.transform.parent = content.transform;
        component.transform.localScale = Vector3.one;
        ct.transform.localPosition = new Vector3(0, 0, 0);

        /**构建标签，将标签放在容器中；其中标签包括背景图和标题文字；将标签设置成独立的对象为了方便卸载模块和加载模块用**/
        TabbedPaneIconPrab = new GameObject();
        BoxCollider boxCollider = TabbedPaneIconPrab.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(80, 40, 1);
        boxCollider.center = new Vector3(70, -20f, 0);
        TabbedPaneIconPrab.AddComponent<UIEventListener>();
        UIPanel uIPanel = TabbedPaneIconPrab.AddComponent<UIPanel>();
        uIPanel.depth = 2;

        //竖直页签背景颜色默认绿色未选中状态
        UISprite bg = UICreate.createUISprite(TabbedPaneIconPrab, "buttonListNormal", 74, -21, null, MyUISettings.atlas, 0);
        bg.SetDimensions(71f, 45f, 1f);
        bg.name = "bg";
        bg.pivot = UIWidget.Pivot.BottomRight;

        UILabel label = UICreate.createLabel(TabbedPaneIconPrab, "", 70, -25, 72, 30, 20);
        label.name = "tabName";
        label.font = MyUISettings.font;
        label.effectStyle = UILabel.Effect.Outline;
        label.effectColor = new Color(0, 0, 0, 1);
        label.effectDistance = new Vector2(1, 1);
        label.alignment = NGUIText.Alignment.Automatic;
        label.multiLine = false;
        label.overflowMethod = UILabel.Overflow.ShrinkContent;
        label.SetDimensions(72, 30);
        label.depth = 3;
        label.fontSize = 18;
        label.pivot = UIWidget.Pivot.Center;
        label.transform.localPosition = new Vector3(70, -15, 0);


        TabbedPaneIconPrab.transform.parent = tabContent.transform;
        // This starting position is temporary; layoutTitle moves every tab on the next Update.
        TabbedPaneIconPrab.transform.localPosition = new Vector3(0, 300, -1);
        TabbedPaneIconPrab.transform.localScale = Vector3.one;
        VerticalTabIcon vic = TabbedPaneIconPrab.GetComponent<VerticalTabIcon>();
        

        if (vic == null)
        {
            vic = TabbedPaneIconPrab.AddComponent<VerticalTabIcon>();
        }
            
            vic.setData((component as ITabbed).getTitle(), (component as ITabbed).getEnglishTitle());


        UIEventListener.Get(TabbedPaneIconPrab).onClick = onChange;

        isLayout = true;
        // The new depth reaches only this tab's UIPanel, since setDepth touches
        // TabbedPaneIconPrab.
        setDepth(PopupUtil.getNewDepth());
    }

    /// <summary>
    /// 设置标签页的红点状态
    /// </summary>
    /// <param name="index">页签索引</param>
    /// <param name="isSHow">是否显示</param>
    /// <param name="countNum">红点上显示的数值（如果显示的是数值的话）</param>
    public void setTabNoticeSHow(int index, bool isSHow, int countNum)
    {
        // A pane that has not been created yet, or an index out of range, is ignored.
        if (tabContent == null)
        {
            return;
        }

        else if (index >= 0 && index < tabContent.transform.childCount)
        {
            GameObject contents = tabContent.transform.GetChild(index).gameObject;
            VerticalTabIcon tabIcon = contents.GetComponent<VerticalTabIcon>();
            tabIcon.noticeShowOrHide(isSHow, countNum);
        }
    }

    /// <summary>
    /// Returns the panel object for a tab index, or null when the pane is not created yet or the
    /// index is out of range.
    /// </summary>
    public GameObject getPanelByIndex(int index)
    {
        if (content == null)
        {
            return null;
        }
        else if (index >= 0 && index < (content.transform.childCount))
        {
            return content.transform.GetChild(index).gameObject;
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Handles a tab click: the clicked tab's panel is given init and shown. Every other panel is
    /// given dispose and hidden, so dispose runs on each unselected panel at every change.
    /// </summary>
    void onChange(GameObject go)
    {
        VerticalTabIcon vic = go.GetComponent<VerticalTabIcon>();
        vic.changeBg(true);
        for (int i = 0; i < tabContent.transform.childCount; i++)
        {
            GameObject ob = tabContent.transform.GetChild(i).gameObject;
            
            // Relies on panel i being child i of contents and having the type list[i].
            Component component = content.transform.GetChild(i).GetComponent(list[i]);
            if (ob != go)
            {
                VerticalTabIcon vicc = ob.GetComponent<VerticalTabIcon>();
                vicc.changeBg(false);
                (component as ITabbed).dispose();
                content.transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                _selectedIndex = i;
                (component as ITabbed).init();
                content.transform.GetChild(i).gameObject.SetActive(true);
                // For tab 0 the sound waits until the click count exceeds 1; for example, tab 0
                // selected at count 0 or 1 is silent, but at count 2 it plays. Any other tab
                // always plays it.
                if (_selectedIndex == 0 && isAlreadyClickCount > 1 || _selectedIndex >= 1)
                {
                    AudioUtil.biaoqianClickBtnSound();
                }
                isAlreadyClickCount++;
            }
        }
    }



    /// <summary>
    /// 设置选中的面板
    /// </summary>
    /// <param name="index"></param>
    private void setSelected(int index)
    {
        if (index >= 0 && index < tabContent.transform.childCount)
        {
            onChange(tabContent.transform.GetChild(index).gameObject);
        }
        // Cleared even for an out-of-range index, so an invalid selectedIndex is not retried every
        // frame.
        selectedChange = false;
    }

    public int selectedIndex
    {
        get
        {
            return _selectedIndex;
        }
        set
        {
            // Only the index is recorded here; onChange runs in the next Update, so reading
            // selectedIndex right after setting it returns the new value before the panel has
            // switched.
            if (value != _selectedIndex)
            {
                _selectedIndex = value;
                selectedChange = true;
            }
        }
    }

    protected void changeSize()
    {
        isChange = false;
    }

    public void setLocation(int x, int y)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y, 0);
    }

    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        isChange = true;
    }

    public void setDepth(int d)
    {
        depth = d;
        if (TabbedPaneIconPrab != null)
        {
            TabbedPaneIconPrab.GetComponent<UIPanel>().depth = depth;
        }
    }

    /// <summary>
    /// 布置页签位置
    /// </summary>
    private void layoutTitle()
    {
        float tabX = tabOffset;

        //布置页签位置
        for (int i = 0; i < tabContent.transform.childCount; i++)
        {
            GameObject ob = tabContent.transform.GetChild(i).gameObject;


            // Tabs stack downward 80 units apart at x -72; for example, tab 2 sits at y -160.
            ob.transform.localPosition = new Vector3(-72, -i * 80, 0);
        }
        isLayout = false;
    }

    /// <summary>
    /// Applies the pending flags once per frame, in the order size, layout, selection.
    /// </summary>
    void Update()
    {
        if (isChange)
        {
            changeSize();
        }
        if (isLayout)
        {
            layoutTitle();
        }

        if (selectedChange)
        {
            setSelected(_selectedIndex);
        }
    }

}
