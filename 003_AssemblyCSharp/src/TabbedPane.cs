/*
 * Builds a tab strip with one content panel per tab. On Start it creates a button row
 * (tabContent), a panel container (content) and a background, then builds every component type
 * queued in list. Each tab is a new GameObject under content that carries a component of the
 * queued type, used through ITabbed, plus a TabButton under tabContent, so list[i], content child
 * i and tabContent child i must stay in the same order. Setters only record values and raise
 * flags. Update then resizes the background, lays out the buttons and runs the selection change,
 * which shows and inits the chosen panel and hides, and optionally disposes, the others.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// 标签面板
/// </summary>
public class TabbedPane : MonoBehaviour
{    
    protected GameObject tabContent;
    protected GameObject content;
    protected UISlicedSprite bg;
    bool isCreate = false;
    public string styleName = "TabbedPane";
    public int tabWidth = 114;
    /// <summary>
    /// Height of the selected tab; it also sets the vertical offsets in createChildren, e.g.
    /// content sits at -53 + 17 = -36 and the background at -53 + 13 = -40.
    /// </summary>
    private int tabHeight = 53;
	public int tabNormalWidth = 114;
	public int tabNormalHeight = 44;
	public int tabOffset = 60;
    private bool bgVisible = false;
    /// <summary>
    /// Counts completed selections, including the automatic one after Start; onChange reads it to
    /// keep the first two selections of tab 0 silent.
    /// </summary>
    private int isAlreadyClickCount = 0;

    /// <summary>
    /// Depth base: the background uses it and tab buttons use it + 2. setDepth only stores it, so
    /// it must be called before Start to reach the background and before a tab is built to reach
    /// that tab's button.
    /// </summary>
    private int _depth = -1;

    public bool needDispose = true;

    public int tabGap = 20;

    public List<TabButton> titleList;

    /// <summary>
    /// Tab component types in insertion order; an index here is the tab index used by the selection
    /// and lookup methods.
    /// </summary>
    public List<Type> list = new List<Type>();

    private int _selectedIndex=-1; //默认为第一个 tab

    private int w = 0;
    private int h = 0;
    /// <summary>
    /// Set by setSize and cleared by changeSize on the next Update.
    /// </summary>
    private bool isChange = false;

    void Start()
    {
        titleList = new List<TabButton>();
        createChildren();
    }

    protected void createChildren()
    {
        GameObject pane = gameObject;
        gameObject.transform.localScale = new Vector3(1, 1, 1);

        pane.transform.localScale = new Vector3(1, 1, 1);
        tabContent = new GameObject("tabContent");
        tabContent.layer = pane.layer;
        tabContent.transform.parent = pane.transform;
        tabContent.transform.localPosition = new Vector3(0, 0, 0);
        tabContent.transform.localScale = new Vector3(1, 1, 1);

        content = new GameObject("contents");
        content.layer = pane.layer;
        content.transform.parent = pane.transform;
        content.transform.localPosition = new Vector3(0, -tabHeight + 17, 0);
        content.transform.localScale = new Vector3(1, 1, 1);

        bg = NGUITools.AddWidget<UISlicedSprite>(pane);
        bg.depth = _depth;
        bg.pivot = UIWidget.Pivot.TopLeft;
        bg.name = "Background";
        bg.atlas = MyUISettings.atlas;
        bg.spriteName = Style.getValue(styleName, "contentRoundImage");
        bg.transform.localScale = Vector3.one;
        bg.transform.localPosition = new Vector3(-8, -tabHeight + 13, 0);
        // Applies a setBgVisible call made before Start.
        bg.enabled = bgVisible;

        isCreate = true;
        // Types queued by appendTab<T> before creation are built here, in order.
        for (int i = 0; i < list.Count; i++)
        {
            appendTab(list[i]);
        }

        // A selectedIndex set before Start is kept; otherwise the first tab is chosen. Either way
        // the setter's flag makes Update call onChange for it.
        if (selectedIndex == -1) selectedIndex = 0;
    }
    public void appendTab<T>() where T : Component
    {
        // Before Start the type is only queued and createChildren builds it later; after Start it
        // is queued and built at once, so list stays aligned with the children.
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
    public int GetTabIndexByName(string tabName)
    {
        // Compares Type.Name, the short class name, and returns the first match or -1.
        if (list!=null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Name == tabName)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    public void setBgVisible(bool v)
    {
        bgVisible = v;
        if (bg != null)
        {
            bg.enabled = v;
        }
    }

    /// <summary>
    /// Adds one panel and its button. The type must implement ITabbed: getEnglishTitle names the
    /// panel object and getTitle labels the button. It does not touch list, so each call needs a
    /// list entry at the same index, as appendTab&lt;T&gt; and createChildren provide.
    /// </summary>
    public void appendTab(Type type)
    {
        GameObject content = new GameObject();
        Component panel = content.AddComponent(type);
        content.name = (panel as ITabbed).getEnglishTitle();
        content.layer = this.content.layer;
        content.transform.parent = this.content.transform;
        content.transform.localPosition = new Vector3(0, 0, 0);
        content.transform.localScale = Vector3.one;

        // Created at 104x50 and resized at once to the selected size; onChange later shrinks
        // unselected buttons to the normal size.
        TabButton tabButton = UICreate.createTabButton(tabContent, "button", 0, 0,104 ,50);
        tabButton.setSize(tabWidth, tabHeight);
        tabButton.onClick = onChange;
        tabButton.isClickSound = false;
        tabButton.setDepth(_depth + 2);
        tabButton.setText((panel as ITabbed).getTitle());
        titleList.Add(tabButton);
        // The buttons are laid out on the next Update.
        isLayout = true;
    }

    private void onChange(GameObject go)
    {
        // Uses the same i for the button, the panel object and list, so the three must stay in the
        // same order.
        for (int i = 0; i < tabContent.transform.childCount; i++)
        {
            Transform tb = tabContent.transform.GetChild(i);
            Component panel = content.transform.GetChild(i).GetComponent(list[i]);
            TabButton tab = tb.GetComponent<TabButton>();
            if (tab.gameObject!=go)
            {

                tab.Selected = false;
				tab.setSize(tabNormalWidth, tabNormalHeight);
                content.transform.GetChild(i).gameObject.SetActive(false);
                // With needDispose set, dispose runs on every unselected panel on each change, not
                // only on the panel that was just left.
                if (needDispose)
                {
                    (panel as ITabbed).dispose();
                }
            }
            else
            {
                // Written to the field, not the property, so no new selectedChange is raised.
                _selectedIndex = i;
                
                tab.Selected = true;
                tab.setSize(tabWidth, tabHeight);
                content.transform.GetChild(i).gameObject.SetActive(true);

                (panel as ITabbed).init();

                //启动三次后音效
                if ((_selectedIndex == 0 && isAlreadyClickCount>1)||_selectedIndex>=1)
                {
                    // Trace: the automatic selection of tab 0 after Start sees count 0 and the
                    // next selection of tab 0 sees 1, both silent; from count 2 tab 0 plays the
                    // sound, and any tab with index 1 or more always does.
                    AudioUtil.biaoqianClickBtnSound();
                }
                isAlreadyClickCount++;
            }
        }
        // Lays the buttons out again so the selected one gets its raised position.
        isLayout = true;
    }

    public void setDepth(int d)
    {
        _depth = d;
    }

    private bool selectedChange = false;
    
    /// <summary>
    /// 选择哪个项
    /// </summary>
    /// <param name="index"></param>
    private void setSelected(int index)
    {
        // Out-of-range indexes, such as -1 from an unknown tab name, are ignored and the panels
        // stay as they were.
        if (index >= 0 && index < tabContent.transform.childCount)
        {
            onChange(tabContent.transform.GetChild(index).gameObject);
        }
    }

    /// <summary>
    /// 返回选中的tab
    /// </summary>
    public int selectedIndex
    {
        set { 
            // Reselecting the current index raises no flag; the switch itself happens later in
            // Update through setSelected.
            if(value!=_selectedIndex)
            {
                _selectedIndex = value;
                selectedChange = true;
            }
        }
        get
        {
            return _selectedIndex;
        }
    }

    public string selectedTabName
    {
        get
        {
            if (list == null || selectedIndex < 0 || selectedIndex >= list.Count) return null;
            else
                return list[selectedIndex].Name;
        }
        set
        {
            // An unknown name gives -1, which the Update step then ignores.
            selectedIndex = GetTabIndexByName(value);
        }
    }

    /// <summary>
    /// 得到某个面板
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GameObject getPanelByIndex(int index)
    {
        if (content == null) {
            return null;
        }
        // Child order matches list order because panels are added under content in the same order.
        if (index >= 0 && index < content.transform.childCount) {
            return content.transform.GetChild(index).gameObject;
        }
        return null;
    }
    public GameObject getPanelByName(string tabName)
    {
        return getPanelByIndex(GetTabIndexByName(tabName));
    }

    /// <summary>
    /// 改变背景大小
    /// </summary>
    protected void changeSize()
    {
  
        // Runs only from Update, after Start has created bg, so a size set earlier is applied on
        // the first frame.
        bg.SetDimensions(w, h);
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
        this.isChange = true;
    }

    private bool isLayout = false;

	/// <summary>
	/// Places button i at x = (tabGap + tabWidth) * i + tabOffset; with the defaults 20, 114 and
	/// 60, tabs sit at x 60, 194, 328. Integer -53 / 2 is -26, so unselected buttons get y -18 and
	/// the selected one y -17.
	/// </summary>
	private void layoutTitle() 
	{
        //选择的第一个Tab 的偏移量
	    float selectedTitleX =tabOffset;

 	    for (var i = 0; i < tabContent.transform.childCount; i ++) 
        {
            
		    var tf = tabContent.transform.GetChild(i);
		    var tab = tf.GetComponent<TabButton>();
            
            if (selectedIndex != i)
            {
                tab.setLocation((tabGap + tabWidth) * i+ tabOffset, -tabHeight / 2+8, 0, -9);
            }
            else
            {
                tab.setLocation((tabGap + tabWidth) * i + tabOffset, -tabHeight / 2+9, 0, -7);
            }
	    }
        
    }
    
    /// <summary>
    /// 设置Tab，按钮的，灰化属性
    /// </summary>
    public void SetTabBtnGray(List<bool> grayList)
    {
	    // Stops at the shorter list: extra flags are ignored, and buttons without a flag keep
	    // their state.
	    int count = titleList.Count;
        for (int j = 0; j < count; j++)
        {
            if (j > grayList.Count - 1) return;
           titleList[j].SetBtnGray(grayList[j]);      
        }
    }
    
    /// <summary>
    /// Order matters: a selection change sets isLayout again, so the buttons are laid out again on
    /// the next frame with the new selection.
    /// </summary>
    void Update()
    {
        if (isChange)
        {
            changeSize();
        }
        if (isLayout)
        {
            isLayout = false;
            layoutTitle();
        }
        if (selectedChange) {
            setSelected(_selectedIndex);
            selectedChange = false;
        }
		
    }

}
