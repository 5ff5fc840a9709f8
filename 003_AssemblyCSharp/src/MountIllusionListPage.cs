/*
 * Lays out six MountIllusionItem cells as one page of a drag list in a 3x2 grid, creating them on
 * the first setData. Each cell gets the matching list entry, and cells beyond the list are hidden.
 */
using AssemblyCSharp;
using Proto;
using System.Collections.Generic;

public class MountIllusionListPage : DragListCell {

	private bool isCreated = false;
	private List<MountIllusionItem>  itemList = new List<MountIllusionItem> ();

	public override void clean ()
	{
		base.clean ();
	}

    protected override void createChildren()
	{
	}

	private void init()
	{
		for ( int i = 0 ; i < 6 ; ++ i )
		{
			// Example: the columns sit at x = -153, -1 and 151, and the rows at y = 105 and -98.
			MountIllusionItem item = UICreate.create<MountIllusionItem> (gameObject, -153 + i % 3 * 152, 105 -i / 3 * 203);
			item.name = "MountIllusionItem" + i;
			itemList.Add (item);
		}
		isCreated = true;
	}


	protected override void setData(object obj) {
		base.setData (obj);
		List<ProtoAIllusion> data = obj as List<ProtoAIllusion>;
		if(!isCreated)
            init();


		// Cells past data.Count are deactivated, not re-activated here.
		for (int i=0; i<6; i++) {
			if (i<data.Count) itemList[i].setData (data[i]);
			else itemList[i].gameObject.SetActive(false);
		}
	}
}
