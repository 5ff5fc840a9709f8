/*
 * Builds the faction shop window: a horizontal DragList of FactionShopListItem cells, a pack list
 * container and a contribution label. OnStart registers a FactionShopMediator, builds the UI and
 * sends sGetFactionShopInfo. setFactionShopType turns the 'factionShop' config section for the
 * current tab into FactionShopListVO cells and requests data again. returnLeftCount then writes
 * the remaining buy counts into the matching cells. Several steps run on Invoke timers, so the
 * cells are filled about 0.5 s after start and the request follows 0.3 s later. destroy removes
 * the mediator and sends menuOpen for the pack view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;



public class FactionShopWindow : Window {
	
	
	/// <summary>
	/// Set by the constructor to the newest window instance.
	/// </summary>
	public static FactionShopWindow instance;
	

	
	private FactionShopMediator mediator;
	
	private DragList dragList;
	
	/// <summary>
	/// Parsed 'factionShop' config, loaded once in initUI and read by setFactionShopType.
	/// </summary>
	private Dictionary<string, object> objData;
	
	private ButtonList buttonList;
	
	private UILabel currentContributionText;
	
	private UILabel tips;
	
	private UIAtlasSimpleBg titleImage;
	
	private UISprite bgImage;
	
	
	private PackListContainer listContainer;
	
	/// <summary>
	/// Config key prefix of the shown tab. For example, 'prop' makes setFactionShopType read
	/// 'prop.id', 'prop.type' and 'prop.&lt;id&gt;'.
	/// </summary>
	public string currType = "";
	
	/// <summary>
	/// Passed to the pack container. The values 13 and 14 switch off sell-all mode in
	/// checkSaleState.
	/// </summary>
	private int windowType=5;
	
	/// <summary>
	/// Numeric shop type read from '&lt;currType&gt;.type'. returnLeftCount ignores replies whose
	/// type differs.
	/// </summary>
	int currentType;


	
	/// <summary>
	/// Read only once, when initUI copies them to the pack container.
	/// </summary>
	public float StartPositionX = -0.44f;
	public float EndPositionX = 1.5f;
	
	/// <summary>
	/// Contribution value from the latest returnLeftCount reply that was accepted.
	/// </summary>
	public int currentContri = 0;


	
	public FactionShopWindow ():base(){
		instance = this;
	}
	
	
	protected override void OnStart (){
		
		mediator = new FactionShopMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);

		
		initUI();


        // Hides the hall salary display while the shop is open. destroy shows it again.
        if (HallPanel.instance != null)
            HallPanel.instance.ShowSalary(false);
	}
	
	

 
	public override void destroy(){

        if (HallPanel.instance != null)
            HallPanel.instance.ShowSalary(true);
		titleImage = null;
		bgImage =null;
		dragList.dispose();
		dragList =null;
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("shop","uiatlas"));



		
		base.destroy();
		// The mediator is removed by its name after base.destroy.
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);


	
		// Asks for the pack view to reopen through a menuOpen notification.
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("packView",-1,2));

	}
	
	
	
	protected void initUI(){
		

		setSize(974,535);
	
		this.content.transform.localPosition = new Vector3(21,-120,0);

		gameObject.name = "factionShop";
	

		// The config is loaded only on the first initUI, and later calls reuse it.
		if (objData == null) 
		{
			objData =  ConfigManager.getInstance().getMiniJson("factionShop") as Dictionary<string, object>;
		}

		bgImage = UICreate.createUISprite(this.gameObject,"ComboBox_defaultImage",265,-532);
		bgImage.SetDimensions(471,30);

		
		
		
		dragList = new DragList(content,new Vector4(185f,-171f,488,400),DragList.Horizontal,"dragList");
		dragList.setCell<FactionShopListItem>(134,240,2,1,70, -35);

		dragList.setLocation(58,-7,0);
		dragList.isHorizontalPage =false;
		dragList.setBarLocation(397,-157,-1);
		dragList.setBarVisible(false);
		// The list sits one above the parent depth and the close button three above it, so the
		// button draws over the list.
		dragList.depth = getParentDepth() + 1;
		this.setCloseBtnDepth(getParentDepth() +3);

        currentContributionText = UICreate.createLabel(content, "", 30, -415, 100, 30,22);
		currentContributionText.name = "currentContributionText";
		currentContributionText.SetDimensions(160,32);

        tips = UICreate.createLabel(content, LanUtil.getValue(100657), 209, -415, 100, 30, 20);
		tips.SetDimensions(213,32);

        tips.fontSize = 22;
		tips.name = "tips";
		tips.effectStyle = UILabel.Effect.None;



		// The first tab is 'prop' with type 0. This request goes out before any cells exist.
		// DelaySetItem later requests again, using the type read from the config.
		currType = "prop";
		currentType = 0;

		
		AppFacade.getInstance().SendNotification("sGetFactionShopInfo",currentType);
			



		GameObject go = new GameObject();
		listContainer = go.AddComponent<PackListContainer>();
		listContainer.name = "listContainer";
		go.layer = content.layer;
		go.transform.parent = content.transform;
		listContainer.gameObject.transform.localPosition = new Vector3(539f,-15f,0);
		listContainer.StartPositionX = StartPositionX;
		listContainer.EndPositionX = EndPositionX;
		listContainer.setDepth(getParentDepth()+1);
		checkSaleState();

		// Pack data is filled after 0.1 s and the shop cells after 0.5 s. Invoke finds these
		// methods by name, so renaming rPackSort or DelaySetItem breaks the calls without any
		// error.
		this.Invoke("rPackSort",0.1f);
		
		this.Invoke("DelaySetItem",0.5f);
	}
	
	
	
	private void DelaySetItem(){

		setFactionShopType(currType);
		
	}
	
	
	/// <summary>
	/// Sell-all mode is off while an auction or mail-writing window is open or windowType is 13 or
	/// 14, and on otherwise.
	/// </summary>
	private void checkSaleState(){
		
		if(listContainer   == null) return;




		if (AuctionWindow.instance != null || WriteMailPane.instance != null||windowType==13||windowType == 14)
		{
			listContainer.setIsAllSale(false,true);
		}
		else
		{
			listContainer.setIsAllSale(true,false);
		}
	}
	
	/// <summary>
	/// These forwarding methods use listContainer, which exists only after initUI.
	/// </summary>
	public void updateItems(UpdateVO vo){

		listContainer.updateItems(vo);
	}


	public void rGetPackInfo(){

		listContainer.setPackItemsData(windowType,1,0);
	}


	public void rPackSort(){
		
		// Unlike rGetPackInfo, this checks for a missing container, and setWindowType calls it.
		if(listContainer != null)
		{
			listContainer.setPackItemsData(windowType,1,0);
		}
		
	}
	


	public void updateMoney()
	{
		listContainer.updateMoney();
	}
	
	public void updateSale(int s)
	{
	
		listContainer.updateSale(s);
			
	}
	
	public void listItemInitOver(){
		listContainer.listItemInitOver();
	}



	/// <summary>
	/// Changing the type re-checks the sell mode and reloads the pack data.
	/// </summary>
	public void setWindowType(int type){
		
		windowType = type;
		checkSaleState();
		rPackSort();


		
	}

	

	
	/// <summary>
	/// Last received list of shop entries with their buy counts. returnInitItem uses it for cells
	/// that are set up after the reply.
	/// </summary>
	List<ProtoLeagueShop> AllListleftCountData;

	public void returnLeftCount(Hashtable obj){

		// obj must hold an int 'type', an int 'currentContri' and a List<ProtoLeagueShop> 'list'.
		// A reply for another tab is dropped, for example type 1 while currentType is 0, so it
		// cannot overwrite the shown cells.
		if((int)obj["type"] != currentType) return;
		currentContri = (int)obj["currentContri"];
		currentContributionText.text = LanUtil.getValue(100658)+ obj["currentContri"];
        currentContributionText.fontSize = 22;
		List<ProtoLeagueShop> list = (List<ProtoLeagueShop>)obj["list"];
		AllListleftCountData = list;
		foreach (ProtoLeagueShop vo in list) {
			updateSingleItem(vo.item_id, vo.buy_num);
		}

	}

	/// <summary>
	/// Called for each cell as it sets up. It applies that id's count from the stored list, and
	/// does nothing if no list has arrived yet.
	/// </summary>
	public void returnInitItem(string id){
		if(null !=AllListleftCountData){
			foreach (ProtoLeagueShop vo in AllListleftCountData) {
				if(id==vo.item_id.ToString()){
					updateSingleItem(vo.item_id, vo.buy_num);
					break;
				}
			}

		}

	}


	/// <summary>
	/// Searches the drag list cells in order by id string. Only the first match is updated, and ids
	/// with no cell are skipped.
	/// </summary>
	private void updateSingleItem(int id, int leftCounts){
		List<ListCell> list = this.dragList.list.cellList;
		FactionShopListItem faction ;
		for (int i = 0; i < list.Count; i++) {
			faction = list[i] as  FactionShopListItem;
			if (faction != null && faction.isThisId(id.ToString()))
			{
				faction.updateLeftCount(leftCounts);
				return;
			}
		}
	}
	
	/// <summary>
	/// Each id listed under '&lt;type&gt;.id' becomes a VO built from '&lt;type&gt;.&lt;id&gt;'.
	/// Ids without a data dictionary are skipped.
	/// </summary>
	public void setFactionShopType(string type){
		currType = type;
		
		
		List<object> list = new List<object>();
		List<object> items = JsonUtil.getMiniObject(objData,currType + ".id") as List<object>;
		if(items != null){

			for (int i = 0; i < items.Count; i++) {
			
				Dictionary<string, object> itemData = JsonUtil.getMiniObject(objData,currType + '.'+ items[i]) as Dictionary<string, object>;
				if( itemData == null)
				{
				
				}
				else 
				{
					FactionShopListVO vo = new FactionShopListVO();
					vo.materialType = System.Convert.ToInt32(itemData["materialType"]);

					vo.lvl = System.Convert.ToInt32(itemData["lvl"]);
					vo.bind = System.Convert.ToInt32(itemData["bind"]);
					vo.id =items[i].ToString();
					// Read from the tab rather than the item, so every entry in the list gets the
					// same shopType.
					vo.shopType= System.Convert.ToInt32( JsonUtil.getMiniObject(objData,currType+".type"));
					// Only the cost field that matches materialType is filled: donateCost for 4 (0
					// when the key is absent), materialArr for 5, and price otherwise.
					// FactionShopUtil.onItemClick reads the same fields.
					if (vo.materialType == 4)
					{
						vo.donateCost =System.Convert.ToInt32(itemData.ContainsKey("donateCost")?itemData["donateCost"]:"0");
					}
					else if (vo.materialType ==5)
					{
                        // Each material entry is a list, copied into an ArrayList of ArrayLists,
                        // the shape that FactionShopUtil.onItemClick casts to.
                        List<object> materialInfo = itemData["material"] as List<object>;
                        ArrayList ar = new ArrayList();
                        for (int j = 0; j < materialInfo.Count;j++ )
                        {
                            List<object>mList = materialInfo[j] as List<object>;
                            ArrayList a = new ArrayList();
                            for (int h = 0; h < mList.Count; h++)
                            {
                                a.Add(mList[h]);
                            }
                            ar.Add(a);
                        }
                        vo.materialArr = ar;
					}
					else
					{
						vo.price= System.Convert.ToInt32(itemData["price"]);
				
					}
				
					// max_number becomes times. onItemClick treats a times of 0 as sold out.
					vo.times = System.Convert.ToInt32(itemData["max_number"]);
					
					list.Add(vo);
				}
			}
		}
		
		
		dragList.setListData(list);
		// Updated after setListData, so the deferred reqData and the returnLeftCount that follows
		// use the new tab's type.
		currentType = System.Convert.ToInt32(JsonUtil.getMiniObject(objData,currType+".type"));
	
		
		this.Invoke("reqData", 0.3f);
		
	}
	

	private void reqData(){
		AppFacade.getInstance().SendNotification("sGetFactionShopInfo",currentType);
	}
	
	
}
