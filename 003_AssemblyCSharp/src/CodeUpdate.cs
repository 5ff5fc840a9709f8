/*
 * Runs the startup sequence that finds the server root, decides whether to refresh four code
 * bundles from the server, and loads their assemblies into SceneData before adding SDKLogoDLL. On
 * Android or the Windows editor, with UrlManager.serverRes unset, it compares three version
 * numbers: the one packed with the app, the one on the server and the one saved locally. When the
 * server is newer it downloads the bundles; it then loads them in a fixed order. Each network step
 * stores its WWW in a field and stamps loadFileTime. Update watches those fields to time out and
 * retry, sharing each step's retry counter with the coroutine's own error branch. On other
 * platforms, or when serverRes is set, it adds SDKLogoDLL straight away.
 */
using AssemblyCSharp;
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

public class CodeUpdate : MonoBehaviour
{
    private string dll_local_url = "";
    private string serverVersionPath = "";
    /// <summary>
    /// Timeouts in seconds, measured by Update against loadFileTime for the request that is in
    /// flight.
    /// </summary>
    public const float INLAY_VERSION_TIMEOUT = 6f;
    public const float SERVER_VERSION_TIMEOUT = 6f;
    public const float LOCAL_VERSION_TIMEOUT = 6f;
    public const float DLL_TIMEOUT = 60f;
    public const float LOCAL_DLL_TIMEOUT = 5f;
    private const string PROTOUF_NET = "protobuf-net.unity3d";
    private const string PROTOBUF_SERIA = "ProtobufSerializer.unity3d";
    private const string MESSAGE_PROTOBUF = "message_protobuf.unity3d";
    private const string WORK = "work.unity3d";
    private const string RES_PATH = "/res_path.txt";
    private string resPathData;
    /// <summary>
    /// Server, locally saved and packaged code versions. Larger means newer. They stay 0 until they
    /// are read.
    /// </summary>
    private long dllServerVersion = 0L;
    private long dllLocalVersion = 0L;
    private long dllLocalInlayVersion = 0L;
    private string localVersionFile = "";
    private string packageUrl = "";
    /// <summary>
    /// Retry budgets. Both the coroutine failure branch and the Update timeout branch decrement the
    /// same counter, so timeouts and errors count together. reStart restores them.
    /// </summary>
    private int loadInlayVersionMaxCount = 10;
    /// <summary>
    /// Start time of the latest request. Every step resets it, so a timeout always counts from the
    /// most recent start.
    /// </summary>
    private float loadFileTime = 0f;
    private int loadLocalDllMaxcount = 5;
    private int loadServerVersionMaxCount = 10;
    private int loadLacalMaxCount = 5;
    private int loadDllMaxCount = 5;
    private WWW loadInlayVersionWww;
    private WWW localDllWww;
    private WWW loadServerVersionWww;
    private WWW dllLocalVersionWww;
    private WWW dllwww;
    /// <summary>
    /// Number of bundles downloaded so far, from 0 to 4. Update turns it into progress and treats 4
    /// as done.
    /// </summary>
    private int loadServerFileIndex = 0;
    private string currentFileName = "";
    private bool loadDllBegin = false;
    private int currentValue = 0;
    /// <summary>
    /// Run counter. A superseded loadLocalDll run sees a different value after its yield and exits.
    /// </summary>
    private int localDllRun = 0;
    /// <summary>
    /// Keeps Next to a single run, since both Start and ReceiveChannelID call it.
    /// </summary>
    private bool nextStarted = false;

    private IEnumerator Start()
    {
        DebugManager.EnableLog = true;
        SDKPlatform.Init();
        // Fetches the channel-to-path list. If it fails, resPathData stays null, so
        // ReceiveChannelID will not call Next, and Start calls Next itself.
        string resUrl = UrlManager.GetServerFilePath(RES_PATH);
        WWW resWWW = new WWW(resUrl);
        yield return resWWW;
        if (resWWW.isDone && resWWW.error == null)
        {
            resPathData = resWWW.text;
            // The path can only be resolved once the channel is known. Otherwise ReceiveChannelID
            // resolves it when the channel arrives.
            if (SDKPlatform.ChannelID != null) GetResPath();
        }
        Next();
    }

