/*
 * Builds the faction express screens: a car picker, a paged ranking window and minimap icons for
 * cars, all tied to the server through PureMVC notifications. A window registers its mediator and
 * sends an "s_" notification, and the proxy sends the matching request. The proxy's reply handlers
 * check the error code, unpack the body, update FECarData.FECar and post "r_" notifications. The
 * mediators pass those on to their window's view. FactionExpressUtil holds the state they share:
 * paging counters, the faction name and the ClickRankRoad flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// One selectable card for a single car type, with a background, car image, name, level and a cost
/// checkbox. Call CreateSubivews before assigning CarType, because the setter fills the child
/// widgets right away and they must already exist.
/// </summary>
public class FECarDetailView : UnityEngine.MonoBehaviour {
    
    private UISprite bgSprite;
    private UIAtlasSimpleBg carSprite;
    private UILabel nameLabel;
    private UILabel levelLabel;
    public CheckBox selectBox;

    /// <summary>
    /// Backing field for CarType. Write through the property so the card redraws.
    /// </summary>
    private FactionExpressCarType _carType;
    public FactionExpressCarType CarType {
        get {
            return _carType;
        }
        set {
            _carType = value;
            // Assigning a value fills the sprite and labels at once, so assigning before
            // CreateSubivews hits null widgets.
            SetData();
        }
    }

    /// <summary>
    /// Set by FECarRootView. It is raised only when this card's checkbox becomes checked, never
    /// when it is cleared.
    /// </summary>
    public OnFECarViewSelectEventHandler OnCarViewSelected;

    /// <summary>
    /// Builds the widgets in back-to-front order. CalculateNextDepth gives each new widget a depth
    /// above the ones already under this GameObject.
    /// </summary>
    public void CreateSubivews() {
        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard11");
        bgSprite.name = "BgSprite";
        bgSprite.SetDimensions(287, 363);

        carSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionExpress", "greenCar"), 2, 48, 1, 1, 0);
        carSprite.name = "CarSprite";
        carSprite.depth = NGUITools.CalculateNextDepth(gameObject);

        nameLabel = UICreate.createLabel(gameObject, "NameLabel", 0, 0);
        nameLabel.name = "NameLabel";
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.transform.localPosition = new Vector3(0, -74,0);
        nameLabel.depth = NGUITools.CalculateNextDepth(gameObject);

        levelLabel = UICreate.createLabel(gameObject, "LevelLabel", 0, 0);
        levelLabel.name = "LevelLabel";     
        levelLabel.pivot = UIWidget.Pivot.Center;
        levelLabel.transform.localPosition = new Vector3(0, -105, 0);
        levelLabel.depth = NGUITools.CalculateNextDepth(gameObject);

        selectBox = UICreate.createCheckBox(gameObject, "free use", -80, -138);
        selectBox.name = "SelectBox";
        // Checkbox changes go through OnSelectBoxClick, which filters out unchecks before telling
        // the parent.
        selectBox.onStateChange = OnSelectBoxClick;
    }

    private void OnSelectBoxClick(bool state) {
        // Only checked states are passed on. The parent clears the other cards itself, so passing
        // unchecks as well would make it reselect cards.
        if(OnCarViewSelected != null && state)
        {
            OnCarViewSelected(CarType, state);
        }
    }

    /// <summary>
    /// Fills every visible field from FactionExpressUtil lookups keyed by the current CarType.
    /// </summary>
    private void SetData() {
        carSprite.Url = FactionExpressUtil.SpriteNameWithCarType(CarType);
        nameLabel.text = FactionExpressUtil.TitleNameWithCarType(CarType);
        levelLabel.text = FactionExpressUtil.LevelStringWithCarType(CarType);
        // Silver is the one type whose checkbox moves, from x -80 to x -105. Other types keep the
        // position set in CreateSubivews.
        if(CarType == FactionExpressCarType.Silver) {
            selectBox.transform.localPosition = new Vector3(-105, -138, 0);
        }
        selectBox.setText(FactionExpressUtil.CostStringWithCarType(CarType));
    }

    /// <summary>
    /// Only the car sprite owns loaded resources that need Clean. The other widgets just have their
    /// references dropped.
    /// </summary>
    public void DestroySubviews() {
        if (carSprite != null)
        {
            carSprite.Clean();
            carSprite = null;
        }

		nameLabel = null;
		levelLabel = null;
		selectBox = null;

    }    
}


/// <summary>
/// One row of the ranking list: a divider line plus rank, faction name and resource labels laid out
/// from left to right.
/// </summary>
class FECarInfoListCell : AssemblyCSharp.DragListCell {
    private UISprite boadSprite;
    private UILabel rankLabel;
    private UILabel nameLabel;
    private UILabel pointLabel;
    private FECarInfoListVO infovo;
    private object data;

    protected override void createChildren() {
        base.createChildren();
        boadSprite = UICreate.createUISprite(gameObject, "cutoffRule2", 175, 0);
        boadSprite.GetComponent<UISprite>().SetDimensions(540f, 3f, 0f);
        boadSprite.name = "boadSprite";

        rankLabel = UICreate.createLabel(gameObject, "");
        rankLabel.transform.localPosition = new Vector3(-64, 19, 0);
        rankLabel.name = "hangLabel";
        rankLabel.depth = 2;
 
        nameLabel = UICreate.createLabel(gameObject, "");
        nameLabel.name = "nameLabel";
        nameLabel.depth = 2;
        nameLabel.transform.localPosition = new Vector3(125, 19, 0);

        pointLabel = UICreate.createLabel(gameObject, "");
        pointLabel.depth = 2;
        pointLabel.name = "pointLabel";
        pointLabel.transform.localPosition = new Vector3(322, 19, 0);
    }

    /// <summary>
    /// Stores the row data and fills the labels 0.1 seconds later through the parameterless
    /// overload, which Invoke finds by name.
    /// </summary>
    protected override void setData(object v) {
        data = v;
        Invoke("setData", 0.1f);
    }

    private void setData() {
        infovo = data as FECarInfoListVO;
        // Rows whose name matches the player's own faction are drawn green and every other row
        // white. Both colours are set each time because cells are reused for new data.
        if(infovo.item_name == AssemblyCSharp. PlayerData.getInstance().data.factionVo.name) {
            rankLabel.color = nameLabel.color = pointLabel.color = Color.green;
        } else {
            rankLabel.color = nameLabel.color = pointLabel.color = Color.white;
        }
        rankLabel.text = infovo.item_rank + "";
        nameLabel.text = infovo.item_name;
        pointLabel.text = infovo.item_resource + "";

    }


}
/// <summary>
/// One ranking entry as read from the "rank_set" list that is passed to the list cells.
/// </summary>
internal class FECarInfoListVO
{
    public int item_rank;
    public string item_name;
    public int item_resource;
    public long league_id;
    public int pixel_x;
    public int pixel_y;
}
/// <summary>
/// Links FECarInfoWindow to the "r_FERankInfo" notification, which carries one page of ranking
/// data.
/// </summary>
class FECarInfoMediator : PureMVC.Patterns.Mediator {

    public const string NAME = "FECarInfoMediator";

    public FECarInfoMediator(object viewComponent)
        : base(NAME, viewComponent) {

    }
    public FECarInfoWindow GetView()
    {
        return base.ViewComponent as FECarInfoWindow;
    }
    public override System.Collections.Generic.IList<string> ListNotificationInterests() {
        System.Collections.Generic.List<string> ls = new System.Collections.Generic.List<string>();
        ls.Add("r_FERankInfo");
        return ls;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification) {

        string type = notification.Name;
        object body = notification.Body;
        switch (type) {
            case "r_FERankInfo":
                // The body is expected to be a Hashtable with "rank_set" and "left_time" keys,
                // which FECarInfoWindow.setData reads.
                GetView().setData(body as Hashtable);
                break;
        }
    }
}
/// <summary>
/// Car position record with type, id, world x and y, and owner name, used by FECarMapIcon to place
/// and label icons.
/// </summary>
public class FECarInfoVO
{
    public int type;
    public long id;
    public int x;
    public int y;
    public string name;

    public FECarInfoVO()
    {
    }
}
/// <summary>
/// Ranking window. It shows the countdown or the schedule, a paged ranking list, and buttons to
/// find the car and read the rules.
/// </summary>
class FECarInfoWindow : Window {
    private SimpleBg titleBg;
    private UISprite modelBg;
    private UISprite bgSprite;
    private UILabel timeLal;
    private UILabel titleLal;
    private UISprite boadSprite;
    private DragList dragList;
    private Button findButton;
    private Button txtButton;

    /// <summary>
    /// Activity schedule data, loaded only when no time is left, to list the start and end windows.
    /// </summary>
    Dictionary<string, object> config;
    Dictionary<string, object> currConfig;
    List<object> startTime;
    List<object> endTime;
    /// <summary>
    /// Remaining seconds from the server. onLeftTime lowers it by one each time the timer fires.
    /// </summary>
    private int left_time;

    /// <summary>
    /// Builds the UI, which also requests the first ranking page, then registers the mediator that
    /// receives the replies.
    /// </summary>
    protected override void OnStart() {
        updateReaderQ(3400);
        setSize(757, 463);
        initUI();
        AppFacade.getInstance().RegisterMediator(new FECarInfoMediator(this));
    }

    protected override void OnLaterStart() {
        base.OnLaterStart();
    }
    protected void initUI() {
        titleBg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("faction/FECarTitle.png") ,406, -37, 416, 63);
		titleBg.setLocation (406,-37,0);
		titleBg.depth = 1;
		
        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 378, -203);
        bgSprite.SetDimensions(724, 366);
        bgSprite.name = "BgSprite";

        modelBg = UICreate.createUISprite(content, "defaultBaseboard1", 443, -204);
        modelBg.depth = 1;
        modelBg.SetDimensions(579, 352);
        modelBg.name = "ModelBg";
        timeLal = UICreate.createLabel(content, "");
        timeLal.transform.localPosition = new Vector3(19, -95, 0);
        timeLal.depth = 2;
        timeLal.name = "TimeLal";
        timeLal.effectStyle = UILabel.Effect.None;
        timeLal.fontSize = 24;

        titleLal = UICreate.createLabel(content, LanUtil.getValue("102430"));
        titleLal.transform.localPosition = new Vector3(188, -54, 0);
        titleLal.depth = 2;
        titleLal.name = "TitleLabel";
        titleLal.text = LanUtil.getValue(102430);

        boadSprite = UICreate.createUISprite(gameObject, "cutoffRule2", 442, -119);
        boadSprite.GetComponent<UISprite>().SetDimensions(540f, 3f, 0f);
        boadSprite.name = "boadSprite";
        boadSprite.depth = 1;

        // A horizontal DragList with bars hidden. isNeedToLoadNextData makes it call
        // newDataCallBack when more rows are needed.
        dragList = new DragList(content, new Vector4(172, -106, 544, 299), DragList.Horizontal, "dragList");
        dragList.setCell<FECarInfoListCell>(47, 535, 1, 1, 173, 16);
        dragList.setLocation(269, -116, -1);
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();
        dragList.isNeedToLoadNextData = true;
        dragList.autoRefreshNextPageCallBack = newDataCallBack;

        findButton = UICreate.createButton(content, LanUtil.getValue(102427), 86, -257);
        findButton.onClick = findButtonClick;

        txtButton = UICreate.createButton(content, LanUtil.getValue(102428), 86, -342);
        txtButton.onClick = txtButtonClick;
        // Asks for ranking page 1. The reply comes back through FECarInfoMediator to setData.
        AppFacade.getInstance().SendNotification("s_FERankInfo", 1);
        // Hides the hall salary display while this window is open. destroy shows it again.
        if (HallPanel.instance != null)
            HallPanel.instance.ShowSalary(false);
    }
    
    /// <summary>
    /// Sends "s_FECarPosition", which some handler outside this file picks up.
    /// </summary>
    private void findButtonClick(GameObject obj) {
        AppFacade.getInstance().SendNotification("s_FECarPosition");
    }

    private void txtButtonClick(GameObject obj) {
        IntroduceWindow.getInstance(LanUtil.getValue("102429")).show();
    }

    /// <summary>
    /// Paging callback. It asks for the page from CalcPageNum(1) while currPage is below allPage,
    /// and otherwise shows an alert that there is nothing more.
    /// </summary>
    void newDataCallBack()
    {
        if(FactionExpressUtil.currPage < FactionExpressUtil.allPage)
        {
            AssemblyCSharp.AppFacade.getInstance().SendNotification("s_FERankInfo", FactionExpressUtil.CalcPageNum(1));
        }else
			OperateAlert.getInstance().show (LanUtil.getValue ("100382"));
    }

    /// <summary>
    /// An empty list means this is the first page, so it replaces the data. Any later page is
    /// appended, so scrolling adds rows instead of resetting the list.
    /// </summary>
    public void setData(Hashtable data) {
        if(dragList.getTileList.items.Count == 0) {
            dragList.setListData(data["rank_set"] as List<object>);
        }else {
            dragList.addNewData(data["rank_set"] as List<object>);
        }
        left_time = (int)data["left_time"];
        // A positive left_time shows a countdown and registers onLeftTime with the default frame
        // timer. Zero or less shows the schedule instead.
        if(left_time > 0) {
            timeLal.text = string.Format(LanUtil.getValue(102425),TimeTransform.getInstance().transSeconds5(left_time));
            FrameTimerManager.getTimer("default").add(1, 0, onLeftTime);
        }else {
            timeLal.text = LanUtil.getValue(102431);

            // Reads the activity config entry under key "100000020". Its start_time and end_time
            // lists hold the same number of pairs, indexed together.
            config = ActivityConfig.getConfig();
            currConfig = JsonUtil.getMiniObject(config, "100000020") as Dictionary<string, object>;
            startTime = JsonUtil.getMiniObject(currConfig, "start_time") as List<object>;
            endTime = JsonUtil.getMiniObject(currConfig, "end_time") as List<object>;
            // Appends one line per window. The two numbers of each pair are joined with a colon,
            // the second passed through secondFill. For example, [20,0] and [20,30] give "20:" +
            // secondFill(0) + "-20:" + secondFill(30).
            for(int i = 0; i < startTime.Count; i ++)
            {
                timeLal.text += JsonUtil.getInt(startTime, i + ".0") + ":" + TimeTransform.getInstance().secondFill(JsonUtil.getInt(startTime, i + ".1")) + "-" + JsonUtil.getInt(endTime, i + ".0") + ":" + TimeTransform.getInstance().secondFill(JsonUtil.getInt(endTime, i + ".1")) + "\n";
            }
        }
        
    }

    /// <summary>
    /// Timer tick. It lowers the cached seconds and redraws the text without asking the server
    /// again.
    /// </summary>
    void onLeftTime() {
        left_time --;
        timeLal.text = string.Format(LanUtil.getValue(102425),TimeTransform.getInstance().transSeconds5(left_time));
    }
    /// <summary>
    /// Unloads the title image, removes the countdown timer and the mediator, and shows the salary
    /// display again before the base teardown.
    /// </summary>
    public override void destroy() {
		if (titleBg != null) {
			titleBg.Unload ();
			titleBg = null;
		}
        FrameTimerManager.getTimer("default").remove(onLeftTime);
        AppFacade.getInstance().RemoveMediator(FECarInfoMediator.NAME);
        if (HallPanel.instance != null)
            HallPanel.instance.ShowSalary(true);
        base.destroy();
    }
}
/// <summary>
/// Minimap marker for an express car or an NPC. It draws an atlas image with a coloured name label
/// and places itself from world coordinates.
/// </summary>
public class FECarMapIcon : MonoBehaviour {

    private UIAtlasSimpleBg image;
    private UILabel label;

    /// <summary>
    /// Car icons get a 30x27 image, with the name in green for the player's own faction and red for
    /// any other. NPC types get a 40x60 "player" image and a fixed localized green label.
    /// </summary>
    public void CreateSubviews(FECarInfoVO vo, Vector2 originPosition, FECarMapIconType type = FECarMapIconType.CAR)
    {
        string str = "";
        string img = "icon_factionExpressCar";
        if(type == FECarMapIconType.CAR)
        {
            if(vo.name !=  AssemblyCSharp.PlayerData.getInstance().data.factionVo.name)
            {
                str = "[FF0000]" + vo.name + "[-]";
            }else
            {
                str = "[00ff00]" + vo.name + "[-]";
            }
            image = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("mapicon", img), 0, 0, 30, 27);

        }else
        {
            if(type == FECarMapIconType.NPC_1)
            {
                str = "[00FF00]" + LanUtil.getValue(102423) + "[-]";
            }else
            {
                str = "[00FF00]" + LanUtil.getValue(102424) + "[-]";
            }
            img = "player";
            image = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("mapicon", img), 0, 0, 40, 60);
        }
        // Both children are named after vo.id, which keeps icons for different records apart in
        // the hierarchy.
        image.name = vo.id.ToString();
        image.setDepth(2);
        label = UICreate.createLabel(gameObject, str);
        label.name = "NameLabel_" + vo.id;
        label.pivot = UIWidget.Pivot.Center;
        label.depth = 3;
        // The label sits 20 units up for the small car image and 40 for the taller NPC image, so
        // it clears the graphic.
        if(type == FECarMapIconType.CAR)
        {
            label.transform.localPosition = new Vector3(0, 20, 0);
        }else
        {
            label.transform.localPosition = new Vector3(0, 40, 0);
        }
        // Positioning comes last because SetPosition reads image.h, which is only set once the
        // image exists.
        SetPosition(vo, originPosition);
    }

    public void DestroySubviews()
    {
        if (image != null)
        {
            image.Clean();
            image = null;
        }
        label = null;
    }

    /// <summary>
    /// Maps world (x, y) to a minimap point relative to originPosition, then lifts it by half the
    /// image height. The result is truncated to whole units, at z -2.
    /// </summary>
    public void SetPosition(FECarInfoVO vo, Vector2 originPosition) {
        Vector2 point = AssemblyCSharp.WorldMapUtil.getSmallMapPointByWorldPoint(new Vector2(vo.x, vo.y), originPosition, 30401);
        point.y += image.h/2;
        gameObject.transform.localPosition = new Vector3((int)point.x, (int)point.y, -2);
    }
}
/// <summary>
/// Routes "r_FECarInfo" from the proxy to the car picker's remaining-times label.
/// </summary>
public class FECarMediator : PureMVC.Patterns.Mediator {

    public const string NAME = "FECarMediator";
    
    public FECarMediator(object viewComponent)
		: base(NAME, viewComponent) {
		    
	}

	public FECarWindow GetView()
	{
		return base.ViewComponent as FECarWindow;
	}
	
	public override System.Collections.Generic.IList<string> ListNotificationInterests() {
		List<string> ls = new List<string> ();
		ls.Add("r_FECarInfo");
		return ls;
	}

	public override void HandleNotification( PureMVC.Interfaces.INotification notification) {

		string type = notification.Name;
		System.Object body = notification.Body;
        switch (type)
		{
            case "r_FECarInfo":
                // The body is the int left_times unpacked by FECarProxy.RCarLeftTimeInfo.
                GetView().carView.SetLeftTimeText((int)body);
				break;
			
		}
	}	
}
/// <summary>
/// Server bridge for the express feature. The constructor subscribes handlers to message IDs on the
/// default connection, and the public S methods send the matching requests.
/// </summary>
public class FECarProxy : PureMVC.Patterns.Proxy {
    
    private IConnection connection;
	public static string NAME = "FECarProxy";
    public FECarProxy() : base (NAME){

		connection = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("50400321", RFactionExpressEnter);
        MsgUtil.addEventListener("50100645", RChooseCar);
        MsgUtil.addEventListener("50100646", RCarLeftTimeInfo);
        MsgUtil.addEventListener("50400323", rFactionExpressCarInfo);
        MsgUtil.addEventListener("80400379", feCarDispose);
    }
    public void SChooseCar(int type) {
        Proto10100645 proto = new Proto10100645();
        proto.type = type;
        connection.sendMsg(proto);
    }

    /// <summary>
    /// On success it stores the chosen car's id in FECarData.FECar and asks the menu system to open
    /// the car window module. Error codes other than zero are ignored.
    /// </summary>
    void RChooseCar(object data) {
        if(((ByteCode)data).getErrorCode() == 0) {
            Proto50100645 proto = (Proto50100645)MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto50100645));
            FECarData.FECar = proto.car_id;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionExpressCarWindow", 2));
        }
    }
    
    public void SCarLeftTimeInfo() {
        BaseCmd cmd = new BaseCmd(10100646);
        connection.sendMsg(cmd);
    }

    /// <summary>
    /// Passes the server's left_times on as "r_FECarInfo" for FECarMediator.
    /// </summary>
    void RCarLeftTimeInfo(object data) {
        if(((ByteCode)data).getErrorCode() == 0){
            Proto50100646 proto = (Proto50100646)MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto50100646));
            AppFacade.getInstance().SendNotification("r_FECarInfo", proto.left_times);
        }
    }

    public void SFactionExpressEnter() {
        BaseCmd cmd = new BaseCmd(10400321);
        connection.sendMsg(cmd);
    }


    /// <summary>
    /// On success it opens the activity module. No data is read from the reply.
    /// </summary>
    void RFactionExpressEnter(object data) {
        if(((ByteCode)data).getErrorCode() == 0) {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", -1, 2));
        }
    }

    public void sFactionExpressCarInfo()
    {
        BaseCmd cmd = new BaseCmd(10400323);
        connection.sendMsg(cmd);
    }
    /// <summary>
    /// Two modes chosen by FactionExpressUtil.ClickRankRoad. When set, the player walks to the car
    /// whose name matches factionName and the flag is then cleared. Otherwise a car with a non-zero
    /// id becomes the tracked FECar and is sent out as a UsData.
    /// </summary>
    void rFactionExpressCarInfo(object obj) {
         if(((ByteCode)obj).getErrorCode() == 0){
            Proto50400323 proto = (Proto50400323)MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto50400323));
            if(FactionExpressUtil.ClickRankRoad){
               if(proto.item_set != null && FactionExpressUtil.factionName == proto.item_set.name) {
                    // A dead player does not move, and the flag stays set, so a later reply can
                    // still trigger the walk.
                    if(RolePlayer.getInstance().isDead) {
                        return;
                    }
                    GlobalVar.gameWorld.moveTo(new Vector2(proto.item_set.x, proto.item_set.y));
                    FactionExpressUtil.ClickRankRoad = false;
                    // Clearing both values stops later car-info replies from moving the player
                    // again.
                    FactionExpressUtil.factionName = "";
            }
           }else
           {
               if(proto.item_set != null && proto.item_set.id != 0) {
                    UsData us = new UsData();
                    us.kind = proto.item_set.type;
                    us.roleId = proto.item_set.id;
                    us.nickname = proto.item_set.name;
                    us.px = proto.item_set.x;
                    us.py =proto.item_set.y;
                    FECarData.FECar = us.roleId;
                    AppFacade.getInstance().SendNotification("r_FECarPositionInfo", us);
                    
                }
           }
         }
    }
    /// <summary>
    /// Clears the tracked car and stops automatic movement. This runs whatever the message content
    /// is.
    /// </summary>
    void feCarDispose(object obj) {
        FECarData.FECar = 0;
        HookControl.Instance.Stop();
    }
}

/// <summary>
/// Car picker: a title, three FECarDetailView cards side by side, a confirm button, tips and a
/// remaining-times label.
/// </summary>
public class FECarRootView : UnityEngine.MonoBehaviour {
	
	private UISprite titleBg;
	private UILabel titleLabel;
	
	private Button button;

	private UILabel tipLabel;
	private UILabel leftTimeLabel;
	
	/// <summary>
	/// The three cards in creation order. Selection is kept exclusive by OnCarViewSelect.
	/// </summary>
	private List<FECarDetailView> carList;
	
	/// <summary>
	/// The type last selected. It is sent to the server when the button is pressed.
	/// </summary>
	public FactionExpressCarType selectType;
	
	public void CreateSubviews() {
		titleBg = UICreate.createUISprite(gameObject, "titleBg2", 5, 231);
		titleBg.SetDimensions(317, 33);
		titleBg.name = "TitleBg";
		
		titleLabel = UICreate.createLabel(gameObject, LanUtil.getValue(102422));
		titleLabel.name = "TitleLabel";
		titleLabel.pivot = UIWidget.Pivot.Center;
		titleLabel.transform.localPosition = new Vector3(5, 229, 0);
		titleLabel.fontSize = 24;
		titleLabel.depth = NGUITools.CalculateNextDepth(gameObject);
		
		button = UICreate.createButton(gameObject, LanUtil.getValue(102410), 395, -197);
		button.name = "Button";
		button.onClick = OnButtonClick;
		button.setDepth (2);
		
		tipLabel = UICreate.createNormalLabel(gameObject, LanUtil.getValue(102409) + "\n" + LanUtil.getValue(102420), -453, -187);
		tipLabel.name = "TipLabel";
		tipLabel.SetDimensions(500, 60);
		tipLabel.depth = NGUITools.CalculateNextDepth(gameObject);
		
		leftTimeLabel = UICreate.createNormalLabel(gameObject, string.Format(LanUtil.getValue(102413),0), 163, -206);
		leftTimeLabel.name = "LeftTimeLabel";
		leftTimeLabel.SetDimensions(200, 26);
		leftTimeLabel.depth = NGUITools.CalculateNextDepth(gameObject);
		carList = new List<FECarDetailView>();
		CreateCarList();
		// Starts with Bronze checked and every other card unchecked.
		OnCarViewSelect(FactionExpressCarType.Bronze, true);
	}
	
	public void SetLeftTimeText(int leftTimes) {
        leftTimeLabel.text = string.Format(LanUtil.getValue(102413), leftTimes);
    }
    
	/// <summary>
	/// Gives the chosen type the passed state and every other card the opposite. Cards only report
	/// true, so one card ends up checked.
	/// </summary>
	private void OnCarViewSelect(FactionExpressCarType type, bool state) {
		selectType = type;
		foreach(FECarDetailView view in carList)
		{
			view.selectBox.Selected = (view.CarType == type) ? state : !state;
		}
	}
	
	/// <summary>
	/// Sends "s_FEChooseCar" with selectType only if some checkbox is checked, and otherwise shows
	/// a prompt.
	/// </summary>
	private void OnButtonClick(GameObject obj)
	{
		bool isHave = false;
		foreach(FECarDetailView view in carList)
		{
			if(view.selectBox.Selected)
			{
				isHave = true;
			}
		}
		if(isHave)
		{
			AssemblyCSharp.AppFacade.getInstance().SendNotification("s_FEChooseCar", (int)selectType);
		}else
		{
			OperateAlert.getInstance().show(LanUtil.getValue(102421));
		}
	}
	
	/// <summary>
	/// Creates one card per type value from 0 to 2, spaced 312 units apart at x -312, 0 and 312.
	/// Each card's widgets are built before its CarType is assigned.
	/// </summary>
	private void CreateCarList() {
		DestroyCarList();
		for (int i = 0; i < 3; i++)
		{
			FECarDetailView view = UICreate.create<FECarDetailView>(gameObject, -312+i * 312, 25);
			view.CreateSubivews() ;
			view.name = "FECarDetailView_" + i;
			view.CarType = (FactionExpressCarType)i;
			view.OnCarViewSelected = OnCarViewSelect;
			carList.Add(view);
		}
	}
	
	/// <summary>
	/// Releases each card's widgets. A null or empty list does nothing.
	/// </summary>
	private void DestroyCarList() {
		if(carList == null || carList.Count == 0)
			return;
		int childrenCount = carList.Count;
		for(int i = 0; i < childrenCount; i++)
		{
			FECarDetailView view = carList[i];
			view.DestroySubviews();
			view = null;
		}
	}
	public void DestroySubviews() {
		DestroyCarList();
		titleLabel = null;
		tipLabel = null;
		leftTimeLabel = null;
		button = null;
	}
}
/// <summary>
/// Car picker window. It hosts FECarRootView and asks for the remaining times when it opens.
/// </summary>
public class FECarWindow : Window {

    public FECarRootView carView;
    
	/// <summary>
	/// The view is built and the mediator registered before "s_FECarInfo" is sent, so the reply has
	/// a listener and a carView to update.
	/// </summary>
	protected override void OnStart () {
		base.OnStart();
		InitUI();
		AppFacade.getInstance().RegisterMediator(new FECarMediator(this));
		AppFacade.getInstance().SendNotification("s_FECarInfo");
    }
    
    private void InitUI() {
		setSize(974, 535);
        name = "factionExpressCarWindow";
		UISprite imageBg = UICreate.createUISprite(imageContain, "defaultBaseboard2", 500, -328);
		imageBg.SetDimensions(946, 490);
		imageBg.depth = -1;

		carView = UICreate.create<FECarRootView>(content, 498, -290);
        carView.name = "FECarRootView";
		carView.CreateSubviews();
	}
	
	/// <summary>
	/// Tears down the view and mediator and releases the factionExpress UI atlas resource before
	/// the base teardown.
	/// </summary>
	public override void destroy()
	{
		carView.DestroySubviews();
		AppFacade.getInstance().RemoveMediator(FECarMediator.NAME);
        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("factionExpress", "uiatlas"));
        base.destroy();
	}
    
}
/// <summary>
/// Command bound to ranking notifications. It looks up FERankProxy from the facade once and reuses
/// it on later runs.
/// </summary>
public class FERankCommand : PureMVC.Patterns.SimpleCommand {
    
    private FERankProxy proxy;

	public override void Execute (PureMVC.Interfaces.INotification notification) {
		if(proxy == null){
			proxy = Facade.RetrieveProxy(FERankProxy.NAME) as FERankProxy;
		}
		string type = notification.Name;
		object body = notification.Body;
	}
}
