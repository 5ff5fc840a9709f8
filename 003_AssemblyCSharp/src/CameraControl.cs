using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The world camera's follow script: after each frame it keeps the followed avatar in the middle
/// of the view (x and z of the map plane; its own height stays), unless a scripted camera move is
/// running (GlobalVar.isMovingCam), and adds the screen-shake offset.
/// </summary>
public class CameraControl : MonoBehaviour
{
	private static CameraControl instance;
	private Transform target;
	private Vector3 shaken = Vector3.zero;

	/// <summary>
	/// Lives on the main camera; added there on first use.
	/// </summary>
	public static CameraControl Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = Camera.main != null ? Camera.main.gameObject : new GameObject("Main Camera");
				instance = go.GetComponent<CameraControl>();
				if (instance == null)
					instance = go.AddComponent<CameraControl>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void SetFollowTarget(Transform t)
	{
		target = t;
	}

	void LateUpdate()
	{
		Vector3 pos = transform.position - shaken;
		if (target != null && !GlobalVar.isMovingCam)
		{
			pos.x = target.position.x;
			pos.z = target.position.z;
		}
		shaken = ShakeUtil.offset;
		transform.position = pos + shaken;
	}
}
