/*
 * String constants naming the tooltip kinds for equipment, items, fashion, pet eggs and gifts.
 */
using AssemblyCSharp;
using UnityEngine;

public class ToolTipType
{
    public const string TOOLTIP_EQUIP = "equipTooltips";
    public const string TOOLTIP_ITEM = "itemToolTips";
    public const string TOOLTIP_FASHION = "fashionToolTips";
    public const string TOOLTIP_PETEGG = "petEggToolTips";
    public const string TOOLTIP_GIFT = "giftTooptips";
}
