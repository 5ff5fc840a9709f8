/// <summary>
/// The server's pack types (ProtoItem pack_type / pkg_type): 1 worn equipment, 2 bag, 3 fashion,
/// 5 warehouse, 6 treasure stock, 7 mount equipment, as PackProxy, FashionProxy, WarehouseItem
/// and MountEquipUtil use them and GameWorld asks for them.
/// </summary>
public class PackCategory
{
	public const int EQUIP_PACK = 1;
	public const int BAG_PACK = 2;
	public const int FASHION_PACK = 3;
	public const int WAREHOUSE_PACK = 5;
	public const int TREASURE_STOCK_PACK = 6;
	public const int MOUNT_EQUIP_PACK = 7;
}

/// <summary>Pack types as the views compare them.</summary>
public class PackType
{
	/// <summary>Equipment worn on the body.</summary>
	public const int EQUIP_SITE = PackCategory.EQUIP_PACK;
	public const int Treasure = PackCategory.TREASURE_STOCK_PACK;
	/// <summary>Marks an item no longer in any pack; its intensify level is not drawn.</summary>
	public const int PACKTYPE_DEL = -1;
}

/// <summary>ToolImage.cellType of reward slots: show the detail only (ItemDetailWindow type 12).</summary>
public class PackCellSlotType
{
	public const int reward = Constant.Pack_Cell_Type_12;
}

/// <summary>ToolImage.cellType of equipment shown in the forge windows: detail only.</summary>
public class ItemCell
{
	public const int EQUIP = Constant.Pack_Cell_Type_12;
}

/// <summary>ToolImage.cellType of the panic-buying goods: detail only.</summary>
public enum E_cellType
{
	COMMON = Constant.Pack_Cell_Type_12
}

/// <summary>Cell use types.</summary>
public class BaseCell
{
	public class UseType
	{
		/// <summary>An item of the bag (ItemDetailWindow type 0).</summary>
		public const int Pack = 0;
	}
}

namespace AssemblyCSharp
{
	/// <summary>ToolImage.cellType of the other-player views: no action buttons.</summary>
	public enum ImageType
	{
		NewEquip = 7,
		OtherPlayer = Constant.Pack_Cell_Type_12
	}
}
