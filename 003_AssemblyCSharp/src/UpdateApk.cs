/*
 * Decides whether the installed program package must be replaced. If it must, the new package is
 * downloaded and opened; otherwise control passes to AutoUpdate for resource updates. Start takes
 * the UI from autoUpdateDll and builds the paths. ResourceVersionCompare, which is public and not
 * called in this class, then starts a chain: read the local version file, then the built-in
 * version file, then compareVersion. The local, built-in and AutoUpdateUtil.versionProgramServer
 * versions are kept in fields that compareVersion and saveVersionToFile read. The loadApk
 * coroutine sets and clears wwwApk, and Update polls it to report download progress.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using AssemblyCSharp;

public class UpdateApk : MonoBehaviour
{
    public UISlider progressBar;
    public UILabel proLabel;
    public UILabel currentLoadingLabel;
    /// <summary>
    /// 需要下载的文件个数
    /// </summary>
    private int fileLoadLength;
    /// <summary>
    /// 当前下载到那个文件下标
    /// </summary>
    private int currentLoadIndex;
    public AutoUpdate autoUpdate;
    /// <summary>
    /// Starting slider position, applied once in Start.
    /// </summary>
    private float barValue = 0f;
    private string serverVersionPath = "";
    /// <summary>
    /// localeVersionFile is the plain file-system path used with File and FileStream;
    /// localeVersionFilePath is the same file passed through UrlManager.GetPath, and is what
    /// LoadManager loads.
    /// </summary>
    private string localeVersionFilePath = "";
    private string localeVersionFile = "";
    /// <summary>
    /// ipa包默认的资源版本号路径
    /// </summary>
    private string packageUrl = "";
    /// <summary>
    /// Full server location of the package, under _Package/Big or _Package/Small, built in Start.
    /// </summary>
    private string apkPath = "";
    /// <summary>
    /// sd卡 apk版本号
    /// </summary>
    private long sdCard_ProgramVersion = -1;
    /// <summary>
    /// 内置  apk版本号
    /// </summary>
    private long inlay_Program_version = 0;

    void Start()
    {
        autoUpdateDll autoDll = GetComponent<autoUpdateDll>();
        progressBar = autoDll.progressBar;
        proLabel = autoDll.proLabel;
        currentLoadingLabel = autoDll.currentLoadingLabel;
        progressBar.sliderValue = barValue;

        AutoUpdateUtil.createDirectory(UrlManager.ResourcesRootPath(""));
        serverVersionPath = AutoUpdateUtil.getServerVersionPath() + UrlManager.getNewTime();
        localeVersionFile = UrlManager.ResourcesRootPath("") + "/sdCardProgramVersion.txt";
        localeVersionFilePath = UrlManager.GetPath(localeVersionFile);
        // On the web player the built-in version file path stays empty.
        if (Application.platform != RuntimePlatform.WindowsWebPlayer)
        {
            packageUrl = UrlManager.GetInlayFilePath("unPackageVersion.txt");
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            // The suffix is appended to the static AutoUpdateUtil.APK_NAME, so this must run
            // before apkPath is built below; the save paths in compareVersion, loadApkComplete and
            // installApk also read this name.
            AutoUpdateUtil.APK_NAME = AutoUpdateUtil.APK_NAME + "_" + SDKPlatform.GetPackageName() + ".ipa";
        }
        else
        {
            AutoUpdateUtil.APK_NAME = AutoUpdateUtil.APK_NAME + "_" + SDKPlatform.GetPackageName() + ".apk";
        }
        // Registered so that the dialog in checkWifi can call onConfirm through
        // AutoUpdateUtil.updateApk.
        AutoUpdateUtil.updateApk = this;

        apkPath = UrlManager.GetServerFilePath("/_Package/" + (SDKPlatform.IsPackageAll ? "Big/" : "Small/") + AutoUpdateUtil.APK_NAME);
        SDKInterface.Print(apkPath);
        // When UrlManager.serverRes is set, the version check is skipped and login starts after
        // one second.
        if (UrlManager.serverRes)
        {
            Invoke("jumpToLogin", 1f);
        }
        else
        {
            createSdCardProgramVersion();
            AutoUpdateUtil.createLocaleUpdateFile();
        }
    }
    void jumpToLogin()
    {
        AutoUpdateUtil.gotoLogin();
    }
    /// <summary>
    /// 创建sd卡版本号文件
    /// </summary>
    void createSdCardProgramVersion()
    {
        // Seeds the file with 0 only when it is missing, so an existing version is kept; 0 is
        // later treated as unknown by loadInlayProgramVersionComplete and compareVersion.
        if (!File.Exists(localeVersionFile))
        {
            FileStream fs = new FileStream(localeVersionFile, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write("0");
            sw.Close();
            fs.Close();
        }
    }
    public void ResourceVersionCompare()
    {
        //检查sd卡程序版本信息
        createSdCardProgramVersion();
        LoadManager.getInstance().LoadTxt(localeVersionFilePath, loadLocalVersionComplete, null, onLoadLocalVersionError);
        AutoUpdateUtil.Log(Lang.getValue("107471"));
    }
    /// <summary>
    /// 解析sd卡程序版本错误事件
    /// </summary>
    /// <param name="error"></param>
    public void onLoadLocalVersionError(LoadRequest error)
    {
        createSdCardProgramVersion();
        AutoUpdateUtil.Log(Lang.getValue("107472") + error.requestURl);
        // Retries with the same callbacks after recreating the file; the number of attempts has no
        // limit.
        LoadManager.getInstance().LoadTxt(localeVersionFilePath, loadLocalVersionComplete, null, onLoadLocalVersionError);
    }
    /// <summary>
    /// 解析sd卡apk的版本号
    /// </summary>
    /// <param name="param"></param>
    private void loadLocalVersionComplete(LoadParam param)
    {
        string[] arr = param.text.Split('\n');
        if (arr.Length > 0)
        {
            // Only the first line is used; long.Parse throws if it is not an integer, for example
            // when the file is empty.
            sdCard_ProgramVersion = long.Parse(arr[0]);
        }
        // Releases the text from LoadManager, then loads the built-in version; that step must come
        // second because it may fall back to sdCard_ProgramVersion.
        LoadManager.getInstance().removeResource(param.url);

        //获取内置的apk版本
        loadInlayProgramVersion();
    }
    /// <summary>
    /// 获取ipa默认自带的apk版本
    /// </summary>
    private void loadInlayProgramVersion()
    {
        LoadManager.getInstance().LoadTxt(packageUrl, loadInlayProgramVersionComplete, null, onLoadInlayProgramVersionError);
    }
    /// <summary>
    /// 解析内置apk版本号错误事件
    /// </summary>
    /// <param name="error"></param>
    public void onLoadInlayProgramVersionError(LoadRequest error)
    {
        AutoUpdateUtil.Log(Lang.getValue("107472") + error.requestURl);
        LoadManager.getInstance().LoadTxt(packageUrl, loadInlayProgramVersionComplete, null, onLoadInlayProgramVersionError);
    }
    /// <summary>
    /// 解析内置apk的版本号
    /// </summary>
    /// <param name="param"></param>
    private void loadInlayProgramVersionComplete(LoadParam param)
    {
        string[] arr = param.text.Split('\n');
        string temp = "";
        // The version is read from the third line, after the first '='; a line "x=12" gives 12.
        // With fewer than three lines, the built-in version is set equal to the local one.
        if (arr.Length > 2)
        {
            temp = arr[2];
            int index = temp.IndexOf("=");
            if (index >= 0)
            {
                inlay_Program_version = long.Parse(temp.Substring(index + 1));
            }
            // A local value of 0 or -1 (unset) is replaced by the built-in one.
            if (sdCard_ProgramVersion <= 0)
            {
                sdCard_ProgramVersion = inlay_Program_version;
            }
        }
        else
        {
            inlay_Program_version = sdCard_ProgramVersion;
        }
        LoadManager.getInstance().removeResource(param.url);
        compareVersion();
    }
    private void compareVersion()
    {
        // Example: local 3, built-in 3, server 5 takes the download branch. Local 5, server 5
        // takes the else branch, which records the version and moves on to resource updates after
        // 0.2 s. If the server version is negative, neither branch runs.
        if (sdCard_ProgramVersion <= 0) sdCard_ProgramVersion = AssemblyCSharp.Version.PROGRAM_VERSION;
        if (sdCard_ProgramVersion >= 0 && AutoUpdateUtil.versionProgramServer >= 0)
        {
            if (sdCard_ProgramVersion != 0 && sdCard_ProgramVersion < AutoUpdateUtil.versionProgramServer && inlay_Program_version < AutoUpdateUtil.versionProgramServer)
            {
                if (sdCard_ProgramVersion == AutoUpdateUtil.versionProgramServer)
                {
                    //直接安装
                    String savePath = UrlManager.ResourcesRootPath("") + "/" + AutoUpdateUtil.APK_NAME;
                    if (File.Exists(savePath))
                    {
                        installApk();
                    }
                    else
                    {
                        checkWifi();
                    }
                }
                else
                {
                    // On App Store builds the update goes through UpdateFromAppStore, and no
                    // package is downloaded.
                    if (AutoUpdateUtil.IsAppStore)
                    {
                        UpdateFromAppStore();
                        return;
                    }

                    checkWifi();
                }
            }
            else
            {
                saveVersionToFile(true);
                Invoke("gotoUpdateServerResource", 0.2f);
            }
        }
    }
    void checkWifi()
    {
        if (!SDKInfo.isWifi())
        {
            // Off Wi-Fi the user must confirm the download; cancelling quits the application.
            TipDialog.Show(Lang.getValue("10004"), AutoUpdateUtil.updateApk.onConfirm, onCancel, Lang.getValue("10005"), Lang.getValue("10006"));
        }
        else
        {
            onConfirm();
        }
    }
    /// <summary>
    /// 下载apk 
    /// </summary>
    public void onConfirm()
    {
        StartCoroutine(loadApk(apkPath));
    }
    /// <summary>
    /// 跳转到app store
    /// </summary>
    public void UpdateFromAppStore()
    {
    }
    private static void onCancel()
    {
        Application.Quit();
    }
    private void loadError(LoadRequest error)
    {
        // A failed download leaves the loading screen at 100 with an error text, and nothing
        // retries.
        LoadingScreen.getInstance().setPrgress(Lang.getValue("105016"), 100);
    }

    private void loadProCallBack(float param, int totalSize)
    {
        // param is a fraction; 0.457 shows as 45 because the cast truncates.
        LoadingScreen.getInstance().setPrgress(((int)(param * 100)).ToString() + Lang.getValue("105017"), (int)(param * 100));
    }
    /// <summary>
    /// 加载apk或者ios 文件
    /// </summary>
    /// <param name="param"></param>
    private void loadApkComplete(LoadParam param)
    {
        // 二进制文件
        string savePath = UrlManager.ResourcesRootPath("") + "/" + AutoUpdateUtil.APK_NAME;
        // 保存二进制文件到本地
        if (param.byteArr != null && param.byteArr.Length > 0 && AutoUpdateUtil.saveFileToLocale(savePath, param.byteArr, ""))
        {
            saveVersionToFile(true);
            Invoke("installApk", 0.2f);
        }
        else
        {
            LoadingScreen.getInstance().setPrgress(Lang.getValue("105018") + savePath + "[-]", 100);
        }
        LoadManager.getInstance().removeResource(param.url);
    }
    /// <summary>
    /// /保存大包版本号
    /// </summary>
    /// <param name="isSaveVersion"></param>
    private void saveVersionToFile(bool isSaveVersion)
    {
        if (isSaveVersion)
        {
            if (File.Exists(localeVersionFile))
            {
                FileStream fs = new FileStream(localeVersionFile, FileMode.Open);
                StreamWriter sw = new StreamWriter(fs);
                // Writes the largest of the server, built-in and local versions; for example,
                // server 5, built-in 3 and local 4 writes 5. Nothing is written when the file is
                // missing.
                long temp = AutoUpdateUtil.versionProgramServer >= inlay_Program_version ? AutoUpdateUtil.versionProgramServer : inlay_Program_version; ;
                long version = ((temp >= sdCard_ProgramVersion) ? temp : sdCard_ProgramVersion);
                sw.Write(version);
                sw.Close();
                fs.Close();
            }
        }

    }
    /// <summary>
    /// 更新服务器资源
    /// </summary>
    private void gotoUpdateServerResource()
    {
        if (autoUpdate == null)
        {
            // The first time it is needed, AutoUpdate is looked up on the same GameObject as
            // autoUpdateDll.
            autoUpdateDll autoDll = GetComponent<autoUpdateDll>();
            autoUpdate = autoDll.gameObject.GetComponent<AutoUpdate>();
        }
        // Hands control to the resource-level update check.
        autoUpdate.ResourceVersionCompare();
    }
    void createDirectoryByFileName(string path)
    {
        // For example, "a/b/c.txt" becomes "a/b"; a path with no '/' makes Substring throw
        // ArgumentOutOfRangeException.
        path = path.Substring(0, path.LastIndexOf("/"));
        AutoUpdateUtil.createDirectory(path);
    }



    /// <summary>
    /// 安装apk
    /// </summary>
    private void installApk()
    {
        //退出游戏
        Application.Quit();
        // Application.Quit does not end this method, so OpenURL still runs on the saved package
        // path.
        String savePath = UrlManager.ResourcesRootPath("") + "/" + AutoUpdateUtil.APK_NAME;
        Application.OpenURL(savePath);
    }
    /// <summary>
    /// 远程加载apk
    /// </summary>
    /// <param name="serverUrl">url</param>
    /// <returns></returns>
    private IEnumerator loadApk(string serverUrl)
    {

        // The value of UrlManager.getNewTime() is appended only to the request; param.url keeps
        // the plain serverUrl, which removeResource later uses.
        wwwApk = new WWW(serverUrl + UrlManager.getNewTime());

        yield return wwwApk;
        if (wwwApk.isDone && wwwApk.error == null)
        {
            LoadParam param = new LoadParam();
            param.byteArr = wwwApk.bytes;
            param.url = serverUrl;
            loadApkComplete(param);
            // Clearing the field stops Update from reporting progress.
            wwwApk = null;
        }
        else
        {
            wwwApk = null;
            loadError(null);
        }

    }
    /// <summary>
    /// Non-null only while a download is in flight; loadApk and Update both use it.
    /// </summary>
    private WWW wwwApk;

    void Update()
    {
        if (wwwApk != null)
        {
            // Reports progress every frame while the download runs, passing 0 as totalSize.
            loadProCallBack(wwwApk.progress, 0);
        }
    }
}
