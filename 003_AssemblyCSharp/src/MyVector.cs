using UnityEngine;

/// <summary>
/// A position handed to windows (ModuleParam's target position) as a class, so it may be null.
/// </summary>
public class MyVector
{
	public float x;
	public float y;
	public float z;

	public MyVector(Vector3 v)
	{
		x = v.x;
		y = v.y;
		z = v.z;
	}
}
