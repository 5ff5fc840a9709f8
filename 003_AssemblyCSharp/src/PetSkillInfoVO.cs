/*
 * Pairs a skill message with a type, which the cells set to 1, 2 or 3.
 */
using AssemblyCSharp;
using Proto;

	public class PetSkillInfoVO
	{
		public int type;
		public ProtoBeastSkill petskillInfo;
		public PetSkillInfoVO()
		{
		}
	}
