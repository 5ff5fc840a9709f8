/*
 * Tracks one url download that is shared by every caller who asks for it while it is pending, each
 * stored as a Requester with its own callbacks. LoadManager calls Load to start the WWW, then
 * calls Check on each poll until it reports success or failure, and on success passes the built
 * LoadParam to CompleteCallBack. The reference count and the caching flag are updated as
 * requesters are added and removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class LoadRequest
	{
		public delegate void DownCompleteDelegate(LoadParam param);
		public delegate void ErrorDelegate(LoadRequest request);

		public delegate void ProcessDelegate(float processValue,int fileTotalSize = 0);
		/// <summary>Load priorities (LoadManager: 1 to 3, 3 highest); PRESENT is wanted at once.</summary>
		public class DownCompleteType { public const int PRESENT = 3; }
		/// <summary>
		/// One caller's callbacks and options; a url fetched by several callers has one entry per
		/// call.
		/// </summary>
		private struct Requester
		{			
			public DownCompleteDelegate completeFun;
			public ErrorDelegate errorFun;
			public ProcessDelegate processFun;
			public object customParam;
			public bool isSaveRes;
		}
		public LoadFileType fileType;	
		public String requestURl;
		
		public WWW wwwObj { get; private set; }	
		
		public int priority;
		
		public ThreadPriority threadPriority;	
		
	    /// <summary>
	    /// Static, so every request shares this limit; it counts Check calls rather than time.
	    /// </summary>
	    public static int TIME_OUT_FRAMES = 300;
		private int frame = 0;	
		
		private List<Requester> requestersList;
			
		public bool isTimeOut { get; private set; }

		public bool isSaveRes { get; private set; }


		public int referenceCount { get; private set; }

		public LoadRequest(String url, LoadFileType type,int priority)
		{
			requestURl = url;		
			fileType = type;		
			requestersList = new List<Requester>();
			this.priority = priority;
			threadPriority = ThreadPriority.Normal;
		}
		
		/// <summary>
		/// isSaveRes becomes true when any requester wants caching and never turns back to false.
		/// referenceCount counts the caching requesters, except that an atlas is pinned to 1. E.g.
		/// one caching and one non-caching caller give a count of 1 with isSaveRes true.
		/// </summary>
		public void AddRequester (DownCompleteDelegate completeFun, object customParam = null,bool isSaveRes = true,ErrorDelegate errorFun = null,ProcessDelegate proFun = null)
		{
			Requester requester = new Requester();
			
			requester.completeFun = completeFun;		
			requester.customParam = customParam;				
			requester.errorFun = errorFun;		
			requester.processFun = proFun;		
			requester.isSaveRes = isSaveRes;
			
			requestersList.Add(requester);

			if (isSaveRes) 
			{
				this.isSaveRes = true;
				referenceCount ++;
			}
			if (fileType == LoadFileType.ATLAS) referenceCount = 1;
		}
		
		/// <summary>
		/// Removes only the first requester with that callback. It returns true when no requesters
		/// remain, which LoadManager takes as the signal to drop the request.
		/// </summary>
		public bool DelRequester (DownCompleteDelegate completeFun)
		{		
			for (int i = 0; i < requestersList.Count; i++) 
			{
				Requester requester = requestersList[i];

				if (requester.completeFun == completeFun)
				{
					if (requester.isSaveRes)
						referenceCount --;

					requestersList.RemoveAt(i);

					break;
				}
			}

			return requestersList.Count < 1;
		}

		public void Load()
		{
			wwwObj = new WWW (requestURl);
			wwwObj.threadPriority = threadPriority;
		}
		
		/// <summary>
		/// Tests in this order: a WWW error, more than TIME_OUT_FRAMES calls, a finished image of
		/// size 0, then done. Returns 0 while still running (after reporting progress), 1 on
		/// success, and 2 on any failure once the error callbacks have run.
		/// </summary>
		public int Check ()
		{
			frame ++;
			
			if (wwwObj.error != null) {
				DebugManager.Log (requestURl + " load error: " + wwwObj.error);
			} else if (frame > TIME_OUT_FRAMES) {
				isTimeOut = true;
	            DebugManager.Log(requestURl + " load out time!");
	        } else if (wwwObj.isDone&&fileType == LoadFileType.IMG&& wwwObj.size == 0) {
	            DebugManager.Log(requestURl + " size:0");
	        } else {
				if (wwwObj.isDone)					
					return 1;				
				else {					
					ProcessCallBack ();					
					return 0;
				}						
			}
			
			ErrorCallBack ();
			
			return 2;
		}
		
		private void ErrorCallBack ()
		{
			// A requester that asks again for this url joins this request while its errors are handed
			// out; it is dropped with the failed request.
			foreach(Requester requester in requestersList.ToArray())
			{
				if (requester.errorFun != null)
				{
					try
					{
						requester.errorFun (this);
					}
					catch(Exception e)
					{
						DebugManager.Log (requestURl + " exception : " + e.StackTrace);
					}
				}	
			}
		}
		
		private void ProcessCallBack ()
		{

			foreach(Requester requester in requestersList)
			{
				if (requester.processFun != null)
				{
					try
					{
						// bytesDownloaded is passed in the fileTotalSize slot.
						requester.processFun ( wwwObj.progress, wwwObj.bytesDownloaded);
					}
					catch(Exception e)
					{
						DebugManager.Log (requestURl +  " exception : " + e.StackTrace);
					}
				}
			}
		}
		
		/// <summary>
		/// All requesters share one LoadParam, so customParam is set for each requester just before
		/// its call.
		/// </summary>
		public void CompleteCallBack (LoadParam loadParam)
		{		
			foreach(Requester requester in requestersList)
			{			
				if (requester.completeFun != null)
				{
					try
					{
						//检查对象是否被销毁，如果UIroot已经销毁了，delegate.target会返回null
						if (requester.completeFun.Target == null&&!requester.completeFun.Method.IsStatic)
						{
							if (requester.isSaveRes)
								loadParam.referenceCount --;
						
							DebugManager.Log (requestURl + " CompleteCallBack " + requester.completeFun.Method + " fail! GameObject has been deleted!");
							
							continue;					
						}
					    
						loadParam.customParam = requester.customParam;

						requester.completeFun (loadParam);
					}
					catch(Exception e)
					{
	                    DebugManager.Log(requestURl + " exception : \n" + e.Message + "\n" + e.StackTrace);
					}
				}	
			}
		}
	}
}
