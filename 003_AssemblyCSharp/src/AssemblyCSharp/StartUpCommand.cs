/*
 * Macro command whose startup sequence adds InitProxyCommand, which registers the game's proxies.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;

namespace AssemblyCSharp
{
internal class StartUpCommand : MacroCommand
{
	protected override void InitializeMacroCommand()
	{
		base.InitializeMacroCommand();
		AddSubCommand(typeof(InitProxyCommand));
	}
}
}
