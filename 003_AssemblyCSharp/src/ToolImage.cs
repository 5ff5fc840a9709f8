/*
 * Draws one pack cell for an item value object: the atlas icon plus optional child widgets for a
 * plain grid, a quality background, a count label, a bind marker, a need label, a sale checkbox,
 * two arrows and a lock marker. Some are built in createChildren according to the public show
 * flags, others lazily by their setters. Assigning Value routes to SetValue, which copies index,
 * url and count from the object and refreshes each existing child, or to Unload when a set value
 * is cleared. setPackImageDepth layers children as offsets from baseDepth. Clicks go to the item
 * detail panel or to an equip notification depending on cellType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

/**
 * 物品的装配图
 * 创建日期：20131211
 * */
public class  ToolImage : UIAtlasImage, IToolImage
{
    /// <summary>
    /// A value of -1 sends clicks to clickEquip and any other value to openDetail; showSaleState
    /// only acts for 5.
    /// </summary>
    private int _cellType = -1;//-1表示物品类型  ,其他：物品(品质) ，装备(填装位置)，宝石(类型) 
    protected int _index = -1; //物品在背包中的索引
    private IToolVO _value = null; //物品的VO对象
    /// <summary>
    /// Mirrors the value object's count; the counts setter writes changes back into the object.
    /// </summary>
    private int _counts = 0;//物品的数量，背包以VO为准
    private bool _showItemCount = true;
    private bool _showBind = true;
    private bool _isEmpty = true;
    protected UILabel conutText; //物品数量
    protected UILabel needLabel;
    protected UIAtlasSimpleBg bindImage;  //绑定图片
    protected UIAtlasSimpleBg bgImage;//背景
    protected UIAtlasSimpleBg hightLightImage;
    protected CustomInlayButton checkBox;//出售时的选择
    /// <summary>
    /// Base offset added to every child depth; only setPackImageDepth changes it.
    /// </summary>
    protected int baseDepth = 0;
    protected UIAtlasSimpleBg single_grid;//单一的单元格
   
    protected UISprite greenArrow;//物品可洗练的箭头
    protected UISprite redArrow;//物品可提升的箭头
    private bool isIntensify=false;
    private bool isUpgrade=false;
    /// <summary>
    /// When true, SetValue keeps showing a value object whose counts is negative instead of
    /// unloading it.
    /// </summary>
    public bool showWhatever = false;

    public bool usePackSize = true;
    private UIAtlasSimpleBg lockImgae;
    /// <summary>
    /// Only createChildren reads this, so changing it through ShowSingleGrid afterwards neither
    /// adds nor removes the grid.
    /// </summary>
    private bool showSingleGrid = true;
    public bool can_click = true;
    /// <summary>
    /// These three flags are read only in createChildren and decide whether the count label, bind
    /// marker and background are built there.
    /// </summary>
    public bool isCountLabelShow = true;
    public bool isBindImageShow = true;
    public bool isBgImageShow = true;

    public ToolImage()
    {

    }

    public bool isEmpty
    {
        get { return _isEmpty; }
        set { _isEmpty = value; }
    }
    
    public int cellType
    {
        get { return _cellType; }
        set { _cellType = value; }
    }

    public IToolVO Value
    {
        get { return _value; }
        set
        {
            // Only a change from set to null unloads; every other assignment, including null over
            // null, goes to SetValue, which returns early on null.
            if (_value != null && value == null)
            {
                Unload();
            }
            else
            {
                SetValue(value);
            }
        }
    }

