/*
 * Plain request data naming a pack slot, goods id and channel; type defaults to FLAUNT_ITEM.
 */
using UnityEngine;

public class FlauntSendVO
{
	public long roleID;
	public int pack_type = 0;
	public int goods_id = 0;
	public int index = 0;
	public int channel = 0;
	public int type = FlauntUtil.FLAUNT_ITEM;
}
