using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads a list of files one after another. A file given as a relative name
/// ("Tank/T34_2.assetbundle") is fetched from GameUtil.AssetDomain and, when saving, stored under
/// the same name below persistentDataPath; a full URL is stored under its last path part. The
/// first failing file stops the list and calls onFail; otherwise onComplete follows the last
/// file. The subclass moves the bytes (BeginLoad, then OnLoadFinish or OnLoadError on the main
/// thread).
/// </summary>
public abstract class OzAbsLoader : MonoBehaviour
{
    private List<string> mFiles = new List<string>();
    private int mIndex = 0;
    private Action mOnComplete;
    private Action mOnFail;
    private bool mSaveFile;
    private bool mKeepData;
    private bool mLoading = false;

    /// <summary>Request timeout of each file, in milliseconds.</summary>
    protected int mTimeout = 30000;

    /// <summary>Bytes of the files finished so far.</summary>
    private long mFinishedBytes = 0;

    /// <summary>Bytes of the current file received, and its size (0 while unknown); set by the subclass.</summary>
    protected long mCurrentLoaded = 0;
    protected long mCurrentTotal = 0;

    private byte[] mFileData;
    private string mLocalFilePath = string.Empty;
    private string mCurrentUrl = string.Empty;

    /// <summary>Bytes of the last file loaded, when the request keeps them.</summary>
    public byte[] FileData
    {
        get { return mFileData; }
    }

    /// <summary>Where the current (or last) file is saved.</summary>
    public string LocalFilePath
    {
        get { return mLocalFilePath; }
    }

    public string CurrentUrl
    {
        get { return mCurrentUrl; }
    }

    public bool IsLoading
    {
        get { return mLoading; }
    }

    /// <param name="files">relative names or full URLs</param>
    /// <param name="timeout">per file, in milliseconds</param>
    /// <param name="saveFile">write each file under persistentDataPath</param>
    /// <param name="keepData">keep the bytes of the last file in FileData</param>
    public void Request(List<string> files, Action onComplete, Action onFail, int timeout, bool saveFile, bool keepData)
    {
        mFiles = new List<string>(files);
        mOnComplete = onComplete;
        mOnFail = onFail;
        mTimeout = timeout;
        mSaveFile = saveFile;
        mKeepData = keepData;
        mFileData = null;
        mFinishedBytes = 0;
        mIndex = -1;
        mLoading = true;
        LoadNext();
    }

    /// <summary>
    /// Bytes received and bytes expected so far; the sizes of files not yet started are unknown.
    /// </summary>
    public void GetProgress(out long loaded, out long total)
    {
        long current = mCurrentLoaded;
        loaded = mFinishedBytes + current;
        total = mFinishedBytes + Math.Max(mCurrentTotal, current);
    }

    protected abstract void BeginLoad(string url, int timeout);

    protected void OnLoadFinish(byte[] data)
    {
        if (!mLoading)
        {
            return;
        }
        if (data == null)
        {
            data = new byte[0];
        }
        mFinishedBytes += data.Length;
        mCurrentLoaded = 0;
        mCurrentTotal = 0;
        if (mKeepData)
        {
            mFileData = data;
        }
        if (mSaveFile)
        {
            FileTools.BytesToFile(data, LocalName(mFiles[mIndex]), Application.persistentDataPath);
        }
        LoadNext();
    }

    protected void OnLoadError(string error)
    {
        if (!mLoading)
        {
            return;
        }
        Debug.Log("OzAbsLoader fail: " + mCurrentUrl + " " + error);
        mLoading = false;
        mCurrentLoaded = 0;
        mCurrentTotal = 0;
        if (mOnFail != null)
        {
            mOnFail();
        }
    }

    private void LoadNext()
    {
        mIndex++;
        if (mIndex >= mFiles.Count)
        {
            mLoading = false;
            if (mOnComplete != null)
            {
                mOnComplete();
            }
            return;
        }
        string file = mFiles[mIndex];
        mCurrentUrl = file.Contains("://") ? file : GameUtil.AssetDomain + file;
        mLocalFilePath = Application.persistentDataPath + "/" + LocalName(file);
        mCurrentLoaded = 0;
        mCurrentTotal = 0;
        BeginLoad(mCurrentUrl, mTimeout);
    }

    private static string LocalName(string file)
    {
        if (file.Contains("://"))
        {
            return file.Substring(file.LastIndexOf('/') + 1);
        }
        return file;
    }
}
