/*
 * Downloads one file over HTTP in the background and can resume a partial download using a
 * byte-range request. It reports success or failure to UpdateResourceBackground along with the
 * AutoUpdateVo it was given. WebReqState holds the buffer and the streams. A sibling file with the
 * "_#" suffix marks a download still in progress. AsyDownLoad opens that state and sends the
 * request. ResponseCallback then writes the body and checks the byte count against the response
 * length.
 */
using AssemblyCSharp;
using System;
using System.IO;
using System.Net;
using UnityEngine;

internal class WebReqState
{
    public const int BufferSize = 1024;
    public byte[] Buffer;
    public FileStream fs;
    public FileStream tmp;
    public Stream OrginalStream;
    public HttpWebResponse WebResponse;

    public WebReqState(string path)
    {
        Buffer = new byte[BufferSize];
        try
        {
            // When the "_#" marker exists, the partial file is reopened so the download can
            // resume. Otherwise the target is created empty along with a new marker. If opening
            // fails, fs is left null.
            if (File.Exists(path + "_#"))
            {
                fs = new FileStream(path, FileMode.Open);
            }
            else
            {
                fs = new FileStream(path, FileMode.Create);
                tmp = new FileStream(path + "_#", FileMode.Create);
            }
        }
        catch (Exception ex)
        {
            if (HttpHelper.isPrint) NGUIDebug.Log(ex.StackTrace);
        }
    }
}

public class HttpHelper
{
    public AutoUpdateVo autoVO;
    private string path = null;
    private string assetName;
    private WebReqState reqState;
    private IAsyncResult result = null;
    public static bool isPrint = false;

    public HttpHelper(string path, AutoUpdateVo vo)
    {
        this.path = path;
        this.autoVO = vo;
    }

    public void AsyDownLoad(string url)
    {
        // The local file name is the part of the URL after the last '/', stored under path.
        assetName = url.Substring(url.LastIndexOf("/") + 1);
        reqState = new WebReqState(path + "/" + assetName);
        log(url);
        try
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            // Requests only the bytes not yet on disk. Example: 4096 bytes already saved sends a
            // range starting at byte 4096, and a new file starts at 0.
            request.AddRange((int)reqState.fs.Length);
            request.BeginGetResponse(ResponseCallback, request);
        }
        catch (Exception ex)
        {
            error(ex);
        }
    }

    /// <summary>
    /// Runs when the asynchronous request completes, which is not necessarily on Unity's main
    /// thread.
    /// </summary>
    private void ResponseCallback(IAsyncResult ar)
    {
        HttpWebRequest request = ar.AsyncState as HttpWebRequest;
        if (request == null) return;
        HttpWebResponse response = null;
        try
        {
            response = request.EndGetResponse(ar) as HttpWebResponse;
        }
        catch (Exception ex)
        {
            error(ex);
            return;
        }
        if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.PartialContent)
        {
            response.Close();
            error(new Exception("HttpStatusCode Error " + (int)response.StatusCode));
            return;
        }
        Stream responseStream = response.GetResponseStream();
        // A 200 response means the range was ignored and the full body follows, so the partial
        // file is emptied first. A 206 response is appended after the bytes already saved.
        if (response.StatusCode == HttpStatusCode.OK) reqState.fs.SetLength(0);
        reqState.fs.Seek(reqState.fs.Length, SeekOrigin.Begin);
        // ContentLength covers only this response. Example: 4096 bytes saved and a 206 of 6000
        // bytes succeed when 6000 bytes are read.
        long total = response.ContentLength;
        long totalDownloadedByte = 0;
        try
        {
            int recall = responseStream.Read(reqState.Buffer, 0, WebReqState.BufferSize);
            log("start");
            while (recall > 0)
            {
                totalDownloadedByte += recall;
                reqState.fs.Write(reqState.Buffer, 0, recall);
                // Flushing each 1024-byte chunk keeps the partial file on disk usable for a later
                // resume.
                reqState.fs.Flush();
                recall = responseStream.Read(reqState.Buffer, 0, WebReqState.BufferSize);
            }
        }
        catch (Exception ex)
        {
            responseStream.Close();
            response.Close();
            error(ex);
            return;
        }
        response.Close();
        responseStream.Close();
        reqState.fs.Close();
        if (reqState.tmp != null) reqState.tmp.Close();
        log("end");
        if (totalDownloadedByte == total)
        {
            // The marker is deleted only after a complete download, so any failure leaves the file
            // ready to resume.
            File.Delete(reqState.fs.Name + "_#");
            UpdateResourceBackground.loadItemOverHandler(autoVO);
        }
        else
        {
            error(new Exception("interrupt load"));
        }
    }

    private void log(string m)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor) Debug.Log(m);
        if (isPrint) NGUIDebug.Log(m);
    }

    private void error(Exception ex)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor) Debug.LogException(ex);
        if (isPrint) NGUIDebug.Log(ex.StackTrace);
        // Closes the streams but keeps the marker file, so the next attempt resumes from the bytes
        // already written.
        reqState.fs.Close();
        if (reqState.tmp != null) reqState.tmp.Close();
        UpdateResourceBackground.loadItemErrorHandler(autoVO);
    }
}
