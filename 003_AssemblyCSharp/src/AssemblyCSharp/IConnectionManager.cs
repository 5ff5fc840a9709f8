/*
 * Declares the connection manager contract: a main connection and a current connection, connecting
 * by server and port, queries for the selected role and address state, and listener removal.
 */
using Proto;

namespace AssemblyCSharp
{
	interface IConnectionManager
	{
		IConnection getMainConnection ();
		IConnection getConnection ();
		void connect (string server, int port);

		byte[] getSelectedRole ();

		bool isAddress ();

		bool isSelectRole ();

		void removeListener ();
	}
}
