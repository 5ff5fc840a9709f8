/*
 * A drag list cell holding a two-row, five-column grid of ten PetSkillPageItem children placed 100
 * units apart. The cell's own background collider is turned off. setData keeps the incoming list
 * of PageVO in the list field.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

//技能分页格子
public class PetSkillPage : DragListCell
{
    private GameObject pageGroup;
    private List<PetSkillPageItem> pageItemList;
    private List<PageVO> list;

    protected override void createChildren()
    {
        base.createChildren();
        pageItemList = new List<PetSkillPageItem>();
        pageGroup = UICreate.createGameObject(gameObject, -199, 53);
        pageGroup.name = "pageGroup";
        int i = 0;
        for (int j = 0; j < 2; j++)
        {
            for (int k = 0; k < 5; k++)
            {
                GameObject obj = UICreate.createGameObject(pageGroup, 0, 0);
                // Columns step 100 right and rows step 100 down, so item 7 is in row 1, column 2,
                // at (200, -100).
                obj.transform.localPosition = new Vector3(k * 100, -j * 100);
                obj.name = "PetSkillPageItem_" + i;
                i++;
                PetSkillPageItem item = obj.AddComponent<PetSkillPageItem>();
                pageItemList.Add(item);
            }
        }
        bgCollider.enabled = false;
    }

    protected override void setData(object data)
    {
        base.setData(data);
        list = data as List<PageVO>;
        for (int i = 0; i < pageItemList.Count; i++)
        {
            PetSkillPageItem item = pageItemList[i];
        }
    }
}
