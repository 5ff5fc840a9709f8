// Written from its caller (PetTabPanel.lvlList): player levels at which pet tabs open. Not in the code: 0, no gate of their own.
public class MountAndPetWindow
{
	public static int pet_growing_level = 0;
	public static int pet_equip_up_level = 0;
}
