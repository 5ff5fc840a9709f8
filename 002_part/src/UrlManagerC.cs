/*
 * Builds the URLs and file paths that assets load from. It picks the root by the running platform
 * and by serverRes: a remote CDN root, the resources packed with the build, or a local folder.
 * Most helpers add a subfolder and a platform extension to a name and pass it to
 * GetRealResourcesRootPath, which picks the root. getUrl builds the remote root once and caches it
 * until serverRootPath is set again.
 */
using System;
using UnityEngine;
public class UrlManagerC
{	 

	public UrlManagerC ()
	{
	}
	/// <summary>
	/// When true, every root resolves to the remote URL from getUrl, and GetPath returns paths
	/// unchanged.
	/// </summary>
	public static bool serverRes = false;
	/// <summary>
	/// 文件扩展名
	/// </summary>
	private static string extensionName = ".unity3d";
	private static string sceneExtensionName = ".unity";
	private static string serverResourcesPath = string.Empty;
	
	/// <summary>
	/// 服务器根目录
	/// </summary>
	public static string serverRootPath
	{ 
		get
		{ 
			return SceneData.serverRootPath;
		} 
		set
		{
			SceneData.serverRootPath = value;
			// Clears the cached URL so the next getUrl call rebuilds it from the new root.
			serverResourcesPath = string.Empty;
		}
	}
	public static string getUrl(){
		if (serverResourcesPath == string.Empty) {
			serverResourcesPath = serverResourcesPath = "http://" + ServerConfig.cdn_server + serverRootPath + "/blcsResources";
		}
		return serverResourcesPath;
	}

	public static string getNewTime()
	{
		// Returns "?" followed by the current DateTime tick count, a query string that differs for
		// calls made at different ticks.
		return	"?" + (DateTime.Now.Ticks);
	}

