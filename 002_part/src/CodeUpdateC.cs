/*
 * Decides where the game's two code bundles come from and loads them as assemblies before handing
 * off to SDKLogoDLL. Start reads a channel-to-path table, then Next either hands off at once or
 * runs a chain of steps. The chain loads the atlas, reads the packaged (inlay) version, then the
 * server version, then the local version file. It compares them, optionally downloads both bundles
 * into local storage, saves the chosen version, and finally loadLocalDll loads message_protobuf
 * and then work into SceneData. Each step keeps its WWW in a field and resets the shared
 * loadFileTime. Update polls those fields against per-step timeouts and retry counters, then
 * restarts the step, moves on, or shows TipDialog.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

public class CodeUpdateC : MonoBehaviour
{
    #region variable

    /// <summary>
    /// Timeouts in seconds. Update compares each one against the time since loadFileTime while the
    /// matching WWW field is non-null.
    /// </summary>
    public const float INLAY_VERSION_TIMEOUT = 2.5f;

    public const float SERVER_VERSION_TIMEOUT = 2f;

    public const float LOCAL_VERSION_TIMEOUT = 3f;

    public const float DLL_TIMEOUT = 60f;

    public const float LOCAL_DLL_TIMEOUT = 6f;

    /// <summary>
    /// Each bundle holds a TextAsset named after the file without ".unity3d", and that text is
    /// loaded as an assembly.
    /// </summary>
    private const string MESSAGE_PROTOBUF = "message_protobuf.unity3d";

    private const string WORK = "work.unity3d";

    private const string RES_PATH = "/res_path.txt";

    private string dll_local_url = string.Empty;

    /// <summary>
    /// The server, local-file and packaged versions default to 0 until parsed; saveVersion and the
    /// comparisons use all three.
    /// </summary>
    private long dllServerVersion;

    private long dllLocalVersion;

    private long dllLocalInlayVersion;

    private string serverVersionPath = string.Empty;

    private string localVersionFile = string.Empty;

    private string resPathData;

    private string packageUrl = string.Empty;

    /// <summary>
    /// Retry counters are decremented on errors and timeouts; reStart restores these defaults.
    /// </summary>
    private int loadInlayVersionMaxCount = 5;

    private WWW loadInlayVersionWww;

    /// <summary>
    /// A single timestamp shared by every step; each step resets it when it starts, so the timeouts
    /// assume one load at a time.
    /// </summary>
    private float loadFileTime;

    private WWW localDllWww;

    private WWW loadServerVersionWww;

    private WWW dllLocalVersionWww;

    private int loadLocalDllMaxcount = 5;

    private int loadServerVersionMaxCount = 8;

    private int loadLacalMaxCount = 5;

    private int loadDllMaxCount = 5;

    private string currentFileName = string.Empty;

    /// <summary>
    /// Set to 3 after the first downloaded bundle is saved and to 4 after the second; Update turns
    /// it into a percentage.
    /// </summary>
    private int loadServerFileIndex;

    private bool loadDllBegin;

    private WWW dllwww;

    private int currentValue;

    private int tempMsgValue;

    /// <summary>
    /// Both Start and ReceiveChannelID call Next, and this guard lets only the first call run.
    /// </summary>
    private bool nextStarted;

    #endregion

    /// <summary>
    /// Next runs whether or not the table loaded. If the channel ID arrives later, ReceiveChannelID
    /// still applies the path, but its Next call stops at the guard.
    /// </summary>
    IEnumerator Start()
    {
        SDKPlatform.Init();
        SceneData.center_server = "center.game.example";
        SceneData.cdn_server = "cdn.game.example";
        DebugManager.EnableLog = false;
        string txtUrl = UrlManagerC.GetServerFilePath(RES_PATH);
        WWW www = new WWW(txtUrl);
        yield return www;
        if (www.isDone && www.error == null)
        {
            resPathData = www.text;
            if (SDKPlatform.ChannelID != null)
            {
                GetResPath();
            }
        }
        Next();
    }

    /// <summary>
    /// Expects "channel id" separated by a space, with a numeric id. For example, "abc 1001" sets
    /// channel "abc", ChannelID "1001" and market 1001. Fewer than two tokens or a non-numeric id
    /// throws.
    /// </summary>
    public void ReceiveChannelID(string channelInfo)
    {
        string[] strList = channelInfo.Split(' ');
        SDKPlatform.ChannelID = strList[1];
        ServerConfig.channel = strList[0];
        ServerConfig.market = int.Parse(SDKPlatform.ChannelID);
        if (resPathData != null)
        {
            GetResPath();
            Next();
        }
    }

    /// <summary>
    /// Each line reads "channelId,path[,version]". A two-field line applies only while
    /// serverRootPath is empty. A three-field line applies only when its version equals
    /// SDKPlatform.version. A path of "0" is never applied. For example, "1001,pathA,2.0" with
    /// version "2.0" sets "/pathA".
    /// </summary>
    void GetResPath() 
    {
        string[] lines = resPathData.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i] != null)
            {
                string[] chanelList = lines[i].Split(',');
                switch (chanelList.Length)
                {
                    case 3:
                    case 2:
                        if (SDKPlatform.ChannelID == chanelList[0])
                        {
                            if ((chanelList.Length==2?string.IsNullOrEmpty(UrlManagerC.serverRootPath):(chanelList[2] == SDKPlatform.version)) && chanelList[1] != "0")
                            {
                                UrlManagerC.serverRootPath = "/" + chanelList[1];
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void Next()
    {
        if (this.nextStarted)
        {
            return;
        }
        this.nextStarted = true;
        // Server resources and platforms other than Android and the Windows editor skip the whole
        // version and bundle chain.
        if (UrlManagerC.serverRes)
        {
            this.gotoAutoUpdate();
        }
        else if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor)
        {
            this.gotoAutoUpdate();
        }
        else
        {
            this.dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) +"/";
            this.localVersionFile = UrlManagerC.ResourcesRootPath(string.Empty) + "/codeVersion.txt";
            this.packageUrl = UrlManagerC.GetInlayFilePath("unPackageVersion.txt");
            this.serverVersionPath = UrlManagerC.GetServerFilePath("/version_android.txt");
            UnityEngine.Debug.Log(serverVersionPath);
            LoadingScreenC.getInstance().show(LoadingScreenC.CODE_UPDATE, 100);
            LoadingScreenC.getInstance().setPrgress("正在检查程序更新", 0);
            // Created up front because later steps write the version file and the downloaded
            // bundles there.
            if (!Directory.Exists(UrlManagerC.ResourcesRootPath(string.Empty)))
            {
                Directory.CreateDirectory(UrlManagerC.ResourcesRootPath(string.Empty));
            }
            StartCoroutine(loadAtlas("autoUpdate"));
        }
    }
    /// <summary>
    /// Prefers a previously stored atlas bundle and falls back to the packaged one. An error
    /// retries this coroutine with no count.
    /// </summary>
    IEnumerator loadAtlas(string name) 
    {
        string url = UrlManagerC.ResourcesRootPath(string.Empty) + "/uiatlas/" + UrlManagerC.getTypeByPlatForm(name);
		if(!File.Exists(url))
		{
			url = UrlManagerC.GetInlayFilePath("blcsResources/uiatlas/"+UrlManagerC.getTypeByPlatForm(name));
		}else if(File.Exists(url))
        {
            url = "file://" + url;
        }
        WWW download = new WWW(url);
		download.threadPriority = ThreadPriority.High;
        yield return download;
        if (download.error == null && download.isDone)
        {

            MyUISettings.atlasAutoUpdate = download.assetBundle.Load(name, typeof(UIAtlas)) as UIAtlas;
            // Unload(false) frees the bundle but keeps the loaded atlas alive.
            download.assetBundle.Unload(false);
            delayLoad();
        }
        else if (download != null && download.error != null)
        {
            StartCoroutine(loadAtlas(name));
        }
    }

    public void ClickQuitGame()
    {
        Application.Quit();
    }

    public  void ClickDoNothing()
    {

    }
    void delayLoad() 
    {
         StartCoroutine("loadInlayVersion");
    }

    void loadServerVersion()
    {
        StartCoroutine("loadServerVersionScript");
    }

    /// <summary>
    /// The version sits on the second line as "key=value"; for example, "x\nver=12" gives 12. With
    /// only one line, the server check is skipped and the local load starts at once.
    /// </summary>
    IEnumerator loadInlayVersion()
    {
        UnityEngine.Debug.Log("loadInlayVersion");
        this.loadFileTime = Time.realtimeSinceStartup;
        this.loadInlayVersionWww = new WWW(this.packageUrl);
		loadInlayVersionWww.threadPriority = ThreadPriority.High;

        yield return this.loadInlayVersionWww;
        if (this.loadInlayVersionWww.isDone && this.loadInlayVersionWww.error == null)
        {
            string[] config = this.loadInlayVersionWww.text.Split('\n');
            this.loadInlayVersionWww.Dispose();
            loadInlayVersionWww = null;
            string line = string.Empty;
            if (config.Length > 1)
            {
                line = config[1];
                int index = line.IndexOf("=");
                if (index >= 0)
                {
                    this.dllLocalInlayVersion = long.Parse(line.Substring(index + 1));
                    this.loadServerVersion();
                }
            }else
            {
                // Goes straight to loading the packaged or stored bundles, without comparing
                // against the server.
                this.gotoNextScene();
            }
        }
        else if (this.loadInlayVersionWww != null && this.loadInlayVersionWww.error != null)
        {
            loadInlayVersionWww = null;
            this.loadInlayVersionMaxCount--;
            if (this.loadInlayVersionMaxCount <= 0)
            {
                this.gotoNextScene();
                yield break;
            }
            else
            {
                StartCoroutine("loadInlayVersion");
            }
        }
        yield break;
    }
    
    /// <summary>
    /// Closes the loading screen; the added SDKLogoDLL component carries on from here.
    /// </summary>
    void gotoAutoUpdate() 
    {
        UnityEngine.Debug.Log("autoUpdate");
        LoadingScreenC.getInstance().dispose();
        gameObject.AddComponent<SDKLogoDLL>();
    }

    /// <summary>
    /// Always starts with the protobuf bundle; the work bundle is chained from it.
    /// </summary>
    void gotoNextScene()
    {
        StartCoroutine("loadLocalDll", MESSAGE_PROTOBUF);
    }

    IEnumerator loadLocalDll(string fileName)
    {
        if (dllLocalVersion > dllLocalInlayVersion)
        {
            dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            if (File.Exists(dll_local_url + MESSAGE_PROTOBUF) && File.Exists(dll_local_url + WORK))
            {
                dll_local_url = "file://" + UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            }
            else
            {
                dll_local_url = UrlManagerC.GetInlayFilePath("blcsResources/");
            }
        }
        else
        {
            dll_local_url = UrlManagerC.GetInlayFilePath("blcsResources/");
        }
        UnityEngine.Debug.Log("loadLocalDll=" + dll_local_url+fileName);
        this.loadFileTime = Time.realtimeSinceStartup;
        currentFileName = fileName;
        this.localDllWww = new WWW(dll_local_url+fileName);
		localDllWww.threadPriority = ThreadPriority.High;
        yield return this.localDllWww;
        if (this.localDllWww.isDone && this.localDllWww.error == null)
        {
            TextAsset ta = this.localDllWww.assetBundle.Load(fileName.Replace(".unity3d", string.Empty), typeof(TextAsset)) as TextAsset;
            if (fileName == MESSAGE_PROTOBUF) 
            {
                // Stopping by name before starting the work load keeps only one loadLocalDll
                // running.
                SceneData.protoBuff3 = Assembly.Load(ta.bytes);
                this.loadLocalDllMaxcount = 5;
                base.StopCoroutine("loadLocalDll");
                this.loadFileTime = Time.realtimeSinceStartup;
                this.localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                StartCoroutine("loadLocalDll", WORK);
                LoadingScreenC.getInstance().setPrgress(string.Format("正在加载{0}%", 75), 75);
            }
            else if (fileName == WORK) 
            {
                SceneData.assembly = Assembly.Load(ta.bytes);
                this.localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                LoadingScreenC.getInstance().setPrgress(string.Format("正在加载{0}%", 100), 100);
                // Hands off after half a second, leaving the 100% progress visible.
                Invoke("gotoAutoUpdate",0.5f);
            }

            
        }
        else if (this.localDllWww != null && this.localDllWww.error != null)
        {
            localDllWww = null;
            this.loadLocalDllMaxcount--;
            if (this.loadLocalDllMaxcount <= 0)
            {
                // Once the retries run out, the whole chain restarts from the inlay version with
                // fresh counters.
                reStart();
            }
            else
            {
                base.StopCoroutine("loadLocalDll");
                StartCoroutine("loadLocalDll", fileName);
            }
        } 
            yield break;
    }
    void reStart()
    {
        dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
        this.loadLocalDllMaxcount = 5;
        loadInlayVersionMaxCount = 5;
        loadServerVersionMaxCount = 8;
        loadDllMaxCount = 5;
        loadLacalMaxCount = 5;
        Invoke("delayLoad", 0.5f);
    }


    /// <summary>
    /// UrlManagerC.getNewTime() is appended to the request URL. The version comes from the third
    /// line as "key=value". If it is missing, dllServerVersion keeps its current value and the
    /// chain continues.
    /// </summary>
    IEnumerator loadServerVersionScript()
    {
        UnityEngine.Debug.Log("loadServerVersionScript");
        this.loadFileTime = Time.realtimeSinceStartup;
        this.loadServerVersionWww = new WWW(serverVersionPath + UrlManagerC.getNewTime());
		loadServerVersionWww.threadPriority = ThreadPriority.High;
        yield return this.loadServerVersionWww;
        if (this.loadServerVersionWww.isDone && this.loadServerVersionWww.error == null)
        {
            string[] config = this.loadServerVersionWww.text.Split('\n');
            loadServerVersionWww.Dispose();
            loadServerVersionWww = null;
            if (config.Length > 2)
            {
                string line = config[2];
                config = line.Split('=');
                if (config.Length >= 2)
                {
                    this.dllServerVersion = long.Parse(config[1]);
                    this.loadLocalDllVersion();
                }
                else
                {
                    this.loadLocalDllVersion();
                }
            }
            else 
            {
                this.loadLocalDllVersion();
            }
			
        }
        else if (this.loadServerVersionWww != null && this.loadServerVersionWww.error != null)
        {
            loadServerVersionWww = null;
            this.loadServerVersionMaxCount--;
            if (this.loadServerVersionMaxCount <= 0)
            {
                // The counter is reset so that the retry button gets a full set of attempts.
                this.loadServerVersionMaxCount = 8;
                base.StopCoroutine("loadServerVersionScript");
                TipDialog.Show("您的网络不给力，点击【重连】继续连接游戏", new VoidCallback(this.loadServerVersion),null, "重连", "取消",0,0);
                yield break;
            }
            else
            {
                base.StopCoroutine("loadServerVersionScript");
                StartCoroutine("loadServerVersionScript");
            }
        }
        yield break;
    }
    //加载本地的dll和文件版本
    void loadLocalDllVersion()
    {
        //加载本地code版本文件
        UnityEngine.Debug.Log("loadLocalDllVersion");
        // Without a version file only the packaged version is compared with the server; otherwise
        // the file is read first.
        if (File.Exists(this.localVersionFile))
        {
            StartCoroutine("loadDllScript");
        }
        else
        {
            if (this.dllLocalInlayVersion < this.dllServerVersion)
            {
                this.loadDllBegin = true;
                currentFileName = MESSAGE_PROTOBUF;
                this.toLoadServerDll();
            }
            else
            {
                this.saveVersion();
                this.gotoNextScene();
            }
        }
    }

    /// <summary>
    /// 保存code版本
    /// </summary>
    void saveVersion()
    {
        // Both branches open with FileMode.Create, so any old content is truncated.
        FileStream fileStream;
        if (!File.Exists(this.localVersionFile))
        {
            fileStream = new FileStream(this.localVersionFile, FileMode.Create);
        }
        else
        {
            fileStream = new FileStream(this.localVersionFile, FileMode.Create, FileAccess.Write);
        }
        StreamWriter sw = new StreamWriter(fileStream);
        // Writes the largest of the three versions. For example, server 10, local 14 and inlay 12
        // write 14.
        long version = this.dllServerVersion >= this.dllLocalVersion ? this.dllServerVersion : this.dllLocalVersion;
        version = version >= dllLocalInlayVersion ? version : dllLocalInlayVersion;
        sw.Write(version);
        sw.Close();
        fileStream.Close();
    }

    IEnumerator loadDllScript()
    {
        UnityEngine.Debug.Log("loadDllScript");
        this.loadFileTime = Time.realtimeSinceStartup;
        this.dllLocalVersionWww = new WWW("file://" + this.localVersionFile);
		dllLocalVersionWww.threadPriority = ThreadPriority.High;
        yield return this.dllLocalVersionWww;
        if (this.dllLocalVersionWww.isDone && this.dllLocalVersionWww.error == null)
        {
            // The whole file is parsed as one long, matching what saveVersion writes; other text
            // throws.
            this.dllLocalVersion = long.Parse(this.dllLocalVersionWww.text);
            this.dllLocalVersionWww = null;
            this.checkVersion();
        }
        else if (this.dllLocalVersionWww != null && this.dllLocalVersionWww.error != null)
        {
            dllLocalVersionWww = null;
            this.loadLacalMaxCount--;
            if (this.loadLacalMaxCount <= 0)
            {
                this.gotoNextScene();
                yield break;
            }
            else
            {
                base.StopCoroutine("loadDllScript");
                StartCoroutine("loadDllScript");
            }
        }
        yield break;
    }
    void checkVersion()
    {
        // Downloads only when the server is newer than both copies. For example, local 14, inlay
        // 12 and server 15 trigger a download, while server 14 saves and loads locally.
        if (this.dllLocalVersion < this.dllServerVersion && this.dllLocalInlayVersion < this.dllServerVersion)
        {
            this.loadDllBegin = true;
            currentFileName = MESSAGE_PROTOBUF;
            this.toLoadServerDll();
        }
        else
        {
            this.saveVersion();
            this.gotoNextScene();
        }
    }

    void toLoadServerDll()
    {
        StartCoroutine("loadServerDllToLocalScript", currentFileName);
    }
    IEnumerator loadServerDllToLocalScript(string fileName)
    {
        UnityEngine.Debug.Log("loadServerDllToLocalScript:" + fileName);
        this.loadFileTime = Time.realtimeSinceStartup;
        this.currentFileName = fileName;
        // Bundles are fetched from the server root with the same getNewTime suffix as the version
        // file.
        this.dllwww = new WWW(UrlManagerC.GetServerFilePath("/" + fileName)+UrlManagerC.getNewTime());
		this.dllwww.threadPriority = ThreadPriority.High;
        yield return dllwww;
        // A response with no bytes and no error falls through both branches, so dllwww stays set
        // until the Update timeout retries it.
        if (this.dllwww.isDone && this.dllwww.error == null && this.dllwww.bytes.Length > 0)
        {
            dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            // Any older stored copy is deleted before the new bytes are written under the same
            // name.
            if (File.Exists(dll_local_url + fileName))
            {
                File.Delete(dll_local_url + fileName);
            }
            dll_local_url = dll_local_url.Replace("file://", string.Empty);
            File.WriteAllBytes(dll_local_url + fileName, this.dllwww.bytes);
            this.dllwww.Dispose();
            this.dllwww = null;
            if (fileName == MESSAGE_PROTOBUF)
            {
                this.loadDllMaxCount = 5;
                base.StopCoroutine("loadServerDllToLocalScript");
                this.loadFileTime = Time.realtimeSinceStartup;

                // Index 3 shows 75% in Update before the work bundle is requested.
                this.loadServerFileIndex = 3;
                StartCoroutine("loadServerDllToLocalScript", WORK);
            }
            else if (fileName == WORK)
            {
                // Index 4 lets Update save the version and start the local load.
                this.loadServerFileIndex = 4;
            }
            
        }
        else if (this.dllwww != null && this.dllwww.error != null)
        {
            this.dllwww.Dispose();
            this.dllwww = null;
            this.loadDllMaxCount--;
            if (this.loadDllMaxCount <= 0)
            {
                this.loadDllMaxCount = 5;
                base.StopCoroutine("loadServerDllToLocalScript");
                TipDialog.Show("您的网络不给力，点击【更新】继续更新游戏", new VoidCallback(this.toLoadServerDll), null, "更新", "取消",0,0);
            }
            else
            {
                base.StopCoroutine("loadServerDllToLocalScript");
                StartCoroutine("loadServerDllToLocalScript", fileName);
            }
        }
    }
    void FixedUpdate()
    {
        // Escape asks for confirmation before quitting; the cancel callback does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TipDialog.Show("确定要退出游戏吗？", new VoidCallback(this.ClickQuitGame),new VoidCallback(this.ClickDoNothing), "确定退出", "取消退出", 0, 0);
        }
    }
    void Update()
    {
        if (this.loadDllBegin)
        {
            // For example, index 3 gives 3 / 4 * 100 = 75, and index 0 gives 0.
            currentValue = (int)((float)this.loadServerFileIndex / 4 * 100);
            LoadingScreenC.getInstance().setPrgress(string.Format("正在更新程序{0}%", currentValue),currentValue);
            if (this.loadServerFileIndex >= 4)
            {
                // A server version of 0 means none was parsed, so the local version is kept for
                // saveVersion.
                if (dllServerVersion != 0)
                {
                    this.dllLocalVersion = this.dllServerVersion;
                }
                this.loadDllBegin = false;
                this.saveVersion();
                this.gotoNextScene();
                return;
            }
            if (dllwww != null)
            {
                if (currentFileName == MESSAGE_PROTOBUF)
                {
                    tempMsgValue = (int)(dllwww.progress * 100);
                    LoadingScreenC.getInstance().setPrgress(string.Format("正在下载通信协议{0}%", tempMsgValue), tempMsgValue);
                }
                else if (currentFileName == WORK)
                {
                    tempMsgValue = (int)(dllwww.progress * 100);
                    LoadingScreenC.getInstance().setPrgress(string.Format("正在下载程序{0}%", tempMsgValue), tempMsgValue);
                }

                // Allows 60 seconds per bundle, measured from the last reset of loadFileTime.
                if (((Time.realtimeSinceStartup - this.loadFileTime) > DLL_TIMEOUT) && this.loadServerFileIndex < 4)
                {
                    UnityEngine.Debug.Log("load DLL error:" + loadServerFileIndex);
                    this.loadDllMaxCount--;
                    if (this.loadDllMaxCount <= 0)
                    {
                        this.dllwww.Dispose();
                        this.dllwww = null;
                        this.loadDllMaxCount = 5;
                        base.StopCoroutine("loadServerDllToLocalScript");
                        TipDialog.Show("您的网络不给力，点击【更新】继续更新游戏", new VoidCallback(this.toLoadServerDll), null, "更新", "取消",0,0);
                    }
                    else
                    {
                        this.dllwww.Dispose();
                        this.dllwww = null;
                        base.StopCoroutine("loadServerDllToLocalScript");
                        StartCoroutine("loadServerDllToLocalScript", currentFileName);
                    }
                }
            }
        }

        // These timeout blocks retry independently of the coroutines' own error paths, and each
        // one both disposes the stalled request and stops its coroutine by name.
        if (this.loadInlayVersionWww != null && ((Time.realtimeSinceStartup - this.loadFileTime) > INLAY_VERSION_TIMEOUT))
        {
            UnityEngine.Debug.Log("load inlay version error!");
            this.loadInlayVersionMaxCount--;
            if (this.loadInlayVersionMaxCount <= 0)
            {
                loadInlayVersionWww.Dispose();
                loadInlayVersionWww = null;
                base.StopCoroutine("loadInlayVersion");
                this.gotoNextScene();
            }
            else
            {
                loadInlayVersionWww.Dispose();
                loadInlayVersionWww = null;
                base.StopCoroutine("loadInlayVersion");
                StartCoroutine("loadInlayVersion");
            }
        }
        // When the retries run out, the counter is reset and the reconnect dialog restarts the
        // server version step.
        if (this.loadServerVersionWww != null && ((Time.realtimeSinceStartup - this.loadFileTime) > SERVER_VERSION_TIMEOUT))
        {
            UnityEngine.Debug.Log("load server version error!");
            this.loadServerVersionMaxCount--;
            if (this.loadServerVersionMaxCount <= 0)
            {
                this.loadServerVersionWww.Dispose();
                this.loadServerVersionWww = null;
                this.loadServerVersionMaxCount = 8;
                base.StopCoroutine("loadServerVersionScript");
                TipDialog.Show("您的网络不给力，点击【重连】继续连接游戏", new VoidCallback(this.loadServerVersion), null, "重连", "取消",0,0);
            }
            else
            {
                this.loadServerVersionWww.Dispose();
                this.loadServerVersionWww = null;
                base.StopCoroutine("loadServerVersionScript");
                StartCoroutine("loadServerVersionScript");
            }
        }
        // When the retries run out, the local version is skipped and the bundles load with the
        // values already known.
        if (this.dllLocalVersionWww != null && ((Time.realtimeSinceStartup - this.loadFileTime) > LOCAL_VERSION_TIMEOUT))
        {
            UnityEngine.Debug.Log("load local version error!");
            this.loadLacalMaxCount--;
            if (this.loadLacalMaxCount <= 0)
            {
                this.dllLocalVersionWww.Dispose();
                this.dllLocalVersionWww = null;
                this.gotoNextScene();
            }
            else
            {
                this.dllLocalVersionWww.Dispose();
                this.dllLocalVersionWww = null;
                base.StopCoroutine("loadDllScript");
                StartCoroutine("loadDllScript");
            }
        }

        // Covers both local bundle loads; currentFileName chooses which one is retried, and when
        // the retries run out reStart takes over.
        if (this.localDllWww != null && ((Time.realtimeSinceStartup - this.loadFileTime) > LOCAL_DLL_TIMEOUT))
        {
            UnityEngine.Debug.Log("load local dll error:" + currentFileName);
            this.loadLocalDllMaxcount--;
            this.localDllWww.Dispose();
            localDllWww = null;
            if (this.loadLocalDllMaxcount <= 0)
            {
                reStart();
            }
            else 
            {
                base.StopCoroutine("loadLocalDll");
                StartCoroutine("loadLocalDll", currentFileName);
            }
        }
    }
}
