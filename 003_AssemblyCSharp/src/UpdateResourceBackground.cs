/*
 * Downloads, in the background, every resource whose md5 differs from the server manifest. init
 * first reads a sign file: if it holds "1" and three map images exist, the pass is treated as
 * done. Otherwise it starts two loads, the local file list and the gzipped server manifest, and
 * analyzeData runs only once both completion handlers have set their flags. analyzeData queues
 * changed files by type order, and beginUpdate fetches one file per call on a new thread. Per-item
 * handlers advance currentIndex and call beginUpdate again, while static byte counters feed the
 * size and progress properties.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using AssemblyCSharp;

public class UpdateResourceBackground  {

	// 暂时没什么作用
	public static List<string> updateList = new List<string>();
	/// <summary>
	/// Both flags must be true before analyzeData does anything, so the two loads may finish in
	/// either order.
	/// </summary>
	private static bool isLoadServerOver = false;
	private static bool isLoadLocalOver = false;
	// 放更新列表的字典
	public static Dictionary<string,List<AutoUpdateVo>> updateFilesDic = new Dictionary<string, List<AutoUpdateVo>>();
	// 需要更新文件
	private static  List<AutoUpdateVo> currentUpdateList = new List<AutoUpdateVo>();
	// 判断本地资源和服务器资源是否文件在进行读写
	private static bool load_file_init = false;
	/// <summary>
	/// Position in currentUpdateList; loadOver(vo) advances it, and so do the error handlers when a
	/// file is given up on.
	/// </summary>
	private static int currentIndex = 0;

	// -1 第一次进入游戏 
	private static int totalIndexs = -1;
	private static string tempUrl = "";
	// 获取当前需要更新的VO
	private static  AutoUpdateVo tmpVo = null;
	/// <summary>
	/// Decompressed manifest lines: index 0 is a comma list of types in download order (orderArr),
	/// and later lines are "file,md5,size,type,..." entries.
	/// </summary>
	private static string[] updateConfig ;
	private static string[] orderArr;
	private static Thread thread;
	/// <summary>
	/// Holds finished files; every 50th entry triggers saveAllFilesToLocale.
	/// </summary>
	private static List<AutoUpdateVo> loadFinishList = new List<AutoUpdateVo>();
	/// <summary>
	/// Bytes counted as already present by refreshResourceInBg, added to both sides of
	/// currentProgress.
	/// </summary>
	private static int _loaderSize = 0;
	private static int _currentLoadSize = 0;
	private static int _totalLoadSize = 0;
	private static int allResourceSize = 0;
	// 如果下载文件的过程中出错 则会删除下载失败的文件 所以在这个变量标注一下
	private static bool hasErrorFile = false;
	/// <summary>
	/// Set by onCancel; onConfirmContinue clears it and restarts through onConfirm.
	/// </summary>
	public static bool is2gCancel = false;

	public UpdateResourceBackground(){}
	public static void init(){


		// saveLoadOverSignToSd writes "1" here once a pass completes; without the file both the
		// server and local loads start.
		loadOverSignPath = UrlManager.ResourcesRootPath()+"/loadBgResourceOver.txt";
		if(File.Exists(loadOverSignPath)){
			LoadManager.getInstance().LoadTxt(UrlManager.GetPath(loadOverSignPath),onLoadSignFilesComplete,"",loadSignErorHandler);
		}else{
			onLoadServerFilesErrorHandler(null);
			loadLocaleErorHandler(null);
		}
		AutoUpdateUtil.Log(Lang.getValue("107473"));

	}

	/// <summary>
	/// Any failure reading the sign file falls back to the full comparison path.
	/// </summary>
	private static void loadSignErorHandler(LoadRequest error){
		onLoadServerFilesErrorHandler(null);
		loadLocaleErorHandler(null);
	}

	private static string loadOverSignPath = "";
	/// <summary>
	/// The shortcut needs the text to be exactly "1" and havaMap true; "0" or a missing map image
	/// falls through to the full comparison.
	/// </summary>
	private static void onLoadSignFilesComplete( LoadParam param){

		if(param.text == "1"){
			if(havaMap()){
				if(!SDKPlatform.IsPackageAll){
					AutoUpdateUtil.isInitModelLoad = true;
					AutoUpdateUtil.autoUpdate.analyzeDataNow();
				}
				// read finish so return local content
				loadOver();
				AutoUpdateUtil.updateResourceToSd.ResourceVersionCompare();
				return;
			}
		}
		loadSignErorHandler (null);
	}

	/// <summary>
	/// True only if all three map tiles exist on disk.
	/// </summary>
	private static bool havaMap(){

		if(File.Exists(UrlManager.ResourcesRootPath()+"/maps/s10200/s10200_11_29.jpg")
		   &&File.Exists(UrlManager.ResourcesRootPath()+"/maps/s40103/s40103_9_9.jpg")
		   &&File.Exists(UrlManager.ResourcesRootPath()+"/maps/s20701/s20701_5_5.jpg")) return true;
		return false;
	}
	private static bool printTotalCount = true;
	/// <summary>
	/// Rebuilds the local list file, then loads it, passing itself as the error callback so each
	/// failure starts another attempt.
	/// </summary>
	private static void loadLocaleErorHandler(LoadRequest error){
		AutoUpdateUtil.createLocaleUpdateFile();
		LoadManager.getInstance().LoadTxt("file://"+AutoUpdateUtil.localeAllFile,onLoadLocaleAllFilesComplete,"",loadLocaleErorHandler);
	}
	private static void onLoadServerFilesErrorHandler(LoadRequest error){
		// iOS devices and the macOS editor read the _ios manifest; every other platform reads the
		// _android one. The error callback is again this same method.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
			LoadManager.getInstance().LoadMpt(UrlManager.GetServerFilePath("/modulePackResource_ios.data")+UrlManager.getNewTime(),onLoadServerAllFilesComplete,"",onLoadServerFilesErrorHandler);
		}
		else
		{
		LoadManager.getInstance().LoadMpt(UrlManager.GetServerFilePath("/modulePackResource_android.data")+UrlManager.getNewTime(),onLoadServerAllFilesComplete,"",onLoadServerFilesErrorHandler);

		}

	}

	public static void onLoadLocaleAllFilesComplete( LoadParam param){
		AutoUpdateUtil.Log(Lang.getValue("107474"));
		// An empty list skips parsing, but the local flag is still set so the join can proceed.
		if(param.text.Length>0) {
			AutoUpdateUtil.getAllLocaleFiles(param.text);
		}
		isLoadLocalOver =true ;
		AutoUpdateUtil.updateResourceToSd.ResourceVersionCompare();
		loadLocalAndServerOver();
	}

	public static void onLoadServerAllFilesComplete( LoadParam param){
		AutoUpdateUtil.Log(Lang.getValue("107475"));

		string configStr = ConfigManager.getInstance().unGZip(param.byteArr);
		updateConfig = configStr.Split('\n');
		string[] orderList = updateConfig[0].Split(',');
		orderArr = orderList;
		isLoadServerOver = true;
		loadLocalAndServerOver();
	}
	private static void loadLocalAndServerOver(){
		if(isLoadLocalOver && isLoadServerOver){
			analyzeData();
		}
	}
	// 解析数据
	private static void analyzeData(){

		if(isLoadLocalOver && isLoadServerOver){
			// 如果有一次读取完成标记
			if(File.Exists(UrlManager.ResourcesRootPath() + AutoUpdateUtil.loadBgOverOnceFile)){
				AutoUpdateUtil.isloadBgOverOnce = true;
			}
			load_file_init = true;
			int updateLenth = updateConfig.Length;
			string lineStr="";
			string[] stringArr ;
			string fileUrl = "";
			string md5 = "";
			int size = 0;
			string type = "";

			AutoUpdateVo vo = null;
			// Starts at 1 to skip the order line; backslashes become '/' and CR/LF are stripped
			// before splitting.
			for(int i=1;i<updateLenth;i++){
				lineStr = updateConfig[i].Replace("\\","/");
				lineStr = lineStr.Replace("\r","");
				lineStr = lineStr.Replace("\n","");
				stringArr = lineStr.Split(',');
				if(stringArr.Length > 4){
					fileUrl =stringArr[0];
					md5 = stringArr[1];
					size = System.Convert.ToInt32(stringArr[2]);
					type = stringArr[3].ToString();
					// Sums every parsed entry, changed or not, and before the root check, so it is
					// the size of the whole resource set.
					allResourceSize += size;
				}
				// Entries resolving outside the resources root are never queued.
				if(!isInsideResourceRoot(fileUrl)) continue;
				// A file is queued if it is unknown locally or its md5 differs; its vo carries the
				// server version.
				if(!AutoUpdateUtil.allFilesDic.ContainsKey(fileUrl) || AutoUpdateUtil.allFilesDic[fileUrl].md5 != md5){
					// 不存在版本列表或不存在文件
					vo = new AutoUpdateVo();
					vo.file = fileUrl;
					vo.md5 = md5;
					vo.size = size;
					vo.type = type ;
					// update
					vo.version = AutoUpdateUtil.versionResourceServer;
					if(!updateFilesDic.ContainsKey(type)){
						updateFilesDic[type] = new List<AutoUpdateVo>();
					}
					updateFilesDic[type].Add(vo);
				}
				
			}
			List<AutoUpdateVo> typeUpdateList = new List<AutoUpdateVo>();
			// Files are queued in orderArr order; a type present in updateFilesDic but not named
			// in orderArr is never queued.
			for(int m=0;m<orderArr.Length;m++){
				string fileTypeStr = orderArr[m];
				// 当陆续通过解压实现加载的时候 文件到这里出误 故修改
				fileTypeStr =fileTypeStr.Replace("\n","");
				fileTypeStr =fileTypeStr.Replace("\r","");
				if(fileTypeStr.Length == 0) continue;

				if(updateFilesDic.ContainsKey(fileTypeStr)){
					typeUpdateList = updateFilesDic[fileTypeStr];

					updateLenth = typeUpdateList.Count;
					for( int j=0;j<updateLenth;j++)
					{

						currentUpdateList.Add(typeUpdateList[j]);

						if(!AutoUpdateUtil.isloadBgOverOnce)
							{
								AutoUpdateUtil.modelUpdateDic[typeUpdateList[j].file] = typeUpdateList[j];
							}

						_totalLoadSize += typeUpdateList[j].size;
						
						// Parent directories are created up front so the download can write into
						// them.
						createDirectoryByFileName(UrlManager.ResourcesRootPath()+typeUpdateList[j].file);
					}
				}
			}
			// Example: allResourceSize 1000 and 300 queued bytes give _currentLoadSize 700 and
			// _totalLoadSize 1000, so progress starts at 70.
			_currentLoadSize = allResourceSize - _totalLoadSize;
			_totalLoadSize = allResourceSize;
			currentIndex =0;
			totalIndexs = currentUpdateList.Count;
			// according to outer version change state
			if(totalIndexs > 0){
				if(SDKInfo.isWifi()){
					// WIFI无网络提示
					// begin to download resource
					AutoUpdateUtil.isUpdatingBg = true ;
					AutoUpdateUtil.isUpdatingBgOver = false;
					// pauseToUpdate clears isUpdatingBg, so the next beginUpdate returns at its
					// flag check. Downloads start only when a continue method sets the flag again.
					pauseToUpdate();
					beginUpdate();

				}else{
					// 非wifi无网络提示阶段 提供手动调用
					if(AutoUpdateUtil.isInitServerList)
					{
						// 手动调用
						if(AutoUpdateUtil.isClickLoad){
							onConfirm();
						}
					}
				}
			}else{
				// With nothing to fetch, the pass is marked finished and the sign file is written,
				// so the next init takes the shortcut.
				loadOver();
				saveLoadOverSignToSd();
			}
			
			if(!SDKPlatform.IsPackageAll){
				AutoUpdateUtil.isInitModelLoad = true;
				AutoUpdateUtil.autoUpdate.analyzeDataNow();
			}			
		}
	}

	/// <summary>
	/// Ends the whole pass; setting both counters to 1 makes currentProgress read 100.
	/// </summary>
	private static void loadOver(){
		// loadFinish state

		AutoUpdateUtil.isUpdatingBg = false ;
		AutoUpdateUtil.isUpdatingBgOver = true;
		writeAFileToFlagFinish();
		
		downLoadYet();
		_currentLoadSize=_totalLoadSize=1;
		LoadManager.getInstance().resetLoad();
		
	}
	private static void saveLoadOverSignToSd(){
		// Nothing is written while UrlManager.serverRes is set; "1" is the value
		// onLoadSignFilesComplete checks.
		if(UrlManager.serverRes)return;
		FileStream WFileStream = new FileStream(loadOverSignPath ,FileMode.Create ,FileAccess.Write);  
		StreamWriter WStreamWriter = new StreamWriter(WFileStream);  
		WStreamWriter.Write("1");  
		WStreamWriter.Close();
		WFileStream.Close();
	}
	public static void onConfirm(){
		AutoUpdateUtil.isUpdatingBg = true;
		AutoUpdateUtil.isUpdatingBgOver = false;
		pauseToUpdate();
		beginUpdate();
	}
	private static void onCancel(){
		is2gCancel = true;
	}
	

	private static void createDirectoryByFileName(string path){
		path = path.Substring(0,path.LastIndexOf("/"));
		AutoUpdateUtil.createDirectory(path);
	}

	/// <summary>
	/// GetFullPath collapses ".." segments, so "/../x" resolves above the root and fails the prefix
	/// test. The trailing "/" stops a sibling folder such as "ResourcesX" from matching, and a path
	/// that throws counts as outside.
	/// </summary>
	private static bool isInsideResourceRoot(string file){
		if(string.IsNullOrEmpty(file)) return false;
		try{
			string root = Path.GetFullPath(UrlManager.ResourcesRootPath() + "/");
			string full = Path.GetFullPath(UrlManager.ResourcesRootPath() + file);
			return full.StartsWith(root, System.StringComparison.Ordinal);
		}catch(System.Exception){
			return false;
		}
	}



	/// <summary>
	/// Handles one queue item per call; the chain goes on only through the handlers calling it
	/// again. Up to three concurrent load requests are allowed.
	/// </summary>
	private static void beginUpdate(){

		LoadManager.getInstance().MAX_LOAD_REQUEST = 3;

		if(!AutoUpdateUtil.isUpdatingBg) return;
	  
		if(printTotalCount){
			
			printTotalCount = true;
		}
		// Returns until analyzeData has built the queue.
		if(!load_file_init || totalIndexs == -1) return;
		if(totalIndexs > 0 && currentIndex < totalIndexs ){
			AutoUpdateUtil.isUpdatingBgOver = false;
			// set the = VO
			tmpVo = currentUpdateList[currentIndex];
			// A file already on disk is counted as done, and the method recurses straight to the
			// next one.
			if(AutoUpdateUtil.isExistFileInSd(tmpVo)){
				loadOver(tmpVo);
				beginUpdate();
				return;
			}

			tempUrl = UrlManager.GetServerFilePath(tmpVo.file).Trim();
            // Nothing waits for the thread; the queue moves only when a per-item handler below
            // calls beginUpdate again.
            thread = new Thread(new ParameterizedThreadStart(DownAsset));
            thread.Start (tmpVo);
		}else{
			AutoUpdateUtil.isUpdatingBg = false ;
			AutoUpdateUtil.isUpdatingBgOver = true;
			// Sign files are written only if no file failed, so a failed pass is checked again on
			// the next init.
			if(!hasErrorFile){
				writeAFileToFlagFinish();
				saveLoadOverSignToSd();
			}
			downLoadYet();
			saveAllFilesToLocale();
			_currentLoadSize=_totalLoadSize=1;


            // Once resources are complete, the player's body is refreshed when defaultCid is set
            // or the mount uses its default.
            if (GlobalVar.player != null)
            {
                if (GlobalVar.player.data.defaultCid != null)
                    GlobalVar.player.changeBody();
                else if (GlobalVar.player.usData.mountsData != null && GlobalVar.player.usData.mountsData.useDefault)
                    GlobalVar.player.changeBody();
            }          

		}
	}

	private static void DownAsset(object vo)
	{
        // The URL is rebuilt from the vo rather than read from the static tempUrl; the target is
        // the file's parent folder under the resources root.
        string tempUrl = UrlManager.GetServerFilePath((vo as AutoUpdateVo).file).Trim();
        string _tFileName = (vo as AutoUpdateVo).file;
        string _path = UrlManager.ResourcesRootPath() + _tFileName.Substring(0, _tFileName.LastIndexOf("/"));
        HttpHelper http = new HttpHelper(_path, (vo as AutoUpdateVo));
        http.AsyDownLoad(tempUrl);
	}

	/// <summary>
	/// Only the existence of this marker is checked in analyzeData; its content is not read there.
	/// </summary>
	private static void writeAFileToFlagFinish(){
		// isloadBgOverOnce default = false than flagFinishPath to create
		if(!File.Exists(UrlManager.ResourcesRootPath()+AutoUpdateUtil.loadBgOverOnceFile)){
			FileStream fileStr = new FileStream(UrlManager.ResourcesRootPath()+AutoUpdateUtil.loadBgOverOnceFile,FileMode.Create);
			StreamWriter  sw = new StreamWriter(fileStr);
			sw.Write("0");
			sw.Close();
			fileStr.Close();
		}
	}
	private static void loadItemOverHandler( LoadParam loadParam){
		AutoUpdateVo vo = loadParam.customParam as AutoUpdateVo;

			// 直接开始写文件
		if(AutoUpdateUtil.saveFileToLocale(UrlManager.ResourcesRootPath()+vo.file,loadParam.byteArr)){
			AutoUpdateUtil.addFileToLocalDic(vo);
		}else{
			hasErrorFile = true;
		}
		loadOver(vo);
		LoadManager.getInstance().removeResource(loadParam.url);
		loadParam = null;

		// loadOver(vo) has already added the item, so the list is saved after every 50th
		// completion.
		if(loadFinishList.Count % 50 == 0){
			saveAllFilesToLocale();
		}
		// Goto next item
		
		beginUpdate();
	}

    /// <summary>
    /// Records a file the download thread already saved; no bytes pass through here.
    /// </summary>
    public static void loadItemOverHandler(AutoUpdateVo vo)
    {

        AutoUpdateUtil.addFileToLocalDic(vo);
        loadOver(vo);

        if (loadFinishList.Count % 50 == 0)
        {
            saveAllFilesToLocale();
        }
        // Goto next item

        if (!AssemblyCSharp.AutoUpdateUtil.IsAppStore && !AssemblyCSharp.AutoUpdateUtil.Is64Bit)
            thread.Abort();
        beginUpdate();
    }

	/// <summary>
	/// Counts one finished file and its bytes toward the progress.
	/// </summary>
	private static void loadOver(AutoUpdateVo vo){
		currentIndex ++;
		_currentLoadSize +=vo.size;
		loadFinishList.Add(vo);
	}

    private static Dictionary<string,int> errorDic=new Dictionary<string, int>();
	private static void loadItemErrorHandler( LoadRequest error){
		// A timeout leaves currentIndex alone, so beginUpdate retries the same file; other errors
		// skip it.
		if(!error.isTimeOut){
			currentIndex ++;
			AutoUpdateUtil.Log("UpdateResourceBackground error="+error.requestURl);

		}
		// Goto next item
		beginUpdate();
	}

    public static void loadItemErrorHandler(AutoUpdateVo vo)
    {
        if (!AssemblyCSharp.AutoUpdateUtil.IsAppStore && !AssemblyCSharp.AutoUpdateUtil.Is64Bit)
            thread.Abort();
        // Attempts are counted per md5. The first failure stores 1 and increments to 2, and the
        // second reaches 3. The third takes the else branch: the file and its "_#" file are
        // deleted and the item is skipped. Files sharing an md5 share one count.
        if (!errorDic.ContainsKey(vo.md5) || errorDic[vo.md5]<3)
        {
            if(!errorDic.ContainsKey(vo.md5)) errorDic[vo.md5] = 1;
            errorDic[vo.md5]++;    
        }
        else
        {

            hasErrorFile = true;
            System.IO.File.Delete(UrlManager.ResourcesRootPath() + "/" + vo.file);
            System.IO.File.Delete(UrlManager.ResourcesRootPath() + "/" + vo.file + "_#");
            
            currentIndex++;
        }
        beginUpdate();
    }

    private static bool _is_saveing = false;

	public static void saveAllFilesToLocale(){

		// 有可能出现解压原来覆盖本地数据的问题 必须判断当前内存的资源文件是最新版本
		if(File.Exists(AutoUpdateUtil.localeAllFile) && !_is_saveing){
			_is_saveing = true;
			FileStream WFileStream = new FileStream(AutoUpdateUtil.localeAllFile ,FileMode.Create ,FileAccess.Write);  
			StreamWriter WStreamWriter = new StreamWriter(WFileStream); 
			List<string> list = new List<string>();
			List<string> keys = new List<string>(AutoUpdateUtil.allFilesDic.Keys);
			foreach(string k in keys)
			{
				list.Add( AutoUpdateUtil.allFilesDic[k].file+","+
				         AutoUpdateUtil.allFilesDic[k].md5+","+
				         AutoUpdateUtil.allFilesDic[k].size+","+
				         AutoUpdateUtil.allFilesDic[k].version+",")  ;
			         }
			int listLen = list.Count;
			for (int i = 0;i<listLen;i++)
			{
				WStreamWriter.Write(list[i]);            // 写入文件 
				WStreamWriter.WriteLine();			// 换行
			}
			WStreamWriter.Close();
			WFileStream.Close();

		}
		_is_saveing = false;
	}
	public static float currentProgress {
		get{
			// Example: 700 current, 0 loader and 1000 total give 70. A zero total divides by 1
			// instead of total plus loader.
			return (100f*(_currentLoadSize+ _loaderSize)/(_totalLoadSize == 0 ? 1 : (_totalLoadSize+ _loaderSize)));
		}
	}
   private static void onConfirmContinue()
   {
		// Ignored while downloading or once finished; otherwise it resumes from currentIndex.
		if(AutoUpdateUtil.isUpdatingBg || AutoUpdateUtil.isUpdatingBgOver) return;
		if(is2gCancel){
			is2gCancel = false;
			onConfirm();
		}else{
			AutoUpdateUtil.isUpdatingBg = true;
			beginUpdate();
		}
       AppFacade.getInstance().SendNotification("RupdateState");//发送通知
    }

   public static void onConfirmContinue2()
   {
	   // Same as onConfirmContinue without the is2gCancel restart.
	   if(AutoUpdateUtil.isUpdatingBg || AutoUpdateUtil.isUpdatingBgOver) return;
	   AutoUpdateUtil.isUpdatingBg = true;
	   beginUpdate();
	   AppFacade.getInstance().SendNotification("RupdateState");//发送通知
   }
	private static void onCancelContinue(){
		
	}
	// 推迟更新
	public static void continueToUpdate(bool isShowTip = true){

		// Returns early if background updates are ignored, or if off wifi with isShowTip false.
		if(AutoUpdateUtil.isIgnoreUpdateBgResource){
			return;
		}
		if(!SDKInfo.isWifi() && !isShowTip){
			// 去掉wifi状态下的弹窗
			return;
		}
		
		// Off wifi and unfinished, it resumes only when isInitServerList and isClickLoad both
		// hold. On wifi it goes straight to onConfirmContinue, which itself returns once the pass
		// is over.
		if(!SDKInfo.isWifi() && !AutoUpdateUtil.isUpdatingBgOver){

			// 不是WIFI准备弹框
			// 点击进入游戏  仅仅从 oncofirm onicancel分开到此处调用 保持逻辑一致
			if(AutoUpdateUtil.isInitServerList)
			{
				// 手动调用
				if(AutoUpdateUtil.isClickLoad){
					onConfirmContinue();
				}
			}else{
				onCancelContinue();
			}
		}else{

            
			onConfirmContinue();
		}
		
	}
	public static void pauseToUpdate(){
		// beginUpdate checks this flag, so the chain stops at the next item; a thread already
		// running is not stopped here.
		AutoUpdateUtil.isUpdatingBg = false ;

	}




	/// <summary>
	/// Byte counters converted to kilobytes by integer division.
	/// </summary>
	public static int loaderSize{
		get{
			return _loaderSize/1024;
		}
	}
	public static int currentSize{
		get{
			return _currentLoadSize/1024;
		}
	}
	public static int totalSize{
		get{
			return _totalLoadSize/1024;
		}
	}

	/// <summary>
	/// Rebuilds the queue from files missing both on disk and from isExistFileInInlay. Example:
	/// allResourceSize 1000 with 200 missing gives _loaderSize 800, _totalLoadSize 200 and
	/// _currentLoadSize 0, so progress reads 80.
	/// </summary>
	public static void refreshResourceInBg(){
		if(totalIndexs == 0 || totalIndexs == -1) return;
		List<AutoUpdateVo> tempUpdateList = new List<AutoUpdateVo>();
		_totalLoadSize = 0;
		for(int i=0;i<totalIndexs;i++){
			tmpVo = currentUpdateList[i];
			if(!AutoUpdateUtil.isExistFileInSd(tmpVo)){
				// 文件不存在于硬盘中才会被更新
				if(!AutoUpdateUtil.isExistFileInInlay(tmpVo)){
					
					// 文件不存在
					tempUpdateList.Add(tmpVo);
					_totalLoadSize += tmpVo.size;
				}
			}
			
		}
		currentIndex = 0;
		totalIndexs = tempUpdateList.Count;
		currentUpdateList.Clear();
		currentUpdateList = tempUpdateList;
		loadFinishList.Clear();//已经下载的
		_loaderSize = allResourceSize - _totalLoadSize ;
		
		// Clamped at 0 in case the remaining bytes exceed the manifest total.
		_loaderSize = _loaderSize <0?0:_loaderSize;
		// 这时候 判断文件是否已经加载结束
		AutoUpdateUtil.isUpdatingBgOver = false;
		_currentLoadSize = 0;
	}
	private static void downLoadYet(){
		// The icon effect is shown only when the main panel and its top-right part exist.
		if(GlobalVar.mainPanel != null && GlobalVar.mainPanel.topRightP != null)
		{
			GlobalVar.mainPanel.topRightP.showDownIconEffect();
		}
	}
}
