/*
 * Shows one row of a ranking list. createChildren builds the background, highlight, labels and
 * info button. setData waits 0.1 s and then fills the labels, formatting the value by rank type
 * and tinting the local player's row green. Selection is shared through RankDataCenter's static
 * index and cell; selecting a row sends "sSetRankingModel" so the model panel loads that entry.
 * mySelfSetData reuses a cell for the player's own rank and is replayed from createChildren if it
 * arrives before the children exist.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// 每一条排行榜信息Cell
/// </summary>
using UnityEngine;
public class RankingListCell : DragListCell {
	private const int coupleType = 14;//情侣排行
	private const int factionType = 6;
	private const int wingType = 9;
	/// <summary>
	/// 需要的lable
	/// </summary>
	private UILabel hangLabel;
	public UILabel nameLabel;
	private UILabel fightingLabel, factionForce;
	private Button lookInfoBtn;
	/// <summary>
	/// 从推送协议获得的数据
	/// </summary>
	private RankInfoVO infovo;
	/// <summary>
	/// Set when mySelfSetData runs before createChildren; createChildren then replays the call with
	/// the stored record and type.
	/// </summary>
	private bool isWaiting = false;
	private string str_couple;
	/// <summary>
	/// 背景板
	/// </summary>
	private UIAtlasSimpleBg boadSprite;
	private UISprite selectSprite;
	Dictionary<string, object> mountObjData;
	private Dictionary<string, object> fubenConfig;
	private object data;
	/// <summary>
	/// Pending own-rank record, kept only until mySelfSetData has applied it.
	/// </summary>
	Proto.ProtoRankRecord mySelfData;
	int thisRanktype;
	public RankingListCell () {
	}
	public override void clean() {
		if(boadSprite != null){
			boadSprite.Clean();
			boadSprite = null;
		}
		base.clean ();
	}
	protected override void createChildren () {
		mountObjData = MountEvolutionConfig.getConfig();
		fubenConfig = ConfigManager.getInstance().getMiniJson("zhanyao_fuben") as Dictionary<string, object>;
		
		base.transform.localScale = Vector3.one;
		onClick = onAllClick;
		base.createChildren ();
		boadSprite = UICreate.createUIAtlasSimpleBg(base.gameObject,
			                                           UrlManager.ModuleAtlasPath("ranking", "rankListBoard", "uiatlas"),
													   178,-25 ,175 , -20 );
		boadSprite.GetComponent<UISprite>().SetDimensions(430, 3, 0);
		boadSprite.name = "itemBg";
		
		selectSprite = UICreate.createUISprite(base.gameObject ,"cellSelect" ,175 ,0 );
		selectSprite.GetComponent<UISprite>().SetDimensions(438, 42, 1);
		selectSprite.name = "selectBg";
		selectSprite.active = false;
		hangLabel = UICreate.createLabel (base.gameObject ,"",0,0 );
		hangLabel.transform.localPosition = new Vector3 (-10 ,-2,0);
		hangLabel.name = "hangLabel";
		hangLabel.depth = 2;
		
		nameLabel = UICreate.createLabel (base.gameObject ,"",0,0 );
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.name = "nameLabel";
		nameLabel.depth = 2;
		nameLabel.transform.localPosition = new Vector3 (90,-2,0);
		
		fightingLabel = UICreate.createLabel (base.gameObject ,"",0,0 );
		fightingLabel.pivot = UIWidget.Pivot.Center;
		fightingLabel.depth = 2;
		fightingLabel.name = "fightingLabel";
		
		factionForce = UICreate.createLabel (base.gameObject ,"",0,0 );
		factionForce.pivot = UIWidget.Pivot.Center;
		factionForce.depth = 2;
		factionForce.name = "factionForce";
		factionForce.transform.localPosition = new Vector3 (325,-2,0);
		factionForce.gameObject.SetActive(false);

		lookInfoBtn = UICreate.createButton(base.gameObject ,"button" ,0 ,0 , 125 ,60 , 24);
		lookInfoBtn.setText(LanUtil.getValue("100383"));
		lookInfoBtn.setLocation(330, 0, -10);
		lookInfoBtn.setSize(85,41);
		lookInfoBtn.setDepth(1);
		lookInfoBtn.onClick = looinfoClick;
		lookInfoBtn.gameObject.SetActive(false);
		// Replays an own-rank call that arrived before the labels existed.
		if(isWaiting){
			isWaiting = false;
			mySelfSetData(mySelfData ,thisRanktype);
		}
	}

	protected override void setData (object v) {
		//同一帧调用了多次 会出现数据未准备好的问题
		this.data = v;
		// Schedules the parameterless setData by name; that overload reads whatever this.data
		// holds when it fires.
		Invoke("setData" ,0.1f);
	}
	private void setData(){
		infovo = data as RankInfoVO;
		// With nothing selected yet, the rank-1 row selects itself and requests its model. The
		// index is set to 1 so onAllClick's comparison with rankHang matches.
		if(RankDataCenter.currentSelectedIndex == -1 && infovo.rankHang == 1){
			RankDataCenter.currentSelectedIndex = 1;
			RankDataCenter.currentSelectedIndexCell = this;
			resetSelecte(true);
			AppFacade.getInstance().SendNotification("sSetRankingModel" ,infovo);
		}
		// Faction rows show an extra label with otherID and move the value left; all other rows
		// show the info button instead.
		if(infovo.rankType == factionType)
		{
			factionForce.gameObject.SetActive(true);
			factionForce.text = infovo.otherID.ToString();
			fightingLabel.transform.localPosition = new Vector3 (200,-2,0);
		}
		else
		{
			lookInfoBtn.gameObject.SetActive(true);
			fightingLabel.transform.localPosition = new Vector3 (230,-2,0);
		}
		hangLabel.text = infovo.rankHang +"";
		nameLabel.text = infovo.rankName;
		fightingLabel.text = infovo.rankFighting+"";
		// Type 2 splits the value: 2005 is formatted with 2 and 5, while 1000 or less shows the
		// value plus a suffix text. Type 4 looks up a mount name keyed by the value. Type 5 uses
		// value/1000 as the config key and value%1000-1 as the list index, so 3002 reads entry 1
		// of key "3".
		if(infovo.rankType==2){
			if(infovo.rankFighting > 1000)
				fightingLabel.text = string.Format(LanUtil.getValue(100362), infovo.rankFighting/1000 ,infovo.rankFighting%1000);
			else fightingLabel.text = infovo.rankFighting + LanUtil.getValue(100363);
		}else if(infovo.rankType==4){
			fightingLabel.text = JsonUtil.getString(mountObjData,infovo.rankFighting+".name");
		}else if(infovo.rankType == 5){
			List<object> objList  = JsonUtil.getMiniObject(fubenConfig ,(infovo.rankFighting / 1000).ToString() ) as List<object>;
			fightingLabel.text = JsonUtil.getString(objList ,(infovo.rankFighting % 1000 -1)+".guanka");
		}else if(infovo.rankType == wingType){
			fightingLabel.text = GetWingName(infovo.rankFighting);
		}

		// The local player's row is wrapped in NGUI colour tags [00FF00]...[-].
		if(infovo.rankPlayerID  == PlayerData.getInstance().data.roleId){
			hangLabel.text = "[00FF00]"+infovo.rankHang +"[-]";
			nameLabel.text = "[00FF00]"+infovo.rankName +"[-]";
			fightingLabel.text = "[00FF00]"+fightingLabel.text+"[-]";
			if(infovo.rankType == factionType)
			{
				factionForce.gameObject.SetActive(true);
				factionForce.text = "[00FF00]"+factionForce.text+"[-]";
			}
		}
	}
	/// <summary>
	/// Values below 1000 give an empty name. Otherwise the first digit picks the wing's name list
	/// and digits 3–4 give its level. For 1012 that is wing 1, level 12. With level thresholds
	/// [0,10,20], the loop stops at 20 and takes band 1.
	/// </summary>
	private string GetWingName(int idLevel){
		string name = "";
		if(idLevel < 1000)return "";
		Dictionary<string , object> mDic  = JsonUtil.getMiniObject(RankDataCenter.getConfig() ,"wing") as Dictionary<string, object>;
		List<object> levelList = JsonUtil.getMiniObject(mDic ,"level") as List<object>;
		int maxCount = levelList.Count;
		int locaInList = maxCount - 1;
		int idwing = Convert.ToInt32( idLevel.ToString().Substring(0,1));
		int jieshu = Convert.ToInt32( idLevel.ToString().Substring(2,2));
		// Finds the level band: stops at the first threshold above the level and takes the band
		// before it; if none is above, the last band is taken.
		for(int i = 0 ; i< maxCount ;i++)
		{
			if(jieshu < Convert.ToInt32( levelList[i] ) )
			{
				locaInList = i-1;
				break;
			}
		}
		List<object> nameList = JsonUtil.getMiniObject(mDic ,idwing.ToString()) as List<object>;
		if(nameList != null)
		{
			name = nameList[locaInList].ToString();
		}
		return name;
	}
	/// <summary>
	/// Clicking the selected rank does nothing. Otherwise the previous cell's highlight is cleared
	/// and this cell becomes the shared selection.
	/// </summary>
	private void onAllClick(GameObject go){
		if(infovo.rankHang == RankDataCenter.currentSelectedIndex){
			return;
		}else{
			RankDataCenter.currentSelectedIndex = infovo.rankHang;
			if(RankDataCenter.currentSelectedIndexCell != null){
				RankDataCenter.currentSelectedIndexCell.resetSelecte(false);
			}
			RankDataCenter.currentSelectedIndexCell = this ;
			resetSelecte(true);
			// The characters after the first four of the clicked object's name are parsed as the
			// row number.
			string str = go.name.Substring(4);
			int row = int.Parse(str);
			if(infovo.rankType == coupleType)
			{
				// Couple rows pair up: an even row names its partner from the next row (text
				// 110594) and an odd row from the previous one (text 110593). For example, row 4
				// pairs with row 5.
				if(row % 2 == 0)
					str_couple = string.Format(LanUtil.getValue(110594) ,RankingWindow.instance.GetName(row+1));
				else
					str_couple = string.Format(LanUtil.getValue(110593) ,RankingWindow.instance.GetName(row-1));
				RankingWindow.instance.SetCoupleName(str_couple);
			}
			AppFacade.getInstance().SendNotification("sSetRankingModel" ,infovo);
		}
	}
	private void looinfoClick(GameObject go){
		// Every handled type sets op_Type 1 and the role to view, opens "otherPlayerInfo" and
		// hides the ranking model. Type 3 uses lookType 1, the others lookType 2. Types 3 and 4
		// pass an extra 1 in the module parameter. Unlisted types do nothing.
		switch(infovo.rankType){
			case 1://战力排行榜
			case 2://宠物
			case 5://战胜试炼
				case 9://翅膀
				case 10://法术
				case 11://灵兽
				case 12://武魂
				case 13://行会
			case 14://情侣排行
				OtherPlayerData.lookType=2;
			OtherPlayerData.op_Type=1;
			OtherPlayerData.currentWantLookRoleID = infovo.rankPlayerID;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo"));
			RankModelPanel.instance.SetModelVisible(false);
			break;
			case 3://斗神塔
			OtherPlayerData.lookType = 1;
			OtherPlayerData.op_Type=1;
			OtherPlayerData.currentWantLookRoleID = infovo.rankPlayerID;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 1));
			RankModelPanel.instance.SetModelVisible(false);
			break;
			case 4://坐骑
				OtherPlayerData.lookType=2;
			OtherPlayerData.op_Type=1;
			OtherPlayerData.currentWantLookRoleID = infovo.rankPlayerID;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 1));
			RankModelPanel.instance.SetModelVisible(false);
			break;
			
		}
	}
	public void resetSelecte(bool light){
		if(light){
			selectSprite.active=true;
		}else{
			selectSprite.active=false;
		}
	}
	/// <summary>
	/// Fills this cell as the "my rank" row. It hides the name, background and highlight and
	/// applies the same per-type formatting as setData at shifted positions.
	/// </summary>
	public void mySelfSetData(Proto.ProtoRankRecord vo ,int ranktype){
		mySelfData = vo;
		thisRanktype = ranktype;
		if(lookInfoBtn==null){
			isWaiting = true;
			return;
		}
		if(vo==null)return;
		// Rank 0 shows text 100384; any other rank is formatted into text 100385.
		if(vo.cur_rank == 0)
			hangLabel.text = LanUtil.getValue("100384");
		else
			hangLabel.text = string.Format(LanUtil.getValue("100385") ,vo.cur_rank);
		hangLabel.transform.localPosition = new Vector3 (-20,-13,0);
		this.nameLabel.gameObject.SetActive(false);
		fightingLabel.text = "[00FF00]"+vo.rank_value+"[-]";
		factionForce.gameObject.SetActive(false);
		if(ranktype==2){
			if(mySelfData.rank_value > 1000)
				fightingLabel.text = string.Format(LanUtil.getValue(100362), mySelfData.rank_value/1000 ,mySelfData.rank_value%1000);
			else fightingLabel.text = mySelfData.rank_value + LanUtil.getValue(100363);
		}else if(ranktype==4){
			if(mountObjData==null){
				mountObjData = MountEvolutionConfig.getConfig();
			}
			fightingLabel.text = "[00FF00]"+JsonUtil.getString(mountObjData,vo.rank_value+".name");
		}else if(ranktype == 5){
			List<object> objList  = JsonUtil.getMiniObject(fubenConfig ,(vo.rank_value / 1000).ToString() ) as List<object>;
			fightingLabel.text = "[00FF00]"+JsonUtil.getString(objList ,(vo.rank_value % 1000 -1)+".guanka")+"[-]";
			fightingLabel.transform.localPosition = new Vector3 (223 ,-13 ,0);
		}else if(ranktype == wingType){
			fightingLabel.text = "[00FF00]"+GetWingName(vo.rank_value)+"[-]";
			fightingLabel.transform.localPosition = new Vector3 (225 ,-13 ,0);
		}
		else if(ranktype == factionType)
		{
			factionForce.gameObject.SetActive(true);
			factionForce.text = "[00FF00]"+vo.additional_id.ToString()+"[-]";
			factionForce.transform.localPosition = new Vector3 (320 ,-13 ,0);
			fightingLabel.transform.localPosition = new Vector3 (195 ,-13 ,0);
		}
		else{
			fightingLabel.transform.localPosition = new Vector3 (230 ,-13 ,0);
		}
		boadSprite.gameObject.SetActive(false);
		selectSprite.active=false;
		// Cleared only after the type-2 branch has read it, so a later createChildren will not
		// replay it.
		mySelfData = null;
	}
}
