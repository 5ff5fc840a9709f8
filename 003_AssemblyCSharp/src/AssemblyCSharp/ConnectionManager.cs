/*
 * Static registry of connections by id. setManager stores the manager and registers its main
 * connection under "default". getConnection asks the manager for a new connection for any id not
 * yet cached and stores it; setManager must come first.
 */
using System.Collections.Generic;

namespace AssemblyCSharp {
class ConnectionManager
{
    public static string DEFAULT = "default";
    public static string CHAT = "chat";

    private static Dictionary<string, IConnection> d = new Dictionary<string, IConnection>();
	private static IConnectionManager manager;
	public static void setManager(IConnectionManager value)
	{
		manager = value;
		d["default"] = value.getMainConnection();
	}
	public static IConnectionManager getManager()
	{
		return manager;
	}
	public static IConnection getConnection(string id = "default")
	{
		IConnection con;
		d.TryGetValue(id, out con);
		if(con == null)
		{
            d[id] = con = manager.getConnection();
		}
		return con;
	}
}
}
