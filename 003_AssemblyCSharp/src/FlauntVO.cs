/*
 * Data handed to FlauntWindow.setData: type picks the panel, msg holds serialized proto bytes, and
 * petskillvo feeds PetSkillIntro.
 */
using UnityEngine;

public class FlauntVO
{
	public long flaunt_id;
	public int type = 0;
	public byte[] msg = null;
	public bool isSkillBtn = false;
	public PetSkillInfoVO petskillvo;
}
