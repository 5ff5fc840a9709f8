/*
 * Registers under NAME and, on construction, looks up the connection keyed "default", holding it
 * in a private field.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenListProxy : Proxy
	{
		public static string NAME = "FuBenListProxy";
		private IConnection con;

		public FuBenListProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
		}

	}
}
