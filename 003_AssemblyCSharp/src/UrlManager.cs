/*
 * Builds load paths and URLs for bundles, maps, audio, configs and images. When serverRes is set,
 * GetRealResourcesRootPath and ResourcesRootPath return the CDN URL from getUrl, which is cached
 * until serverRootPath changes. Otherwise the root depends on the running platform and on whether
 * the bundled copy should be used. GetRealResourcesRootPath sets the shared isLoadInlay flag on
 * every call, from the file's versions in AutoUpdateUtil when a file name is given. Many helpers
 * only build a relative path and pass it through that method, adding a file ending chosen per
 * platform.
 */
using System;
using UnityEngine;
using AssemblyCSharp;


public class UrlManager
{
    /// <summary>
    /// 服务器路径是否为 http 路径
    /// </summary>
    public static bool serverRes = false;


    static string extensionName = ".unity3d";
    /// <summary>
    /// Backed by SceneData; setting it clears the cached URL, so the next getUrl rebuilds it with
    /// the new root.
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
            serverResourcesPath = "";
        }
    }

    static string sceneExtensionName = ".unity";

    static string serverResourcesPath = "";


    static string FIX_HTTP = "http://";
    public static string FIX_RESOURCE = "/blcsResources";
    static string FIX_SLANT = "/";
    static string FIX_FILE_PATH = "file://";
    /// <summary>
    /// Static state overwritten on every GetRealResourcesRootPath call, so it holds only the choice
    /// made for the last file resolved.
    /// </summary>
    static bool isLoadInlay = false;                                          //是不是该文件应该用内部资源

    static string FIX_ANDROID_P = "jar:file://";
    static string FIX_ANDROID = "!/assets/blcsResources";
    static string FIX_WEB = "/StreamingAssets/blcsResources";
    static string FIX_IPHONE = "/Raw/blcsResources";

    static string FIX_ANDROID_S = "!/assets/";
    static string FIX_WEB_S = "/StreamingAssets/";
    static string FIX_IPHONE_S = "/Raw/";
    static string FIX_ANDROID_END = ".ab";
    static string FIX_WEB_END = ".web";
    static string FIX_IPHONE_END = ".os";
    static string NAME_QUEST_MARK = "?";
    static string NAME_ATLAS = "toolIcon";
    static string FIX_MAPS = "/maps";
    static string FIX_AUDIO = "/audio";
    static string FIX_CONFIGS = "/configs";
    static string FIX_IMAGES = "/images";
    static string FIX_ROLES = "/roles";
    static string FIX_PNG_B = "_b.png";
    static string FIX_PNG = ".png";
    static string FIX_U = "/u";
    static string FIX_ICON = "/icon/";
    static string FIX_PET_ICON = "/icon/petIcon/";

    public static string getUrl()
    {
        // Built once on first use. The pieces are joined directly, so any separator between the
        // host and serverRootPath must be part of serverRootPath.
        if (serverResourcesPath == "")
        {
            serverResourcesPath = FIX_HTTP + ServerConfig.cdn_server + serverRootPath + FIX_RESOURCE;
        }
        return serverResourcesPath;
    }

    public static string getNewTime()
    {
        // Ticks count 100-nanosecond units, so the query string differs from call to call and the
        // URL does not match an earlier cached one.
        return "?" + DateTime.Now.Ticks;
    }

    public static string GetPath(string path)
    {
        // Server paths are already URLs and pass through unchanged.
        if (serverRes == true)
        {
            return path;
        }
        else
        {
            string temp = path;
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                temp = FIX_FILE_PATH + path;
            }
            if (Application.platform == RuntimePlatform.OSXEditor) { 
                temp = FIX_FILE_PATH + path;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                temp = FIX_FILE_PATH + path;
            }
            return temp;
        }
    }

    /// <summary>
    /// true 获取内部版本资源 ，false 获取外部下载的资源
    /// </summary>
    public static string GetRealResourcesRootPath(string fileName = "", bool isInlayPath = false)
    {
        // An empty fileName lets the caller choose between the bundled and the downloaded copy;
        // otherwise the version comparison decides.
        if (fileName == "")
        {
            isLoadInlay = isInlayPath;
        }
        else {
            isLoadInlay = isNewestFileInInlay(fileName);
        }

        string temp = "";

        

        // In server mode the flag is still set but not used, and the CDN root is returned.
        if (serverRes == true)
        {
            temp = getUrl();
        }
        else {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (isLoadInlay)
                {
                    temp = FIX_ANDROID_P + Application.dataPath + FIX_ANDROID;
                }
                else
                {
                    // Downloaded files on Android, the OSX editor and iPhone sit under
                    // persistentDataPath.
                    temp = FIX_FILE_PATH + Application.persistentDataPath + FIX_RESOURCE;
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (isLoadInlay)
                {
                    temp = FIX_FILE_PATH + Application.dataPath + FIX_RESOURCE;
                }
                else
                {
                    // The Windows player and editor read downloaded resources from a folder two
                    // levels above dataPath; see getLocalResourcePath.
                    temp = FIX_FILE_PATH + getLocalResourcePath();
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                temp = getUrl();
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (isLoadInlay)
                {
                    // Both editors read bundled resources from the StreamingAssets folder under
                    // dataPath.
                    temp = FIX_FILE_PATH + Application.dataPath + FIX_WEB;
                }
                else
                {
                    temp = FIX_FILE_PATH + getLocalResourcePath();
                }
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {
                if (isLoadInlay)
                {
                    temp = FIX_FILE_PATH + Application.dataPath + FIX_WEB;
                }
                else
                {
                    temp = FIX_FILE_PATH + Application.persistentDataPath + FIX_RESOURCE;
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (isLoadInlay)
                {
                    temp = FIX_FILE_PATH + Application.dataPath + FIX_IPHONE;
                }
                else
                {
                    temp = FIX_FILE_PATH + Application.persistentDataPath + FIX_RESOURCE;
                }
            }
        }
        // fileName is appended as given, so it needs its own leading slash. On a platform not
        // listed, temp stays empty and fileName alone is returned.
        return temp + fileName;
    }

    public static string ResourcesRootPath(string url = "")
    {
        if(serverRes == true)
        {
            url = getUrl();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                url = Application.persistentDataPath + FIX_RESOURCE;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                url = getLocalResourcePath();
            }
            else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                url = getUrl();
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                url = getLocalResourcePath();
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {
                url = Application.persistentDataPath + FIX_RESOURCE;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = Application.persistentDataPath + FIX_RESOURCE;
            }
        }
        return url;
    }


    public static bool isNewestFileInInlay(string url)
    {

        // The bundled copy wins only if its version is strictly newer, or if only the bundled list
        // has the file. Downloaded 3 against bundled 4 picks the bundled copy. Equal versions, a
        // file only in the downloaded list, or a file in neither list give false.
        if (AutoUpdateUtil.allFilesDic.ContainsKey(url) && AutoUpdateUtil.allFilesInlayDic.ContainsKey(url))
        {
            if (AutoUpdateUtil.allFilesDic[url].version < AutoUpdateUtil.allFilesInlayDic[url].version)
            {
                return true;
            }
            else {
                return false;
            }
        }
        else if (!AutoUpdateUtil.allFilesDic.ContainsKey(url) && AutoUpdateUtil.allFilesInlayDic.ContainsKey(url))
        {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// 获取内部资源 
    /// </summary>
    public static string GetInlayFilePath(string path)
    {
        string temp = "";
        // Ignores serverRes and isLoadInlay and always points into the packaged data: Android
        // assets, iPhone Raw, or StreamingAssets on every other platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            temp = FIX_ANDROID_P + Application.dataPath + FIX_ANDROID_S + path;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            temp = FIX_FILE_PATH + Application.dataPath + FIX_IPHONE_S + path;
        }
        else
        {
            temp = FIX_FILE_PATH + Application.dataPath + FIX_WEB_S + path;
        }
        return temp;
    }

    public static string getLocalResourcePath()
    {
        string path = "";
        // Drops the last two path segments of dataPath: /a/b/Game/Game_Data gives
        // /a/b/blcsResources. If dataPath has fewer than two slashes, Substring throws.
        path = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/"));
        path = path.Substring(0, path.LastIndexOf("/")) + FIX_RESOURCE;
        return path;
    }

    public static string ModelPath(string name, string type = "roles")
    {
        // Bundle endings are .os on iPhone, .web on the web player and .ab elsewhere, so name hero
        // with type roles gives /roles/hero.ab on Android.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + name + FIX_IPHONE_END);
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            return GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + name + FIX_WEB_END);
        }
        else
        {
            return GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + name + FIX_ANDROID_END);
        }
    }

    /// <summary>
    /// 模块中的贴图
    /// </summary>
    public static string ModuleAtlasPath(string atlasName, string spriteName, string type = "uiatlas")
    {
        // The shared tool icon atlas is first mapped through ToolIconUtil. If that returns the
        // same name again, a fallback atlas and sprite are used instead.
        if (atlasName == NAME_ATLAS)
        {
            atlasName = ToolIconUtil.getValue(spriteName);
            if (atlasName == NAME_ATLAS)
            {
                atlasName = "otherToolIcon";
                spriteName = "loaded_icon";
            }
        }
        string tempPath = "";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tempPath = GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + atlasName + FIX_IPHONE_END);
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            tempPath = GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + atlasName + FIX_WEB_END);
        }
        else
        {
            tempPath = GetRealResourcesRootPath(FIX_SLANT + type + FIX_SLANT + atlasName + FIX_ANDROID_END);
        }
        // The sprite name follows a question mark after the bundle path.
        return tempPath + NAME_QUEST_MARK + spriteName;
    }

    public static string GetMapPath(string folder, string fileName)
    {

        // Map files get no platform ending; fileName is used as given.
        return GetRealResourcesRootPath(FIX_MAPS + FIX_SLANT + folder + FIX_SLANT + fileName);
    }

    public static string GetAudioPath(string id)
    {
        // Audio endings differ from ModelPath. The Windows editor and Android use .ab and the web
        // player uses .web. Every other platform, including the Windows and OSX players, uses .os.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            return GetRealResourcesRootPath(FIX_AUDIO + FIX_SLANT + id + FIX_WEB_END);
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return GetRealResourcesRootPath(FIX_AUDIO + FIX_SLANT + id + FIX_ANDROID_END);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return GetRealResourcesRootPath(FIX_AUDIO + FIX_SLANT + id + FIX_ANDROID_END);
        }
        else
        {
            return GetRealResourcesRootPath(FIX_AUDIO + FIX_SLANT + id + FIX_IPHONE_END);
        }
    }

    public static string GetConfigPath(string path)
    {
        return GetRealResourcesRootPath(FIX_CONFIGS + FIX_SLANT + path);
    }

    public static string GetImagesPath(string path)
    {
        return GetRealResourcesRootPath(FIX_IMAGES + FIX_SLANT + path);
    }

    /**
    * 获取roles目录下的文件
    */
    public static string GetRolesPath(string fileName)
    {
        return GetRealResourcesRootPath(FIX_ROLES + FIX_SLANT + fileName);
    }

    public static string GetServerFilePath(string path)
    {
        // Always uses the CDN root, whatever serverRes says.
        return getUrl() + path;
    }

    public static string GetPlistPath(string path)
    {
        // Uses its own fixed host instead of ServerConfig.cdn_server, and the result is not
        // cached.
        string url = "res.example";
        return FIX_HTTP + url + serverRootPath + FIX_RESOURCE + path;
    }

    public static string GetMptPath(string path)
    {
        return GetRealResourcesRootPath(path);
    }

    public static string getTypeByPlatForm(string name)
    {
        // Same ending rule as ModelPath, but returns only the name with its ending.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return name + FIX_IPHONE_END;
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            return name + FIX_WEB_END;
        }
        else
        {
            return name + FIX_ANDROID_END;
        }
    }

    public static string GetHeadPath(int career, int gender, bool isBig)
    {
        string tIsBig = (isBig ? FIX_PNG_B : FIX_PNG);
        // career and gender are joined as digits, so career 2, gender 1 with isBig gives
        // /images/u21_b.png.
        return GetRealResourcesRootPath(FIX_IMAGES + FIX_U + career + gender + tIsBig);
    }

    public static string GetNpcHead(long id)
    {
        // The numeric id is used directly, so id 1005 gives /images/icon/1005.png under the
        // resolved root.
        return GetRealResourcesRootPath(FIX_IMAGES + FIX_ICON + id + FIX_PNG);
    }

    public static string GetPetHeadPath(string petID)
    {
        // Pet icons follow the same pattern under /images/icon/petIcon/ with a .png ending.
        return GetRealResourcesRootPath(FIX_IMAGES + FIX_PET_ICON + petID + FIX_PNG);
    }
}