    public int index
    {
        get { return _index; }
        set { _index = value; }
    }
    public bool isGray;
    public bool IsIntensify
    {
        get { return isIntensify; }
        set
        {
            isIntensify = value;
            // The arrow is built on the first true and only toggled afterwards; setPackImageDepth
            // later moves it from depth 5 to 6 + baseDepth.
            if (isIntensify)
            {
                if (greenArrow == null)
                {
                    greenArrow = UICreate.createUISprite(gameObject, "up_arrow", 25, 25);
                    greenArrow.SetDimensions(15, 15);
                    greenArrow.name = "greenArrow";
                    greenArrow.depth = 5;
                }
                else
                    greenArrow.gameObject.SetActive(true);
            }
            else
            {
                if(greenArrow)greenArrow.gameObject.SetActive(false);
            }
        }
    }
    public bool IsUpgrade
    {
        get { return isUpgrade; }
        set
        {
            isUpgrade = value;
            if (isUpgrade)
            {
                // Same pattern as IsIntensify with its own sprite object, so both arrows can be
                // shown at once.
                if (redArrow == null)
                {
                    redArrow = UICreate.createUISprite(gameObject, "up_arrow", 25, 25);
                    redArrow.SetDimensions(15, 15);
                    redArrow.name = "redArrow";
                    redArrow.depth = 5;
                }
                else
                    redArrow.gameObject.SetActive(true);
            }
            else
            {
                if(redArrow)redArrow.gameObject.SetActive(false);
            } 
        }
    }
    public int counts
    {
        get { return _counts; }
        set
        {
            string iconText = "";
            _counts = value;
            // The new count is pushed into the value object and PackListUtil before display, so
            // the pack list stays in step with the cell.
            if(_value != null){
                _value.counts = value;
				PackListUtil.getInstance().updateCount(_value);
            }
            // Counts above CELL_MAX_COUNTS display as that maximum followed by a plus sign.
            if (_counts > PackConfig.CELL_MAX_COUNTS)
                iconText = PackConfig.CELL_MAX_COUNTS + "+";
            else
                iconText = _counts + "";

            if (conutText != null)
                conutText.text = iconText;

            // A count of zero or less empties the cell through Unload, which also drops the value
            // object.
            if (_counts <= 0)//没有数量了
            {
                Unload();
            }
        }
    }

