/// <summary>
/// States of the dragon-road race as DragonRoadUtil.gameState holds them: 1 before the race, 2 in
/// it and 3 after. No loading state is ever set, so LOADING takes the unused value 0.
/// </summary>
public class GameState
{
	public const int LOADING = 0;
}
