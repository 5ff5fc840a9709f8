/*
 * Empty rule type held by SceneBase in its protected sceneRule field.
 */
namespace AssemblyCSharp
{
	public class SceneRule
	{
	}
}
