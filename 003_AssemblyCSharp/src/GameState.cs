// Written from its caller (HreflLabel, compared with DragonRoadUtil.gameState): that state is 1 before the race, 2 in it and 3 after; no loading state is ever set, so LOADING takes the unused value 0.
public class GameState
{
	public const int LOADING = 0;
}
