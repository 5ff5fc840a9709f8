/*
 * Draws one category block of the treasure list: a title bar with the category name, then one
 * group for each key of voDic. Each group has a background, a label and one image per item, laid
 * out six to a row. setData runs once per cell: it lays out the images and picks the title from
 * listData.type. When indent is non-zero, it shifts the cell up 100 units per indent after half a
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TreasureListCell : DragListCell
{
    private UILabel lblItemType;
    private UISprite titleBg;  
    private UISprite titleFg;

    private TreasureListData listData;
    private int startY = 0;

    /// <summary>
    /// Guards setData so assigning data again does not rebuild the images.
    /// </summary>
    private bool hasSet = false;
    private string typeName = "";
    private List<ToolImage> imageList;

    public override void clean()
    {
        base.clean();
    }

    protected override void createChildren()
    {
        base.createChildren();

        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 164, 79);        
        titleBg.SetDimensions(216, 32);
        titleBg.depth = 1;

        titleFg = UICreate.createUISprite(gameObject, "titleBg1", 164, 80);       
        titleFg.SetDimensions(240, 20);
        titleFg.depth = 3;

        lblItemType = UICreate.createLabel(gameObject, typeName, 140, 79, 100, 30);    
        lblItemType.fontSize = 24;
        lblItemType.effectStyle = UILabel.Effect.None;
        lblItemType.depth = 3;

    }

    

    private void onAllClick(GameObject gameObject)
    {
    }

    protected override void setData(object data)
    {
        if (hasSet)
            return;
        hasSet = true;
        base.setData(data);
        listData = data as TreasureListData;
        if (listData.indent != 0)
            StartCoroutine(setPosition());
        createImage();
        switch (listData.type)
        {
            case ToolType.Orange:
                typeName = LanUtil.getValue(110420);
                break;
            case ToolType.Purple:
                typeName = LanUtil.getValue(110421);
                break;
            case ToolType.Prop:
                typeName = LanUtil.getValue(110422);
                break;
            case ToolType.Jewel:
                typeName = LanUtil.getValue(110423);
                break;
        }
        lblItemType.text = typeName;
    }
    private IEnumerator setPosition()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 v = transform.localPosition;
        // For example, indent 2 moves the cell 200 units up from wherever it sits after the wait.
        transform.localPosition = new Vector3(v.x, v.y + 100 * listData.indent);
    }


    private void createImage()
    {
        imageList = new List<ToolImage>();
        foreach (KeyValuePair<int, List<ToolVO>> item in listData.voDic)
        {
            GameObject tempGo = UICreate.createGameObject(this.gameObject, 0, startY);
            tempGo.name = item.Key + LanUtil.getValue(105469) + typeName;
            // Each group takes ceil(count / 6) rows of 90 plus 20 spacing; for example, 7 items
            // give 2 rows and move the next group down by 200.
            startY -= ((item.Value.Count + 6 - 1) / 6) * 90 + 20;

            UISprite tempBg = UICreate.createUISprite(tempGo, "defaultBaseboard6", 172, 58);
            tempBg.pivot = UIWidget.Pivot.Top;
            tempBg.transform.localPosition = new Vector3(172, 58, 0);
            tempBg.name = "cellBg";
            tempBg.depth = 1;
            tempBg.SetDimensions(598, 187);

            UILabel tempLabel = UICreate.createLabel(tempGo, item.Key + LanUtil.getValue(105469), -197, 42, 100, 30);
            tempLabel.name = "useLvl";
            tempLabel.color = Color.black;
            tempLabel.fontSize = 24;
            tempLabel.effectStyle = UILabel.Effect.None;
            if (listData.type == ToolType.Prop || listData.type == ToolType.Jewel)
            {
                tempBg.SetDimensions(598, (int)(8 + 89.5f * listData.line));
                tempLabel.gameObject.SetActive(false);
            }
            for (int i = 0; i < item.Value.Count; i++)
            {
                GameObject temp = UICreate.createGameObject(tempGo, 0, 0);
                temp.AddComponent<UIDragPanelContents>();
                ToolImage img;
                if (listData.type == ToolType.Prop || listData.type == ToolType.Jewel)
                {
                    img = temp.AddComponent<ToolImage>();
                    temp.name = "propImage" + i.ToString("D2");
                }
                else
                {
                    img = temp.AddComponent<EquipImage>();
                    temp.name = "equipImage" + i.ToString("D2");
                }
                img.isCountLabelShow = false;
                img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                // Six columns 98.5 apart starting at x -75, and rows 90 apart starting at y 10;
                // for example, i = 7 sits at column 1, row 1, that is (23.5, -80).
                img.setLocation(-75 + (i % 6) * 98.5f, 10 - (i / 6) * 90, 0);
                img.setPackImageDepth(3);
                img.cellType = 12;
                img.Value = item.Value[i];

                imageList.Add(img);
            }
        }
    }
}
