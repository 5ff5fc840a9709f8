/*
 * Scene behaviour that only logs a message when started and destroyed.
 */
using UnityEngine;
using AssemblyCSharp;

public class SceneXX : SceneBase
{
	void Start ()
	{
		Debug.Log("SceneXX.Start");
	}

	void OnDestroy()
	{
		Debug.Log("SceneXX.Start");
	}

	void Update ()
	{

	}
}
