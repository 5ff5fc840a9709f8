// Written from its caller (PetGrowUp): ToolUtil.makeMaterialString5 layouts; 2 is "name cost/owned", as PetForgeSoul beside it uses.
public class HorAligment
{
	public const int Right = 2;
}
