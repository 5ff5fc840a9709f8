/**  
 * @file DragAbleItemFroms.cs
 * @brief 指定可拖拽的图标类型
 */
public class DragAbleItemFroms
{
    /// <summary>
    /// 背包
    /// </summary>
    public const string PACK_WINDOW = "PackWindow";

    //PetPanelList
    public const string PETPANEL_LIST = "PetPanelList";

    //petPanelSkill
    public const string PETPANEL_SKILL = "PetPanelSkill";

    //PetPanelFuse
    public const string PETPANEL_FUSE = "PetPanelFuse";

    /// <summary>
    /// Holds only string constants naming the sources an icon can be dragged from.
    /// </summary>
    public DragAbleItemFroms()
    {

    }
}
