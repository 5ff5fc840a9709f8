using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;
using AssemblyCSharp;
/// <summary>
/// Test proxy. It takes the "default" connection and registers a listener for event "1000001" at
/// construction.
/// </summary>
public class TestProxy: Proxy{
	public static new string NAME = "TestProxy"; 
	private IConnection con; 
	public TestProxy():base( NAME )
	{
		con = ConnectionManager.getConnection ("default");
        MsgUtil.addEventListener("1000001",onMainConnectted);
	}
	private void onMainConnectted(object evt){

	}
}
