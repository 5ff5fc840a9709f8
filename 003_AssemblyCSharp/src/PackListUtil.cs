/*
 * Keeps the client-side model of the bag: a slot table keyed by slot index, plus five window
 * tables. Table 0 mirrors the slots, and tables 1 to 4 group items by ToolUtil.getItemPackType.
 * setDataProvides must run first; until then, update and most queries return early or null.
 * UpdateVO batches pass through update, are queued as PLUUpdateItem entries, and refreshList
 * applies them to every table.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class PackListUtil
{
	public static Dictionary<int,bool> IntensifyDic = new Dictionary<int, bool>();
	public static Dictionary<int,bool> UpgradeDic = new Dictionary<int, bool>();
	const int ADD = 1;
	const int DEL = 2;
	private static PackListUtil instance;
	/// <summary>
	/// Maps slot index to IToolVO. Emptied slots may remain as keys holding null, which currCounts
	/// skips.
	/// </summary>
	private Hashtable _packList;
	private int _packCapacity;
	/// <summary>
	/// Index 0 maps slot index to item, with null for empty slots. Indexes 1 to 4 each hold one
	/// category, under keys unrelated to slot index.
	/// </summary>
	private List<Hashtable> _dataProvides;
	private List<PLUUpdateItem> updataList;
	
	public static int packWinIndex = 0; //窗口打开位索引 0为所有
	
	private IToolVO tmpToolVO;
	
	public PackListUtil()
	{
	}
	public static PackListUtil getInstance(){
		if(instance == null){
			instance = new PackListUtil();
		}
		return instance;
	}
	
	/// <summary>
	/// Capacity is stored even when list is null, but then no tables are created. Otherwise every
	/// table is replaced, so a repeated call discards the previous contents before the list is
	/// applied as one ADD batch.
	/// </summary>
	public void setDataProvides(int packcount,List<PackUpdateVO> list){
		_packCapacity = packcount;
		if(list == null) return;
		updataList = new List<PLUUpdateItem>();
		_packList = new Hashtable();
		_dataProvides = new List<Hashtable>();
		int i =0;
		for(;i < 5;i++){
			Hashtable ht = new Hashtable();
			_dataProvides.Add(ht);
		}
		UpdateVO vo = new UpdateVO(UpdateConfig.ADD);
		vo.uList = list;
		update(vo);
	}
	
	/// <summary>
	/// Returns a shallow clone, so callers can reshape the table but share the item objects. The
	/// index is recorded in packWinIndex. A negative index resets it to 0 and returns null, and any
	/// index of 4 or more returns category 4.
	/// </summary>
	public Hashtable getDataProvides(int index = 0){
		if(_dataProvides == null) return null;
		packWinIndex = index;
		if(index <= -1){
			packWinIndex = 0;
			return null;
		}else if(index >= 4){
			return _dataProvides[4].Clone() as Hashtable;
		}else if(index == 0){
			// Writes null for each missing slot below capacity, so the clone lists empty slots
			// too: with capacity 3 and only slot 1 filled, keys 0, 1 and 2 come back.
			int i = 0;
			for(;i < _packCapacity;i++){
				if(_dataProvides[0][i] != null) continue;
				_dataProvides[0][i] = null;
			}
			return _dataProvides[0].Clone() as Hashtable;
		}
		return _dataProvides[index].Clone() as Hashtable;
	}
	
	/// <summary>
	/// Each batch ends with DragUpdatePool.doUpdate, after the ids it touched have been registered.
	/// </summary>
	public void update(UpdateVO vo){
		if(_packList == null) return;
		if(vo.type == UpdateConfig.ADD){
			Add(vo);
		}else{
			Del(vo);
			
			AssemblyCSharp.HookControl.Instance.IsCanPickUp = true;
		}
		DragUpdatePool.getInstance().doUpdate();
	}

	/**增加 */
	private void Add(UpdateVO vo){
		PackUpdateVO pu;
		var len = vo.uList.Count;
		for(int i = 0;i < len;i++){
			pu = vo.uList[i];
			DragUpdatePool.getInstance().addUpdateList(pu.id);
		}
		addUpdateList(vo.uList);
	}
	/**扣除道具 */
	private void Del(UpdateVO vo){
		// Only rows whose remaining count falls to 0 or below are queued for removal; a partial
		// deduction just lowers counts in place. For example, a stack of 5 with pu.count 2 keeps
		// 3, while pu.count 5 removes it.
		List<PackUpdateVO> delList = new List<PackUpdateVO>();
		PackUpdateVO pu;
		for(int i = 0,len = vo.uList.Count;i < len;i++){
			pu = vo.uList[i];
			tmpToolVO = _packList[pu.index] as IToolVO;
			if(tmpToolVO == null){
				
			}else if(tmpToolVO.id != null && tmpToolVO.counts > 0){
				pu.id = tmpToolVO.id;
				tmpToolVO.counts-=pu.count;
				if(tmpToolVO.counts <= 0){
					delList.Add(pu);
				}
				DragUpdatePool.getInstance().addUpdateList(tmpToolVO.id);
			}
		}
		addUpdateList(delList,DEL);
	}
	
	private void addUpdateList(List<PackUpdateVO> list,int action = ADD){
		PackUpdateVO pu;
		PLUUpdateItem uItem;
		var len = list.Count;
		for(int i = 0;i < len;i++){
			pu = list[i];
			uItem = new PLUUpdateItem();
			uItem.index = pu.index;
			uItem.data = pu;
			uItem.action = action;
			updataList.Add(uItem);
		}
		refreshList();
	}
	
	/// <summary>
	/// Applies queued items in order. DEL clears the slot from its category table, the mirror and
	/// _packList. ADD builds a fresh VO with fillProp, skips it if it has no id, a negative index
	/// or a non-positive count, and replaces whatever occupied the slot.
	/// </summary>
	private void refreshList(){
		if(_packList == null) return;
		if(!(updataList.Count > 0)) return;
		PLUUpdateItem item;
		IToolVO vo;
		int i = 0;
		for(;i < updataList.Count;i++){
			item = updataList[i];
			if(item == null){
				
			}else if(item.action == DEL){
				tmpToolVO = _packList[item.index] as IToolVO;
				if(tmpToolVO == null) continue;
				
				delFromPackList(tmpToolVO);
				
				tmpToolVO = null;
				_packList.Remove(item.index);
			}else if(item.action == ADD){
				vo = fillProp(item);
				if(vo == null) continue;
				if(vo.id == null || vo.id == "") continue;
				if(vo.index < 0) continue;
				if(vo.counts <= 0) continue;
				
				(vo as ToolVO).isNew = item.data.new_tag==0;
				
				// When a slot is overwritten, the old item is first taken out of its category
				// table, and its id is also registered with DragUpdatePool.
				IToolVO ivo = _packList[item.index] as IToolVO;
				
				if(ivo !=null) {
					delFromPackList(ivo);
					
					addToPackList(vo);
					DragUpdatePool.getInstance().addUpdateList(ivo.id);
				}else{
					addToPackList(vo);
				}
				_packList[item.index] = vo;
			}
		}
		updataList = new List<PLUUpdateItem>();
	}

	/// <summary>
	/// Items with category 0 or below enter neither the category table nor the mirror, although
	/// refreshList still stores them in _packList.
	/// </summary>
	private void addToPackList(IToolVO vo){
		int index = ToolUtil.getItemPackType(vo.id);
		if(index > 0){
			// Category keys start at the current count and move up past any key already in use,
			// so an existing entry is never overwritten.
			int key = _dataProvides[index].Count;
			while(_dataProvides[index].ContainsKey(key)) key++;
			_dataProvides[index][key] = vo;
			_dataProvides[0][vo.index] = vo;
		}
	}
	
	/// <summary>
	/// Stops at the first entry with a matching slot index, so the enumerator is never advanced
	/// after Remove. The mirror slot is cleared regardless of category.
	/// </summary>
	private void delFromPackList(IToolVO vo){
		int index = ToolUtil.getItemPackType(vo.id);
		if(index > 0){
			IDictionaryEnumerator enumerator = _dataProvides[index].GetEnumerator();
			while(enumerator.MoveNext()){
				if(vo.index == (enumerator.Value as IToolVO).index){
					_dataProvides[index].Remove(enumerator.Key);
					break;
				}
			}
		}
		_dataProvides[0][vo.index] = null;
	}
	
	//增加或删除一个背包对象
	public void addOrDelete(IToolVO vo,bool isAdd){
		if(isAdd)
			addToPackList(vo);
		else
			delFromPackList(vo);
	}
	
	/**属性合成 */
	public IToolVO fillProp(PLUUpdateItem item)
	{
		IToolVO vo = MoreUtil.PackVo(item.data.id);
		if(vo == null)
		{
			return null;
		}
		vo.packType = item.data.packType;
		vo.index = item.data.index;
		vo.counts = item.data.count;
		vo.bind = item.data.bind;
		
		if(vo is EquipVO)
		{
			(vo as EquipVO).intensifyLevel = item.data.equipData.intensity_level;
			(vo as EquipVO).jewel_list = item.data.equipData.jewel_list;
			(vo as EquipVO).specialJewel = item.data.equipData.specialJewel;
			(vo as EquipVO).washInfo = item.data.equipData.washInfo;
			(vo as EquipVO).luckValue = item.data.equipData.luckValue;
			(vo as EquipVO).superInfo = item.data.equipData.superInfo;
			(vo as EquipVO).suitInfo = item.data.suit;
			if(item.data.equipData.fashionVo!=null)
			{
				(vo as EquipVO).fashionVo=item.data.equipData.fashionVo;
			}
		}
		
		return vo;
	}
	
	public IToolVO getVoByPackUpdateVO(PackUpdateVO vo)
	{
		PLUUpdateItem uItem = new PLUUpdateItem();
		uItem.index = vo.index;
		uItem.data = vo;
		uItem.action = ADD;
		return fillProp(uItem);
	}
	
	/**背包已满 */
	public bool isFull(){
		bool result = false;
		if(currCounts >= packCounts){
			OperateAlert.getInstance().show(LanUtil.getValue(107568));
			result = true;
		}else{
			result = false;
		}
		return result;
	}

	/**获得单独某个格子中的数据 */
	public ToolVO getData(int index){
		if(_packList == null) return null;
		return _packList[index] as ToolVO;
	}
	/**获得背包信息 */
	public PackInfoVO getDragInfoVO(string id){
		// Totals counts over every slot holding this id. packType, index and bind come from
		// whichever match the Hashtable enumerates last.
		if(_packList == null) return null;
		PackInfoVO packInfoVO = new PackInfoVO();
		int index = ToolUtil.getItemPackType(id);
		IDictionaryEnumerator enumerator = _dataProvides[0].GetEnumerator();
		while(enumerator.MoveNext()){
			if(enumerator.Value == null){
				
			}else if(id.Equals((enumerator.Value as IToolVO).id)){
				packInfoVO.counts += (enumerator.Value as IToolVO).counts;
				packInfoVO.packType = (enumerator.Value as IToolVO).packType;
				packInfoVO.index = (enumerator.Value as IToolVO).index;
				packInfoVO.bind = (enumerator.Value as IToolVO).bind;
			}
		}
		return packInfoVO;
	}
	/**从背包内获得Vo */
	public ToolVO getVoInBag(string id){
		PackInfoVO info = getDragInfoVO(id);
		ToolVO toolVo = MoreUtil.getVoById(id);
		toolVo.counts = info.counts;
		toolVo.index = info.index;
		toolVo.packType = info.packType;
		toolVo.bind = info.bind;
		return toolVo;
	}
	/**根据类型获得道具数 */
	public ToolVO getVoByBindType(string id,int bindType1,int bindType2 = -1){
		if(_packList == null) return null;
		int index = ToolUtil.getItemPackType(id);
		PackInfoVO packInfoVO = new PackInfoVO();
		IDictionaryEnumerator enumerator = _dataProvides[0].GetEnumerator();
		while(enumerator.MoveNext()){
			if(enumerator.Value == null){
				
			}else if(id.Equals((enumerator.Value as IToolVO).id) && ((enumerator.Value as IToolVO).bind == bindType1 || (enumerator.Value as IToolVO).bind == bindType2)){
				packInfoVO.counts += (enumerator.Value as IToolVO).counts;
				packInfoVO.packType = (enumerator.Value as IToolVO).packType;
				if(packInfoVO.index == 0){
					packInfoVO.index = (enumerator.Value as IToolVO).index;
				}else{
					packInfoVO.index = packInfoVO.index > (enumerator.Value as IToolVO).index ? (enumerator.Value as IToolVO).index : packInfoVO.index;
				}
				packInfoVO.bind = (enumerator.Value as IToolVO).bind;
			}
		}
		ToolVO toolVo = MoreUtil.getVoById(id);
		toolVo.counts = packInfoVO.counts;
		toolVo.index = packInfoVO.index;
		toolVo.packType = packInfoVO.packType;
		toolVo.bind = packInfoVO.bind;
		return toolVo;
	}
	
	public int packCounts
	{
		get
		{
			return _packCapacity;
		}
		set
		{
			if(_packCapacity == value) return;
			_packCapacity = value;
			AppFacade.getInstance().SendNotification("PackCountChange");
		}
	}
	
	/// <summary>
	/// Counts entries minus null entries: keys 1, 2 and 5 with slot 2 null give 2.
	/// </summary>
	public int currCounts
	{
		get
		{
			if(_packList != null){
				int len = 0;
				DictionaryEntry item;
				IDictionaryEnumerator enumrator = _packList.GetEnumerator();
				while(enumrator.MoveNext()){
					item = (DictionaryEntry)enumrator.Current;
					if(item.Value == null)len++;
				}
				return _packList.Count-len;
			}else{
				return 0;
			}
		}
	}
	
	public void updateCount(IToolVO vo)
	{
		// Ignores items outside the bag pack and slot indexes that are 0 or below or beyond the
		// entry count. A count of 0 empties the slot in both tables, and category tables stay
		// unchanged.
		if(_packList == null || _packList.Count < vo.index || vo.index <= 0 || vo.packType != PackCategory.BAG_PACK)return;
		IToolVO iVo = _packList[vo.index] as IToolVO;
		if(iVo == null){
			_packList[vo.index] = vo;
		}else{
			(_packList[vo.index] as ToolVO).counts = vo.counts; 
		}
		if(vo.counts == 0){
			_packList[vo.index] = null;
		}
		
		iVo = _dataProvides[0][vo.index] as ToolVO;
		if(iVo == null){
			_dataProvides[0][vo.index] = vo;
		}else{
			(_dataProvides[0][vo.index] as ToolVO).counts = vo.counts; 
		}
		if(vo.counts == 0){
			 _dataProvides[0][vo.index] = null;
		}
	}
	
	/// <summary>
	/// 获取背包内的装备
	/// </summary>
	/// <returns>The equip on pack.</returns>
	public  List<object> GetEquipOnPack()
	{
		List<object> list = new List<object>();
		// getDataProvides(0) also resets packWinIndex to 0. Fashion equipment is left out.
		Hashtable hashList = getInstance().getDataProvides(0);
		foreach(object item in hashList.Values)
		{
			if(item is EquipVO && (item as EquipVO).fashionVo == null)
				list.Add(item as EquipVO);
		}
		list.Sort(EquipSort);
		return list;
	}
	
	/// <summary>
	/// Sorts ascending by equipment part, then color, then use level.
	/// </summary>
	private int EquipSort(object a,object b)
	{
		if(!(ToolUtil.getEquipsPart((a as EquipVO).id) == ToolUtil.getEquipsPart((b as EquipVO).id)))
		{
			if(ToolUtil.getEquipsPart((a as EquipVO).id) > ToolUtil.getEquipsPart((b as EquipVO).id))
			{
				return 1;
			}else if(ToolUtil.getEquipsPart((a as EquipVO).id) == ToolUtil.getEquipsPart((b as EquipVO).id))
			{
				return 0;
			}else{
				return -1;
			}
		}else{
			if(!((a as EquipVO).color == (b as EquipVO).color))
			{
				if((a as EquipVO).color > (b as EquipVO).color)
				{
					return 1;
				}else
				{
					return -1;
				}
			}else
			{
				if((a as EquipVO).use_lvl > (b as EquipVO).use_lvl)
				{
					return 1;
				}else if((a as EquipVO).use_lvl == (b as EquipVO).use_lvl)
				{
					return 0;
				}else{
					return -1;
				}
			}
		}
	}

	/// <summary>
	/// 判断背包是否为空位，是否能放东西
	/// </summary>
	/// <returns><c>true</c> if this instance can put into t the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public  bool canPutInto(string id)
	{
		if(id == "207000001")
		{
			return true;
		}
		
		// With every slot used, only a type 2 item can still fit, and only if the first slot found
		// with the same id is below overlap.
		if(packCounts == currCounts)
		{
			int type = ToolUtil.getType(id);
			
			if(type == 2)
			{
				foreach(ToolVO item in _dataProvides[0].Values)
				{
					if(item!=null && item.id == id)
					{
						return item.counts < item.overlap;
					}
				}
				return false;
			}else
			{
				return false;
			}
		}
		
		return true;
	}
	
	//铜币不足时，是否补充铜币
	
	//needBindCopper:需要的绑定铜币
	public static int GetLackCopperGold(int needBindCopper)
	{
		// Bound and unbound copper both count. For example, a need of 1000 while holding 750, at a
		// rate of 100, gives 2.5, which rounds up to 3 gold.
		int hasTotalCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
		
		if(hasTotalCopper >= needBindCopper)
			return 0;
		
		int lackCopper = needBindCopper - hasTotalCopper;
		
		float goldToCopper = JsonUtil.getInt(IntensifyConfig.getConfig(),"money_exchange_rate.gold_to_bind_copper") * 1.0f;
		
		return (int)System.Math.Ceiling(lackCopper / goldToCopper);
	}
}
