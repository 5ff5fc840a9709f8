using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shop entry as received for display and purchase.
/// </summary>
public class MallItemVO  {

    //bind字段，0 无限制，1 品质定，2 品质不定
    //对应icon背景，1无底板2是灰色的，以及是否可以直接受赠
	public int item_bind;
	
			
	public int shop_type = 0; 			// 商店类型
	public int index = 0;				// 标签排序
	public int id = 0;					// 道具id
	
	//道具右上角的标识类型
	//#define ITEM_HOT                1001    热
	//#define ITEM_DISCOUNT           1002	折扣
	//#define ITEM_NEW                1003    新品
	
	//#define ITEM_VIP_NEED_1         1008	vip需求数量
	//#define ITEM_VIP_NEED_2         1009	vip需求数量
	//#define ITEM_VIP_NEED_3         1010	vip需求数量
	//#define ITEM_VIP_NEED_4         1011	vip需求数量
	//#define ITEM_VIP_NEED_5         1012	vip需求数量
	//#define ITEM_VIP_NEED_6         1013	vip需求数量
	//#define ITEM_VIP_NEED_7         1014	vip需求数量
	//#define ITEM_VIP_NEED_8         1015	vip需求数量
	//#define ITEM_VIP_NEED_9         1016	vip需求数量
	//#define ITEM_VIP_NEED_10        1017	vip需求数量
	
	//#define ITEM_PERSON             1006 	个人限购
	//#define ITEM_SERVER             1007 	服务器限购
		
	public List<int> typeList = new List<int>();				// 物品类型数组(由左到右显示)
	/// <summary>
	/// The shown code reads 1 and 3 as player balances, and 2 marks items bought by currency
	/// exchange. The icon sprite name is "money_" followed by this value.
	/// </summary>
	public int money_type = 0;		// 消费的货币类型
	public int base_price = 0;		// 原价
	public int curr_price = 0;		// 当前价格
	public int vip_price = 0;		// vip价格

	public int limit_type = 0;		// 限购类型
	public int person_limit_num = 0;  // 个人限购数量
	public int server_limit_num = 0;  // 服务器限购数量
	/// <summary>
	/// left_num and max_num fill the limit text when limit_type is greater than 0.
	/// </summary>
	public int left_num = 0;		// 剩余限购数量
	public int max_num = 0;			// 限购总数量
	public string desc = "";		// 限购描述

	//从Fashion切换进去，为了加边框
	public bool isFashionPanel = false;
    
    //是不是从抢购切换过来的
    public bool isPanicPanel = false;

}
