/*
 * Displays one row of the fuben list: a banner image, power, attempts left, purchases left, an
 * award list, a tip marker and a plus button for buying attempts. createChildren loads the atlas
 * asynchronously, and initUI builds the widgets. setData then fills them from a dictionary with
 * the keys id, award, power, left, left_buy_times and type, so setData needs initUI to have run.
 * Pressing plus stores this row in FuBenListWindow.addSelectData and opens fubenBuyWindow. After a
 * purchase, addTimes writes the new counts back into the same dictionary. Select switches power
 * and awards to a chosen difficulty level.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

public class FuBenListCell : DragListCell
{
	private UISprite selectbg;
	private UIAtlasSimpleBg stone;
	private SimpleBg head;
	private UILabel lblTip;
	private UILabel lblName;
	private UILabel lblLeft;
	private UISprite bgAdd;
	private GameObject effect;
	private UIAtlasSimpleBg pic;
	private UILabel award;
	private UISprite tipsSprite;
	/// <summary>
	/// The row's source dictionary. addTimes edits it in place, so the new counts survive a later
	/// setData with the same object.
	/// </summary>
	public Dictionary<string, object> my_data;
	private UILabel lblLeftBuy;
	private DragList awardList;
	private UILabel lblpower;
	public string id;
	private bool s=false;
	private GameObject currentItemEffect;
	/// <summary>
	/// Purchases still available, used by addTimes.
	/// </summary>
	private int leftNum = 0;

	protected override void createChildren()
	{
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);
		base.createChildren();
	}

	private void initUI(LoadParam param)
	{
		this.onClick = onAllClick; 
		UIAtlas atlas = param.uiatlas;
		head = UICreate.createSimpleBg(gameObject, "", 0, 0, 923, 146, 0);
		head.setLocation(0, 0, 0);
		head.depth = 2;

		selectbg = UICreate.createUISprite(gameObject, "cellSelect",0,0, null,null,0);
		selectbg.gameObject.SetActive(false);
		selectbg.SetDimensions(923, 146);
		selectbg.depth = 3;
		selectbg.type = UISprite.Type.Sliced;

		lblpower = UICreate.createLabel(gameObject, "", 148,54 , 100, 30, 20);
		lblpower.depth = 3;
		lblpower.effectStyle = UILabel.Effect.None;

		lblLeft = UICreate.createLabel(gameObject, "", 148,28 , 100, 30, 20);
		lblLeft.depth = 3;
		lblLeft.effectStyle = UILabel.Effect.None;
		lblLeftBuy = UICreate.createLabel(gameObject, "",259, 28, 100, 30, 20);
		lblLeftBuy.depth = 3;
		lblLeftBuy.effectStyle = UILabel.Effect.None;

		award = UICreate.createLabel(gameObject, "",148,1, 100, 30, 20);
		award.depth =3;
		award.effectStyle = UILabel.Effect.None;
		award.text = LanUtil.getValue("110533");

		bgAdd = UICreate.createUISprite(gameObject, "plus", 237f, 30f, onAdd, null, 0);
		bgAdd.depth = 3;

		awardList = new DragList(gameObject, new Vector4(83, -2, 256, 86), DragList.Vertical, "dragList");
		awardList.setCell<FuBenAwardCell>(70, 85, 1, 1,63);
		awardList.setLocation(242, -26,-1);
		awardList.setBarVisible(false);
		awardList.depth = FuBenListWindow.depth + 1;

		tipsSprite = UICreate.createUISprite(gameObject,"tipsIcon",447,56,null,null,0);
		tipsSprite.name = "tipsSprite";
		tipsSprite.depth = 4;
        tipsSprite.SetDimensions(15, 15);
		tipsSprite.gameObject.SetActive(false);
		if (s)
			selected(true);
	}

    public override void showEffect(bool show)
    {
        base.showEffect(show);
        if (currentItemEffect == null)
            return;
        // The glow shows only while the plus button lies inside a 450-unit band starting at the
        // list's scroll offset. For example, with top 100, item 300 and height 40: 100 < 300 and
        // 340 < 550, so it shows.
        int topHeight = (int)dragPanelCon.draggablePanel.gameObject.transform.localPosition.y;
        int bottomHeight = topHeight + 450;
        int itemHeight = (int)(bgAdd.transform.localPosition.y+Mathf.Abs(bgAdd.transform.parent.transform.localPosition.y)); ;
        if (topHeight < itemHeight && itemHeight + bgAdd.height < bottomHeight)
            currentItemEffect.SetActive(true);
        else
            currentItemEffect.SetActive(false);
    }

	protected override void setData(System.Object obj)
	{
		Dictionary<string, object> a =  obj as Dictionary<string, object>;
		my_data = a;
		id = a["id"].ToString();
		// Level 0 power and awards are shown until Select picks another level.
		awardList.setListData( JsonUtil.getMiniObject(my_data, "award.0") as List<object>);
		lblpower.text = string.Format(LanUtil.getValue("110534"),JsonUtil.getMiniObject(my_data, "power.0"));
		if (a.ContainsKey("left"))
		{
			lblLeft.text = LanUtil.getValue("102312") + a["left"];
            bgAdd.gameObject.SetActive(true);
		}
		else
		{
			lblLeft.text = "";
            bgAdd.gameObject.SetActive(false);
		}
        bgAdd.gameObject.SetActive(a.ContainsKey("left"));
        if (a["id"].ToString() == "20001")
            bgAdd.gameObject.SetActive(false);

        // The glow effect is loaded only when no attempts are left but purchases remain. Otherwise
        // any repeating flash is cancelled and the button's full colour is restored.
        if (JsonUtil.getInt(a, "left_buy_times") > 0 && JsonUtil.getInt(a, "left") == 0)
		{
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_addButton", "effects"), loadEffectsCompleted);
		}
		else
		{
			CancelInvoke();
			bgAdd.color = Color.white;
		}

		leftNum = JsonUtil.getInt(a,"left_buy_times");
		// Reset so the next addTimes reads "left" again from this row's data.
		leftTime = 0;
		
		// A type equal to language value 110535 disables the plus sprite and blanks the purchase
		// count.
		if (a["type"].Equals(LanUtil.getValue("110535")))
		{
			bgAdd.enabled = false;
			lblLeftBuy.text = "";
		}
		else
		{
			bgAdd.enabled = true;
			lblLeftBuy.text = string.Format(LanUtil.getValue("110536"), JsonUtil.getInt(a,"left_buy_times"));
		}
		if (a["id"].ToString() == "1")
			bgAdd.enabled = false;

		selectbg.gameObject.SetActive(false);
		
        // Id 20800 has no banner of its own and reuses the image for 20700. Every other id uses
        // "fubenList/<id>.jpg".
        if (a["id"].ToString() == "20800")
        {
            head.Url = UrlManager.GetImagesPath(string.Format("fubenList/{0}.jpg", "20700"));
        }
        else
		    head.Url =  UrlManager.GetImagesPath(string.Format("fubenList/{0}.jpg",  a["id"].ToString()));
	}

	public void showTip(bool b)
	{
		tipsSprite.gameObject.SetActive(b);
	}

	private void loadEffectsCompleted(LoadParam param)
	{
		// A destroyed Unity object compares equal to null, so a load that finishes after the cell
		// is gone does nothing.
		if (gameObject == null)
			return;
		// Only one effect is created per cell, and the loaded bundle is released once it is
		// instantiated.
		if (currentItemEffect == null)
		{
			currentItemEffect = Instantiate(param.assetbundle.Load("GUI_addButton")) as GameObject;
			currentItemEffect.transform.parent = bgAdd.transform;
			currentItemEffect.transform.localScale = Vector3.one;
			currentItemEffect.transform.localPosition = Vector3.zero;
			currentItemEffect.name = "currentItemEffect";
			LoadManager.getInstance().removeResource(param.url);
			EffectUitl.resetShader(currentItemEffect.transform);
		}
	}

	float alpha = 1;
	float flag = 1;

	void flash()
	{
		// Alpha moves 0.05 per call between about 0.1 and 1. Reaching 0.1 flips flag to -1 so
		// alpha rises, and reaching 1 flips it back.
		alpha -= 0.05f * flag;
		if (alpha <= 0.1)
			flag = -1;
		if (alpha >= 1)
			flag = 1;
		bgAdd.color = new Color(1, 1, 1, alpha); ;
	}
	public void loadBodyComplete(LoadParam param)
	{
        effect = Instantiate(param.assetbundle.Load("GUI_FB_gouMai", typeof(GameObject))) as GameObject;
		effect.transform.parent = transform;
		effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = new Vector3(138, -128, 0);
	}

	private int leftTime =0;

	public int getLeft()
	{
		// Rows without "left" hide the plus button and report 1.
		if (!bgAdd.gameObject.activeSelf)
			return 1;
		return JsonUtil.getInt(data, "left");
	}

	public void setLeft(int left)
	{
		lblLeft.text = LanUtil.getValue("102312") + left;
	}

	public void addTimes()
    {
        if (currentItemEffect != null)
            Destroy(currentItemEffect);
		Dictionary<string, object> d = my_data;
		// Reads "left" once after setData, then keeps adding. For example, left 0 with BuyNum 3
		// gives 3, and 5 purchases left drop to 2.
		if (leftTime == 0)
			leftTime = int.Parse(d["left"].ToString());
		leftTime+=FubenBuyWindow.BuyNum;
		d["left"] = leftTime;
		lblLeft.text =  LanUtil.getValue("102312")+  leftTime;
		leftNum = leftNum-FubenBuyWindow.BuyNum;
		lblLeftBuy.text = string.Format(LanUtil.getValue("110536"), leftNum);
		my_data["left_buy_times"] = leftNum;
		FuBenListWindow.addSelectData = my_data;
	}

    public static string selectgame;
	private void onAdd(GameObject g)
	{
		// The (int) cast unboxes, so left_buy_times must be stored as a boxed int. With no
		// purchases left, the message depends on whether vipType is below 109 or equal to it.
		if ((int)my_data["left_buy_times"] == 0 && PlayerData.getInstance().data.vipType<109)
		{
			OperateAlert.getInstance().show("提升VIP等级可提升购买次数");
			return;
		}
		if ((int)my_data["left_buy_times"] == 0 && PlayerData.getInstance().data.vipType == 109)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("110537"));
			return;
		}
		FuBenListWindow.addSelectData = my_data;
		// Sends OnClick to the list's owner so this row is selected before the buy window opens.
		transform.parent.parent.gameObject.SendMessage("OnClick",gameObject,SendMessageOptions.DontRequireReceiver);
		Dictionary<string, object> d = data as Dictionary<string, object>;
		FuBenUtil.fuBenId = 0;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenBuyWindow", 0, 0, null));
	}

    public void onAllClick(GameObject b)
    {
        // The static selectgame records the clicked object's name, shared by all cells.
        if (b != null)
            selectgame = b.name;
        AppFacade.getInstance().SendNotification("sClickFuben", my_data);
    }

	public void Select(bool b,int lvl)
	{
		selectbg.gameObject.SetActive(b);
        if (b)
        {
			// Shows the power and awards for lvl. If that level has no awards, the method returns
			// and the previous awards stay.
			lblpower.text = string.Format(LanUtil.getValue("110538"),JsonUtil.getMiniObject(my_data, "power."+lvl.ToString()));
			if ( JsonUtil.getMiniObject(my_data, "award."+lvl.ToString()) == null)
			{return;}
			awardList.setListData(JsonUtil.getMiniObject(my_data, "award."+lvl.ToString()) as List<object>);
        }
		// This also runs when b is false, so deselecting at level 0 still restores level 0 values.
		if (lvl == 0)
		{
			lblpower.text = string.Format(LanUtil.getValue("110538"),JsonUtil.getMiniObject(my_data, "power."+lvl.ToString()));
			if ( JsonUtil.getMiniObject(my_data, "award."+lvl.ToString()) == null)
			{return;}
			awardList.setListData(JsonUtil.getMiniObject(my_data, "award."+lvl.ToString()) as List<object>);
		}
	}
	public void CleanItemEffect()
	{
		if (currentItemEffect != null)
			Destroy(currentItemEffect);
	}
	public override void clean()
	{
		base.clean();
		// Cleans the base first, then cleans and drops any atlas backgrounds.
		if (pic != null)
		{
			pic.Clean();
			pic = null;
		}

		if (stone != null)
		{
			stone.Clean();
			stone = null;
		}
	}
}
