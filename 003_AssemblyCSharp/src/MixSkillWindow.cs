/*
 * The skill-book merge window. It builds a pack list of candidate materials on the right, ten
 * BottomItem slots in two rows, the chosen book's image and a merge button. MixDataCenter owns all
 * list data and calls Refresh through the static instance after every change. Refresh redraws the
 * need text, the pack list and the bottom slots. The merge button sends the chosen book and the
 * bottom items as a request, and PlayEffect puts a loaded effect on each filled slot. Destroying
 * the window resets both statics, so the next opening starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MixSkillWindow : Window
{
	public static MixSkillWindow instance;

	private DragList packDragList;

	private ToolImage toolSkillImage;

	private Button mixBtn;

	private UISprite spriteRule;

	private UILabel lblTool;

	private UILabel lblNeedTool;

	private List<BottomItem> bottomList;

	private List<GameObject> effectObjList;

	private GameObject effectObj;

	/// <summary>
	/// Hex colour strings indexed by ToolVO.color in Refresh, so color must be between 0 and 6.
	/// </summary>
	public static string[] QuasInt = new string[]
	{
		"000000",
		"ffffff",
		"07ff01",
		"0066ff",
		"cc00ff",
		"ffb400",
		"FF0000"
	};

	private GameObject manyGroup;

    /// <summary>
    /// Cleared when a merge request is sent so a second click cannot send again before the first is
    /// handled. The mix reply sets it back to true: at once on an error, else when the success
    /// window opens.
    /// </summary>
    public bool canSend = true;

	private ToolVO toolVO;
    protected override void OnStart()
    {
        base.OnStart();
        base.setSize(974, 535);
        base.setBGStyle("defaultBaseboard7");
        this.InitUI();
    }
	/// <summary>
	/// The static instance is set here because MixDataCenter calls into the window through it.
	/// </summary>
	public MixSkillWindow()
	{
		MixSkillWindow.instance = this;
	}

	public override void destroy()
	{
		// On close the pet skill panel reloads its data and gets its effect back, which InitUI
		// turned off.
		if (PetSkillPanel.instance != null)
		{
			PetSkillPanel.instance.setData();
		}
		if (PetSkillPanel.instance != null)
		{
			PetSkillPanel.instance.SetEffect(true);
		}
		base.destroy();
		MixSkillWindow.instance = null;
		// Clearing the data center makes the next access build fresh lists, so no stale selection
		// carries over.
		MixDataCenter.Instance = null;
	}

	private void InitUI()
	{
		if (PetSkillPanel.instance != null)
		{
			PetSkillPanel.instance.SetEffect(false);
		}
		this.lblTool = UICreate.createLabel(base.gameObject, "", 0, 0, 100, 30, 20);
		this.lblTool.pivot = UIWidget.Pivot.Center;
		this.lblTool.transform.localPosition = new Vector3(334f, -236f);
		this.lblNeedTool = UICreate.createLabel(base.gameObject, "", 0, 0, 100, 30, 20);
		this.lblNeedTool.transform.localPosition = new Vector3(411f, -290f);
		this.toolSkillImage = UICreate.create<ToolImage>(base.gameObject, 0f, 0f, 0f);
		this.toolSkillImage.transform.localPosition = new Vector3(334f, -170f, 0f);
		this.toolSkillImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.toolSkillImage.showBind = true;
		this.toolSkillImage.isCountLabelShow = true;
		this.toolSkillImage.cellType = 12;
		this.toolSkillImage.can_click = false;
		this.toolSkillImage.setBoxColliderPro(Vector3.zero, new Vector3(100f, 100f, 1f));
		this.toolSkillImage.setPackImageDepth(5);
		// Clicking the book image sends the menuOpen notification with module MixSkillPanel.
		this.toolSkillImage.onClick = delegate
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MixSkillPanel", 0, 0, null));
		};

		this.mixBtn = UICreate.createButton(base.gameObject, "合成", 331, -289, 125, 60, 24);
		this.mixBtn.setDepth(5);
		this.mixBtn.onClick = delegate
		{
            // A request is only built once the usable slots are all filled. A full set with no
            // chosen book, or with a request already pending, does nothing.
            if (MixDataCenter.Instance.CheckItem())
			{
                if (MixDataCenter.Instance.ChooseId == "")
                {
                    return;
                }
                if (!canSend)
                {
                    return;
                }
                Proto.Proto11400512 _vo = new Proto.Proto11400512();
                _vo.skill_book_id = Convert.ToInt32(MixDataCenter.Instance.ChooseId);
                List<int> l = new List<int>();
                // Material ids are sent in bottom-slot order, one per placed item, so repeated
                // units of one book appear once each.
                for (int i = 0; i < MixDataCenter.Instance.BottomDataList.Count;i++)
                {
                    l.Add(Convert.ToInt32(MixDataCenter.Instance.BottomDataList[i].id));
                }
                _vo.material_id = l;
                canSend = false;
                AppFacade.getInstance().SendNotification("sMixBook", _vo);
			}
			else
			{
				OperateAlert.getInstance().show("材料不足");
			}
		};
		UISprite uISprite = UICreate.createUISprite(base.gameObject, "defaultBaseboard1", 329f, -202f, null, null);
		uISprite.SetDimensions(610, 272);
		uISprite.depth = 1;
		uISprite.name = "bgs4";
		UISprite uISprite2 = UICreate.createUISprite(base.gameObject, "defaultBaseboard1", 329f, -460f, null, null);
		uISprite2.SetDimensions(610, 234);
		uISprite2.depth = 1;
		uISprite2.name = "bgs5";
		UISprite uISprite3 = UICreate.createUISprite(base.gameObject, "defaultBaseboard2", 807f, -321f, null, null);
		uISprite3.SetDimensions(329, 508);
		uISprite3.depth = 1;
		uISprite3.name = "bgs6";
		UISprite uISprite4 = UICreate.createUISprite(base.gameObject, "defaultBaseboard3", 807f, -325f, null, null);
		uISprite4.SetDimensions(309, 411);
		uISprite4.depth = 2;
		uISprite4.name = "bgs7";
		UISprite uISprite5 = UICreate.createUISprite(base.gameObject, "titleBg2", 807f, -95f, null, null);
		uISprite5.SetDimensions(309, 38);
		uISprite5.depth = 3;
		uISprite5.name = "bgs8";
		UILabel uILabel = UICreate.createColorLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		uILabel.pivot = UIWidget.Pivot.Center;
		uILabel.text = "放入合成材料";
		uILabel.transform.localPosition = new Vector3(332f, -371f, 0f);
		uILabel.depth = 4;
		UISprite uISprite6 = UICreate.createUISprite(base.gameObject, "titleBg2", 328f, -372f, null, null);
		uISprite6.SetDimensions(331, 40);
		uISprite6.depth = 3;
		uISprite6.name = "bgs9";
		UILabel uILabel2 = UICreate.createColorLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		uILabel2.pivot = UIWidget.Pivot.Center;
		uILabel2.text = "我的背包";
		uILabel2.transform.localPosition = new Vector3(809f, -94f, 0f);
		uILabel2.depth = 4;
		UILabel uILabel3 = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		uILabel3.pivot = UIWidget.Pivot.Center;
		uILabel3.text = "选择需要合成的技能书";
		uILabel3.transform.localPosition = new Vector3(338f, -103f, 0f);
		uILabel3.effectStyle = UILabel.Effect.None;
		uILabel3.depth = 4;
		CustomInlayButton customInlayButton = UICreate.createCustomInlayButton(base.gameObject, "batchAdd", "batchAdd", "click_Mask", "", 916, -552, new UIEventListener.VoidDelegate(this.OnClickBtn), "mall", false);
		customInlayButton.setText("一键放入", true);
		customInlayButton.setSize(90, 35);
		customInlayButton.setTextlabelPosition(Vector3.zero);
		customInlayButton.setTextlabelColor(Color.white);
		customInlayButton.setDepth(3);
		UIAtlasSimpleBg uIAtlasSimpleBg = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("pet", "rule", "uiatlas"), 86, -300, 1, 1, 0f);
		uIAtlasSimpleBg.setDepth(4);
		uIAtlasSimpleBg.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
		UIEventListener.Get(uIAtlasSimpleBg.gameObject).onClick = delegate
		{
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110801), LanUtil.getValue(110800), 425, 300, 20, 0, 0, true);
		};

		// One column of LeftItem cells, placed over the bag background on the right.
		this.packDragList = new DragList(base.gameObject, new Vector4(0f, -150f, 300f, 400f), DragList.Horizontal, "dragList");
		this.packDragList.setCell<LeftItem>(100, 300, 1, 1, 0f, 0);
		this.packDragList.setLocation(806, -174, 0);
		this.packDragList.setBarVisible(false);
		this.packDragList.depth = PopupUtil.getNewDepth();
		this.bottomList = new List<BottomItem>();
		this.effectObjList = new List<GameObject>();
		this.manyGroup = UICreate.createGameObject(base.gameObject, 328f, -440f, 0f);
		int num = 0;
		// Ten slots in two rows of five. x runs from -200 to 200 and the rows are 86 apart. Slot i
		// in this list matches index i in the data center's bottom list.
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				GameObject gameObject = UICreate.createGameObject(this.manyGroup, -200 + j * 100, -i * 86, 0f);
				BottomItem bottomItem = gameObject.AddComponent<BottomItem>();
				this.bottomList.Add(bottomItem);
				bottomItem.Init();
				gameObject.name = "item_" + num;
				num++;
			}
		}
	}

    private void OnClickBtn(GameObject go)
    {
        MixDataCenter.Instance.OneClick();
    }
	public void Refresh()
	{
        // toolVO is only set once SetChooseValue has run, so the need text stays blank until a
        // book is chosen.
        if (toolVO != null)
        {
            this.lblTool.text = FontConfig.makeColorStr(this.toolVO.name, MixSkillWindow.QuasInt[this.toolVO.color].ToString());
            Dictionary<string, object> dictionary = ConfigManager.getInstance().getMiniJson("petSkill") as Dictionary<string, object>;
            // needName and needCount are lists indexed by the chosen book's Level.
            string text = (JsonUtil.getMiniObject(dictionary, "needName") as List<object>)[MixDataCenter.Instance.Level].ToString();
            string text2 = (JsonUtil.getMiniObject(dictionary, "needCount") as List<object>)[MixDataCenter.Instance.Level].ToString();
            this.lblNeedTool.text = string.Format("需要材料:[00ff00]{0}x{1}[-]", text, text2);
        }
		this.SetPackData();
		this.SetBottomData();
		// The list is sprung back towards its origin after each redraw.
		SpringPanel.Begin(this.packDragList.myDragScrollList.gameObject, new Vector3(1f, 1f, 0f), 15f);
	}

	public void SetChooseValue()
	{
		// Called from the ChooseId setter before GetNeed, so toolVO is ready when GetNeed calls
		// Refresh.
		this.toolVO = new ToolVO();
        this.toolVO = MoreUtil.PackVo(MixDataCenter.Instance.ChooseId);
        this.toolSkillImage.Value = this.toolVO;
	}

	private void SetBottomData()
	{
		// Slots are filled in three ranges. For example, 3 placed items with lockNum 4 give real
		// items in 0 to 2, empty "0" slots in 3 to 5 and locked "1" slots in 6 to 9.
		List<ToolVO> bottomDataList = MixDataCenter.Instance.BottomDataList;
		this.CleanBottom();
		int i = 0;
		while (i < bottomDataList.Count)
		{
			BottomVO bottomVO = new BottomVO();
			bottomVO.count = bottomDataList[i].counts;
			bottomVO.ID = bottomDataList[i].id;
			bottomVO.index = i;
			this.bottomList[i].SetData(bottomVO);
			i++;
		}
		i = bottomDataList.Count;
        while (i < 10 - MixDataCenter.Instance.lockNum)
		{
			BottomVO bottomVO2 = new BottomVO();
			bottomVO2.ID = "0";
			bottomVO2.count = 0;
			bottomVO2.index = i;
			this.bottomList[i].SetData(bottomVO2);
			i++;
		}
        i = 10 - MixDataCenter.Instance.lockNum;
		while (i < 10)
		{
			BottomVO bottomVO3 = new BottomVO();
			bottomVO3.ID = "1";
			bottomVO3.count = 0;
			bottomVO3.index = i;
			this.bottomList[i].SetData(bottomVO3);
			i++;
		}
	}

	private void CleanBottom()
	{
		// Every slot is reset to empty before refilling. The index stays at its default because
		// SetBottomData sets it again right after.
		for (int i = 0; i < this.bottomList.Count; i++)
		{
			BottomVO bottomVO = new BottomVO();
			bottomVO.ID = "0";
			bottomVO.count = 0;
			this.bottomList[i].SetData(bottomVO);
		}
	}

	public void SetPackData()
	{
		List<object> list = new List<object>();
		List<ToolVO> packDataList = MixDataCenter.Instance.PackDataList;
		for (int i = 0; i < packDataList.Count; i++)
		{
			PackageItemVO item = new PackageItemVO();
			item.ID = packDataList[i].id;
			item.count = packDataList[i].counts;
			list.Add(item);
		}
		// Dragging is only enabled with more than four entries.
		if (packDataList.Count > 4)
		{
			this.packDragList.dragable(true);
		}
		else
		{
			this.packDragList.dragable(false);
		}
		this.packDragList.setListData(list);
	}

	public void PlayEffect()
	{
		// Effects from an earlier call are destroyed first, so they never stack.
		for (int i = 0; i < this.effectObjList.Count; i++)
		{
			UnityEngine.Object.Destroy(this.effectObjList[i]);
		}
		for (int i = 0; i < MixDataCenter.Instance.BottomDataList.Count; i++)
		{
			// The slot index travels as customParam, so each loaded effect is attached to the slot
			// it was loaded for.
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("UI_CW_jinenghecheng", "effects/pet"), new LoadRequest.DownCompleteDelegate(this.loadCompelete), i, null, null, 2);
		}
	}

	private void loadCompelete(LoadParam param)
	{
		// The load may finish after the window is gone. Nothing is created then.
		if (base.transform == null)
		{
			return;
		}
		this.effectObj = (UnityEngine.Object.Instantiate(param.assetbundle.Load("UI_CW_jinenghecheng", typeof(GameObject))) as GameObject);
        this.effectObj.transform.parent = this.bottomList[(int)param.customParam].gameObject.transform;
		this.effectObj.transform.localScale = Vector3.one;
        this.effectObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        this.effectObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.effectObjList.Add(this.effectObj);
	}
}
