/*
 * Fetches a URL with WebRequest on a background thread and copies the body in 8 KB chunks,
 * updating mCurrentTotal and mCurrentLoaded as it reads. The worker stores its bytes or error
 * message under mLock and sets mDone, and Update on the main thread takes them and calls
 * OnLoadFinish or OnLoadError. BeginLoad clears the earlier state before starting the thread, and
 * OnDestroy sets mCancel so the read loop stops.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// OzAbsLoader over WebRequest (http://, and file:// for files on disk): each file is read on a
/// worker thread that counts the bytes for GetProgress, and Update hands the result back on the
/// main thread.
/// </summary>
public class HttpRequestLoader : OzAbsLoader
{
    private readonly object mLock = new object();
    private bool mDone = false;
    private byte[] mResult;
    private string mError;
    private volatile bool mCancel = false;

    protected override void BeginLoad(string url, int timeout)
    {
        lock (mLock)
        {
            mDone = false;
            mResult = null;
            mError = null;
        }
        mCancel = false;
        Thread thread = new Thread(() => Download(url, timeout));
        thread.IsBackground = true;
        thread.Start();
    }

    private void Download(string url, int timeout)
    {
        byte[] result = null;
        string error = null;
        try
        {
            WebRequest request = WebRequest.Create(url);
            request.Timeout = timeout;
            HttpWebRequest http = request as HttpWebRequest;
            if (http != null)
            {
                http.ReadWriteTimeout = timeout;
            }
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                // ContentLength is -1 when the response gives no length, so the total is clamped
                // to 0.
                mCurrentTotal = Math.Max(0, response.ContentLength);
                byte[] buffer = new byte[8192];
                int size;
                // The loop ends when Read returns 0 at the end of the stream, or when mCancel is
                // set, which then reports "cancelled".
                while (!mCancel && (size = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, size);
                    mCurrentLoaded = ms.Length;
                }
                if (mCancel)
                    error = "cancelled";
                else
                    result = ms.ToArray();
            }
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        // Result, error and the done flag are set together under the lock, so Update never sees
        // one without the others.
        lock (mLock)
        {
            mResult = result;
            mError = error;
            mDone = true;
        }
    }

    void Update()
    {
        byte[] result;
        string error;
        lock (mLock)
        {
            if (!mDone)
            {
                return;
            }
            // Clearing mDone here means each download is handed on only once.
            mDone = false;
            result = mResult;
            error = mError;
            mResult = null;
            mError = null;
        }
        if (error != null)
        {
            OnLoadError(error);
        }
        else
        {
            OnLoadFinish(result);
        }
    }

    void OnDestroy()
    {
        mCancel = true;
    }
}