    public void ReceiveChannelID(string channelInfo)
    {
        // Expects two space-separated tokens, channel then numeric ID. Example: "abc 12" gives
        // channel "abc" and market 12. Fewer than two tokens, or a non-numeric ID, throws.
        string[] channel = channelInfo.Split(' ');
        SDKPlatform.ChannelID = channel[1];
        ServerConfig.channel = channel[0];
        ServerConfig.market = int.Parse(SDKPlatform.ChannelID);
        SDKInterface.Print("channelInfo: " + ServerConfig.channel + "," + ServerConfig.market);

        if (resPathData != null)
        {
            GetResPath();
            Next();
        }
    }

    private void GetResPath()
    {
        // Each line is "channelId,path" or "channelId,path,version". Lines with any other field
        // count are ignored.
        string[] pathArr = resPathData.Split('\n');
        for (int i = 0; i < pathArr.Length; i++)
        {
            if (pathArr[i] != null)
            {
                string[] rangPath = pathArr[i].Split(',');
                switch (rangPath.Length)
                {
                    case 2:
                    case 3:
                        // A two-field line only fills an empty serverRootPath. A three-field line
                        // applies only when its version equals SHOW_VERSION and may overwrite. A
                        // path of "0" is never used. Example: ChannelID "12", empty root and line
                        // "12,cdnA" give serverRootPath "/cdnA".
                        if (SDKPlatform.ChannelID == rangPath[0] && ((rangPath.Length == 2 ? string.IsNullOrEmpty(UrlManager.serverRootPath) : rangPath[2] == AssemblyCSharp.Version.SHOW_VERSION)) && rangPath[1] != "0")
                        {
                            UrlManager.serverRootPath = "/" + rangPath[1];
                        }
                        break;
                }
            }
        }
    }

    private void Next()
    {
        if (nextStarted) return;
        nextStarted = true;
        if (UrlManager.serverRes)
        {
            gotoAutoUpdate();
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Sets the download folder, the saved-version file and the packaged version file, and
            // creates the folder if missing, before the first check starts one second later.
            dll_local_url = UrlManager.ResourcesRootPath("") + "/";
            localVersionFile = UrlManager.ResourcesRootPath("") + "/codeVersion.txt";
            packageUrl = UrlManager.GetInlayFilePath("unPackageVersion.txt");
            LoadingScreen.getInstance().show(2, 100);
            LoadingScreen.getInstance().setPrgress(Lang.getValue("105012"), 0);
            if (!Directory.Exists(UrlManager.ResourcesRootPath(""))) Directory.CreateDirectory(UrlManager.ResourcesRootPath(""));
            Invoke("delayLoad", 1f);
        }
        else
        {
            gotoAutoUpdate();
        }
    }

    private void delayLoad()
    {
        StartCoroutine("loadInlayVersion");
    }

    private void loadServerVersion()
    {
        serverVersionPath = UrlManager.GetServerFilePath("/version_android.txt");
        StartCoroutine("loadServerVersionScript");
    }

    private IEnumerator loadInlayVersion()
    {
        loadFileTime = Time.realtimeSinceStartup;
        loadInlayVersionWww = new WWW(packageUrl);
        yield return loadInlayVersionWww;
        if (loadInlayVersionWww.isDone && loadInlayVersionWww.error == null)
        {
            // The packaged code version is on the second line as "key=number". Example: "x\ndll=7"
            // gives 7.
            string[] wwwS = loadInlayVersionWww.text.Split('\n');
            // Clearing the field before parsing stops Update from timing out a request that has
            // already finished.
            loadInlayVersionWww = null;
            string dllStr;
            if (wwwS.Length > 1)
            {
                dllStr = wwwS[1];
                int index = dllStr.IndexOf("=");
                if (index >= 0)
                {
                    dllLocalInlayVersion = long.Parse(dllStr.Substring(index + 1));
                    loadServerVersion();
                }
            }
            else
            {
                // With a single line there is no packaged version, so checking is skipped and the
                // bundles are loaded directly.
                gotoNextScene();
            }
        }
        else
        {
            loadInlayVersionWww = null;
            loadInlayVersionMaxCount--;
            // Once retries run out, bundles load from whichever source loadLocalDll chooses.
            if (loadInlayVersionMaxCount <= 0)
            {
                gotoNextScene();
            }
            else
            {
                StartCoroutine("loadInlayVersion");
            }
        }
    }

