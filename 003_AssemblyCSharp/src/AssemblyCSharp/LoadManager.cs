/*
 * Queues, downloads and caches resources by url, keeping at most MAX_REQUEST_NUM downloads running
 * at once. Load serves a cached LoadParam at once, adds the caller to a running or waiting
 * LoadRequest for the same url, or makes a new request that either starts or waits in one of three
 * priority lists. OnFrame must be called each frame: it polls the running requests, turns the
 * first one that has finished into a LoadParam, hands it to the requesters and starts the best
 * waiting request. Cached entries are reference counted and destroyed through the RemoveResource
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	//加载管理类
	public class LoadManager
	{
		/// <summary>
		/// Priorities run from 1 to this value; priorityList has one list per level at index
		/// priority - 1.
		/// </summary>
		public const int MAX_PRIORITY_LEVEL = 3;

		/// <summary>
		/// Created on first access to Instance; the constructor is private, so Instance is the only
		/// way to get one.
		/// </summary>
		private static LoadManager instance = null;
		/// <summary>
		/// Scratch fields that several methods reuse for TryGetValue results; their values are not
		/// relied on between calls.
		/// </summary>
		private LoadRequest requestTemp;
		private LoadParam  paramTemp;

		public static LoadManager Instance
		{
			get
			{		
				if (instance == null)
				{				
					instance = new LoadManager();	
				}			
				return instance;
			}
		}

		/// <summary>
		/// Lets OnFrame return at once when nothing is running; it is set when a request starts and
		/// recomputed after each poll.
		/// </summary>
		public bool isLoading = false;

		/// <summary>
		/// Limit on the number of entries in loading; CanLoad compares against it, and
		/// MAX_LOAD_REQUEST and resetLoad change it at run time.
		/// </summary>
		public int MAX_REQUEST_NUM = 3;
		

		public int CLEAN_DELAY = 120;

		//正在等待队列
		private Dictionary<string, LoadRequest> waitForLoading = new Dictionary<string, LoadRequest>();
		
		//正在加载的队列
		private Dictionary<string, LoadRequest> loading = new Dictionary<string, LoadRequest>();

		//已经加载成功的资源
		private Dictionary<string, LoadParam> completedLoad = new Dictionary<string, LoadParam>();

		//优先级列表
		private List<string>[] priorityList = new List<string>[MAX_PRIORITY_LEVEL];

		private LoadManager()
		{
		}

		#region 公开方法

		//加载文件 completeFun:加载完后回调 isSavaRes成功下载的资源是否缓存 errorFunc:下载失败回调 proFunc下载进度条迷回调 priority 加载请求优先级（优先级最高3）
		public LoadRequest Load(LoadFileType fileType, string url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, bool isSavaRes = true, LoadRequest.ErrorDelegate errorFun = null, LoadRequest.ProcessDelegate proFun = null, int priority = 2) 
		{			
			// With an empty url nothing is queued and null is returned.
			if (string.IsNullOrEmpty (url))
				return null;
			
			// Clamps into 1..MAX_PRIORITY_LEVEL so the value can index priorityList, e.g. 5
			// becomes 3 and 0 becomes 1.
			if (priority > MAX_PRIORITY_LEVEL)
				priority = MAX_PRIORITY_LEVEL;
			else if (priority < 1)
				priority = 1;
			
			// Stays null when the cache answers, so in that case the caller gets null back even
			// though completeFun has already run.
			LoadRequest result = null;
			
			//是否已经加载
			if (completedLoad.TryGetValue (url, out paramTemp))
			{
				// Atlases keep referenceCount at 1, so a single RemoveResource call frees an atlas
				// however many callers loaded it.
				if (paramTemp.fileType != LoadFileType.ATLAS)
					paramTemp.referenceCount ++;
				
				// The cached LoadParam is shared, so customParam is overwritten for each caller
				// just before its callback.
				paramTemp.customParam = customParam; 
				
				try 
				{
					// Runs synchronously inside Load; errorFun and proFun are not used on this
					// path.
					completeFun (paramTemp);
				} 
				catch (Exception e) 
				{
					DebugManager.Log (url+ " exception : \n" + e.Message +"\n" + e.StackTrace);
				}
			}
			else
			{
				//是否正在被加载
				
				if (loading.TryGetValue(url,out result))
				{			
					// Joins the running download, and the callback fires when OnFrame sees it
					// finish; priority no longer matters once a request has started.
					result.AddRequester(completeFun,customParam,isSavaRes,errorFun,proFun);
				}
				else
				{					
					//正在等待被加载					
					if (waitForLoading.TryGetValue(url,out result))
					{						
						result.AddRequester(completeFun,customParam,isSavaRes,errorFun,proFun);
						
						// Priority is only ever raised; a lower priority from a later caller
						// leaves the request where it is.
						if (priority > result.priority)
						{
							//转移优先级
							ImprovePriority(priority,result);
						}
					}
					else//创建新的加载请求
					{
						result= new LoadRequest(url,fileType,priority);
						
						result.AddRequester(completeFun,customParam,isSavaRes,errorFun,proFun);
						
						// Starts now if fewer than MAX_REQUEST_NUM are running; otherwise the
						// request waits in its priority list for a free slot.
						if (CanLoad())
						{
							isLoading = true;
							
							loading.Add(url,result);
							
							result.Load();
						}
						else
						{
							waitForLoading.Add(url,result);
							
							AddIntoPriorityList(url,priority);
						}
					}
				}
			}			
			return result;
		}
		#endregion
		
		#region 加载请求处理
		private bool CanLoad()
		{
			return loading.Count < MAX_REQUEST_NUM;
		}
		
		
		/// <summary>
		/// At most one request is settled per call: removing it from loading inside the foreach
		/// would break the enumeration, so the loop stops right after. Requests after the settled
		/// one are not checked in that call, so their frame counters, which drive time-outs, do not
		/// advance.
		/// </summary>
		public void OnFrame()
		{
			if (!isLoading) return;				
			
			foreach(KeyValuePair<string,LoadRequest> data in loading)
			{
				requestTemp = data.Value;
				
				int state = requestTemp.Check ();
				
				// Check returns 0 while downloading, 1 on success and 2 on an error, a time-out or
				// an empty image; for 2 the error callbacks have already run inside Check.
				if (state != 0)
				{
					loading.Remove(requestTemp.requestURl);
					
					if (state == 1)
					{
						// The LoadParam is built and, when caching was asked for, cached before
						// the callbacks run, so a callback that calls Load for the same url is
						// served from the cache.
						LoadParam param = HandleResource(requestTemp);
						
						requestTemp.CompleteCallBack (param);	
					}
					
					// The freed slot goes to the best waiting request.
					AddNewLoadFromWaitting();
					
					break;
				}
			}
			
			isLoading = loading.Count > 0;
			
			requestTemp = null;
		}
		
		#endregion


		/// <summary>
		/// Starts one waiting request, scanning levels from index MAX_PRIORITY_LEVEL-1 (priority 3)
		/// down to 0 and taking the oldest url within a level. E.g. if a priority 1 url was queued
		/// before a priority 2 url, the priority 2 url starts first.
		/// </summary>
		private void AddNewLoadFromWaitting()
		{
			if (waitForLoading.Count > 0)
			{					
				for (int i = MAX_PRIORITY_LEVEL -1 ; i >= 0; i--)
				{					
					List<string> list = priorityList[i];
					
					while (list != null && list.Count > 0)
					{						
						String url = list[0];
						
						list.RemoveAt(0);
						
						// The url may have left waitForLoading through RemoveResource while still
						// in its priority list; then it is dropped and the next url is tried.
						if (waitForLoading.TryGetValue(url,out requestTemp))
						{
							requestTemp = waitForLoading[url];
							
							waitForLoading.Remove(url);
							
							loading.Add(url,requestTemp);
							
							requestTemp.Load();
							
							return;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Maps priority 1..3 to index 0..2 and appends the url, creating the list on first use;
		/// callers must pass a priority that is already clamped.
		/// </summary>
		private void AddIntoPriorityList(string url,int priority)
		{
			//优先级修正：1~MAX_PRIORTY_NUM
			priority --;
			
			if (priorityList[priority] == null)
				priorityList[priority] = new List<string>();
			
			priorityList[priority].Add(url);
		}
		
		/// <summary>
		/// Moves the url from its old level's list to the end of the new level's list, so it queues
		/// behind the urls already at that level.
		/// </summary>
		private void ImprovePriority(int priority,LoadRequest request)
		{
			priorityList[request.priority - 1].Remove(request.requestURl);
			
			request.priority = priority;

			AddIntoPriorityList(request.requestURl,priority);			
		}
		
		/// <summary>
		/// Turns a finished download into a LoadParam according to fileType, taking the reference
		/// count from the request. A failure while reading the download is logged, and the partly
		/// filled LoadParam is still returned and, if asked for, cached.
		/// </summary>
		private LoadParam HandleResource(LoadRequest request)
		{
			LoadParam result = new LoadParam();
			
			result.url = 	request.requestURl;			
			result.fileType = request.fileType;			
			result.referenceCount = request.referenceCount;
			
			try 
			{
				WWW www = request.wwwObj;
				UnityEngine.Object[] prefabs;
				int i;
				
				switch (result.fileType) 
				{
				case LoadFileType.IMG: 
					result.texture2d = www.texture;
					// Compress(false) compresses the texture in memory using the lower-quality
					// setting.
					result.texture2d.Compress(false);
					break;
					
				case LoadFileType.TXT: 
					result.text = www.text;				
					break;
					
					
				case LoadFileType.JSON: 
					result.text = www.text.Trim();				
					break;
					
					
				case LoadFileType.UNITY3D:
					// The bundle itself is kept, so LoadParam.Destroy unloads it later.
					result.assetbundle = www.assetBundle;			
					break;
					
				case LoadFileType.ATLAS: 
					result.referenceCount = 1;
                    // Only the first GameObject's UIAtlas is kept; Unload(false) then frees the
                    // bundle but keeps the objects loaded from it, so the atlas stays usable.
                    prefabs = www.assetBundle.LoadAll();
					for(i= 0;i< prefabs.Length;i ++)
					{
						if (prefabs[i] is GameObject)
						{
							result.uiatlas = (prefabs[i] as GameObject).GetComponent<UIAtlas>();                            
							break;
						}
					}
                    www.assetBundle.Unload(false);
					break;
				
					
				case LoadFileType.FBX: 
					result.mainAsset = www.assetBundle.mainAsset;				
					break;
				
				case LoadFileType.BINARY:
					// LoadMpt and LoadBackGround both end up here.
					result.byteArr = www.bytes;
					break;

				case LoadFileType.AUDIO:
					// Same pattern as ATLAS: the first AudioClip found is kept and the bundle is
					// unloaded without destroying loaded objects.
					prefabs = www.assetBundle.LoadAll();
					for(i= 0;i< prefabs.Length;i ++)
					{
						if (prefabs[i] is AudioClip)
						{
							result.audioClip = prefabs[i] as AudioClip;							
							break;
						}
					}
					www.assetBundle.Unload(false);
					break;
				case LoadFileType.FONT:
					// Takes the UIFont from the first Transform; GetComponent gives null if that
					// object has none.
					prefabs = www.assetBundle.LoadAll();
					for(i= 0;i< prefabs.Length;i ++)
					{
						if (prefabs[i] is Transform)
						{
							result.font = (prefabs[i] as Transform).GetComponent<UIFont>();							
							break;
						}
					}
					www.assetBundle.Unload(false);
					break;

				default:
					Debug.LogError ("未处理的资源类型:" + result.fileType);
					break;
				}
			}
			catch(Exception e)
			{
				Debug.Log (request.requestURl + " exception: " + e.Message);
			}

			//是否缓存资源
			if (request.isSaveRes)
			{
				completedLoad.Add(request.requestURl,result);
			}		
				
			return result;
		}
			
		#region 删除已经下载的资源

		/// <summary>
		/// Drops one reference to a cached url and destroys the entry when the count falls below 1.
		/// E.g. two caching loads give a count of 2: the first call leaves 1 and the second
		/// destroys. Urls that are not cached, including pending ones, are ignored.
		/// </summary>
		public void RemoveResource(string url)
		{
			bool isRemove = false;
			
			if (completedLoad.TryGetValue(url, out paramTemp))
			{
				if ((--paramTemp.referenceCount) < 1)
					isRemove = true;
				else
					isRemove = false;
			}
			
			if (isRemove)
			{
			    // uiatlas is cleared here because Destroy only unloads assetbundle.
			    completedLoad[url].uiatlas = null;
				completedLoad[url].Destroy();
				completedLoad.Remove(url);
			}			
		}

		/// <summary>
		/// Destroys a cached entry at once, whatever its count.
		/// </summary>
		public void RemoveResourceNow(String url)
		{
			if (completedLoad.ContainsKey (url))
			{
                completedLoad[url].uiatlas = null;
				completedLoad[url].Destroy();
				completedLoad.Remove(url);
			}
		}

		/// <summary>
		/// Releases one caller. A cached url loses one reference, as in RemoveResource. If that
		/// does not destroy the entry, the caller's completeFun is taken off the waiting or running
		/// request; a request left with no requesters is dropped, and dropping a running one frees
		/// a slot for a waiting request.
		/// </summary>
		public void RemoveResource (String url,LoadRequest.DownCompleteDelegate completeFun)
		{
			bool isRemove = false;
			if (completedLoad.TryGetValue (url,out paramTemp)) {
				if ((--paramTemp.referenceCount) < 1)
					isRemove = true;
				else
					isRemove = false;
			}

			if (isRemove)
			{
				completedLoad[url].Destroy();
				completedLoad.Remove(url);
			}
			else if (waitForLoading.TryGetValue(url,out requestTemp) && requestTemp.DelRequester(completeFun)) {
				waitForLoading.Remove(url);
			} else if (loading.TryGetValue(url,out requestTemp) && requestTemp.DelRequester(completeFun)) {
				loading.Remove(url);
				AddNewLoadFromWaitting();
			}

			requestTemp = null;
		}
		#endregion

		/// <summary>
		/// Destroys every cached entry except those whose url contains "uiatlas", whatever their
		/// counts; keys are gathered first because a Dictionary cannot be changed while it is being
		/// enumerated.
		/// </summary>
		public void RemoviAllResouces()
		{
			List<string> removeKeys = new List<string> ();
			foreach(KeyValuePair<string,LoadParam> param in  completedLoad)
			{
			    if (param.Key.IndexOf("uiatlas") == -1)
                    removeKeys.Add(param.Key);
			}

			foreach(string key in removeKeys)
			{
				completedLoad[key].Destroy();
				completedLoad.Remove(key);
			}
			removeKeys.Clear ();
		}
		
		/// <summary>
		/// Asks Unity to free unreferenced assets only when SDKInfo.AvailMemory is below 200.
		/// </summary>
		public static void UnloadUnusedAssets() {
			if (SDKInfo.AvailMemory < 200) Resources.UnloadUnusedAssets();
		}
		

		/// <summary>
		/// 是否一次性立刻销毁
		/// </summary>
		/// <returns><c>true</c>, if del at once was ised, <c>false</c> otherwise.</returns>
		/// <param name="fileType">File type.</param>
		private bool IsDelAtOnce (LoadFileType fileType)
		{
            
			return fileType != LoadFileType.ATLAS&&fileType != LoadFileType.UNITY3D;
		}

		#region 版本兼容代码
		/// <summary>
		/// getInstance, removeResource and MAX_LOAD_REQUEST are lower-case aliases that forward to
		/// Instance, RemoveResource and MAX_REQUEST_NUM.
		/// </summary>
		public static LoadManager getInstance()
		{
			return LoadManager.Instance;
		}
		
		public void addCompleteResource(LoadParam param)
		{
			
		}
		
		
		public void removeResource(string url)
		{
			RemoveResource(url);
		}
				
		public int MAX_LOAD_REQUEST
		{
			get
			{
				return MAX_REQUEST_NUM;
			}
			set
			{
				MAX_REQUEST_NUM = value;
			}
		}
		
		/// <summary>
		/// Sets the concurrent download limit to 2, below the field's initial value of 3.
		/// </summary>
		public void resetLoad()
		{
			MAX_LOAD_REQUEST = 2;
		}
		#region 加载类型
		/// <summary>
		/// Typed wrappers over Load that fix the file type and the caching flag; LoadImg and
		/// LoadJson pass false, so their results are not kept, while the others pass true. The
		/// LoadRequest that Load returns is discarded.
		/// </summary>
		public void LoadImg(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.IMG,url,completeFun,customParam,false,errorFunc,proFunc,priority);
		}
		
		public void LoadTxt(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.TXT,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		public void LoadSceneUnity3d(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.UNITY3D,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		public void LoadModuleResource(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc= null, int priority = 2)
		{
			Load (LoadFileType.ATLAS,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		public void LoadJson(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc= null, int priority = 2)
		{
			Load (LoadFileType.JSON,url,completeFun,customParam,false,errorFunc,proFunc,priority);
		}
		
		public void LoadFbx(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc= null, int priority = 2)
		{
			Load (LoadFileType.FBX,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		/// <summary>
		/// LoadMpt and LoadBackGround both load raw bytes as BINARY.
		/// </summary>
		public void LoadMpt(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc= null, int priority = 2)
		{
			Load (LoadFileType.BINARY,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}

		public void LoadBackGround(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam= null , LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.BINARY ,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		public void LoadAudio(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.AUDIO ,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		
		public void LoadFont(String url, LoadRequest.DownCompleteDelegate completeFun, object customParam = null, LoadRequest.ErrorDelegate errorFunc = null, LoadRequest.ProcessDelegate proFunc = null, int priority = 2)
		{
			Load (LoadFileType.FONT ,url,completeFun,customParam,true,errorFunc,proFunc,priority);
		}
		#endregion
		#endregion
	}
}
