/*
 * Runs the resource hot-update at startup. The public ResourceVersionCompare reads the number in
 * version.txt and compares it with AutoUpdateUtil.versionResourceServer. When the server is newer,
 * it fetches the gzipped all-files config, picks the entries whose md5 differs from the local or
 * built-in file lists, and downloads them one at a time. Each step is a LoadManager or HttpHelper2
 * callback that starts the next, and LoadManager only advances while FixedUpdate pumps it.
 * Progress is checkpointed to temp.txt so a restarted update can resume. Every path ends in
 * enterMainScene, and the UI atlas loading alongside gates both the comparison and the error
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AssemblyCSharp;
using System;

public class AutoUpdate : MonoBehaviour {

	/// <summary>
	/// Taken from the sibling autoUpdateDll component in Start, so any value assigned in the
	/// inspector is overwritten.
	/// </summary>
	public UISlider progressBar;
	public UILabel proLabel;
	public UILabel currentLoadingLabel;
	/// <summary>
	/// Download queue: each entry is a Hashtable with "serverUrl", "localUrl" and "vo" keys, filled
	/// by analyzeData and consumed in order by BeginLoadFile.
	/// </summary>
	private ArrayList mapArr;
	/// <summary>
	/// Files still pending, keyed by server URL, with the normalized config line as value;
	/// updateTempFile writes these values back out so a later run can resume.
	/// </summary>
	private Dictionary<string, string> tempUpdateArr;
	private int fileLoadLength = 0;
	/// <summary>
	/// Index of the next queue entry; BeginLoadFile increments it before the download starts, so it
	/// also counts downloads already started.
	/// </summary>
	private int currentLoadIndex = 0;
	private float barValue = 0;
	private string localeAllPath;
	private string localeVersionPath = "";
	private string localeVersionFile = "";
	private string localeTempUpdateFile = "";

	private ArrayList configArr;
	private Hashtable current;
	private WWW loadServerWww;
	private HttpHelper2 httpHelper;

	/// <summary>
	/// Set when temp.txt carried a "version_index_total" header; the last* fields then hold the
	/// earlier run's position so the progress bar continues from it.
	/// </summary>
	private bool isUpdateAnew = false;
	private int lastCurrentIndexAnew = 0;
	private int lastTotalIndexAnew = 0;

	private int totalFileSize = 0;
	private int currentFileSize = 0;
	private string updatePath = "";
	private bool waitToLoadAndComplare = false;
	/// <summary>
	/// Counts changed files that were skipped because AutoUpdateUtil.modelUpdateDic already holds
	/// them.
	/// </summary>
	private int includeCount = 0;
	/// <summary>
	/// Successful saves since temp.txt was last rewritten; reaching 20 triggers a rewrite.
	/// </summary>
	private int currentTempUpdateIndex = 0;
	private int reloadCount = 0;
	private bool hasErrorFile = false;

	/// <summary>
	/// Retry budget for the all-files config download; allConfigError spends one per failure and
	/// continueLoadServerFile resets it to 40.
	/// </summary>
	private int loadServerAllFileCount = 30;
	private bool isLoadServerBegin = false;
	private const float SERVER_FILE_TIMEOUT = 11f;//下载服务器访问超时
	private float loadServerFileTime = 0;
	/// <summary>
	/// Set when the error dialog was requested before the atlas existed; judgeShowAlert shows it
	/// once the atlas loads.
	/// </summary>
	private bool isWaitForAlert = false;

	void Start() {
		Application.targetFrameRate = 30;
		autoUpdateDll mySelfUpdate = this.GetComponent<autoUpdateDll> ();
		progressBar = mySelfUpdate.progressBar;
		proLabel = mySelfUpdate.proLabel;
		currentLoadingLabel = mySelfUpdate.currentLoadingLabel;
		AutoUpdateUtil.isIgnoreUpdateBgResource = SDKPlatform.IsPackageAll;

		Style.init();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		AutoUpdateUtil.isUpdating = true;
		AudioManager.removeAllSound (true);
		progressBar.sliderValue = barValue;
		if(LoadingScreen.isShow)LoadingScreen.getInstance().changeScene(2,0);
		else LoadingScreen.getInstance ().show (0, 100);


		AutoUpdateUtil.createDirectory (UrlManager.ResourcesRootPath (""));

		mapArr = new ArrayList ();
		tempUpdateArr = new Dictionary<string, string>();
		localeVersionFile = UrlManager.ResourcesRootPath ("") + "/version.txt";
		localeVersionPath = UrlManager.GetPath (localeVersionFile);
		localeTempUpdateFile = UrlManager.ResourcesRootPath ("") + "/temp.txt";
		localeAllPath = UrlManager.GetPath (AutoUpdateUtil.localeAllFile);

		// Registered globally so the static dialog callbacks and other classes can reach this
		// instance.
		AutoUpdateUtil.autoUpdate = this;
		if (!UrlManager.serverRes)
			createVersionFile ();
		this.StartCoroutine (loadAtlas ("autoUpdate"));

		// refresh runs once per second to show the partial bytes of the current download.
		InvokeRepeating("refresh", 1, 1);
	}

	IEnumerator loadAtlas(string name){
		 string url = ""; 
		url =  UrlManager.ResourcesRootPath ("")+ "/uiatlas/" + UrlManager.getTypeByPlatForm(name);
		// Server mode always loads the atlas remotely. Otherwise an updated copy under the
		// resource root takes precedence over the one inside the install package.
		if(UrlManager.serverRes){
			 url = UrlManager.GetServerFilePath ("/uiatlas/"+ UrlManager.getTypeByPlatForm(name));

		}else{
			if (!File.Exists (url)) {
				url = UrlManager.GetInlayFilePath ("blcsResources/uiatlas/" + UrlManager.getTypeByPlatForm(name));
			}else if (File.Exists(url)) {
				url = "file://" + url;	
			}
			
		}
		WWW www = new WWW (url);
		www.threadPriority = ThreadPriority.Low;
		
		yield return www;
		
		if (www.error == null && www.isDone) {
			MyUISettings.atlasAutoUpdate = www.assetBundle.Load (name, typeof(UIAtlas)) as UIAtlas;
			// Unload(false) frees the bundle but keeps the loaded atlas alive.
			www.assetBundle.Unload (false);
			judgeShowAlert();
			// Runs the version comparison that ResourceVersionCompare deferred because the atlas
			// was not yet available.
			if(MyUISettings.atlasAutoUpdate != null && waitToLoadAndComplare){
				waitToLoadAndComplare = false;
				beginToComplare();
			}
			if(MyUISettings.atlasAutoUpdate != null &&  AutoUpdateUtil.updateResourceToSd != null){
				AutoUpdateUtil.updateResourceToSd.judgeShowAlert();
			}
		} else {
			// Any load error restarts the whole coroutine at once, with no retry limit or delay.
			this.StartCoroutine (loadAtlas (name));
		}
	}

	void loadNewIcon(){
		this.StopCoroutine ("loadAtlas");
		this.gameObject.AddComponent<LoadResource> ();
	}


	public void ResourceVersionCompare(){
		//首先暂停资源后台更新
		UpdateResourceBackground.pauseToUpdate();
		createVersionFile();
		if(MyUISettings.atlasAutoUpdate != null){
			beginToComplare();
		}else{
			waitToLoadAndComplare = true;
		}
		AutoUpdateUtil.Log (Lang.getValue("107469"));
	}

	private void beginToComplare(){
		LoadManager.getInstance().LoadTxt(
			localeVersionPath,
			new LoadRequest.DownCompleteDelegate(loadLocalVersionComplete),
			null,
			new LoadRequest.ErrorDelegate(loadLocalVersionError));
	}

	//如果本地版本文件丢失,重新下载服务器完整的version文件
	private void loadLocalVersionError(LoadRequest error){
		createVersionFile();
		LoadManager.getInstance().LoadTxt(
			localeVersionPath,
			new LoadRequest.DownCompleteDelegate(loadLocalVersionComplete),
			null,
			new LoadRequest.ErrorDelegate(loadLocalVersionError));
	}

	private void loadLocalVersionComplete(LoadParam param){
		string[] strArr = param.text.Split('\n');
		if(strArr.Length > 0){
			// Only the first line is the version, so "1203\n..." gives versionLocal 1203.
			AutoUpdateUtil.versionLocal = long.Parse(strArr[0]);
		}
		LoadManager.getInstance().removeResource(param.url);
		compareVersion();
	}

	private void compareVersion(){
		//版本号出错，终止更新
		if(AutoUpdateUtil.versionResourceServer >= 0 && AutoUpdateUtil.versionLocal >= 0){
			//有更新
			if(AutoUpdateUtil.versionLocal < AutoUpdateUtil.versionResourceServer){
				beginToUpdate();
			}else{
				//无需更新
				LoadManager.getInstance().LoadTxt(
					localeAllPath,
					new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
					"notUpdate",
					new LoadRequest.ErrorDelegate(loadNotUpdateError));
			}
			
		}
	}

	private void loadNotUpdateError(LoadRequest error){
		LoadManager.getInstance().removeResource(error.requestURl);
		LoadManager.getInstance().LoadTxt(
			localeAllPath,
			new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
			"notUpdate",
			new LoadRequest.ErrorDelegate(loadNotUpdateError));
	}

	private void onLoadLocaleAllFilesComplete(LoadParam param){
		// The local file list must be loaded before analyzeData, since its md5 values decide which
		// files are stale. The customParam tag passed to LoadTxt then selects what comes next.
		if(param.text.Length > 0){
			AutoUpdateUtil.getAllLocaleFiles(param.text);
			loadNewIcon();
		}
		LoadManager.getInstance().removeResource(param.url);

		if(param.customParam == "notUpdate"){
			saveVerionToFile(false);
		}else if(param.customParam == "loadTempFile"){//阅读临时文件，准备断点下载
			LoadManager.getInstance().LoadTxt(
				UrlManager.GetPath(localeTempUpdateFile),
				new LoadRequest.DownCompleteDelegate(loadLocalTempFileComplete),
				null,
				new LoadRequest.ErrorDelegate(loadTempFileError));
		}else{
			// The "loadAllServer" path parses the config that allConfigComplete unzipped into
			// AutoUpdateUtil.updateConfig.
			if(AutoUpdateUtil.updateConfig.Trim().Length > 0){
				string[] strArr = AutoUpdateUtil.updateConfig.Split('\n');
				analyzeData(new ArrayList(strArr));
			}
		}
	}

	private void loadTempFileError(LoadRequest error){
		LoadManager.getInstance().removeResource(error.requestURl);
		LoadManager.getInstance().LoadTxt(
			UrlManager.GetPath(localeTempUpdateFile),
			new LoadRequest.DownCompleteDelegate(loadLocalTempFileComplete),
			null,
			new LoadRequest.ErrorDelegate(loadTempFileError));
	}


	void beginToUpdate(){
		// An existing temp.txt means an earlier update was interrupted, so the file list is loaded
		// and the temp file is read to resume.
		if(File.Exists(localeTempUpdateFile)){
			//读取临时文件
			LoadManager.getInstance().LoadTxt(
				localeAllPath,
				new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
				"loadTempFile",
				new LoadRequest.ErrorDelegate(loadLocalUpdateFileError));
		}else{
			//直接去服务器下载服务器完整的update文件
			updateAllFromServer();
		}
	}

	private void loadLocalUpdateFileError(LoadRequest error){
		LoadManager.getInstance().LoadTxt(
			localeAllPath,
			new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
			"loadTempFile",
			new LoadRequest.ErrorDelegate(loadLocalUpdateFileError));
	}

	//从服务器直接更新update文件
	private void updateAllFromServer(){
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			updatePath = UrlManager.GetServerFilePath ("/all_ios.data");
		}else{
			updatePath = UrlManager.GetServerFilePath ("/all_android.data");
		}
		httpHelper = new HttpHelper2();
		// UrlManager.getNewTime() is appended to the request URL. Success goes to
		// allConfigComplete, and failure goes to allConfigError, which retries.
		httpHelper.AsyDownLoad(updatePath+UrlManager.getNewTime(),
		                       new HttpHelper2.CompleteDelegate(allConfigComplete),
		                       new HttpHelper2.ErrorDelegate(allConfigError));
	}


	//读取临时文件，准备断点下载
	private void loadLocalTempFileComplete(LoadParam param){
		string content = param.text;
		string[] strTempArr = content.Split('\n');
		long version;
		string[] vers;
		ArrayList arr;
		if(strTempArr.Length > 0){
			//如果本地临时文件版本不一致则重新到服务器取total文件更新
			version = 0;
			// The header is "version_current_total", as written by updateTempFile. For example
			// "1203_40_100" gives version 1203 and resumes the bar from 40 of 100. The bare "0"
			// written by createTempUpdateFile has one part, so only the version is read.
			vers = strTempArr[0].ToString().Split('_');
			if(vers.Length == 3){
				isUpdateAnew = true;
				int.TryParse(vers[1],out lastCurrentIndexAnew);
				int.TryParse(vers[2],out lastTotalIndexAnew);
			}
			try{
				if(!long.TryParse(vers[0], out version)){version=0;}
			}
			catch(Exception)
			{
				
			} 
			
			arr = new ArrayList(strTempArr);
			// The remaining lines are config lines in the same format analyzeData parses.
			arr.RemoveAt(0);
			// A checkpoint from another server version is discarded in favour of a full config
			// download.
			if(version == AutoUpdateUtil.versionResourceServer){
				analyzeData(arr);
			}else{
				updateAllFromServer();
			}
		}
		LoadManager.getInstance().removeResource(param.url);
	}

	private void createVersionFile(){
		if(!File.Exists(localeVersionFile)){
			FileStream fs = new FileStream(localeVersionFile, FileMode.Create);
			StreamWriter sw = new StreamWriter(fs);
			//开始写入
			sw.Write("0");
			//清空缓冲区
			sw.Close();
			//关闭流
			fs.Close();
		}
	}

	public void analyzeDataNow(){
		if(configArr != null){
			analyzeData(configArr);
		}
	}

	//分析配置源表,取得经过更新过的文件信息
	private void analyzeData(ArrayList config){
		// Without model-load initialisation or a full package, the config is kept in configArr
		// until analyzeDataNow is called.
		if(AutoUpdateUtil.isInitModelLoad || SDKPlatform.IsPackageAll){
            if(SDKPlatform.IsPackageAll){
                AutoUpdateUtil.modelUpdateDic.Clear();
            }
			string localUrl;
			string serverUrl;
			Hashtable map;
			string configStr = "";
			string configMD5Str = "";
			int configIndex = -1;
			bool isHasThisFile = false;
			string userStr;
			string[] strTempArr;
			int configFileSize = 0;
			AutoUpdateVo vo = null;
			foreach(string config_item  in config){
				if(config_item.Length > 0){
					configStr = config_item.Replace("\\","/");
					configStr = configStr.Replace("\r","");
					configStr = configStr.Replace("\n","");
					userStr = configStr;
					map = new Hashtable ();
					// An entry needs more than three comma fields: path, md5 and size. For example
					// "ui/a.data,h,2048,1" gives path ui/a.data, md5 h and size 2048. Shorter
					// lines get an empty md5 and are skipped below.
					strTempArr = configStr.Split(',');
					if(strTempArr.Length > 3){
						userStr = strTempArr[0];
						configMD5Str = strTempArr[1];

						if(strTempArr[2].ToString() != ""){
							configFileSize = Convert.ToInt32(strTempArr[2]);
						}else{
							continue;
						}
					}else{
						configMD5Str = "";
					}
					isHasThisFile = false;
					if(configMD5Str == "" || configFileSize == 0){
						continue;
					}
					// Paths with a ".." segment are rejected, so no download can be written
					// outside the resource root.
					if(hasParentSegment(userStr)){
						continue;
					}
					// A file is stale when it is absent from both the local and the built-in
					// lists, or when the list that holds it has a different md5. A local entry
					// takes precedence over the built-in one.
					if(!AutoUpdateUtil.allFilesDic.ContainsKey(userStr)){
						if(!AutoUpdateUtil.allFilesInlayDic.ContainsKey(userStr)){
							isHasThisFile = true;
						}else{
							if(AutoUpdateUtil.allFilesInlayDic[userStr].md5 != configMD5Str){
								isHasThisFile = true;
							}
						}
						if(isHasThisFile){
							vo = new AutoUpdateVo();
							vo.file = userStr;
							vo.md5 = configMD5Str;
							vo.size = configFileSize;
							vo.version = AutoUpdateUtil.versionResourceServer;
						}
					}else{
						if(AutoUpdateUtil.allFilesDic[userStr].md5 != configMD5Str){
							vo = new AutoUpdateVo();
							vo.file = userStr;
							vo.md5 = configMD5Str;
							vo.size = configFileSize;
							vo.version = AutoUpdateUtil.versionResourceServer;
							isHasThisFile = true;
						}
					}

					if(isHasThisFile && AutoUpdateUtil.modelUpdateDic.ContainsKey(vo.file)){
						includeCount++;
						isHasThisFile = false;
					}

					if(isHasThisFile){
						totalFileSize += configFileSize;
						localUrl = (UrlManager.ResourcesRootPath("") + userStr).Trim();
						serverUrl = UrlManager.GetServerFilePath (userStr).Trim ();
						createDirectoryByFileName (localUrl);
						map.Add ("serverUrl", serverUrl);
						map.Add ("localUrl", localUrl);
						map.Add ("vo", vo);
						mapArr.Add (map);
						// Dictionary.Add throws if two config lines resolve to the same server
						// URL.
						tempUpdateArr.Add(serverUrl,configStr);
					}
				}
			}
			fileLoadLength = mapArr.Count;
			createTempUpdateFile();
		}else{
			configArr = config;
		}
	}

	//需要创建临时文件用于临时下载服从服务器dic
	private void createTempUpdateFile(){
		//创建临时文件
		if(!File.Exists(localeTempUpdateFile)){
			FileStream fs = new FileStream(localeTempUpdateFile, FileMode.Create);
			StreamWriter sw = new StreamWriter(fs);
			//开始写入
			sw.Write("0");
			//清空缓冲区
			sw.Close();
			//关闭流
			fs.Close();
		}
		if(fileLoadLength > 0){
			// Closes a dialog of type 1 that may be left open before asking about mobile data.
			if(TipDialog.IsOpen() && TipDialog.type == 1){
				TipDialog.destory();
			}
			// On a non-wifi connection the user must confirm first. Confirming resumes through the
			// static onConfirmContinue, and cancelling quits the application.
			if(!SDKInfo.isWifi()){
				TipDialog.Show(Lang.getValue("10004"),onConfirmContinue,onCancelContinue,Lang.getValue("10005"),Lang.getValue("10006"),2,2);
				return;
			}
			
		}
		BeginLoadFile();
	}
	/// <summary>
	/// 继续下载
	/// </summary>
	static void onConfirmContinue(){
		AutoUpdateUtil.autoUpdate.BeginLoadFile ();
	}
	/// <summary>
	/// 取消下载
	/// </summary>
	static void onCancelContinue(){
		Application.Quit();
	}
	//更新临时文件
	private void updateTempFile(){
		if(File.Exists(localeTempUpdateFile)){
			// FileMode.Create truncates, so the file is fully replaced by the header and the lines
			// still pending.
			FileStream fs = new FileStream(localeTempUpdateFile, FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs);
			//开始写入
				sw.Write(AutoUpdateUtil.versionResourceServer.ToString()+"_"+currentLoadIndex.ToString()+"_"+fileLoadLength.ToString());
			sw.WriteLine();
			foreach (KeyValuePair<string, string> kvp in tempUpdateArr)
			{
				sw.Write(kvp.Value);
				sw.WriteLine();
			}
			
			//清空缓冲区
			sw.Close();
			//关闭流
			fs.Close();
			AutoUpdateUtil.saveAllFilesToLocale();
		}
	}

	private void deleteTempFile(){
		if(File.Exists(localeTempUpdateFile)){
			File.Delete(localeTempUpdateFile);
		}
	}
	
	public void BeginLoadFile(){
		if(fileLoadLength > 0 && currentLoadIndex < fileLoadLength){
			// Downloads run strictly one at a time; the completion or final failure of each file
			// calls back here for the next.
			current = mapArr[currentLoadIndex++] as Hashtable;
			loadServerFile(current["serverUrl"].ToString(),current["localUrl"].ToString(), current["vo"] as AutoUpdateVo);
		}else{
			// When the queue is empty, the server version is stored only if no file failed.
			// Otherwise the old version stays, so the next launch retries the update.
			if(!hasErrorFile){
				//无错误则保存版本号
				saveVerionToFile(true);
			}else{
				//有错误清除本次版本号
				saveVerionToFile(false);
				AutoUpdateUtil.saveAllFilesToLocale();
			}
		}
	}


	private void saveVerionToFile(bool isSaveVersion){
		//写版本资源服务器
		if(isSaveVersion && File.Exists(localeVersionFile)){
			FileStream fs = new FileStream(localeVersionFile, FileMode.Open);
			StreamWriter sw = new StreamWriter(fs);
			//开始写入
			sw.Write(AutoUpdateUtil.versionResourceServer.ToString());
			//清空缓冲区
			sw.Close();
			//关闭流
			fs.Close();
			deleteTempFile();
			AutoUpdateUtil.saveAllFilesToLocale();
		}
		// Called whether or not the version was written, so the game always continues to login.
		enterMainScene ();
	}

	public void saveInlayResourceVerionToFile(string version){
		//资源没有更新，写入安装包资源
		if(File.Exists(localeVersionFile)){
			// Only reached when the file exists, so FileMode.Open is always the mode chosen.
			FileStream fs = new FileStream(localeVersionFile, File.Exists(localeVersionFile)?FileMode.Open:FileMode.Create);
			StreamWriter sw = new StreamWriter(fs);
			//开始写入
			sw.Write(version.ToString());
			//清空缓冲区
			sw.Close();
			//关闭流
			fs.Close();
		}
	}

	void enterMainScene(){
        AutoUpdateUtil.modelUpdateDic.Clear();
		UpdateResourceBackground.refreshResourceInBg ();
		UpdateResourceBackground.continueToUpdate(false);
		AutoUpdateUtil.gotoLogin ();
	}

	void FixedUpdate(){
		// LoadManager.OnFrame drives the LoadTxt requests and callbacks in this class, so they
		// make no progress while this component is disabled.
		FrameTimerManager.frameHandle ();
		LoadManager.getInstance ().OnFrame ();
	}

	private static bool hasParentSegment(string path){
		// Splits on both slash styles and trims each segment. For example "a/ .. /b" returns true,
		// while "a..b/c" returns false.
		foreach(string part in path.Replace("\\","/").Split('/')){
			if(part.Trim() == ".."){
				return true;
			}
		}
		return false;
	}

	//确保文件夹都创建了
	private void createDirectoryByFileName(string path){
		//删除掉文件名
		path = path.Substring(0,path.LastIndexOf("/"));
		AutoUpdateUtil.createDirectory (path);
	}
	
	IEnumerator LoadMapImage (string serverUrl, string localUrl, AutoUpdateVo vo) {
		yield return this.StartCoroutine(SaveServerFilesToLocale(serverUrl, localUrl, true, vo));
		currentLoadingLabel.text = Lang.getValue("105007")+serverUrl;
		// For a resumed run, the bar adds the saved index and divides by the saved total. For
		// example, 5 new files after 40 of 100 gives 0.45.
		if(isUpdateAnew){
			barValue = ((float)currentLoadIndex + lastCurrentIndexAnew) / lastTotalIndexAnew;
		}else{
			barValue = currentLoadIndex / (float) fileLoadLength;
		}
		
		// The byte count is estimated from the file fraction rather than from actual file sizes.
		currentFileSize = (int)(barValue * totalFileSize);
		int prg = (int)Mathf.Ceil(barValue*100);
		float preProgress = Mathf.Ceil(barValue*100);
		if(preProgress >= 100f){
			preProgress = 100f; 
		}
		LoadingScreen.getInstance().setPrgress(Lang.getValue("105008")+preProgress+"%）"+(currentFileSize/1000)+"/"+(totalFileSize/1000)+"KB" , prg);
		BeginLoadFile();
	}
	
	private void loadServerFile(string serverUrl, string localUrl, AutoUpdateVo vo = null){
		// Each file gets a fresh HttpHelper2 and a fresh retry counter.
		reloadCount = 0;
		httpHelper = new HttpHelper2();
		httpHelper.AsyDownLoad(serverUrl,new HttpHelper2.CompleteDelegate(onLoadComplete),new HttpHelper2.ErrorDelegate(onLoadError));
	}

	private void onLoadComplete(Stream st){
        if(!AutoUpdateUtil.saveFileToLocale (current["localUrl"].ToString(), httpHelper.getByte())){
			hasErrorFile = true;
			BeginLoadFile();
			return;
		}
		AutoUpdateUtil.addFileToLocalDic(current["vo"] as AutoUpdateVo);
		currentTempUpdateIndex++;
		if(tempUpdateArr.ContainsKey(current["serverUrl"].ToString())){
			tempUpdateArr.Remove(current["serverUrl"].ToString());
		}
		// The first completed file writes temp.txt right away, so even a short interrupted run
		// leaves a checkpoint.
		if(currentLoadIndex==1)updateTempFile();
		
		// Once nothing is pending, the checkpoint is deleted. Otherwise it is rewritten every 20
		// successful saves.
		if(tempUpdateArr.Count == 0){
			currentTempUpdateIndex = 0;
			deleteTempFile();
		}else{
			if(currentTempUpdateIndex >= 20){
				currentTempUpdateIndex = 0;
				updateTempFile();
			}
			
		}
		currentFileSize += (current["vo"] as AutoUpdateVo).size;
		BeginLoadFile();
	}

	void refresh(){
		// Shows nothing until the first file completes, because currentFileSize starts at 0. For
		// example, 3000 bytes done plus 500 in flight out of 10000 shows 35% and "3/10KB".
		if(currentFileSize > 0 && httpHelper != null){
			float preCurrentFileSize =  currentFileSize + httpHelper.loadedSize;

			LoadingScreen.getInstance().setPrgress(Lang.getValue("105008")+(int)((preCurrentFileSize / totalFileSize)*100)+"%）"+((int)preCurrentFileSize/1000)+"/"+(totalFileSize/1000)+"KB" , (int)((preCurrentFileSize / totalFileSize)*100));
			currentLoadingLabel.text = Lang.getValue("105007")+current["serverUrl"];
		}
	}

	private void onLoadError(){
		reloadCount ++;
		// Each failure increments the counter, so there are nine reloads and the tenth failure
		// gives up on the file.
		if(reloadCount < 10){
			httpHelper.reload();
		}else{
			hasErrorFile = true;
			BeginLoadFile();
		}
	}
	
	public IEnumerator SaveServerFilesToLocale(string serverUrl, string localUrl, bool isCover = false, AutoUpdateVo vo = null)
	{
		if( !isCover && File.Exists(localUrl) ){
			yield break;
		}

        WWW www = new WWW(serverUrl);
        www.threadPriority = ThreadPriority.High;
        yield return www;

		// Unlike onLoadComplete, a failure here only shows a label and does not set hasErrorFile.
		if(www.error == null && www.isDone && www.bytes.Length > 0 && AutoUpdateUtil.saveFileToLocale(localUrl, www.bytes)){
			AutoUpdateUtil.addFileToLocalDic(vo);
			www.Dispose();
			www = null;
			currentTempUpdateIndex++;
			if(tempUpdateArr.ContainsKey(serverUrl)){
				tempUpdateArr.Remove(serverUrl);
			}
			if(currentLoadIndex==1)updateTempFile();
			if(tempUpdateArr.Count == 0){
				currentTempUpdateIndex = 0;
				deleteTempFile();
			}else{
				if(currentTempUpdateIndex >= 20){
					currentTempUpdateIndex = 0;
					updateTempFile();
				}
				
			}
		} else {
			proLabel.text = Lang.getValue("105009")+serverUrl+"[-]";
		}
	}

	private void allConfigComplete(Stream st){
		isLoadServerBegin = false;
		// The response is gzip data; the unzipped text is kept for the "loadAllServer" branch of
		// onLoadLocaleAllFilesComplete.
		AutoUpdateUtil.updateConfig = ConfigManager.getInstance().unGZip (httpHelper.getByte ());
		FrameTimerManager.getInstance ().add (1, 1, loadLocal);
	}

	private void loadLocal(){
		LoadManager.getInstance().LoadTxt(
			localeAllPath,
			new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
			"loadAllServer",
			new LoadRequest.ErrorDelegate(onLoadLocaleAllFilesError));
	}

	private  void allConfigError(){
		loadServerFileTime = Time.realtimeSinceStartup;
		isLoadServerBegin = false;
		loadServerAllFileCount--;
		// Once the budget reaches zero, every later failure, including one after confirmReload,
		// goes straight to the dialog.
		if(loadServerAllFileCount > 0){
			httpHelper.closeStream();
			httpHelper.AsyDownLoad(updatePath+UrlManager.getNewTime());
		}else{
			showError();
		}
	}

	private void showError(){
		// The dialog needs the atlas, so without it the request waits until loadAtlas calls
		// judgeShowAlert.
		if(MyUISettings.atlasAutoUpdate != null){
			isWaitForAlert = false;
			showTipsPanel();
		}else{
			isWaitForAlert = true;
		}
	}

	public void judgeShowAlert(){
		if(isWaitForAlert){
			showTipsPanel();
			isWaitForAlert = false;
		}
	}

	private void showTipsPanel(){
		TipDialog.Show(Lang.getValue("105010"),confirmReload,null,Lang.getValue("105011"),"Cancel",0,0);
	}
	
	private void confirmReload(){
		httpHelper.closeStream();
		httpHelper.AsyDownLoad(updatePath+UrlManager.getNewTime());
	}

	public void continueLoadServerFile(){
		loadServerAllFileCount = 40;
		if (httpHelper == null)httpHelper = new HttpHelper2();
		httpHelper.AsyDownLoad(updatePath+UrlManager.getNewTime(),
		                       new HttpHelper2.CompleteDelegate(allConfigComplete),
		                       new HttpHelper2.ErrorDelegate(allConfigError));
	}

	
	void Update(){
		if(isLoadServerBegin && loadServerWww != null){
			// Treats a fetch running longer than SERVER_FILE_TIMEOUT seconds since
			// loadServerFileTime as a failure.
			if(Time.realtimeSinceStartup - loadServerFileTime > SERVER_FILE_TIMEOUT){
				allConfigError();
			}
		}
	}

	private void onLoadLocaleAllFilesError(LoadRequest error){
		// Retries the same load with the same tag after every error, with no limit.
		LoadManager.getInstance().LoadTxt(
			localeAllPath,
			new LoadRequest.DownCompleteDelegate(onLoadLocaleAllFilesComplete),
			"loadAllServer",
			new LoadRequest.ErrorDelegate(onLoadLocaleAllFilesError));
	}
}
