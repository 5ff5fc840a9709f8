/*
 * Brings the in-package resources onto local storage before the game starts, as a chain of
 * asynchronous loads where each callback starts the next step. It reads the stored start version,
 * fetches the server version file (with retries and a reload dialog), then compares the stored
 * unpacked version with the version inside the package. If the package is newer, or zip resources
 * are ignored, it reads the package's update.txt list. Listed files are then copied one at a time.
 * A ".map" file is followed by its ".mapData" index, which gives the offsets of sub-files packed
 * inside it. It ends by writing the version files and handing control to
 * UpdateApk.ResourceVersionCompare.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using AssemblyCSharp;


public class UpdateResourceToSD : MonoBehaviour {
    public UISlider progressBar = null;
    public UILabel proLabel=null;
	public UILabel currentLoadingLabel=null;
	/// <summary>
	/// Download queue built by analyzeData; each entry is a Hashtable with the keys serverUrl,
	/// localUrl, type and vo (an AutoUpdateVo).
	/// </summary>
	private ArrayList mapArr = null;
	private int fileLoadLength = 0;
	private int currentLoadIndex = 0;
	public UpdateApk updateApk = null;
	/// <summary>
	/// Fraction of the queue handled so far, from 0 to 1; it is shown as a rounded-up percentage
	/// capped at 100.
	/// </summary>
	private float barValue = 0f;
	private string unPackageVersionPath = "";
	private string packageUrl = "";
	private string localeVersionFile = "";
	private string unPackageVersionFile="";
	private string packageUpdateFile="";
	private bool isUpdateAnew = false;
	/// <summary>
	/// Both versions start at -1 and compareVersion waits until both are non-negative, so -1 means
	/// "not loaded yet".
	/// </summary>
	private long versionLocal = -1;
	private long inlayResourceVersion = -1;
	private string sdCardPath = "";
	
	private ArrayList mapDataArr = null;
	private int mapDataCounts = 0;
	private int mapDataCurrentIndex = 0;
	private byte[] mapData;
	/// <summary>
	/// True while a downloaded .map file's .mapData index is being fetched and split; BeginLoadFile
	/// refuses to advance while it is set.
	/// </summary>
	private bool isLoadMaping = false;
    /// <summary>
    /// Consecutive failures of the server version request; reset by continueLoadVersionFile.
    /// </summary>
    private int loadServerVersionCount = 0;
    /// <summary>
    /// Set when the error dialog cannot be shown yet because MyUISettings.atlasAutoUpdate is null;
    /// judgeShowAlert shows it later.
    /// </summary>
    private bool isWaitForAlert = false;
	/// <summary>
	/// Takes its UI widgets from the sibling autoUpdateDll component, so that component must be on
	/// the same GameObject.
	/// </summary>
	void Start () {
        autoUpdateDll com = gameObject.GetComponent<autoUpdateDll>();
        this.progressBar = com.progressBar;
        this.proLabel = com.proLabel;
        this.currentLoadingLabel = com.currentLoadingLabel;	
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Application.runInBackground = true;
		progressBar.sliderValue = barValue;
		AutoUpdateUtil.createDirectory(UrlManager.ResourcesRootPath());
		mapArr = new ArrayList();
		localeVersionFile = UrlManager.ResourcesRootPath()+"/unPackageVersion.txt";
		unPackageVersionFile = UrlManager.ResourcesRootPath()+"/unPackageVersion.txt";
		unPackageVersionPath = UrlManager.GetPath(UrlManager.ResourcesRootPath()+"/unPackageVersion.txt");
		packageUrl = UrlManager.GetInlayFilePath("unPackageVersion.txt");
		sdCardPath = UrlManager.ResourcesRootPath()+"/";
		packageUpdateFile = UrlManager.GetInlayFilePath("update.txt");
		// When UrlManager.serverRes is set, nothing is started here and no update chain runs from
		// Start.
		if(!UrlManager.serverRes){
			createUnPackageVersionFile();
			AutoUpdateUtil.updateResourceToSd = this;
			Invoke("beginUpdateResourceBg",0.1f);
		}
	}
	
	/// <summary>
	/// A missing version.txt counts as start version 0; otherwise its first line is parsed before
	/// the server version is requested.
	/// </summary>
	private void beginUpdateResourceBg(){
		if(File.Exists(UrlManager.ResourcesRootPath()+"/version.txt")){
			LoadManager.getInstance().LoadTxt("file://"+UrlManager.ResourcesRootPath()+"/version.txt",loadBeginComplete,null,loadBeginError);
		}else{
			AutoUpdateUtil.localBeginVersion = 0;
			loadServerVersion();
		}
	}
	
	/// <summary>
	/// The timeout is lowered to 120 frames for this request only; loadBeginServerVersionOver
	/// restores it to 300, but retries keep the lower value.
	/// </summary>
	private void loadServerVersion(){
        LoadRequest.TIME_OUT_FRAMES = 120; //加载资源的超时帧数
		LoadManager.getInstance().LoadTxt(AutoUpdateUtil.getServerVersionPath()+UrlManager.getNewTime(),loadBeginServerVersionOver,null,loadBeginServerVersionError);
	}
	
	/// <summary>
	/// Each of the first two lines is read as "key=value", and the text after the first "=" is
	/// parsed, e.g. "x=1005" gives 1005. A line without "=" leaves the stored value unchanged.
	/// </summary>
	private void loadBeginServerVersionOver(LoadParam param){
		string[] arr = param.text.Split('\n');
		string str = "";
		int index=0;
		if(arr.Length>0){
			str = arr[0];
			index = str.IndexOf("=");
			if(index>=0){
				AutoUpdateUtil.versionResourceServer = long.Parse(str.Substring(index+1));
			}
		}
		if(arr.Length>1){
			str = arr[1];
			index = str.IndexOf("=");
			if(index>=0){
				AutoUpdateUtil.versionProgramServer = long.Parse(str.Substring(index+1));
			}
		}
        LoadRequest.TIME_OUT_FRAMES = 300; //加载资源的超时帧数
		LoadManager.getInstance().removeResource(param.url);
		complareVersion();
	}
	
	/// <summary>
	/// The first request plus five retries may fail; the sixth failure raises the count to 6 and
	/// shows the reload dialog instead of retrying.
	/// </summary>
	public void loadBeginServerVersionError(LoadRequest error){
		loadServerVersionCount++;
        if (loadServerVersionCount > 5)
        {
            showError();
		} else {
			onReconnect();
		}
	}
	
	/// <summary>
	/// The dialog needs MyUISettings.atlasAutoUpdate; if it is not ready, the alert is deferred
	/// until judgeShowAlert is called.
	/// </summary>
	private void showError(){
		if(MyUISettings.atlasAutoUpdate!=null){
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
		TipDialog.Show(Lang.getValue("105024"),confirmReload, null,Lang.getValue("105011"),"Cancel");
	}
	
	private void confirmReload(){
        continueLoadVersionFile();
	}
	
	/// <summary>
	/// Called from the dialog's confirm button; clearing the counter allows another six attempts
	/// before the next dialog.
	/// </summary>
	public void continueLoadVersionFile(){
		loadServerVersionCount = 0;
		onReconnect();
	}
    private void onReconnect()
    {
        LoadManager.getInstance().LoadTxt(AutoUpdateUtil.getServerVersionPath() + UrlManager.getNewTime(), loadBeginServerVersionOver, null, loadBeginServerVersionError);
	}
	
	/// <summary>
	/// Either runs the package-resource comparison here or hands off to
	/// UpdateResourceBackground.init.
	/// </summary>
	private void complareVersion(){
		if(AutoUpdateUtil.isIgnoreUpdateBgResource){
            ResourceVersionCompare();
		}else {
			UpdateResourceBackground.init();
		}
	}
   
	
	/// <summary>
	/// version.txt holds a bare number on its first line; the value goes into
	/// AutoUpdateUtil.localBeginVersion.
	/// </summary>
	private void loadBeginComplete(LoadParam param){
		string[] arr = param.text.Split('\n');
		if(arr.Length>0){
			AutoUpdateUtil.localBeginVersion = long.Parse(arr[0]);
		}
		LoadManager.getInstance().removeResource(param.url);
		loadServerVersion();	
	}
	
	/// <summary>
	/// Writes "0" to version.txt if it is missing, then requests the same URL again, so a read that
	/// keeps failing retries without limit.
	/// </summary>
	private void loadBeginError(LoadRequest error){
		if(!File.Exists(UrlManager.ResourcesRootPath()+"/version.txt")){
			FileStream fileStream = new FileStream(UrlManager.ResourcesRootPath()+"/version.txt", FileMode.Create);
			StreamWriter fileStreamWriter = new StreamWriter(fileStream);
			fileStreamWriter.Write("0");
			fileStreamWriter.Close ();
			fileStream.Close ();
		}
		LoadManager.getInstance().LoadTxt(error.requestURl,loadBeginComplete,null,loadBeginError);
	}
	
	/// <summary>
	/// Seeds unPackageVersion.txt with "0" so the local version read can succeed on first run and
	/// any package version above 0 counts as newer.
	/// </summary>
	private void createUnPackageVersionFile(){
		if(!File.Exists(unPackageVersionFile)){
			FileStream fileStream = new FileStream(unPackageVersionFile, FileMode.Create);
			StreamWriter fileStreamWriter = new StreamWriter(fileStream);
			fileStreamWriter.Write("0");
			fileStreamWriter.Close ();
			fileStream.Close ();
		}
	}
	
	/// <summary>
	/// Starts two loads at once; each completion calls compareVersion, and only the one that finds
	/// both versions set goes on.
	/// </summary>
	public void ResourceVersionCompare(){
		createUnPackageVersionFile();
		LoadManager.getInstance().LoadTxt(unPackageVersionPath,loadLocalVersionComplete,null,loadLocalVersionError);
		LoadManager.getInstance().LoadTxt(packageUrl,loadPackageVersionFileComplete,null,loadPackageVersionFileError);
		AutoUpdateUtil.Log(Lang.getValue("107476"));
	}
	
	
	//--------------读取本地和unPackageVersion.txt版本差别开始-------
	private void loadLocalVersionError(LoadRequest error){
		LoadManager.getInstance().removeResource(error.requestURl);
		createUnPackageVersionFile();
		LoadManager.getInstance().LoadTxt(unPackageVersionPath,loadLocalVersionComplete,null,loadLocalVersionError);
	}
	
	private void loadPackageVersionFileError(LoadRequest error){
		LoadManager.getInstance().removeResource(error.requestURl);
		LoadManager.getInstance().LoadTxt(packageUrl,loadPackageVersionFileComplete,null,loadPackageVersionFileError);
	}
	
	/// <summary>
	/// The local file holds a bare number, unlike the package file, which uses "key=value".
	/// </summary>
	private void loadLocalVersionComplete(LoadParam param){
		string[] arr = param.text.Split('\n');
		if(arr.Length>0){
			versionLocal = long.Parse(arr[0]);
		}
		LoadManager.getInstance().removeResource(param.url);
		compareVersion();
	}
	
	/// <summary>
	/// Example: a first line "v=12" sets inlayResourceVersion to 12, while a first line without "="
	/// leaves it at -1, so compareVersion never proceeds.
	/// </summary>
	private void loadPackageVersionFileComplete(LoadParam param){
		string[] arr = param.text.Split('\n');
		string str = "";
		if(arr.Length>0){
			str = arr[0];
			int index = str.IndexOf("=");
			if(index>=0){
				inlayResourceVersion = long.Parse(str.Substring(index+1));
			}
		}
		LoadManager.getInstance().removeResource(param.url);
		compareVersion();
	}
	
	/// <summary>
	/// Example: local 3, package 5 loads update.txt; local 5, package 5 skips copying and saves no
	/// version. With isIngoreZipResource, update.txt is loaded whatever the versions are.
	/// </summary>
	private void compareVersion(){
		if(inlayResourceVersion>=0 && versionLocal>=0){
			if(!AutoUpdateUtil.isIngoreZipResource){
				if(versionLocal<inlayResourceVersion){
					LoadManager.getInstance().LoadTxt(packageUpdateFile,loadPackageUpdateFileComplete,null,onLoadPackageUpdateFileError);
				}else{
					saveVerionToFile(false);
				}	
			}else{
                LoadManager.getInstance().LoadTxt(packageUpdateFile, loadPackageUpdateFileComplete, null, onLoadPackageUpdateFileError);
			}			
		}
	}
	
	private void onLoadPackageUpdateFileError(LoadRequest error){
		LoadManager.getInstance().removeResource(error.requestURl);
		LoadManager.getInstance().LoadTxt(packageUpdateFile,loadPackageUpdateFileComplete,null,onLoadPackageUpdateFileError);
	}
	
	/// <summary>
	/// update.txt lists one file per line; analyzeData does the parsing.
	/// </summary>
	private void loadPackageUpdateFileComplete(LoadParam param){
		string[] arr = param.text.Split('\n');
		if(arr.Length>0){
			ArrayList config = new ArrayList(arr);
			analyzeData(config);
		}else{
			saveVerionToFile(false);
		}		
		LoadManager.getInstance().removeResource(param.url);
	}

	
	/// <summary>
	/// Turns update.txt lines of the form url,md5,size into queue entries. A "?" in the url splits
	/// off the save type, e.g. "/ui/a.png?png,m,120" gives file "/ui/a.png" and type "png". Without
	/// "?" the type is the literal "type".
	/// </summary>
	private void analyzeData(ArrayList config){
		Hashtable vo = null;
		string localUrl="";// 本地路径
		string serverUrl="";// 服务器路径
		string path = "";
		string str = "";
		string[] strArr;
		AutoUpdateVo fileVo = null;		
		string fileLine;
		int len = config.Count;
		string type="";
		int index = 0;
		for(int i=0;i<len;i++){
			fileLine = config[i] as string;
			if(fileLine.Length>0){
				str = fileLine.Replace("\\","/");						
				path = str;
				strArr = str.Split(',');//url,md5,size
				// Lines with fewer than three comma fields are ignored; a non-numeric size makes
				// Convert.ToInt32 throw.
				if(strArr.Length<3){
					continue;
				}
				index = strArr[0].ToString().LastIndexOf ("?");
				type="type";
				fileVo = new AutoUpdateVo();
				fileVo.file = strArr[0] ;
				fileVo.md5 = strArr[1];
				fileVo.size = Convert.ToInt32(strArr[2]);
				fileVo.version = inlayResourceVersion;
				// .mapData entries are not queued; they are fetched once their .map file has been
				// downloaded.
				if(fileVo.file.IndexOf(".mapData")>=0){//产生map子条目的文件，作为母条目文件下载，地图信息保存在mapData文件里面
					continue;
				}
				if(index>=0){
					type = strArr[0].ToString().Substring(index+1);
					path = strArr[0].ToString().Substring(0,index);
					fileVo.file = path;
				}
				// Entries with a ".." segment are dropped before the path is joined to the
				// resource root.
				if(!isPathInsideResourceRoot(fileVo.file)){
					continue;
				}
				AutoUpdateUtil.addFileToInlayDic(fileVo);
				vo = new Hashtable();
				localUrl = (UrlManager.ResourcesRootPath()+fileVo.file).Trim();//本地路径
				serverUrl = (UrlManager.GetInlayFilePath("blcsResources"+fileVo.file)).Trim();//服务器路径
				createDirectoryByFileName(localUrl);
				vo.Add("serverUrl",serverUrl);
				vo.Add("localUrl",localUrl);
				vo.Add("type",type);
				vo.Add("vo",fileVo);
				mapArr.Add(vo);
			}
		}
		// With isIngoreZipResource the queue is built and registered, but nothing is downloaded:
		// version.txt gets the package version and the unpacked version is left as it was.
		fileLoadLength = mapArr.Count;
		currentLoadIndex = 0;
		if(AutoUpdateUtil.isIngoreZipResource){
			saveServerVerionToFile(true);
			saveVerionToFile(false);
		}else{
			time = Time.realtimeSinceStartup; 
			BeginLoadFile();
		}
	}
	private float time = 0;
	/// <summary>
	/// Alternative loader that queues every entry through LoadManager with at most two requests at
	/// a time. Completion is counted in onLoadFinish and onLoadError.
	/// </summary>
	private void BeginLoadFileMultithreading(){
		time = Time.realtimeSinceStartup; 
		LoadManager.getInstance().MAX_LOAD_REQUEST = 2;
		for(int i=0;i<fileLoadLength;i++){
			Hashtable vo = mapArr[i] as Hashtable;
			LoadManager.getInstance().LoadMpt(vo["serverUrl"].ToString(),onLoadFinish,vo,onLoadError);
		}	
		// An empty queue gets no callbacks, so checkLoadFinish would never fire; finish directly.
		if(fileLoadLength==0){
		   saveVerionToFile(true);
		}
	}
	
	//下载进度反馈
	private void onLoadFinish(LoadParam param){
		// Counts the file as handled even if saving fails; only saved files are added to the local
		// file dictionary.
		currentLoadIndex++;
		Hashtable vo = param.customParam as Hashtable;
		bool saved = AutoUpdateUtil.saveFileToLocale(vo["localUrl"].ToString(),param.byteArr,vo["type"].ToString());
		string url = vo["localUrl"].ToString();
		if(saved)AutoUpdateUtil.addFileToLocalDic(vo["vo"] as AutoUpdateVo);					
		LoadManager.getInstance().removeResource(param.url);
		param = null;
        int per = (int)Mathf.Ceil(barValue * 100);
		if(per>100)per=100;
		LoadingScreen.getInstance().setPrgress("（" + per + Lang.getValue("105025"), per);
		checkLoadFinish();
	}
	
	private void onLoadError(LoadRequest error){
		currentLoadIndex++;
		checkLoadFinish();
	}
	
	private void checkLoadFinish(){
		// Example: 3 of 4 handled gives 0.75; the finish step runs once the count reaches the
		// queue length, whether each file succeeded or failed.
		barValue = (float)currentLoadIndex/fileLoadLength;
		if(currentLoadIndex>=fileLoadLength){
            saveVerionToFile(true);
		}
	}
	
	
	#region 在线更新
	
	/// <summary>
	/// Sequential loader: takes the next entry, and LoadMapImage calls back here when it is done,
	/// until the queue is empty and the versions are saved.
	/// </summary>
	private void BeginLoadFile(){
		if(fileLoadLength >0 && currentLoadIndex<fileLoadLength){
			// A .map file leaves its .mapData work running; analyzeMapData or loadMapData's error
			// branch calls BeginLoadFile again to resume.
			if(isLoadMaping)return;
			Hashtable vo = mapArr[currentLoadIndex++] as Hashtable;
			StartCoroutine(LoadMapImage(vo["serverUrl"].ToString(),vo["localUrl"].ToString(),vo["type"].ToString(),vo["vo"] as AutoUpdateVo));
		}else{
			saveVerionToFile(true);
		}
	}
	
	/// <summary>
	/// Skips the download only when isCover is false and the file exists. A response with an error
	/// only sets proLabel's text; an empty body without an error saves nothing.
	/// </summary>
	public IEnumerator SaveServerFilesToLocale(string serverUrl,string localUrl,bool isCover=false,string type="",AutoUpdateVo vo=null) {
		if(!isCover && File.Exists(localUrl)){
			yield break;
		}	
		WWW www_down = new WWW(serverUrl);
		www_down.threadPriority = ThreadPriority.High;
		yield return www_down;
		if(www_down.error==null && www_down.isDone && www_down.bytes.Length >0 ){
			// For a .map file the bytes are not saved directly; they are passed on with the
			// matching .mapData url so the sub-files can be cut out.
			if(serverUrl.IndexOf(".map")>=0){
				isLoadMaping = true;
				serverUrl = serverUrl.Replace(".map",".mapData");
				StartCoroutine(loadMapData(serverUrl,www_down.bytes));
			}else{
				if(AutoUpdateUtil.saveFileToLocale(localUrl,www_down.bytes,type))AutoUpdateUtil.addFileToLocalDic(vo);
                www_down.Dispose();
                www_down = null;
			}
		}else if(www_down.error!=null){
			proLabel.text=Lang.getValue("105028")+serverUrl+ "[-]"; 
		}
	}
	
	/// <summary>
	/// Waits for the file's download, then updates the label and the bar. currentLoadIndex has
	/// already been advanced, so after the first of four files the bar reads 25%.
	/// </summary>
	private IEnumerator LoadMapImage(string serverUrl,string localUrl,string type="",AutoUpdateVo vo=null){
	    yield return StartCoroutine(SaveServerFilesToLocale(serverUrl,localUrl,true,type,vo));
		currentLoadingLabel.text =Lang.getValue("105027")+ serverUrl;
		barValue = (float)currentLoadIndex / fileLoadLength;	
		progressBar.sliderValue = barValue;	
		int per = (int)Mathf.Ceil(barValue * 100);
		if(per>100)per=100;
		LoadingScreen.getInstance().setPrgress("（" + per + Lang.getValue("105025"), per);
		BeginLoadFile();
	}
	
	/// <summary>
	/// Overwrites version.txt with the package version only when the flag is set.
	/// </summary>
	private void saveServerVerionToFile(bool isSaveVersion){
		//在线版本号保存到version.txt里面
		string exprotPath = UrlManager.ResourcesRootPath()+"/version.txt";
		if(isSaveVersion){
			FileStream fileStream = new FileStream(exprotPath, FileMode.Create);
			StreamWriter fileStreamWriter = new StreamWriter(fileStream);
			fileStreamWriter.Write(inlayResourceVersion.ToString());
			fileStreamWriter.Close ();
			fileStream.Close ();
		}
	}
	
	/// <summary>
	/// version.txt is written only if files were queued. unPackageVersion.txt is opened in place
	/// and overwritten from its start, then all file records are saved.
	/// </summary>
	private void saveVerionToFile(bool isSaveVersion){
		LoadManager.getInstance().MAX_LOAD_REQUEST=2;
		saveServerVerionToFile(isSaveVersion && fileLoadLength >0);
		if(isSaveVersion && File.Exists(localeVersionFile)){
			FileStream fileStream = new FileStream(localeVersionFile, FileMode.Open);
			StreamWriter fileStreamWriter = new StreamWriter(fileStream);
			fileStreamWriter.Write(inlayResourceVersion.ToString());
			fileStreamWriter.Close ();
			fileStream.Close ();			
			AutoUpdateUtil.saveAllFilesToLocale();
			LoadingScreen.getInstance().setPrgress(Lang.getValue("105026"),100);		
		}
		// Runs in every case, so the APK check always follows this step after 0.2 seconds.
		Invoke("gotoUpdateApk",0.2f);
	}
	
	/// <summary>
	/// Finds UpdateApk on the same GameObject if it was not assigned in the Inspector.
	/// </summary>
	private void gotoUpdateApk(){
		if(updateApk==null){
			autoUpdateDll com = gameObject.GetComponent<autoUpdateDll>();
			updateApk = com.gameObject.GetComponent<UpdateApk>();
		}
		updateApk.ResourceVersionCompare();
	}
	
	/// <summary>
	/// Drops everything from the last "/" onward, e.g. "root/ui/a.png" gives "root/ui", and creates
	/// that folder.
	/// </summary>
	private void createDirectoryByFileName(string path){
		path = path.Substring(0,path.LastIndexOf("/"));
		AutoUpdateUtil.createDirectory(path);
	}

	/// <summary>
	/// Splits on both slash kinds, e.g. "/a/../b" and "a\..\b" return false, while "/a/..b" passes
	/// because the segment is "..b".
	/// </summary>
	private bool isPathInsideResourceRoot(string file){
		foreach(string part in file.Replace("\\","/").Split('/')){
			if(part.Trim()==".."){
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// Stores the downloaded text in AutoUpdateUtil.updateConfig; a failure is only logged.
	/// </summary>
	public IEnumerator LoadUpdateConfig(string serverUrl) {
		WWW  wwwCon = new WWW(serverUrl);

		yield return wwwCon;
		
		if(wwwCon.isDone && wwwCon.error==null){
			AutoUpdateUtil.updateConfig = wwwCon.text;
		}else{			
			Debug.Log("update error:"+wwwCon.error+serverUrl);
		}
	}


	#endregion



	/// <summary>
	/// On failure the map step is abandoned and the queue resumes with the next file.
	/// </summary>
	public IEnumerator loadMapData(string serverUrl,byte[] mapData){
		WWW  wwwCon = new WWW(serverUrl);
	
		yield return wwwCon;
							
		if(wwwCon.isDone && wwwCon.error==null){
			string [] arr = wwwCon.text.Split('\n');
			if(arr.Length>0){
				ArrayList config = new ArrayList(arr);
				analyzeMapData(config,mapData);
			}
		}else{
			isLoadMaping = false;
			BeginLoadFile();
		}
	}
	
	
	/// <summary>
	/// Each line is url,md5,size,beginPos,byteSize. The sub-file is copied out of the .map bytes at
	/// that offset and saved with an empty type, so no zip file is downloaded for it.
	/// </summary>
	private void analyzeMapData(ArrayList config,byte[] md){
		mapData = md;
		Hashtable vo = null;
		string localUrl="";// 本地路径
		string serverUrl="";// 服务器路径
		string path = "";
		string str = "";
		string[] strArr;
		AutoUpdateVo fileVo = null;		
		mapDataArr = new ArrayList();
		string fileLine;
		int len = config.Count;
		string type="";
		for(int i=0;i<len;i++){
			fileLine = config[i] as string;
			if(fileLine.Length>0){
				str = fileLine.Replace("\\","/");						
				path = str;
				strArr = str.Split(',');//url,md5,size,beginPos,byteSize
				if(strArr.Length<5){
					continue;
				}
				type="type";
				fileVo = new AutoUpdateVo();
				fileVo.file = strArr[0] ;
				fileVo.md5 = strArr[1];
				fileVo.size = Convert.ToInt32(strArr[2]);
				fileVo.beginPos = Convert.ToInt32(strArr[3]);
				fileVo.byteSize = Convert.ToInt32(strArr[4]);
				if(!isPathInsideResourceRoot(fileVo.file)){
					continue;
				}
				vo = new Hashtable();
				localUrl = (UrlManager.ResourcesRootPath()+fileVo.file).Trim();//本地路径
				serverUrl = (UrlManager.GetInlayFilePath("blcsResources"+fileVo.file)).Trim();//服务器路径
				createDirectoryByFileName(localUrl);
				vo.Add("serverUrl",serverUrl);
				vo.Add("localUrl",localUrl);
				vo.Add("type",type);
				vo.Add("vo",fileVo);
				mapDataArr.Add(vo);
				byte[] result = getByteByPos(fileVo.beginPos,fileVo.byteSize);
				if(AutoUpdateUtil.saveFileToLocale(localUrl,result,""))AutoUpdateUtil.addFileToLocalDic(fileVo);
			}
		}
		// The flag is cleared before BeginLoadFile, or that call would return at once and the
		// queue would stall.
		isLoadMaping = false;
		BeginLoadFile();
		mapDataCounts = mapDataArr.Count;
		mapDataCurrentIndex = 0;
	}
	
	/// <summary>
	/// Copies len bytes starting at index from mapData. Bytes past the end stay zero: with 10
	/// bytes, index 8 and len 4, only two bytes are copied and the last two stay zero.
	/// </summary>
	private byte[] getByteByPos(int index,int len){
		byte[] result = new byte[len];
		int counter =0 ;
		for(int i=index;i<mapData.Length;i++){
			if(i>=len+index){
				break;
			}
			result[counter] = mapData[i];
			counter++;
		}
		return result;
	}
}
