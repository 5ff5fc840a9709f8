/*
 * Keeps the shared static state of the resource auto-updater and the helpers around it. It parses
 * the local file manifest (update.txt) into allFilesDic, compares entries by MD5 against it and
 * the built-in manifest, and writes the manifest back after changes. It also writes downloaded
 * bytes to disk, unpacks GZip payloads and picks the server version file for the platform.
 * Connection errors go through networkConError and reConBack, which retry or quit. Every member is
 * static, so all callers share one copy of this state.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Core;
using Ionic.Zlib;

namespace AssemblyCSharp
{


    public class AutoUpdateUtil
    {
        public static bool isInitServerList = false;
        public static bool isClickLoad = false;
        
        public static bool isInitModelLoad = false;
        public static Dictionary<string, AutoUpdateVo> modelUpdateDic = new Dictionary<string, AutoUpdateVo>();

        public const string BG_SUFFIX = "?updateResourceBg";


        public static bool isloadBgOverOnce = false;   
        public static string loadBgOverOnceFile = "/loadBgOverOnceFileaaa.txt";     //防止每更新一个文件updateResourceBg 发了之后发生对话框

        public static bool isIgnoreUpdateBgResource = false;   //静默下载updaterbg是不忽略， 如果发现manifest文件不一样就直接停掉
        public static bool isIngoreZipResource = true;             //不更新下zip包中的需要解压的资源 isIgnoreUpdateBgResource =false isIngoreZipResource就会立马变true  updateResourceBg中也会用到，不然会老是提示更新包中的文件

        public static string APK_NAME = "fswr";//下载的母包名 不带.apk     
        public static string updateConfig = "";//在线升级的配置文件

        public static long versionResourceServer = -1;//服务器上资源的版本 默认-1 少于-1
        public static long versionProgramServer = -1;//服务器上的代码版本 默认-1

        public static long versionLocal = -1;//本地的版本


        public static long localBeginVersion = 0;//新版本线上已经升级了的话，要是把所有内置文件升级的话….发现内置文件版本号大于SD文件版本号

        public static bool isUpdating = false;//是否正处于升级的过程   
        public static bool isUpdatingBg = false;
        public static bool isUpdatingBgOver = false;

        public static UpdateResourceToSD updateResourceToSd = null;
        public static AutoUpdate autoUpdate = null;
        public static UpdateApk updateApk = null;

        /// <summary>
        /// Keyed by file path; filled once from update.txt by getAllLocaleFiles, changed by
        /// addFileToLocalDic, and written back only when saveAllFilesToLocale runs.
        /// </summary>
        public static Dictionary<string, AutoUpdateVo> allFilesDic = new Dictionary<string, AutoUpdateVo>();//local
        public static Dictionary<string, AutoUpdateVo> allFilesInlayDic = new Dictionary<string, AutoUpdateVo>();//inlay

        private static string _localeAllFile = "";
        public static bool isUpInFirstGame = false;//第一次启动游戏的时候是否在升级 如果在升级爆弹道具用不可用不要断死
        public static bool hasDownReward = false;//记录是否已经下载过正式包奖励文件，如果下载了直接显示已经下载 
        /// <summary>
        /// 是否首次进入游戏开始更新资源，暂停资源更新的开关标志
        /// </summary>
        public static bool isFirstEnterGameToPauseUpdateResource = false;

        /// <summary>
        /// Built lazily: an empty backing field means the path is not yet computed, so the first
        /// read caches the resources root plus "/update.txt".
        /// </summary>
        public static string localeAllFile
        {
            get
            {
                if (_localeAllFile == "")
                    _localeAllFile = UrlManager.ResourcesRootPath("") + "/update.txt";
                return _localeAllFile;
            }
        }

        public static string errorTitle = "";
        public static string errorContent = "";
        public static bool waitToLoadResource = false;



        public static bool IsAppStore
        {
            get
            {
                return false;
            }
        }

       

        public static bool Is64Bit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// iOS devices and the macOS editor read version_ios.txt; every other platform, Windows
        /// editor included, reads version_android.txt.
        /// </summary>
        public static string getServerVersionPath()
        {
            string path = "";
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                path = UrlManager.GetServerFilePath("/" + "version_ios.txt");
            }
            else
            {
                path = UrlManager.GetServerFilePath("/" + "version_android.txt");
            }
            return path;
        }


        /// <summary>
        /// Leaves an existing manifest untouched; saveAllFilesToLocale writes only when this file
        /// already exists, so this must run before any save.
        /// </summary>
        public static void createLocaleUpdateFile()
        {

            if (!File.Exists(localeAllFile))
            {
                FileStream fileStream = new FileStream(localeAllFile, FileMode.Create);
                StreamWriter sw = new StreamWriter(fileStream);
                sw.Write("");
                sw.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Returns false for null bytes or any IO exception. It returns true otherwise, even when
        /// nothing was written.
        /// </summary>
        public static bool saveFileToLocale(string path, byte[] bytes, string type = "")
        {

            if (bytes == null) return false;

            try
            {
                // Paths containing ".im" get their extension swapped and line breaks removed
                // before the bytes are written.
                if (path.IndexOf(".im") >= 0)
                {
                    // For example "ui/bg.im" with type "png" becomes "ui/bg.png"; with the default
                    // empty type it becomes "ui/bg.".
                    path = path.Replace(".im", "." + type);
                    path = path.Replace("\r", "");
                    path = path.Replace("\n", "");
                    File.WriteAllBytes(path, bytes);
                }
                else
                {

                    // An empty non-".im" payload writes nothing and leaves any old file in place.
                    if (bytes.Length > 0)
                    {

                        // Any IO error is caught below and returns false, so the caller does not
                        // record a file that was not written.
                        if (File.Exists(path)) File.Delete(path);
                        File.WriteAllBytes(path, bytes);


                    }
                    else
                    {
                    }
                }
                // Clears only this local reference; the caller's array is not affected.
                bytes = null;
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Reads the whole GZip stream into memory in 2048-byte chunks until Read returns 0.
        /// </summary>
        public static byte[] unGZipByte(byte[] info)
        {
            MemoryStream outBuffer = new MemoryStream();  //解压缩所用的缓冲区  
            MemoryStream compressedStream = new MemoryStream(info); //装有压缩后数据的流  

            Stream zipStream = new GZipInputStream(compressedStream);  //装饰器模式 相当于过滤器 用来包装 装有压缩后数据的流  
            // Reads one decompressed byte and discards it, so the output starts from the second
            // byte of the unpacked data.
            zipStream.ReadByte();
            int size = 2048;  //设置缓冲区的大小  
            byte[] writeData = new byte[size];  //设置写入缓冲区大小  的字节数组  

            while (true)  //循环进行解压缩  
            {
                size = zipStream.Read(writeData, 0, size);  //读取数据  
                if (size > 0)  //将读取到的数据写入缓冲区  
                {
                    outBuffer.Write(writeData, 0, size);
                }
                else
                {
                    break;
                }
            }
            compressedStream.Close();  //关闭流  
            zipStream.Close();

            return outBuffer.ToArray();
        }

        /// <summary>
        /// Returns a copy without the first byte, e.g. {9,1,2} gives {1,2}. An empty array makes
        /// the length -1, so the allocation throws.
        /// </summary>
        public static byte[] Decryption(byte[] data)
        {
            byte[] des = new byte[data.Length - 1];

            for (int i = 1; i < data.Length; i++)
            {
                des[i - 1] = data[i];
            }
            return des;

        }



        /// <summary>
        /// Does nothing when UrlManager.serverRes is set; otherwise it creates the directory and
        /// any missing parents.
        /// </summary>
        public static void createDirectory(string path)
        {
            if (UrlManager.serverRes)
            {
                return;
            }
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
        }
        
        public static void gotoLogin()
        {

            isUpdating = false;
            LoadingScreen.getInstance().dispose();
            // All loaded resources are dropped first, then the loading-screen parameters are added
            // back, so only those two survive into the login scene.
            LoadManager.Instance.RemoviAllResouces();
            if (LoadingScreen.runParam != null)
            {
                LoadManager.getInstance().addCompleteResource(LoadingScreen.runParam);
            }
            if (LoadingScreen.winParam != null)
            {
                LoadManager.getInstance().addCompleteResource(LoadingScreen.winParam);
            }

            
            Application.LoadLevel("GameLogin");//异步加载场景会导致材质丢失，用同步加载

        }


        /// <summary>
        /// Matches by substring anywhere in the path, so "a.png.bak" or a folder named "x.data"
        /// also counts.
        /// </summary>
        public static bool isErrorFile(string path)
        {
            if (path.Contains(".jpg")) return true;
            if (path.Contains(".png")) return true;
            if (path.Contains(".data")) return true;
            if (path.Contains(".mpt")) return true;
            return false;
        }


        public static bool isPassFile(string path)
        {
            if (path.Contains("GUI_loading_nvRUN")) return true;
            if (path.Contains("Loading_girl")) return true;

            return false;
        }


        /// <summary>
        /// Runs only while allFilesDic is empty, so a second call after loading does nothing. Each
        /// line is "file,md5,size,version,". The trailing comma that saveAllFilesToLocale writes
        /// makes five fields, e.g. "a/b.png,ff,120,7," gives version 7.
        /// </summary>
        public static void getAllLocaleFiles(string text)
        {
            if (allFilesDic.Count > 0) return;

            //先统一处理
            string ss = "";
            String[] allCount = text.Split('\n');

            bool changeFormat = false;//如果读出来没有version可以强制赋为版本号0

            foreach (String s in allCount)
            {

                if (s.Length > 0)
                {
                    AutoUpdateVo vo = new AutoUpdateVo();
                    // Backslashes become forward slashes so keys match whichever separator the
                    // manifest was written with.
                    ss = s.Replace("\\", "/");
                    ss = ss.Replace("\r", "");
                    ss = ss.Replace("\n", "");
                    String[] files = ss.Split(',');
                    if (files.Length >= 3)
                    {
                        vo.file = files[0];
                        vo.md5 = files[1];
                        // A non-numeric size or version throws out of this method, and the lines
                        // after it are not loaded.
                        vo.size = System.Convert.ToInt32(files[2]);
                        // Four or fewer fields count as the old format. "a/b.png,ff,120" and even
                        // "a/b.png,ff,120,7" get localBeginVersion and mark the manifest for
                        // rewriting.
                        if (files.Length >= 5)
                        {
                            vo.version = System.Convert.ToInt64(files[3]);
                        }
                        else
                        {
                            vo.version = localBeginVersion;
                            changeFormat = true;
                        }

                    }
                    else
                    {
                        // Short lines all map to the empty key, so only the first of them is
                        // stored.
                        vo.file = "";
                        vo.md5 = "";
                    }

                    // For duplicate paths the first line wins, unlike addFileToLocalDic, which
                    // overwrites.
                    if (!allFilesDic.ContainsKey(vo.file))
                    {
                        allFilesDic.Add(vo.file, vo);
                    }

                }
            }
            if (changeFormat)
            {
                // Rewrites update.txt at once so later loads read the five-field format with
                // versions filled in.
                saveAllFilesToLocale();
            }

        }

        /// <summary>
        /// Inserts or replaces by path; the change lives only in memory until saveAllFilesToLocale.
        /// </summary>
        public static void addFileToLocalDic(AutoUpdateVo vo)
        {
            if (vo != null)
            {
                if (!allFilesDic.ContainsKey(vo.file))
                {
                    allFilesDic.Add(vo.file, vo);
                }
                else
                {
                    allFilesDic[vo.file] = vo;
                }
            }
        }

        public static void addFileToInlayDic(AutoUpdateVo vo)
        {
            if (vo != null)
            {
                if (!allFilesInlayDic.ContainsKey(vo.file))
                {
                    allFilesInlayDic.Add(vo.file, vo);
                }
                else
                {
                    allFilesInlayDic[vo.file] = vo;
                }
            }
        }

        /**
         * 判断该文件是否和SD卡一致，如果不一致，需要进行解压或者更新
         * */
        public static bool isExistFileInSd(AutoUpdateVo vo)
        {
            // True only when the path is known and the MD5 strings match exactly. A null entry, an
            // unknown path or a different hash all return false.
            if (vo != null)
            {
                if (allFilesDic.ContainsKey(vo.file))
                {
                    if (allFilesDic[vo.file].md5 == vo.md5)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /**
         *判断该文件是否和内置一致，如果不一致，需要从服务器下载或者更新
         * */
        public static bool isExistFileInInlay(AutoUpdateVo vo)
        {
            // Same check as isExistFileInSd but against allFilesInlayDic.
            if (vo != null)
            {
                if (allFilesInlayDic.ContainsKey(vo.file))
                {
                    if (allFilesInlayDic[vo.file].md5 == vo.md5)
                    {
                        return true;
                    }
                }
            }
            return false;
        }




        public static void saveAllFilesToLocale()
        {
            if (File.Exists(localeAllFile))
            {
                // FileMode.Create truncates, so the file is fully replaced by the current
                // dictionary contents.
                FileStream fileStream = new FileStream(localeAllFile, FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fileStream);
                //开始写入
                List<string> list = new List<string>();

                foreach (KeyValuePair<string, AutoUpdateVo> item in allFilesDic)
                {
                    // Each line ends with a comma, so getAllLocaleFiles later splits it into five
                    // fields and reads the version.
                    list.Add(item.Value.file + "," + item.Value.md5 + "," + item.Value.size + "," + item.Value.version + ",");
                }
                int num = list.Count;
                for (int i = 0; i < num; i++)
                {
                    sw.Write(list[i]);
                    sw.WriteLine();
                }
                //清空缓冲区
                sw.Close();
                //关闭流
                fileStream.Close();
            }
        }

        public static void networkConError(LoadRequest error, string title, string content)
        {      
            // Once the update atlas is loaded, the dialog shows at once with reConBack on confirm.
            // Before that, the title and text are stored and waitToLoadResource is set so the
            // message can be shown later.
            if (MyUISettings.atlasAutoUpdate != null)
            {
                TipDialog.Show(content, reConBack, null, title, "Cancel");
                MsgUtil.removeEventListener("connectError");
            }
            else
            {
                waitToLoadResource = true;
                errorTitle = title;
                errorContent = content;
            }
        }

        public static void reConBack()
        {
            
            // Acts only when loadFileIndex is 2. The counter starts at 2: the first confirm drops
            // it to 1 and retries via autoUpdate.continueLoadServerFile. The next drops it to 0,
            // resets it to 2 and quits the application.
            if (loadFileIndex == 2)
            {
                loadServerUpdateCount--;
                if (loadServerUpdateCount <= 0)
                {
                    loadServerUpdateCount = 2;
                    // Resetting before quitting leaves the counter at 2 if the application keeps
                    // running.
                    onReconnect();
                }
                else
                {
                    autoUpdate.continueLoadServerFile();
                }
            }
            
        }

        private static void onReconnect()
        {
            
           Application.Quit();


        }

        /// <summary>
        /// Set elsewhere; reConBack only responds when it equals 2.
        /// </summary>
        public static int loadFileIndex = 0;
        private static int loadServerUpdateCount = 2;

        /// <summary>
        /// Output appears only in the Windows editor; on other platforms the message is dropped.
        /// </summary>
        public static void Log(string str) {
            if (Application.platform == RuntimePlatform.WindowsEditor)
                NGUIDebug.Log(str);
        }
    }

    /// <summary>
    /// One manifest entry. Its file path is the key in both manifest dictionaries, and its md5 is
    /// what decides whether a file matches.
    /// </summary>
    public class AutoUpdateVo
    {

        public string file;      //文件路径名
        public string md5;      //md5
        public int size;        //文件大小
        public string type;      //文件类型 'a':添加 'e':修改 'd':删除 'c' 压包
        /// <summary>
        /// Read from the fourth manifest field, or set to localBeginVersion for old-format lines.
        /// </summary>
        public long version; //12345 表示2012年1月23日 最后更新版本号

        public int beginPos;
        public int byteSize;
    }
}
