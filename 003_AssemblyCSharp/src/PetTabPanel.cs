/*
 * Builds a tabbed container in which each registered type becomes a content panel cast to ITabbed
 * plus a TabButton, and each tab is gated by the lvlList entry at the same position. Types added
 * with appendTab<T> before Start are built in createChildren; later ones are built at once.
 * Selection, layout and resizing are deferred: setters raise flags, and Update applies them each
 * frame in the order resize, title layout, selection. onChange is the single switching path. It
 * hides the other panels, inits the chosen one and refreshes the pets' red points and the cutePet
 * tab tip.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using System;

public class PetTabPanel : MonoBehaviour {
	protected GameObject tabContent;
	protected GameObject content;
	protected UISlicedSprite bg;
	private bool isCreate = false;
	
	public string styleName = "TabbedPane";
	// button size
	public int tabWidth = 100;
	private int tabHeight = 51;
	
	public int tabNormalWidth = 100;

    /// <summary>
    /// 选项卡按钮的高度
    /// </summary>
    public int tabNormalHeight = 45;
	
	public int tabOffset = 60;
	
	bool bgVisible = false;
	
	int isAlreadyClickCount = 0;//第一次打开并不是用户点击
	
	public bool needDispose = true;
	
    public List<TabButton> titleList;          //TabButton 数组
    public List<System.Type> list = new List<System.Type>();             //内容面板 数组
    
    /// <summary>
    /// Indexed in step with the tabs: a tab is greyed, and refuses selection, while its entry
    /// exceeds the player level.
    /// </summary>
    public List<int> lvlList = new List<int>() { MountAndPetWindow.pet_growing_level, 
                                                    1200103, 
                                                    1200104, 
                                                    MountAndPetWindow.pet_growing_level, 
                                                    MountAndPetWindow.pet_equip_up_level, 
                                                    0, // PetSkillPanel, the sixth tab, had no entry: no gate
                                                };


    int _selectedIndex = -1;
	int w,h;
	public int tabGap = 10;  
	
	bool isChange = false;
	bool isLayout = false;
	bool selectedChange = false;

	void Start () {
		titleList = new List<TabButton>();
		createChildren();
	}
	protected void createChildren() {
		GameObject g = this.gameObject;
        this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        g.transform.localScale = new Vector3(1, 1, 1);
        tabContent = new GameObject("tabContent");
		tabContent.layer = g.layer;
		tabContent.transform.parent = g.transform;
		tabContent.transform.localPosition = new Vector3(0,0,0);
		tabContent.transform.localScale = new Vector3(1,1,1);
	

		content = new GameObject("contents");
		content.layer = g.layer;
		content.transform.parent = g.transform;
		content.transform.localPosition = new Vector3(0, -tabHeight+17, 0);
        content.transform.localScale = new Vector3(1, 1, 1);

        bg = NGUITools.AddWidget<UISlicedSprite>(g);
		bg.depth = -1;
		bg.pivot = UIWidget.Pivot.TopLeft;
        bg.name = "Background";
        bg.atlas = MyUISettings.atlas;
        bg.spriteName = Style.getValue(styleName,"contentRoundImage");

        bg.transform.localScale = Vector3.one;
        bg.transform.localPosition = new Vector3(-7,-tabHeight+12,0);
		bg.enabled = bgVisible;
		
		
		
		
		// create child content
		isCreate = true;
		
		for(int i=0;i<list.Count;i++) appendTab(list[i],i);
		
		// Setting 0 only raises selectedChange; the first Update then calls setSelected, which
		// runs onChange for the automatic first selection.
		if(selectedIndex == -1) selectedIndex = 0;
	}
	
	/// <summary>
	/// Before Start only the type is recorded, and createChildren builds it later at its position
	/// in list.
	/// </summary>
	public void appendTab< T>(int index) where T : Component
    {
        if (!isCreate)
        {
			list.Add(typeof(T));
		
		}
		else
        {
			list.Add(typeof(T));
			appendTab(typeof(T),index);
		}
	}
	public int GetTabIndexByName(string tabName) {
		if(list != null) {
			for(int i = 0;i<list.Count;i++) {
				if(list[i].Name == tabName) {
					return i;
				}
			}
		}
		return -1;
	}

	
	public void setBgVisible(bool v) {
		bgVisible = v;
		if(bg != null) {
			bg.enabled = v;
		}
	}
	
	/// <summary>
	/// index must match the button's position in titleList and have an entry in lvlList, because
	/// both are read by index right after the button is added. The type must implement ITabbed to
	/// supply the title.
	/// </summary>
	public void appendTab(System.Type type,int index)
    {
		GameObject g2 = new GameObject();
		Component panel = g2.AddComponent(type);
		g2.name = index + "_tab";
        g2.layer = content.layer;
        g2.transform.parent = content.transform;
        g2.transform.localPosition = new Vector3(0, 0, 0);
		
		TabButton button = UICreate.createTabButton(tabContent, "button", 0, 0, 104, 50);
		// Button and panel share the name "index_tab", which onChange parses back into the tab
		// index.
		button.name = g2.name;
		button.setSize(tabWidth,tabHeight);
		button.onClick = onChange;
		button.isClickSound = false;
        button.setText((panel as ITabbed).getTitle());
        titleList.Add(button);
        titleList[index].SetButtonGray(lvlList [index] > PlayerData.getInstance().data.lvl);
		isLayout = true;
	}
	
	private void onChange(GameObject go) {

        // Only the first character is parsed, so this works for indices 0 to 9.
        int index = int.Parse(go.name.Substring(0, 1));
        if(lvlList[index] > PlayerData.getInstance().data.lvl)
        {
            // A locked tab opens an alert whose OK handler opens LIANJIN_PANEL; the selection is
            // left unchanged.
            WinManager.getInstance().openWin(new OperateAlertVO(9120004) { okLabel = "#40", okHandler = ()=>{ 
                AppFacade.getInstance().SendNotification(GameCommand.MENU_OPEN, new ModuleParam(ModuleName.LIANJIN_PANEL, 0, 2));
        }});

            return;
        }

        // Content child i, list[i] and button i line up because appendTab adds them in the same
        // order.
        for (int i=0;i< tabContent.transform.childCount;i++)
        {
			Transform tabTransform = tabContent.transform.GetChild(i);
			Component panel = content.transform.GetChild(i).GetComponent(list[i]);
			TabButton button = tabTransform.GetComponent<TabButton>();
			
			
			
			if(button.gameObject != go) 
            {
				button.Selected = false;
				button.setSize(tabNormalWidth,tabNormalHeight);
				
				
				content.transform.GetChild(i).gameObject.SetActive(false);
				
				
				
				
				// With needDispose set, every unselected panel is disposed on each switch,
				// including panels that were already hidden.
				if(needDispose) {
					(panel as ITabbed).dispose();
				}
			}
            else 
            {
				_selectedIndex = i;
				button.Selected = true;
				button.setSize(tabWidth,tabHeight);
				content.transform.GetChild(i).gameObject.SetActive(true);
				
				
				
				(panel as ITabbed).init();

                // Tab 0 plays no sound for its first two selections, the automatic one at count 0
                // and the next at count 1; every other tab always plays it.
                if ((_selectedIndex == 0 && isAlreadyClickCount > 1) || _selectedIndex >= 1)
                {
					AudioUtil.biaoqianClickBtnSound();
				}
				isAlreadyClickCount ++;
			}
		
		}
        isLayout = true;

        // Opening tab 1 or 2 clears the growth or soul red point, and the cutePet tab tip below is
        // then recomputed from the remaining flags.
        if (_selectedIndex == 1)
        {
            PetsPanel.isGrowUp = false;
            PetsPanel.instance.pointGrowUp.gameObject.SetActive(PetsPanel.isGrowUp);
        }

        if (_selectedIndex == 2)
        {
            PetsPanel.isSoul = false;
            PetsPanel.instance.pointSoul.gameObject.SetActive(PetsPanel.isSoul);
        }
		if(_selectedIndex == 5){
			if(PetSkillPanel.instance != null)PetSkillPanel.instance.CleanEffectObj();
		}

        if (ButtonList.instance != null && ButtonList.instance.GetTab("cutePet") != null)
            ButtonList.instance.GetTab("cutePet").ShowTips((PetsPanel.isGrowUp || PetsPanel.isSoul || PetsPanel.isFuse) && MainWinUtil.IsOpenedFunction("cutePet", false));

    }
	private void setSelected(int index) {
		
		if(index >=0 && index < tabContent.transform.childCount) {
			onChange(tabContent.transform.GetChild(index).gameObject);	
		}
	}
	public int selectedIndex {
		get {
			return _selectedIndex;	
		}
		set {
			// Setting the current value does nothing; a new value switches tabs only on the next
			// Update.
			if(value!= _selectedIndex) {
				_selectedIndex = value;
				selectedChange = true;
			}
		}
	}
	
	public string selectedTabName
    {
		get
        {
			if(list == null || selectedIndex < 0 || selectedIndex >= list.Count) return null;
			return list[selectedIndex].Name;	
		}
		set
        {
			selectedIndex = GetTabIndexByName(value);
		}
	}
	
	public GameObject getPanelByIndex(int index)
    {
		if(content == null) {
			return null;
		}
		if(index >= 0 && index < content.transform.childCount) {
			return content.transform.GetChild(index).gameObject;
		}
		return null;
	}
	public GameObject getPanelByName(string tabName) {
		return getPanelByIndex(GetTabIndexByName(tabName));
	}
	
	protected void changeSize() {
		bg.SetDimensions(w,h);
		isChange = false;
	}
	

	public void setLocation(int x,int y) {
		this.gameObject.transform.localPosition = new Vector3(x,y,0);
	}
	public void setSize(int w, int h) {
		this.w = w;
		this.h = h;
		isChange = true;
		
	}
	
	private void layoutTitle() {
		for(int i = 0;i<tabContent.transform.childCount;i++) {
			Transform t = tabContent.transform.GetChild(i);
			TabButton b = t.GetComponent<TabButton>();
			UILabel l= b.label;
			if(selectedIndex != i) {
                b.setLabelOutline(false);
				// x = (tabGap + tabWidth) * i + tabOffset, e.g. tab 2 sits at (10+100)*2+60 = 280;
				// the selected tab sits one unit higher (y -16 against -17) and gets the larger
				// size.
				b.setLocation((tabGap + tabWidth) * i + tabOffset, -tabHeight / 2 + 8);
				b.setSize(tabNormalWidth,tabNormalHeight);
            }
			else {
                b.setLabelOutline(true);
                b.setLocation((tabGap + tabWidth) * i + tabOffset, -tabHeight / 2 + 9);
				b.setSize(tabWidth,tabHeight);
			}
		}
	}
    public void SetTabBtnGray(List<bool> grayList)
    {
        if (titleList != null  )
        {
            var tabNum = titleList.Count;
            for (int i = 0; i < tabNum; i++)
            {
                // A shorter grayList leaves the remaining buttons unchanged.
                if (i > grayList.Count - 1)
                    break;
                titleList [i].SetBtnGray (grayList [i]);
            }
        }
    }

    void Update()
    {
        // Resize runs first, then title layout, then selection; onChange raises isLayout again, so
        // titles are laid out one frame after a switch.
        if (isChange)
        {
            changeSize();
        }
        if (isLayout)
        {
            isLayout = false;
            layoutTitle();
        }
        if (selectedChange)
        {
            setSelected(_selectedIndex);
            selectedChange = false;
        }
    }
   
}