    private void gotoAutoUpdate()
    {
        LoadingScreen.getInstance().dispose();
        gameObject.AddComponent<SDKLogoDLL>();
    }

    private void gotoNextScene()
    {
        // Starts the load chain. protobuf-net goes first, and each success starts the next bundle.
        StartCoroutine(loadLocalDll(PROTOUF_NET));
    }

    private IEnumerator loadLocalDll(string fileName)
    {
        // The local folder is used only when the saved version is newer than the packaged one and
        // all four files exist there. Otherwise every bundle comes from the packaged blcsResources
        // path.
        if (dllLocalVersion > dllLocalInlayVersion)
        {
            dll_local_url = UrlManager.ResourcesRootPath("") + "/";
            if (File.Exists(dll_local_url + PROTOUF_NET) && File.Exists(dll_local_url + PROTOBUF_SERIA) && File.Exists(dll_local_url + MESSAGE_PROTOBUF) && File.Exists(dll_local_url + WORK))
            {
                dll_local_url = "file://" + UrlManager.ResourcesRootPath("") + "/";
            }
            else
            {
                dll_local_url = UrlManager.GetInlayFilePath("blcsResources/");
            }
        }
        else
        {
            dll_local_url = UrlManager.GetInlayFilePath("blcsResources/");
        }
        loadFileTime = Time.realtimeSinceStartup;
        currentFileName = fileName;
        int run = ++localDllRun;
        localDllWww = new WWW(dll_local_url + fileName);
        yield return localDllWww;
        // Update may have timed out this request and started a newer run that owns localDllWww.
        // The stale run must then stop without touching it.
        if (run != localDllRun) yield break;
        if (localDllWww.isDone && localDllWww.error == null)
        {
            TextAsset assetString;
            // The asset inside each bundle is named after the file without ".unity3d". For
            // example, work.unity3d holds "work".
            assetString = localDllWww.assetBundle.Load(fileName.Replace(".unity3d", ""), typeof(TextAsset)) as TextAsset;
            if (fileName == PROTOUF_NET)
            {
                SceneData.protoBuff1 = Assembly.Load(assetString.bytes);
                // Each success restores the retry budget, releases the bundle, then starts the
                // next file and advances progress in steps of 25.
                loadLocalDllMaxcount = 5;
                StopCoroutine("loadLocalDll");
                loadFileTime = Time.realtimeSinceStartup;
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                StartCoroutine(loadLocalDll(PROTOBUF_SERIA));
                LoadingScreen.getInstance().setPrgress(string.Format(Lang.getValue("105013"), 25), 25);
            }
            else if (fileName == PROTOBUF_SERIA)
            {
                SceneData.protoBuff2 = System.Reflection.Assembly.Load(assetString.bytes);
                loadLocalDllMaxcount = 5;
                StopCoroutine("loadLocalDll");
                loadFileTime = Time.realtimeSinceStartup;
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                StartCoroutine(loadLocalDll(MESSAGE_PROTOBUF));
                LoadingScreen.getInstance().setPrgress(string.Format(Lang.getValue("105013"), 50), 50);
            }
            else if (fileName == MESSAGE_PROTOBUF)
            {
                SceneData.protoBuff3 = System.Reflection.Assembly.Load(assetString.bytes);
                loadLocalDllMaxcount = 5;
                StopCoroutine("loadLocalDll");
                loadFileTime = Time.realtimeSinceStartup;
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                StartCoroutine(loadLocalDll(WORK));
                LoadingScreen.getInstance().setPrgress(string.Format(Lang.getValue("105013"), 75), 75);
            }
            else if (fileName == WORK)
            {
                SceneData.assembly = Assembly.Load(assetString.bytes);
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                LoadingScreen.getInstance().setPrgress(string.Format(Lang.getValue("105013"), 100), 100);
                // All four assemblies are in SceneData, so control passes to SDKLogoDLL after half
                // a second.
                Invoke("gotoAutoUpdate", 0.5f);
            }
        }
        else
        {
            localDllWww = null;
            loadLocalDllMaxcount--;
            if (loadLocalDllMaxcount <= 0)
            {
                // Exhausting retries repeats the whole version check from the packaged version
                // onward.
                reStart();
            }
            else
            {
                StopCoroutine("loadLocalDll");
                StartCoroutine(loadLocalDll(fileName));
            }
        }
    }

