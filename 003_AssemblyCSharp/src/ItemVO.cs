/*
 * Carries one item ID, which MagicItem turns into an icon through MoreUtil.PackVo.
 */
using UnityEngine;

using AssemblyCSharp;

public class ItemVO{
	public string ID;
}
