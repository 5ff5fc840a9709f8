/// <summary>
/// String category keys; PetData files pets under MOUNTS, PlayerData files the local role under
/// USER.
/// </summary>
public class AnCategory
{
	public const string NPC = "npc";
	public const string USER = "roles";
	public const string MOUNTS = "mounts";
	public const string MONSTER = "monster";
	public const string EFFECT = "effects";
	public const string SCENE_EFFECT = "sceneEffect";
	public const string PRODUCE = "produce";
}
