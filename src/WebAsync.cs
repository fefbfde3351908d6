/*
 * Fetches a URL with HttpWebRequest, either as text or as raw bytes, and hands the result to a
 * callback, while a Unity coroutine waits. LoadTextAsset starts an asynchronous GetResponse and
 * reads the whole body inside ResponseCallback, decoding UTF-8 as it goes. LoadObjectAsset gets
 * the response synchronously and chains BeginRead and ReadCallback, gathering bytes in
 * mTempBuffer. mType, the callbacks, iBufferCount and mTempBuffer are instance fields shared by
 * both paths, so one instance serves one request at a time. The callbacks may run off Unity's main
 * thread.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;


/// <summary>
/// Carries one request's objects through the asynchronous callbacks: the request, the response, the
/// stream, a 1024-byte read buffer and a text accumulator.
/// </summary>
public class RequestState
{
    const int BUFFSIZE = 1024;

    public StringBuilder StringData;
    public byte[] BufferData;

    public HttpWebRequest Request;
    public HttpWebResponse Response;
    public Stream ResponseStream;
    /// <summary>
    /// A Decoder carries an incomplete multi-byte character over to the next call, so UTF-8 text
    /// split across 1024-byte reads still decodes correctly.
    /// </summary>
    public Decoder StreamDecode = Encoding.UTF8.GetDecoder();

    public RequestState()
    {
        BufferData = new byte[BUFFSIZE];
        StringData = new StringBuilder(string.Empty);
        Request = null;
        Response = null;
        ResponseStream = null;
    }
}

public class WebAsync
{

    /// <summary>
    /// The value is in seconds and is multiplied by 1000 for the wait registration.
    /// </summary>
    const int TIMEOUT = 10; // 10 seconds
    const int BUFFSIZE = 1024;

    private RequestType mType;
    /// <summary>
    /// Counts the bytes read so far, for the progress log.
    /// </summary>
    int iBufferCount = 0;

    Action<string> mCallbackText;
    Action<string, byte[]> mCallbackData;

    /// <summary>
    /// The bundle name is passed back as the first callback argument so the caller can tell which
    /// bundle finished.
    /// </summary>
    string BundleName;

    ArrayList mTempBuffer;

    public WebAsync(string bundle = "")
    {
        BundleName = bundle;
        mTempBuffer = new ArrayList();
    }

    public IEnumerator LoadTextAsset(string url, Action<string> callback)
    {
        System.GC.Collect();
        mType = RequestType.Text;
        RequestState mRequestState = new RequestState();

        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        ServicePointManager.DefaultConnectionLimit = TIMEOUT;
        mRequestState.Request = request;


        IAsyncResult result;
        result = request.BeginGetResponse(new AsyncCallback(ResponseCallback), mRequestState);

        mCallbackText = callback;

        // This is a one-shot wait on the response handle. If 10 seconds pass first,
        // ScanTimeoutCallback aborts the request, EndGetResponse then throws, and the callback
        // receives null.
        ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, ScanTimeoutCallback, mRequestState, TIMEOUT * 1000, true);
        // The coroutine waits only until the response completes. Reading the body and invoking the
        // callback happen in ResponseCallback and can finish after the coroutine ends.
        while (!result.IsCompleted)
        {
            yield return null;
        }
    }

    public IEnumerator LoadObjectAsset(string url, Action<string, byte[]> callback)
    {
        System.GC.Collect();
        mType = RequestType.Bundle;
        // Clearing the buffer first keeps bytes from an earlier bundle out of this one.
        mTempBuffer.Clear();
        RequestState requestState = new RequestState();

        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        ServicePointManager.DefaultConnectionLimit = TIMEOUT;
        requestState.Request = request;
        mCallbackData = callback;
        IAsyncResult result = null;
        // GetResponse blocks the calling thread until the headers arrive. After that, reading
        // continues through BeginRead callbacks and the coroutine ends after one frame.
        WebResponse response = request.GetResponse();
        requestState.Response = response as HttpWebResponse;
        Stream file = response.GetResponseStream();
        requestState.ResponseStream = file;

        long totalSize = response.ContentLength;
        IAsyncResult resultRead = file.BeginRead(requestState.BufferData, 0, BUFFSIZE, new AsyncCallback(ReadCallback), requestState);
        yield return null;
    }

    void ResponseCallback(IAsyncResult result)
    {

        RequestState responseState = (RequestState)result.AsyncState;
        HttpWebRequest request = responseState.Request;

        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse)request.EndGetResponse(result);
        }
        catch (WebException e)
        {
            Debug.Log(e.Message);
            // A failed response is reported as null to whichever callback matches mType, so
            // callers treat null as an error.
            if (e.Response != null)
                e.Response.Close();
            if (mType == RequestType.Text)
                mCallbackText(null);
            else
                mCallbackData(BundleName, null);
            return;
        }
        responseState.Response = response;

        Stream responseStream = response.GetResponseStream();
        responseState.ResponseStream = responseStream;

        long totalSize = response.ContentLength;
        bool failed = false;

        try
        {
            int read = responseStream.Read(responseState.BufferData, 0, BUFFSIZE);

            while (read > 0)
            {
                if (mType == RequestType.Text)
                {
                    char[] chars = new char[responseState.StreamDecode.GetCharCount(responseState.BufferData, 0, read)];
                    int charCount = responseState.StreamDecode.GetChars(responseState.BufferData, 0, read, chars, 0);
                    responseState.StringData.Append(chars, 0, charCount);
                }
                else if (mType == RequestType.Bundle)
                {

                    // A full chunk is appended whole. A short chunk is copied byte by byte so that
                    // stale buffer bytes past `read` are left out; for example, a read of 300 adds
                    // exactly 300 bytes.
                    if (read == BUFFSIZE)
                    {
                        mTempBuffer.AddRange(responseState.BufferData);
                    }
                    if (read < BUFFSIZE)
                    {
                        for (int _i = 0; _i < read; _i++)
                        {
                            mTempBuffer.Add(responseState.BufferData[_i]);
                        }
                    }
                }

                iBufferCount += read;
                // iBufferCount · 0.1 / totalSize · 10 reduces to iBufferCount / totalSize, so 512
                // of 2048 logs 0.25.
                Debug.Log((iBufferCount * 0.1f / totalSize * 10).ToString());

                read = responseStream.Read(responseState.BufferData, 0, BUFFSIZE);
            }
        }
        catch (WebException e)
        {
            Debug.Log(e.Message);
            failed = true;
        }

        if (mType == RequestType.Text)
        {
            // A read error yields null, just as a failed response does, rather than partial text.
            mCallbackText(failed ? null : responseState.StringData.ToString());
        }
        else
        {
            Debug.Log(BundleName + "complete");
            Debug.Log("Load:" + mTempBuffer.Count.ToString());
            Debug.Log("Content:" + totalSize.ToString());
            // The ArrayList holds boxed bytes, and ToArray(typeof(byte)) produces the plain byte
            // array passed to the caller.
            mCallbackData(BundleName, failed ? null : (byte[])mTempBuffer.ToArray(typeof(byte)));
        }


        responseStream.Close();

        // The stream is closed first, then the request is aborted and the response closed, which
        // releases the connection after delivery.
        if (responseState.Request != null)
            responseState.Request.Abort();
        if (responseState.Response != null)
            responseState.Response.Close();
    }

    private void ReadCallback(IAsyncResult result)
    {
        RequestState responseState = (RequestState)result.AsyncState;
        Stream responseStream = responseState.ResponseStream;
        HttpWebResponse response = responseState.Response;


        long totalSize = response.ContentLength;

        // Each completed read handles its chunk and issues the next BeginRead, so the callbacks
        // chain until EndRead returns 0. At that point the gathered result is delivered and the
        // stream is closed.
        int read = responseStream.EndRead(result);
        if (read > 0)
        {
            if (mType == RequestType.Text)
            {
                responseState.StringData.Append(Encoding.ASCII.GetString(responseState.BufferData, 0, read));
            }
            else if (mType == RequestType.Bundle)
            {
                if (read == BUFFSIZE)
                {
                    mTempBuffer.AddRange(responseState.BufferData);
                }
                if (read < BUFFSIZE)
                {
                    for (int _i = 0; _i < read; _i++)
                    {
                        mTempBuffer.Add(responseState.BufferData[_i]);
                    }
                }
            }

            iBufferCount += read;

            IAsyncResult resultRead = responseStream.BeginRead(responseState.BufferData, 0, BUFFSIZE, new AsyncCallback(ReadCallback), responseState);
        }
        else
        {
            if (mType == RequestType.Text)
            {
                mCallbackText(responseState.StringData.ToString());
            }
            else
            {
                Debug.Log(BundleName + "complete");
                Debug.Log("Load:" + mTempBuffer.Count.ToString());
                Debug.Log("Content:" + totalSize.ToString());
                mCallbackData(BundleName, (byte[])mTempBuffer.ToArray(typeof(byte)));
            }

            responseStream.Close();
        }
    }

    void ScanTimeoutCallback(object state, bool timeout)
    {

        // The wait was registered with executeOnlyOnce, so this runs at most once. timeout is true
        // when 10 seconds pass before the response handle is signalled.
        if (timeout)
        {
            RequestState state2 = (RequestState)state;
            if (state2 != null)
            {
                state2.Request.Abort();
                Debug.Log("Request time out");
            }

        }
        else
        {
            RegisteredWaitHandle handle = state as RegisteredWaitHandle;
            if (handle != null)
            {
                handle.Unregister(null);
            }
            Debug.Log("Request not time out");
        }
    }
}
