/*
 * Loads the game's gzip-compressed config files through LoadManager and keeps them for lookup.
 * init starts four loads at once; the language table and the file list come back through
 * callbacks, and the file list's comma-separated names are queued. OnFrame then requests one
 * queued file per call, but only once the language data has been set. Each loaded file is stored
 * as raw bytes under its bare name and counted toward the loading-screen progress, and a
 * "configComplete" message goes out once all are in. getMiniJson decompresses and parses a file
 * the first time it is asked for and caches the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using System.Text;
using AssemblyCSharp;

namespace AssemblyCSharp
{
public class ConfigManager
{

    /// <summary>
    /// Maps a config name to its compressed bytes until first read, then to the parsed JSON object,
    /// or to the plain text if parsing yields null.
    /// </summary>
    private Dictionary<string, object> objDic = new Dictionary<string, object>();
    private static ConfigManager instance;
    private int fileCount;
    private List<string> _load_mpt_arr = new List<string>();
    public ConfigManager()
    {

        // Each construction replaces the shared instance, so getInstance returns the most recently
        // built manager.
        instance = this;

    }
    /**
     * 放在主入口初始化
     * */
    public bool inited = false;
    bool isLangComplete = false;
    public bool isInit = false;
    private int loadCount = 0;
    string progressStr = Lang.getValue("107487");
    public void init()
    {

        // Stops a second call from starting the four loads again.
        if (isInit)
            return;
        isInit = true;


        LoadManager.getInstance().LoadMpt(UrlManager.GetConfigPath("lang.data"), this.loadLanConfigComplete);
        LoadManager.getInstance().LoadMpt(UrlManager.GetConfigPath("files.data"), this.loadConfigComplete);
        LoadManager.getInstance().LoadMpt(UrlManager.GetConfigPath("toolIcon.data"), this.loadToolIconConfigComplete);
        LoadManager.getInstance().LoadMpt(UrlManager.GetConfigPath("errorCode.data"), this.loadErrorConfigComplete);
    }

    public void OnFrame()
    {
        // Only one file is requested per call, and nothing starts until the language table has
        // been set.
        if (_load_mpt_arr.Count > 0 && isLangComplete)
        {
            string config_name = _load_mpt_arr[0];
            LoadManager.getInstance().LoadMpt(UrlManager.GetConfigPath(config_name + ".data"), this.loadSingleConfigComplete);
            _load_mpt_arr.RemoveAt(0);
        }

    }

    void loadToolIconConfigComplete(LoadParam param)
    {
        ToolIconUtil.setData(unGZip(param.byteArr));
        LoadManager.getInstance().removeResource(param.url);
    }

    void loadLanConfigComplete(LoadParam param)
    {
        LanUtil.setData(unGZip(param.byteArr));
        LoadManager.getInstance().removeResource(param.url);
        // Opens the queue that OnFrame drains.
        isLangComplete = true;
    }

    void loadErrorConfigComplete(LoadParam param)
    {
        ErrorUtil.setData(unGZip(param.byteArr));
        LoadManager.getInstance().removeResource(param.url);
    }

    public string unGZip(byte[] info)
    {
        MemoryStream ms = new MemoryStream();
        MemoryStream compressStream = new MemoryStream(info);
        Stream gzip = new GZipInputStream(compressStream);
        int size = 2048;
        byte[] data = new byte[size];
        while (true)
        {
            // size is reused as the request length, so after a short read later reads ask for no
            // more than that; the loop ends only when a read returns 0.
            size = gzip.Read(data, 0, size);
            if (size > 0)
            {
                ms.Write(data, 0, size);
            }
            else
            {
                break;
            }
        }
        gzip.Close();
        return new UTF8Encoding(true).GetString(ms.ToArray());
    }

    public byte[] unGZipByte(byte[] info)
    {
        MemoryStream ms = new MemoryStream();
        MemoryStream compressStream = new MemoryStream(info);
        Stream gzip = new GZipInputStream(compressStream);
        int size = 2048;
        byte[] data = new byte[size];
        while (true)
        {
            size = gzip.Read(data, 0, size);
            if (size > 0)
            {
                ms.Write(data, 0, size);
            }
            else
            {
                break;
            }
        }
        gzip.Close();
        return ms.ToArray();
    }
    void loadConfigComplete(LoadParam param)
    {
        string files = unGZip(param.byteArr);
        string[] arr = files.Split(',');
        // fileCount is the total that loadSingleConfigComplete counts against to decide completion
        // and the percent shown.
        fileCount = arr.Length;
        for (int i = 0; i < fileCount; i++)
        {
            _load_mpt_arr.Add(arr[i]);
        }

        LoadManager.getInstance().removeResource(param.url);
    }
    void loadSingleConfigComplete(LoadParam param)
    {
        // Files are stored under their bare name, e.g. "a/b/item.data" becomes "item", which is
        // the key getMiniJson takes.
        string name = getFileName(param.url);
        objDic[name] = param.byteArr;
        LoadManager.getInstance().removeResource(param.url);
        loadCount++;
        if (loadCount >= fileCount)
        {
            inited = true;
            MsgUtil.callFunc("configComplete");
        }
        // Example: 3 of 8 files loaded gives 300 / 8 = 37.5, rounded up to 38.
        int percent = Mathf.CeilToInt(loadCount * 100f / fileCount);
        if( percent >= 100 ) percent = 100;
        // The loading screen is only updated while GameLoader.Instance exists.
        if(GameLoader.Instance != null )
        LoadingScreen.getInstance().setPrgress(LanUtil.formateStr(new string[]{progressStr, percent.ToString()}), percent);

    }

    public object getMiniJson(string name)
    {
        if (!objDic.ContainsKey(name))
        {
            return null;
        }
        // Bytes mean the entry has not been read yet; it is decompressed and parsed once, and the
        // result replaces the bytes for every later call.
        if (objDic[name] is byte[])
        {
            string s = unGZip(objDic[name] as byte[]).ToString();
            objDic[name] = MiniJSON.Json.Deserialize(s);
            if (objDic[name] == null)
                objDic[name] = s;

        }
        return objDic[name];


    }

    string getFileName(string url)
    {
        // Replace removes every ".data" in the name, not just the extension.
        return url.Substring(url.LastIndexOf("/") + 1).Replace(".data","");
    }

    public static ConfigManager getInstance()
    {
        if (instance == null)
            instance = new ConfigManager();
        return instance;
    }
}
}
