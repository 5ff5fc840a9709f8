using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain vertical list: one cell of the type given to setCell per item, stacked from the top.
/// Clicking a cell selects it and reports the index and the cell.
/// </summary>
public class List : MonoBehaviour
{
    public delegate void OnSelectionChange(int index, Component item);
    public OnSelectionChange onSelectionChange;
    public int cellHeight = 40;
    private System.Type cell = typeof(ListCell);
    private List<ListCell> cells = new List<ListCell>();

    public void setCell<T>()
    {
        cell = typeof(T);
    }

    public void setListData<T>(List<T> list)
    {
        while (cells.Count > list.Count)
        {
            Destroy(cells[cells.Count - 1].gameObject);
            cells.RemoveAt(cells.Count - 1);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (i == cells.Count)
            {
                GameObject g = UICreate.createGameObject(gameObject, 0, -i * cellHeight);
                g.name = "cell" + i;
                ListCell c = g.AddComponent(cell) as ListCell;
                c.cellSeqIndex = i;
                UIEventListener.Get(g).onClick = onClick;
                cells.Add(c);
            }
            cells[i].setValue(list[i]);
        }
    }

    private void onClick(GameObject g)
    {
        ListCell c = g.GetComponent<ListCell>();
        for (int i = 0; i < cells.Count; i++) cells[i].selected(cells[i] == c);
        if (onSelectionChange != null) onSelectionChange(c.cellSeqIndex, c);
    }
}
