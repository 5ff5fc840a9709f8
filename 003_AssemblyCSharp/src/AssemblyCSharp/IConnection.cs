using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// 服务器连接接口
	/// </summary>
	public interface IConnection
	{
		/// <summary>
		/// Reports success as a bool, whereas the manager's connect returns nothing.
		/// </summary>
		bool connect(String server,int port);
		void reconnect ();
		/// <summary>
		/// 关闭连接
		/// </summary>
		void close();
		
		bool isConnect ();
		/// <summary>
		/// Generic over the message type, so any object can be passed; the signature places no
		/// constraint on T.
		/// </summary>
		void sendMsg<T> (T msg);

		void onBagTimer ();
	}
}
