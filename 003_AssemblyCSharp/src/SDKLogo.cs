/*
 * Shows an optional splash logo, then moves on to the AutoUpdate scene. Start first creates the
 * SDK bridge. If the logo loads, it is drawn over a solid camera background and ToAutoUpdate runs
 * after 3 seconds; otherwise ToAutoUpdate runs at once.
 */
using UnityEngine;
using AssemblyCSharp;

/* 
 * SDK调用 Log界面
 */
public class SDKLogo : MonoBehaviour
{

	public const string LogoFile = "loading/sdk_logo";

	public GameObject autoUpdate;
	public Camera curCamera;

	void Start()
	{
		autoUpdate = GameObject.Find("codeUpdate");
		curCamera = GameObject.Find("Camera").GetComponent<Camera>();
		SDKInterface.Create();
		Texture logo = Resources.Load<Texture>(LogoFile);
		if (logo != null)
		{
			curCamera.clearFlags = CameraClearFlags.Color;

			switch (SDKPlatform.CUR_PLATFORM)
			{
				case SDKPlatformType.baidu:
				case SDKPlatformType.mumayi:
				case SDKPlatformType.TanWan:
					// Three platforms get a black background; all others get white.
					curCamera.backgroundColor = Color.black;
					break;
				default:
					curCamera.backgroundColor = Color.white;
					break;
			}

			Invoke("ToAutoUpdate", 3);
			UITexture UILogo = gameObject.AddComponent<UITexture>();
			UILogo.mainTexture = logo;
			UILogo.MakePixelPerfect();
		}
		else
		{
			ToAutoUpdate();
		}
	}

	public void ToAutoUpdate()
	{
		// Restores the skybox clear mode that Start changed.
		curCamera.clearFlags = CameraClearFlags.Skybox;
		Application.LoadLevel("AutoUpdate");
		Destroy(gameObject);
	}
}