    public void SetNeedCount(int totalCount, int needCount)
    {
        // The cell grays when the holding falls short of the requirement; with needCount 0 only
        // the gray state changes and any existing label is left as it was.
        if (totalCount < needCount)
            setToGray(true);
        else
            setToGray(false);

        if (needCount != 0)
        {
            if (needLabel == null)
            {
                needLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);

                needLabel.gameObject.SetActive(needCount != 0);
                needLabel.name = "needLabel";
                needLabel.pivot = UIWidget.Pivot.BottomRight;
                needLabel.effectStyle = UILabel.Effect.Outline;
                needLabel.effectColor = new Color(0f, 0f, 0f, 255f);
                needLabel.transform.localPosition = new Vector3((width / 2 - 2), -height / 2, -3.1f);
                needLabel.depth = 4 + baseDepth;
            }
            else
                needLabel.gameObject.SetActive(true);

            // Example: need 5 with 3 held gives "5/[FF0000]3" in NGUI color markup; with none held
            // the text is "5/[FF0000]0[-]".
            if (totalCount == 0)
            {
                needLabel.text = needCount + "/[FF0000]0[-]";
            }
            else
                needLabel.text = needCount + "/" + (totalCount < needCount ? "[FF0000]" : "") + totalCount;
        }
    }
    
    public bool showItemCount
    {
        get { return _showItemCount; }
        set
        {
            _showItemCount = value;
            if (conutText != null)
                conutText.gameObject.SetActive(_showItemCount);
        }
    }

    public bool showBind
    {
        get { return _showBind; }
        set
        {
            _showBind = value;
            if (bindImage != null)
                bindImage.gameObject.SetActive(_showBind);
        }
    }

    protected override void createChildren()
    {
        base.createChildren();
        // Children are added in layer order: plain grid, count label, bind marker, then the
        // quality background.
        if (showSingleGrid) //灰白色背景
        {
            GameObject singleGridGo = new GameObject();
            single_grid = singleGridGo.AddComponent<UIAtlasSimpleBg>();
            singleGridGo.name = "single_grid";
            singleGridGo.layer = this.gameObject.layer;
            single_grid.transform.parent = this.gameObject.transform;
            single_grid.setSize(PackUtil.packBgSize, PackUtil.packBgSize);
            single_grid.Url = UrlManager.ModuleAtlasPath("toolIcon","single_grid","uiatlas");
            single_grid.setLocation(0, 0, 0);
            single_grid.setDepth(0);
            singleGridGo.transform.localEulerAngles = Vector3.zero;
        }

        if (isCountLabelShow)
        {
            //物品数量
            conutText = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
            conutText.gameObject.SetActive(showItemCount);
            conutText.name = "conutText";
            conutText.pivot = UIWidget.Pivot.BottomRight;
            conutText.effectStyle = UILabel.Effect.Outline;
            conutText.effectColor = new Color(0f, 0f, 0f, 255f);
            conutText.transform.localPosition = new Vector3((width / 2 - 2), -height / 2, -3.1f);
            conutText.depth = 4;
        }

        // setCount leaves the label empty while the count is zero.
        setCount();

        if (isBindImageShow)
        {
            //绑定标志
            GameObject bindImageGo = new GameObject();
            bindImage = bindImageGo.AddComponent<UIAtlasSimpleBg>();
            bindImageGo.name = "bindImage";
            bindImageGo.layer = this.gameObject.layer;
            bindImage.transform.parent = this.gameObject.transform;
            bindImage.setSize(32, 41);
            bindImage.Url = UrlManager.ModuleAtlasPath("toolIcon", "lock", "uiatlas");
            bindImage.setLocation(-21, -20, 0f);
            bindImage.setDepth(4);
            // With no value yet the marker stays hidden until SetValue calls setBind.
            if (Value == null)
                bindImage.gameObject.SetActive(false);
            else
            {
                setBind();
            }
        }
        // The null check keeps a background already made by setToGray from being created twice.
        if (isBgImageShow && bgImage == null)
        {
            //单元格背景
            GameObject bgImageGo = new GameObject();
            bgImage = bgImageGo.AddComponent<UIAtlasSimpleBg>();
            bgImageGo.name = "bgImage";
            bgImageGo.layer = this.gameObject.layer;
            bgImage.transform.parent = this.gameObject.transform;
            bgImage.setSize(PackUtil.packBgSize, PackUtil.packBgSize);
            bgImage.Url = UrlManager.ModuleAtlasPath("toolIcon", "toolBG_3", "uiatlas");
            bgImage.setLocation(0, 0, 0f);
            bgImage.setDepth(1);
            setDepth(2);
           
            if (Value == null)
                bgImage.gameObject.SetActive(false);
            else
            {
                setBgImage();
            }
            
        }
        // A final re-layer lifts every child built above from its fixed depth to baseDepth plus
        // its offset.
        setPackImageDepth(baseDepth);
    }
    /// <summary>
    /// Example with d = 10: grid 10, background 11, icon 12, bind, count, need and checkbox 14,
    /// arrows 16; LockImage puts its mask at 13 and CoolDownImage its label at 14.
    /// </summary>
    public virtual void setPackImageDepth(int d)
    {
        baseDepth = d;
        if (single_grid != null)
            single_grid.setDepth(baseDepth);
        if (bgImage != null)
            bgImage.setDepth(1 + baseDepth);
        
        setDepth(2 + baseDepth);
        if (bindImage != null)
            bindImage.setDepth(4 + baseDepth);
        if (conutText != null)
            conutText.depth = 4 +baseDepth;
        if (needLabel != null)
            needLabel.depth = 4 + baseDepth;
        if (checkBox != null)
            checkBox.setDepth(4 + baseDepth);
        if(greenArrow != null)
            greenArrow.depth = 6 + baseDepth;
        if(redArrow != null)
            redArrow.depth = 6 + baseDepth;
    }
    public void setToGray(bool isGray = true)
    {
        setGray(isGray);
        this.isGray = isGray;
        // Graying builds a background if needed, switches it to the gray sprite and zeroes the
        // icon's red channel while keeping green and blue; ungraying restores the quality
        // background and sets the icon color back to white.
        if (isGray)
        {
            if (bgImage == null)
            {
                GameObject bgImageGo = new GameObject();
                bgImage = bgImageGo.AddComponent<UIAtlasSimpleBg>();
                bgImageGo.name = "bgImage";
                bgImageGo.layer = this.gameObject.layer;
                bgImage.transform.parent = this.gameObject.transform;
                bgImage.setSize(PackUtil.packBgSize, PackUtil.packBgSize);
                bgImage.setLocation(0, 0, 0f);
                bgImage.setDepth(1);
                setDepth(2);
            }
            bgImage.Url = UrlManager.ModuleAtlasPath("toolIcon", "toolBG_1", "uiatlas");
            bgImage.gameObject.SetActive(true);
            if (sprite != null)
            {
                Color old = sprite.color;
                sprite.color = new Color(0, old.g, old.b);
            }
        }
        else
        {
            if (bgImage != null)
                setBgImage();
            if (sprite != null)
            {
                Color old = sprite.color;
                sprite.color = new Color(1, 1, 1);
            }
        }
    }


    //可以出售的时候
    public void showSaleState(bool isSale ,bool isSelected= false)
    {
        if (isSale)
        { 
            if(5 != _cellType) return;//只有紫色的背包格子才能出售
            // A cell with no value or with a sysPrice of 0 gets no checkbox.
            if (_value == null || (_value as ToolVO).sysPrice == 0)//不能出售
                return;
            //选择框
            if (checkBox == null)
            {
                checkBox = UICreate.createCustomInlayButton(gameObject, "checkBox", "CheckBox_defaultImage", "CheckBox_selectedImage", "",0, 0, null, "toolIcon", true);
                checkBox.setDepth(4);
                checkBox.onClick = onCheckBoxClick;
                checkBox.isChangeState = true;
               
            }
            // Size, position and hit box are reapplied on each call, not only when the checkbox is
            // created.
            checkBox.gameObject.SetActive(true);
            checkBox.setSize(40, 40);
            checkBox.setLocation(-12.8f, -14.2f, -2);
            checkBox.SetBoxSize(new Vector3(50, 50));
            if (isSelected)
            {
                checkBox.Selected = true;
                checkBox.showClickState();
            }
            else
            {
                checkBox.showNormalState();
                checkBox.Selected = false;
            }
               
        }
        else
        {
            // Leaving sale mode deselects and hides the checkbox without removing this cell from
            // allSaleList.
            if (checkBox != null)
            {
                checkBox.Selected = false;
                checkBox.showNormalState();
                checkBox.gameObject.SetActive(false);
            }
               
        }
    }

    private void onCheckBoxClick(GameObject go)
    {
        // Selection adds this value to PackUtil's shared allSaleList keyed by its index, and
        // deselection removes it; the ContainsKey check stops a second add of the same index.
        if (checkBox.Selected)
        {
            if (!PackUtil.getInstance().allSaleList.ContainsKey(Value.index))
            {
                PackUtil.getInstance().allSaleList.Add(Value.index, Value);
            }
        }
        else
        {
            PackUtil.getInstance().allSaleList.Remove(Value.index);
        }
        //通知背包，一键出售的处理
        AppFacade.getInstance().SendNotification("onBagSelected", PackUtil.getInstance().allSaleList.Count);
    }

    /// <summary>
    /// Reads the checkbox directly, so it needs showSaleState(true) to have created one first.
    /// </summary>
    public bool getCheckBoxSelected
    {
        get
        {
            return checkBox.Selected;
        }
    }

    //set物品数量
    private void setCount()
    {

        if (conutText != null)
        {
            conutText.text = (counts == 0 ? "" : counts.ToString());
            conutText.gameObject.SetActive(showItemCount);
        }
    }

    //是否显示绑定标识
    private void setBind()
    {
        // The marker shows only when the value's bind field equals ToolUtil.BINDED.
        if (bindImage != null)
        {
            bindImage.gameObject.SetActive(_value.bind == ToolUtil.BINDED);
        }        
    }
    
    private void setHighLight()
    {

    }
    //品质颜色的背景
    private void setBgImage()
    {
        if (bgImage != null)
        {
            // The background sprite name follows the value's color, with 0 mapped to 5: color 3
            // gives "toolBG_3" and color 0 gives "toolBG_5".
            bgImage.Url = UrlManager.ModuleAtlasPath("toolIcon","toolBG_" + ((_value as ToolVO).color == 0 ? 5 : (_value as ToolVO).color), "uiatlas");
            bgImage.gameObject.SetActive(true);
        }
    }
    
    protected override void changeSize()
    {
        base.changeSize();

        if (bgImage != null)
        {
            // With usePackSize the background keeps the pack size whatever the icon size;
            // otherwise it follows w and h.
            if (usePackSize)
                bgImage.setSize(PackUtil.packBgSize, PackUtil.packBgSize);
            else
                bgImage.setSize(w, h);
        }
        // The bind marker drops from its initial 32 by 41 to 16 by 20 after any resize.
        if (bindImage != null)
            bindImage.setSize(16 , 20);
            
    }

    protected override void SetValue(IToolVO data)
    {
        base.SetValue(data);
        if (data == null)
        {
            return;
        }

        // isEmpty is cleared even when the negative-count branch below unloads the cell again.
        _value = data;
        isEmpty = false;//为其他功能用
        if (_value.counts < 0 && !showWhatever)
        {
            Unload();
        }
        else
        {
            _index = _value.index;
            // Assigning Url here changes the icon for the new item.
            Url = _value.url;
            _counts = _value.counts;
			
            if (conutText != null)
                setCount();
            if (bindImage != null)
                setBind();
            if (hightLightImage != null)
                setHighLight();
            if (bgImage != null)
                setBgImage();
            // In all-sale mode each newly filled cell immediately gets its checkbox, subject to
            // the checks in showSaleState.
            if(PackUtil.getInstance().isAllSale)
            {
               showSaleState(PackUtil.getInstance().isAllSale); 
            }
        }
    }

    protected override void Unload()
    {
        // The base Unload runs first; then the count resets, isEmpty becomes true, each child is
        // hidden, and the value reference is cleared last.
        base.Unload();
        _counts = 0;
        isEmpty = true;
        if (conutText != null)
            conutText.text = "";

        if (bindImage != null)
            bindImage.gameObject.SetActive(false);
        if (hightLightImage != null)
            hightLightImage.gameObject.SetActive(false);
        if (bgImage != null)
            bgImage.gameObject.SetActive(false);
        if (checkBox != null)
            checkBox.gameObject.SetActive(false);
        if(greenArrow != null)
            greenArrow.gameObject.SetActive(false);
        if(redArrow != null)
            redArrow.gameObject.SetActive(false);
        if (needLabel != null)
            needLabel.gameObject.SetActive(false);

        _value = null;
    }

    public override void Clean()
    {
        base.Clean();
        // Only references are dropped here; the plain grid alone is also cleaned, and only when
        // ResetGrid(true) switched it to the special background.
        if (hightLightImage != null)
            hightLightImage = null;
        if(bgImage != null)
            bgImage = null;
        if (bindImage != null)
            bindImage = null;
        if (single_grid != null)
        {
            if (single_grid.Url == UrlManager.ModuleAtlasPath("commonEquip", "specialBg", "uiatlas"))
            {
                single_grid.Clean();
                // The shared atlas resource is released only in that special case.
                LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip", "uiatlas"));
            }
            single_grid = null;
        }
    }

    /// <summary>
    /// Does nothing without a grid; special switches to the 85 by 85 background, and otherwise the
    /// default grid returns at pack size.
    /// </summary>
    public void ResetGrid(bool special)
    {
        if (single_grid == null)
            return;

        if (special)
        {
            single_grid.Url = UrlManager.ModuleAtlasPath("commonEquip", "specialBg", "uiatlas");
            single_grid.SetDimensions(85, 85);
        }
        else
        {
            single_grid.Url = UrlManager.ModuleAtlasPath("toolIcon", "single_grid", "uiatlas");
            single_grid.SetDimensions(PackUtil.packBgSize, PackUtil.packBgSize);
        }
    }

    
	public void UpdateImage(){
		// Reassigning the same value reruns SetValue and rereads every field from the value
		// object.
		Value = _value;
	}
    public bool ShowSingleGrid
    {
        get { return showSingleGrid; }
        set { showSingleGrid = value; }
    }

    //显示物品锁住的状态
    public void LockTool(bool isShow)
    {
        // The lock marker is made once at fixed depth 6, and setPackImageDepth does not move it.
        if (isShow)
        {
            if (lockImgae == null)
            {
                GameObject lockObj = new GameObject();
                lockImgae = lockObj.AddComponent<UIAtlasSimpleBg>();
                lockObj.name = "lockImage";
                lockObj.layer = this.gameObject.layer;
                lockImgae.transform.parent = this.gameObject.transform;
                lockImgae.setSize(36, 48);
                lockImgae.Url = UrlManager.ModuleAtlasPath("toolIcon", "lock", "uiatlas");
                lockImgae.setLocation(0, 1.2f, 0f);
                lockImgae.setDepth(6);
            }
            lockImgae.gameObject.SetActive(true);
        }
        else
        {
            if (lockImgae != null)
                lockImgae.gameObject.SetActive(false);
        }
    }
    public void OnClick()
    {
        // can_click gates every click; LockImage adds a further isLock check in its override.
        if (can_click)
        {
            onSingeClickHandle();
        }
    }
    protected virtual void onSingeClickHandle()
    {
        // An empty cell ignores clicks.
        if (Value != null)
        {

            if (cellType != -1)
            {//0-9是物品
                openDetail();
            }
            else
            {//装备就是-1
                clickEquip();
            }
        }
    }

    /// <summary>
    /// Plays the click sound, then opens ItemDetailUtil's detail view with this cellType and the
    /// value cast to ToolVO.
    /// </summary>
    protected void openDetail()
    {
        AudioUtil.playClickBtnSound();
        ItemDetailUtil.openDetail(cellType, Value as ToolVO);
    }

    /// <summary>
    /// Plays the click sound and sends a TransEquipInfo notification carrying the whole value;
    /// subclasses may override this.
    /// </summary>
    protected virtual void clickEquip()
    {
		AudioUtil.playClickBtnSound();
		AppFacade.getInstance().SendNotification("TransEquipInfo", Value);
    }
}