    private void reStart()
    {
        // Resets every retry budget and reruns the check from delayLoad. nextStarted stays set, so
        // Next is not involved.
        dll_local_url = UrlManager.ResourcesRootPath("") + "/";
        loadLocalDllMaxcount = 5;
        loadInlayVersionMaxCount = 10;
        loadServerVersionMaxCount = 10;
        loadDllMaxCount = 5;
        loadLacalMaxCount = 5;
        Invoke("delayLoad", 1f);
    }

    private IEnumerator loadServerVersionScript()
    {
        loadFileTime = Time.realtimeSinceStartup;
        loadServerVersionWww = new WWW(serverVersionPath + UrlManager.getNewTime());
        yield return loadServerVersionWww;
        if (loadServerVersionWww.isDone && loadServerVersionWww.error == null)
        {
            // The server code version is on the third line as "key=value". Example: "a\nb\ndll=9"
            // gives 9. When the line is missing or has no '=', the flow continues with
            // dllServerVersion unchanged, 0 if it was never read.
            string[] serverVersionText = loadServerVersionWww.text.Split('\n');
            loadServerVersionWww = null;
            string dllStr;
            if (serverVersionText.Length > 2)
            {
                dllStr = serverVersionText[2];
                string[] value = dllStr.Split('=');
                if (value.Length >= 2)
                {
                    dllServerVersion = long.Parse(value[1]);
                    loadLocalDllVersion();
                }
                else
                {
                    loadLocalDllVersion();
                }
            }
            else
            {
                loadLocalDllVersion();
            }
        }
        else
        {
            loadServerVersionWww = null;
            loadServerVersionMaxCount--;
            if (loadServerVersionMaxCount <= 0)
            {
                // Exhausted retries do not stop the update. The check continues with whatever
                // server version is known.
                loadLocalDllVersion();
            }
            else
            {
                StopCoroutine("loadServerVersionScript");
                StartCoroutine("loadServerVersionScript");
            }
        }
    }

    private void loadLocalDllVersion()
    {
        // With no saved version file, the packaged version is compared with the server's instead.
        // Example: packaged 7 and server 9 start a download.
        if (File.Exists(localVersionFile))
        {
            StartCoroutine("loadDllScript");
        }
        else
        {
            if (dllLocalInlayVersion < dllServerVersion)
            {
                loadDllBegin = true;
                StartCoroutine("loadServerDllToLocalScript", PROTOUF_NET);
            }
            else
            {
                // Recording the server version marks the code as current for later runs.
                saveVersion();
                gotoNextScene();
            }
        }
    }

    private void saveVersion()
    {
        // FileMode.Create truncates any existing file in both branches, so the file holds only the
        // number written.
        FileStream fileStream;
        if (!File.Exists(localVersionFile))
        {
            fileStream = new FileStream(localVersionFile, FileMode.Create);
        }
        else
        {
            fileStream = new FileStream(localVersionFile, FileMode.Create, FileAccess.Write);
        }
        StreamWriter writer = new StreamWriter(fileStream);
        // Writes whatever dllServerVersion holds, as plain text. That is 0 if the server version
        // was never read.
        writer.Write(dllServerVersion);
        writer.Close();
        fileStream.Close();
    }

