/// <summary>
/// Player levels at which pet tabs open (PetTabPanel.lvlList); 0, as these tabs have no level gate
/// of their own.
/// </summary>
public class MountAndPetWindow
{
	public static int pet_growing_level = 0;
	public static int pet_equip_up_level = 0;
}
