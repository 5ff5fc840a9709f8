/*
 * Lays out one page of vendetta record cells, two per row: even indexes at x -160, odd ones at
 * 170, with rows 113 apart. cellList holds six slots, and data is set only when a cell is created.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

internal class VendettaRecordItem : DragListCell 
{
	private VendettaRecordListCell[] cellList = new VendettaRecordListCell[6];
	protected override void setData(object obj)
	{
		this.blackBg.gameObject.SetActive(false);
		List<Proto.ProtoKiller> _data = obj as List<Proto.ProtoKiller>;
		int px = -160;
		int py = 0;

		for (int i = 0; i < _data.Count; i++)
		{
			if(cellList[i] == null)
			{
				cellList[i] = UICreate.create<VendettaRecordListCell>(this.gameObject, px, py);
				cellList[i].data = _data[i];
				cellList[i].gameObject.name = i.ToString();				
			}
			if(i % 2 == 1)
			{
				px = -160;
				py -= 113;
			}
			else
				px += 330;
		}
	}
}