    private IEnumerator loadDllScript()
    {
        loadFileTime = Time.realtimeSinceStartup;
        dllLocalVersionWww = new WWW("file://" + localVersionFile);
        yield return dllLocalVersionWww;
        if (dllLocalVersionWww.isDone && dllLocalVersionWww.error == null)
        {
            // The whole file text must parse as a number, which matches what saveVersion writes.
            dllLocalVersion = long.Parse(dllLocalVersionWww.text);
            dllLocalVersionWww = null;
            checkVersion();
        }
        else
        {
            dllLocalVersionWww = null;
            loadLacalMaxCount--;
            if (loadLacalMaxCount <= 0)
            {
                // If the saved version cannot be read, downloading is skipped and existing bundles
                // are loaded.
                gotoNextScene();
            }
            else
            {
                StopCoroutine("loadDllScript");
                StartCoroutine("loadDllScript");
            }
        }
    }

    private void checkVersion()
    {
        if (dllLocalVersion < dllServerVersion)
        {
            loadDllBegin = true;
            // loadDllBegin hands progress and timeouts for the download chain over to Update.
            StartCoroutine("loadServerDllToLocalScript", PROTOUF_NET);
        }
        else
        {
            saveVersion();
            gotoNextScene();
        }
    }

    private IEnumerator loadServerDllToLocalScript(string fileName)
    {
        loadFileTime = Time.realtimeSinceStartup;
        currentFileName = fileName;
        dllwww = new WWW(UrlManager.GetServerFilePath("/" + fileName) + UrlManager.getNewTime());
        yield return dllwww;
        // An empty body counts as a failure, so an empty file never replaces a bundle.
        if (dllwww.isDone && dllwww.error == null && dllwww.bytes.Length > 0)
        {
            dll_local_url = UrlManager.ResourcesRootPath("") + "/";
            if (File.Exists(dll_local_url + fileName))
            {
                // Any existing copy is deleted before the new bytes are written.
                File.Delete(dll_local_url + fileName);
            }
            dll_local_url = dll_local_url.Replace("file://", "");
            File.WriteAllBytes(dll_local_url + fileName, dllwww.bytes);
            dllwww.Dispose();
            dllwww = null;
            if (fileName == PROTOUF_NET)
            {
                loadDllMaxCount = 5;
                StopCoroutine("loadServerDllToLocalScript");
                loadFileTime = Time.realtimeSinceStartup;
                loadServerFileIndex = 1;
                StartCoroutine("loadServerDllToLocalScript", PROTOBUF_SERIA);
            }
            else if (fileName == PROTOBUF_SERIA)
            {
                loadDllMaxCount = 5;
                StopCoroutine("loadServerDllToLocalScript");
                loadFileTime = Time.realtimeSinceStartup;
                loadServerFileIndex = 2;
                StartCoroutine("loadServerDllToLocalScript", MESSAGE_PROTOBUF);
            }
            else if (fileName == MESSAGE_PROTOBUF)
            {
                loadDllMaxCount = 5;
                StopCoroutine("loadServerDllToLocalScript");
                loadFileTime = Time.realtimeSinceStartup;
                loadServerFileIndex = 3;
                StartCoroutine("loadServerDllToLocalScript", WORK);
            }
            else if (fileName == WORK)
            {
                // The last file only sets the index. Update sees 4, saves the version and moves on
                // to loading.
                loadServerFileIndex = 4;
            }
        }
        else
        {
            loadDllMaxCount--;
            if (loadDllMaxCount <= 0)
            {
                loadDllBegin = false;
                // Giving up on downloads still loads bundles, from the source loadLocalDll picks.
                gotoNextScene();
            }
            else
            {
                StopCoroutine("loadServerDllToLocalScript");
                StartCoroutine("loadServerDllToLocalScript", fileName);
            }
        }
    }

