/*
 * Extends the connection contract with a separate main connect and reconnect, scene address
 * entries looked up and switched by scene id, and setters for role id, account and session.
 */
using PureMVC.Interfaces;
using Proto;
using System;

namespace AssemblyCSharp
{
	interface IMainConnection : IConnection
	{
		bool mainConnect (String server, int port);

		void mainReConnect ();
		
		void addScene (ProtoSceneAddress vo);

		bool changeConnect (int sceneId);

		ProtoSceneAddress getSceneVO (int sceneId);
		
		void setRoleId (long id);
		
		void setAccount (String str);
		
		void setSession (String str);
		
		bool isMainConnect ();
		
		bool checkMainConnect (int id);
	}
}