	public static string GetPath (string path)
	{
		if (serverRes == true) {
			return path;
		}
		string url = path;
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			url = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			url = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.Android) {
			url = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			url = "file://" + path;
		}
		return url;
	}

	public static string GetRealResourcesRootPath (string fileName = "", bool isInlayPath = false)
	{
		// An empty fileName uses the caller's isInlayPath; otherwise isNewestFileInInlay decides,
		// and since it returns true, any named file resolves to the packed-in location.
		if (fileName == string.Empty) { 
			isLoadInlay = isInlayPath;
		} else {
			isLoadInlay = isNewestFileInInlay (fileName);
		}

		string url = string.Empty;

		if (serverRes == true) {
			url = getUrl ();
		} else if (Application.platform == RuntimePlatform.Android) {
			if (isLoadInlay == true) {
				url = "jar:file://" + Application.dataPath + "!/assets/blcsResources";
			} else
				url = "file://" + Application.persistentDataPath + "/blcsResources";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			if (isLoadInlay == true) {
				url = "file://" + Application.dataPath + "/blcsResources";
			} else {	  
				url = "file://" + getLocalResourcePath ();
			}
		}  else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			url = getUrl ();
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (isLoadInlay == true) {
				url = "file://" + Application.dataPath + "/StreamingAssets/blcsResources";
			
			} else {
				url = "file://" + getLocalResourcePath ();
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			if (isLoadInlay == true) {
				url = "file://" + Application.dataPath + (Application.platform == RuntimePlatform.OSXEditor ? "/StreamingAssets/blcsResources" : "/Raw/blcsResources");
			} else {
				url = "file://" + Application.persistentDataPath + "/blcsResources";
			}
		}
		return url + fileName;
	}
	
	public static string ResourcesRootPath (string url = "")
	{
		if (serverRes == true) {
			url = getUrl();
		} else if (Application.platform == RuntimePlatform.Android) {
			url = Application.persistentDataPath + "/blcsResources";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			url = getLocalResourcePath();
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			url = getUrl ();
		} else if (Application.platform ==  RuntimePlatform.WindowsEditor) {
			url = getLocalResourcePath(); //这样保证可读写
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			url = Application.persistentDataPath + "/blcsResources";
		}
		return url;	
	}
	
	/// <summary>
	/// Holds the inlay choice made by the latest GetRealResourcesRootPath call.
	/// </summary>
	private static bool isLoadInlay;
	
	public static bool isNewestFileInInlay (string url)
	{
		return true;
	}

	/// <summary>
	/// Gives the build's packed-in location: the APK assets folder on Android, Raw on iOS and
	/// StreamingAssets under dataPath elsewhere.
	/// </summary>
	public static string GetInlayFilePath (string path)
	{
		string url = string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			url = "jar:file://" + Application.dataPath + "!/assets/" + path;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			url = "file://" + Application.dataPath + "/Raw/" + path;
		} else {
			url = "file://" + Application.dataPath + "/StreamingAssets/" + path;
		}
		return url;
	}

	public static string getLocalResourcePath ()
	{
		string url = string.Empty;
		// Drops the last two segments of dataPath and adds blcsResources: "D:/work/proj/Assets"
		// becomes "D:/work/proj" and then "D:/work/blcsResources".
		url = Application.dataPath.Substring (0, Application.dataPath.LastIndexOf ("/"));
		url = url.Substring (0, url.LastIndexOf ("/")) + "/blcsResources";
		return url;
	}


	/// <summary>
	/// The extension follows the platform: .os on iOS, .web on the web player, .ab otherwise; for
	/// example, "hero" on Android gives the root + "/roles/hero.ab".
	/// </summary>
	public static string ModelPath (string name, string type = "roles")
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return GetRealResourcesRootPath ("/" + type + "/" + name + ".os");
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath ("/" + type + "/" + name + ".web");
		} else {
			return GetRealResourcesRootPath ("/" + type + "/" + name + ".ab");
		}
	}
	
	public static string ModuleAtlasPath (string atlasName, string spriteName, string type = "uiatlas")
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Adds the sprite name after a "?" that follows the bundle path.
			return GetRealResourcesRootPath ("/" + type + "/" + atlasName + ".os") + "?" + spriteName;
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath ("/" + type + "/" + atlasName + ".web") + "?" + spriteName;
		} else {
			return GetRealResourcesRootPath ("/" + type + "/" + atlasName + ".ab") + "?" + spriteName;
		}
	}

	public static string GetMapPath (string folder, string fileName)
	{
		return GetRealResourcesRootPath ("/maps/" + folder + "/" + fileName);
	}
	
	public static string GetAudioPath (string id)
	{
		// Unlike ModelPath, only the editor, web player and Android get .ab or .web; every other
		// platform, including the Windows player and macOS editor, gets .os.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return GetRealResourcesRootPath ("/audio/" + id + ".ab");
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath ("/audio/" + id + ".web");
		} else if (Application.platform == RuntimePlatform.Android) {
			return GetRealResourcesRootPath ("/audio/" + id + ".ab");
		} else {
			return GetRealResourcesRootPath ("/audio/" + id + ".os");
		}	
	}
	

	
	public static string GetConfigPath (string path)
	{
		return GetRealResourcesRootPath ("/configs/" + path);
	}
	
	public static string GetImagesPath (string path)
	{
		return GetRealResourcesRootPath ("/images/" + path);
	}
	
	public static string GetRolesPath (string fileName)
	{
		return GetRealResourcesRootPath ("/roles/" + fileName);
	}

	public static string GetServerFilePath (string path)
	{
		// Uses the remote root whatever serverRes is.
		return getUrl () + path;
	}

	public static string GetMptPath (string path)
	{
		return GetRealResourcesRootPath (path);
	}

	/// <summary>
	/// Applies ModelPath's extension rule to a bare name.
	/// </summary>
	public static string getTypeByPlatForm (string name)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return name + ".os";
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return name + ".web";
		} else {
			return name + ".ab";
		}
	}
	
	public static string GetHeadPath (int career, int gender, bool isBig)
	{
		string str = isBig ? "_b.png" : ".png";
		// career and gender are joined as digits, so career 2, gender 1 and isBig give
		// "/images/u21_b.png".
		return GetRealResourcesRootPath ("/images/u" + career + gender + str);
	}

	public static string GetNpcHead (long id)
	{
		return GetRealResourcesRootPath ("/images/icon/" + id + ".png");
	}

	public static string GetPetHeadPath (string petID)
	{
		return GetRealResourcesRootPath ("/images/icon/petIcon/" + petID + ".png");
	}
}
