//分页格子数据
public class PageVO
{
    /// <summary>
    /// "0" marks an empty cell, which shows no image and ignores clicks.
    /// </summary>
    public string ID;
    public int count;
}
