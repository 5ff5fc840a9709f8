/*
 * Wash state of one item: a progress value, current attributes, single-wash results and batch
 * result rows.
 */
using System.Collections.Generic;

public class EquipWashInfo
{
	public int processValue;
	public List<EquipWashGroupVO> currWashInfo = new List<EquipWashGroupVO> ();
	public List<EquipWashGroupVO> singleWashInfo = new List<EquipWashGroupVO> ();
	public List<List<EquipWashGroupVO>> batchWashInfo = new List<List<EquipWashGroupVO>> ();
}
