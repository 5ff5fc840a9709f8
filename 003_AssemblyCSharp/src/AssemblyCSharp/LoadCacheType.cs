/// <summary>Priority of effects kept for the whole session (MixSuccess, PetSkillPanel).</summary>
public class LoadCacheType
{
	public const int PERMANENCE = LoadPriority.Normal;
}

/// <summary>Priority of other one-off effects (AchievementWindow).</summary>
public class LoadMode
{
	public const int OTHER = LoadPriority.Normal;
}

/// <summary>Priority of objects shown in a scene or panel (GetSkillWindowItem).</summary>
public enum LoadPriorityType
{
	SCENE_OBJECT = LoadPriority.Normal
}

namespace AssemblyCSharp
{
	/// <summary>Loads wanted at once (CastLightEffectPanel) go first: the highest priority.</summary>
	public class LoadQueue
	{
		public const int IMMEDIATE = LoadPriority.HIGH;
	}
}
