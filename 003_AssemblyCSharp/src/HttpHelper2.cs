/*
 * Downloads a URL asynchronously into a memory buffer that can resume, because each request asks
 * for a byte range starting at the buffer's current length. ResponseCallback runs when
 * HttpWebRequest delivers the response. It clears the buffer for a 200 reply and appends a 206
 * reply after the kept bytes, reading in 1024-byte blocks. The download counts as complete only
 * when the bytes read from this response equal its Content-Length. Otherwise, or on any exception,
 * error() logs in the Windows editor and schedules onError through the frame timer. reload()
 * repeats the last URL, so a partial buffer continues where it stopped.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Ionic.Zlib;
using UnityEngine;
using AssemblyCSharp;

public class HttpHelper2
{
	public delegate void CompleteDelegate(MemoryStream stream);

	public delegate void ErrorDelegate();

	public HttpHelper2.CompleteDelegate onComplete;

	public HttpHelper2.ErrorDelegate onError;

	private MemoryStream stream = new MemoryStream();

	public string param;

	public int loadedSize;

	private string url;

	private HttpWebResponse response;

	private Stream responseStream;

	public void AsyDownLoad(string url, HttpHelper2.CompleteDelegate onComplete, HttpHelper2.ErrorDelegate onError)
	{
		this.onComplete = onComplete;
		this.onError = onError;
		this.AsyDownLoad(url);
	}

	public void AsyDownLoad(string url)
	{
		try
		{
			this.url = url;
			this.log(url);
			HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
			// The range starts at what the buffer already holds: after 5000 bytes the request asks
			// for bytes 5000 onward, and on the first call it asks from 0.
			httpWebRequest.AddRange((int)this.stream.Length);
			httpWebRequest.BeginGetResponse(new AsyncCallback(this.ResponseCallback), httpWebRequest);
		}
		catch (Exception ex)
		{
			this.error(ex);
		}
	}

	private void ResponseCallback(IAsyncResult ar)
	{
		HttpWebRequest httpWebRequest = ar.AsyncState as HttpWebRequest;
		if (httpWebRequest == null)
		{
			return;
		}
		else
		{
			try
			{
				this.response = (httpWebRequest.EndGetResponse(ar) as HttpWebResponse);
			}
			catch (Exception ex)
			{
				this.error(ex);
				return;
			}
			if (this.response.StatusCode != HttpStatusCode.OK && this.response.StatusCode != HttpStatusCode.PartialContent)
			{
				this.response.Close();
				this.error(new Exception("HttpStatusCode Error " + (int)this.response.StatusCode));
			}
			else
			{
				try
				{
					this.responseStream = this.response.GetResponseStream();
					// A 200 reply carries the whole body, so bytes kept from an earlier attempt
					// are dropped and loadedSize restarts at 0. A 206 reply keeps them and is
					// written after them.
					if (this.response.StatusCode == HttpStatusCode.OK)
					{
						this.stream.SetLength(0L);
						this.loadedSize = 0;
					}
					this.stream.Seek(this.stream.Length, SeekOrigin.Begin);
					byte[] array = new byte[1024];
					long contentLength = this.response.ContentLength;
					long num = 0L;
					int num2 = this.responseStream.Read(array, 0, 1024);
					this.log("start");
					while (num2 > 0)
					{
						num += num2;
						this.loadedSize += num2;
						this.stream.Write(array, 0, num2);
						this.stream.Flush();
						num2 = this.responseStream.Read(array, 0, 1024);
					}
					this.log("end");
					this.closeStream();
					// num counts only this response, which matches its Content-Length; for a 206
					// reply that length covers just the remaining part.
					if (num == contentLength)
					{
						this.stream.Close();
						this.onComplete(this.stream);
						this.stream.Dispose();
					}
					else
					{
						this.error(new Exception("interrupt load"));
					}
				}
				catch (Exception ex)
				{
					this.error(ex);
				}
			}
		}
	}

	public byte[] getByte()
	{
		return this.stream.ToArray();
	}

	public string getText()
	{
		return Encoding.Default.GetString(this.getByte());
	}

	private void log(string m)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			Debug.Log(m);
		}
	}

	private void error(Exception ex)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			Debug.LogException(ex);
		}
		if (this.onError != null)
		{
			// onError is not called here. The no-argument error() is queued on the "default" frame
			// timer, which then invokes it.
			FrameTimerManager.getInstance("default").add(1, 1, new FrameTimeItem.OnTick0(this.error), null, -1);
		}
	}

	private void error()
	{
		this.onError();
	}

	public void reload()
	{
		this.AsyDownLoad(this.url);
	}

	public void closeStream()
	{
		this.response.Close();
		this.responseStream.Close();
	}
}
