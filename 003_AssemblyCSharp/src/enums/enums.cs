namespace enums
{
	/// <summary>
	/// Pet soul kinds PetForgeSoul passes: 1 sky, 2 earth; 3, life, is the default case.
	/// </summary>
	public enum PET_EXERCISE_SELECT_TYPE
	{
		PESLT_INTELLIGENCE = 1,
		PESLT_WAIGONG = 2
	}
}
