using UnityEngine;
using Proto;

/// <summary>
/// Base record for an auction item. The currency defaults to 3 unless one is given.
/// </summary>
public class AuctionVO : IAuctionVO
{
	protected string _id;
	protected int _counts=0;
	protected int _price=0;
	protected int _moneyType=3;

	public AuctionVO (string id="",int counts=0, int price=0, int moneyType=3)
	{
		_id=id;
		_counts=counts;
		_price=price;
		_moneyType=moneyType;
	}

	public string id
	{get{return _id;}set{ _id=value;}}
	
	public int counts
	{get{return _counts;}set{ _counts=value;}}

	public int price
	{get{return _price;}set{ _price=value;}}
	
	public int moneyType
	{get{return _moneyType;}set{ _moneyType=value;}}
	
	public string toString()
	{
		return "[id:"+id+",counts:"+counts+",price:"+price+",moneyType:"+moneyType+"]";
	}
}

public class AuctionBrowseVO:AuctionVO
{
	public ProtoEquip equipInfo;
	public int market_index=-1;
	public int left_time=0;
	/// <summary>
	/// Forwards to the inherited moneyType property, so code typed as AuctionBrowseVO and
	/// code using the base type read the same value.
	/// </summary>
	public new int moneyType
	{get{return base.moneyType;}set{ base.moneyType=value;}}

	public AuctionBrowseVO():base("",0,0,3)
	{
	}
}

public class AuctionSaleBuyVO:AuctionVO
{
	public bool broadCast=false;
	/// <summary>
	/// -1 means no bag slot has been assigned.
	/// </summary>
	public int index=-1;

	
	public AuctionSaleBuyVO():base("",0,0,3)
	{
	}
}
