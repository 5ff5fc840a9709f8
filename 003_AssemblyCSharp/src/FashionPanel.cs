/*
 * Builds the fashion screen: a spinnable player model, combat power label, equipped-title sprite,
 * a save button, and three tabs for clothes, weapons and titles. Start calls createChildren, where
 * each widget is created only when its field is still null. Server list data reaches the active
 * tab through setListData, and item refreshes go to the clothes and weapon tabs through
 * rUpdateItem. The save button creates a FashionProPanel on demand, and disableProPanel later
 * hides or shows it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class FashionPanel : MonoBehaviour
{
	private UISprite titleImage;
	private UILabel forceLabel;
	private Button saveBtn;
	public RotationPlayer avatar = null;
	
	private UILabel titlePro;
	
	public TabbedPane tabbed;
	/// <summary>
	/// Static, so the currently shown fashion item is shared by every FashionPanel instance and
	/// survives until dispose or setListData clears it.
	/// </summary>
	public static ToolVO _currentShowFashionVo;
	private TitleVo _currentShowTitleVo;
	
	private int[,] posArr = new int[,]{{90,-400},{195,-400},{90,-425},{195,-425},{90,-450},{195,-450},{90,-475},{195,-475}};
	private UIPanel containFashion;
	
	private FashionProPanel proPanel;
	
	/// <summary>
	/// The scale is reset after the children are built, so each child's local values are applied
	/// under this object's final scale.
	/// </summary>
	void Start()
	{
		createChildren();
		gameObject.transform.localScale = Vector3.one;
	}
	
	void Awake()
	{
	}
	
	public void hidden()
	{
	}

	public void show()
	{
	}
	
	protected void createChildren()
	{
		if(containFashion == null){
			containFashion = NGUITools.AddChild<UIPanel>(this.gameObject);
			containFashion.name = "containFashion";
			containFashion.transform.localPosition = new Vector3(0f,0f, 0f);
			containFashion.transform.localScale = Vector3.one;
			containFashion.depth = FashionUtil.depth;
		}	
		
		//forceLabel  字号，战斗力
		if(forceLabel==null)
		{
			forceLabel = UICreate.createLabel(gameObject,PlayerData.getInstance().data.fighting.ToString(),0,0,100,30,20);
			forceLabel.transform.localPosition = new Vector3(214f,-119f);
			forceLabel.name = "forceLabel";
			forceLabel.font = MyUISettings.font;
			forceLabel.pivot = UIWidget.Pivot.TopLeft;
			forceLabel.effectStyle = UILabel.Effect.None;
			forceLabel.fontStyle = FontStyle.Bold;
			forceLabel.fontSize = 28;
			forceLabel.effectColor = new Color(1.0f,0.5f,0f);
			forceLabel.depth = 2;
		}
		
		// The equipped title is looked up in titleList under ToolUtil.PART_TITLE, and its id is
		// used as the sprite name. Without one, the sprite stays hidden until setCurrentTitleImage
		// is called.
		if(titleImage == null)
		{
			GameObject atlaGamo = new GameObject();
			titleImage = atlaGamo.AddComponent<UISprite>();
			atlaGamo.layer = containFashion.gameObject.layer;
			atlaGamo.transform.parent = this.gameObject.transform;
			
			titleImage.atlas = MyUISettings.atlas3;
			titleImage.transform.localPosition = new Vector3(222,-162,0);
			titleImage.gameObject.name = "titleImage";
			titleImage.transform.localScale = Vector3.one;
			titleImage.depth = 1;
			TitleVo titleVo ;
			if(PlayerData.getInstance().data.titleList.TryGetValue(ToolUtil.PART_TITLE,out titleVo))
			{
				titleImage.spriteName = titleVo.id.ToString();
				titleImage.SetDimensions(235,65);						
			}else{
				titleImage.spriteName = "";
				titleImage.gameObject.SetActive(false);
			}
		}
		
		if(saveBtn == null){
			saveBtn = UICreate.createButton(containFashion.gameObject,"button",0,0,125,60,24);
			saveBtn.setText(LanUtil.getValue(101011));
			saveBtn.name = "saveBtn";
			saveBtn.setSize(125,60);
			saveBtn.setLocation(220,-514,-1);
			saveBtn.onClick = onBtnClick;
		}
		
		// Careers 1 to 3 each get a slightly different x position for the model; any other career
		// value keeps the holder at the origin of this panel.
		if(avatar == null)
		{
			avatar = new RotationPlayer(gameObject, "");
			switch (PlayerData.getInstance().data.career)
			{
			case 1:
				avatar.setLocation(222f, -440f, -250f);
				break;
			case 2:
				avatar.setLocation(218f, -440f, -250f);
				break;
			case 3:
				avatar.setLocation(225f, -440f, -250f);
				break;
			}
			avatar.setColliderCenter(0,110f,0);
			avatar.changeBody();
		}
		
		if(tabbed == null){
			tabbed = UICreate.createTabbedPane(gameObject);
			tabbed.needDispose = false;
			tabbed.tabOffset = 60;
			tabbed.tabGap = 10;
			tabbed.setLocation(434,-104);
			tabbed.setSize(544,406);
			// Tab indices are fixed by the order of appending: 0 clothes, 1 weapons, 2 titles.
			// disableProPanel, onBtnClick and setListData depend on these indices.
			tabbed.appendTab<ClothPanel>();
			tabbed.appendTab<WeaponPanel>();
			
			tabbed.appendTab<TitlePanel>();
			
			if(PackUtil.isPackUse)
				tabbed.selectedIndex = PackUtil.fashionPanelIndex;
			else
				tabbed.selectedIndex = 0;
			tabbed.setBgVisible(true);
		}
		
		refreshBodyFashion();
	}
	
	public void setCurrentFashionVo(ToolVO vo,bool clear = false)
	{
		_currentShowFashionVo = vo;
	}
	
	/// <summary>
	/// The argument is passed straight to SetActive, so true shows the panel and false hides it. On
	/// show, the label set is chosen by tab: the title tab (2) uses FashionUtil.titleProp, and any
	/// other tab uses FashionUtil.fashionPro.
	/// </summary>
	public void disableProPanel(bool disable)
	{
		if(proPanel != null)
		{
			proPanel.gameObject.SetActive(disable);
			if(disable)
			{
				if(tabbed.selectedIndex ==2)
				{
					proPanel.setLabel(FashionUtil.titleProp,LanUtil.getValue(101009));
				}else{
					proPanel.setLabel(FashionUtil.fashionPro,LanUtil.getValue(101012));
				}
			}
		}
	}
	
	/// <summary>
	/// The first click creates the property panel under this panel and fills it; later clicks reuse
	/// it through disableProPanel(true).
	/// </summary>
	private void onBtnClick(GameObject btn) {
		if(proPanel == null)
		{
			GameObject tempGo = new GameObject();
			proPanel  =  tempGo.AddComponent<FashionProPanel>();
			tempGo.name  = "FashionProPanel";
			tempGo.layer = gameObject.layer;
			tempGo.transform.parent =  gameObject.transform;
			
			proPanel.gameObject.transform.localPosition = new Vector3(220f,-345f,-500f);
			if(tabbed.selectedIndex ==2)
			{
				proPanel.setLabel(FashionUtil.titleProp,LanUtil.getValue(101009));
			}else{
				proPanel.setLabel(FashionUtil.fashionPro,LanUtil.getValue(101012));
			}
		}else
		{
			disableProPanel(true);
		}
	}

	public void refreshBodyFashion(int btnText = 101011){
	}
	//装备数据展示
	public void showSelectedFashion(ToolVO vo)
	{
		_currentShowFashionVo = vo;
		Dictionary<int, EquipVO> tempData = new Dictionary<int, EquipVO> ();
		avatar.previewBody(FashionUtil.preViewVo);
	}
	//装备数据展示
	public void setListData(Hashtable table)
	{
		_currentShowFashionVo = null;
		//装备栏是刚进入界面发送请求后服务器返回数据打开界面,要关闭所有的光效
		FashionUtil.showLightBg(gameObject,false,0);
		FashionUtil.showLightTitleBg(gameObject,false,0);
		int index = tabbed.selectedIndex;
		GameObject panelObj = tabbed.getPanelByIndex(index);
		int type =  (int)table["type"];

		saveBtn.gameObject.SetActive(true);
		if(index == 0&&type == 2)
		{
			ClothPanel fashionList = panelObj.GetComponent<ClothPanel>();
			if(fashionList != null)
			{
				if((table["list"] as List<object>).Count == 0)
				{
				}else{
					fashionList.setListData(table["list"] as List<object>);
				}
			}
		}
		else if(index == 1&&type == 11)
		{
			WeaponPanel weaponpanel = panelObj.GetComponent<WeaponPanel>();
			if(weaponpanel != null)
			{
				if((table["list"] as List<object>).Count == 0)
				{
				}else
				{
					weaponpanel.setListData(table["list"] as List<object>);
				}
			}
		}
		else if(index == 2&&type == 22)
		{
			TitlePanel titlePanel = panelObj.GetComponent<TitlePanel>();
			if(titlePanel != null)
			{
				titlePanel.setListData(table["list"] as List<object>);
			}
		}
	}
	
	/// <summary>
	/// The same id goes to both the clothes tab and the weapon tab, because each tab's
	/// updateSingleItem can look it up in its own list.
	/// </summary>
	public void rUpdateItem(string id)
	{
		GameObject panelObj = tabbed.getPanelByIndex(0);
		ClothPanel fashionList = panelObj.GetComponent<ClothPanel>();
		if(fashionList != null)
		{
			fashionList.updateSingleItem(id);
		}
		panelObj = tabbed.getPanelByIndex(1);
		WeaponPanel weaponpanel = panelObj.GetComponent<WeaponPanel>();
		if(weaponpanel != null)
		{
			weaponpanel.updateSingleItem(id);
		}
		
	}
	
	public void setCurrentTitle(TitleVo vo)
	{
		_currentShowTitleVo = vo;
	}
	
	/// <summary>
	/// A title with act equal to 1 hides the sprite; any other value shows it with fixed 235x65
	/// dimensions.
	/// </summary>
	public void setCurrentTitleImage(TitleVo vo)
	{
		titleImage.spriteName = vo.id.ToString();
		titleImage.SetDimensions(235,65);
		if(vo.act == 1)
		{
			titleImage.gameObject.SetActive(false);
		}
		else
			titleImage.gameObject.SetActive(true);
	}
	public void updateTitleProp(string str)
	{
	}
	
	public void UpdateforceLabel(int value)
	{
		if(forceLabel != null)
			forceLabel.text = value.ToString();
	}
	
	/// <summary>
	/// Clears the shared current item, tears down the rotating model, and disposes the property
	/// panel if one was created.
	/// </summary>
	public void dispose()
	{
		_currentShowFashionVo = null;
		if(avatar != null)
			avatar.destroy();
		tabbed.selectedIndex = 0;
		GameObject panel = tabbed.getPanelByIndex(0);
		if (panel != null)
		{
			TitlePanel t = panel.GetComponent<TitlePanel>();
			if (t != null)
				t.dispose();
		}
		if(proPanel != null)
		{
			proPanel.dispose();
		}
	}
}
