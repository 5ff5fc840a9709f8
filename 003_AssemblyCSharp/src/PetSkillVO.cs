/*
 * FlauntVO subclass adding beast and skill ids; PetSkillIntro casts skillVo to it to read skillId.
 */
using UnityEngine;

public class PetSkillVO : FlauntVO
{
	public PetSkillVO(){}
	public long beastId;
	public int skillId;
}
