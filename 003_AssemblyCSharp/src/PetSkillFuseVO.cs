	/// <summary>
	/// Plain holder for the indices, pet id, flag, experience and type ids of a fusion.
	/// </summary>
	public class PetSkillFuseVO
	{
		public int fromIndex;
		public int targetIndex;
		public long petId;
		public int fuseFlag;
		public int fuseExps;
		public int fromSkillTypeID;
		public int targetSkillTypeID;
		public PetSkillFuseVO()
		{
		}
	}