    private void Update()
    {
        if (loadDllBegin)
        {
            // Progress is the share of the four files done. Example: index 2 gives (2/4)*100 = 50.
            currentValue = (int)((loadServerFileIndex / 4.0f) * 100);
            if (currentValue >= 100) currentValue = 100;
            LoadingScreen.getInstance().setPrgress(string.Format(Lang.getValue("105014"), currentValue), currentValue);
            if (loadServerFileIndex >= 4)
            {
                loadDllBegin = false;
                saveVersion();
                gotoNextScene();
                return;
            }
            else
            {
                // Sixty seconds without a finished file counts as one failed attempt, charged to
                // the same budget as download errors. The stalled request is disposed and the same
                // file is restarted.
                if (Time.realtimeSinceStartup - loadFileTime > DLL_TIMEOUT && loadServerFileIndex < 4)
                {
                    loadDllMaxCount--;
                    if (loadDllMaxCount <= 0)
                    {
                        loadDllBegin = false;
                        StopCoroutine("loadServerDllToLocalScript");
                        gotoNextScene();
                    }
                    else
                    {
                        dllwww.Dispose();
                        dllwww = null;
                        StopCoroutine("loadServerDllToLocalScript");
                        StartCoroutine("loadServerDllToLocalScript", currentFileName);
                    }
                }
            }
        }
        // Each WWW field that is non-null marks a request in flight. Past its timeout, that
        // request is disposed and either retried or abandoned, the same way the matching coroutine
        // handles an error.
        if (loadInlayVersionWww != null)
        {
            if (Time.realtimeSinceStartup - loadFileTime > INLAY_VERSION_TIMEOUT)
            {
                loadInlayVersionMaxCount--;
                if (loadInlayVersionMaxCount <= 0)
                {
                    loadInlayVersionWww.Dispose();
                    loadInlayVersionWww = null;
                    StopCoroutine("loadInlayVersion");
                    gotoNextScene();
                }
                else
                {
                    loadInlayVersionWww.Dispose();
                    loadInlayVersionWww = null;
                    StopCoroutine("loadInlayVersion");
                    StartCoroutine("loadInlayVersion");
                }
            }
        }
        if (loadServerVersionWww != null)
        {
            if (Time.realtimeSinceStartup - loadFileTime > SERVER_VERSION_TIMEOUT)
            {
                loadServerVersionMaxCount--;
                if (loadServerVersionMaxCount <= 0)
                {
                    loadServerVersionWww.Dispose();
                    loadServerVersionWww = null;
                    StopCoroutine("loadServerVersionScript");
                    loadLocalDllVersion();
                }
                else
                {
                    loadServerVersionWww.Dispose();
                    loadServerVersionWww = null;
                    StopCoroutine("loadServerVersionScript");
                    StartCoroutine("loadServerVersionScript");
                }
            }
        }
        if (dllLocalVersionWww != null)
        {
            if (Time.realtimeSinceStartup - loadFileTime > LOCAL_VERSION_TIMEOUT)
            {
                loadLacalMaxCount--;
                if (loadLacalMaxCount <= 0)
                {
                    dllLocalVersionWww.Dispose();
                    dllLocalVersionWww = null;
                    StopCoroutine("loadDllScript");
                    gotoNextScene();
                }
                else
                {
                    dllLocalVersionWww.Dispose();
                    dllLocalVersionWww = null;
                    StopCoroutine("loadDllScript");
                    StartCoroutine("loadDllScript");
                }
            }
        }
        if (localDllWww != null)
        {
            if (Time.realtimeSinceStartup - loadFileTime > LOCAL_DLL_TIMEOUT)
            {
                // The request is disposed before choosing, so a retry and a restart both begin
                // without it.
                loadLocalDllMaxcount--;
                localDllWww.Dispose();
                localDllWww = null;
                if (loadLocalDllMaxcount <= 0)
                {
                    reStart();
                }
                else
                {
                    StopCoroutine("loadLocalDll");
                    StartCoroutine(loadLocalDll(currentFileName));
                }
            }
        }
    }
}
