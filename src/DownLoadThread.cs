/*
 * Downloads one URL into a local file and can resume a partial download. When the target file
 * exists, its length becomes the HTTP Range start and new bytes are appended. Otherwise the
 * directories are created and the file is made fresh. Down runs synchronously through the whole
 * transfer and calls the completion delegate only on success.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

public class DownLoadThread
{
    private string sName;                    //存储文件名
    private string sUrl;                  //下载路径
    private string sBasePath;
    public float progress;
    public delegate void DownLoadThreadComplete();
    DownLoadThreadComplete onLoadFinish;


    public DownLoadThread(string name,string url,DownLoadThreadComplete callback,string basePath = "")
    {
        sName = name;
        sUrl = url;
        onLoadFinish = callback;
        sBasePath = basePath;
    }

    /// <summary>
    /// 利用Http和文件流的原理来传送资料
    /// </summary>
    public void Down()
    {   
        long totalReceived = 0;
        long startPos = 0;
        FileStream fs;
        if (File.Exists(sName))
        {
            // OpenWrite leaves the position at 0, so seeking by the file's length from Current
            // lands at the end. A 5000-byte partial file therefore resumes writing at byte 5000.
            fs = File.OpenWrite(sName);
            startPos = fs.Length;
            fs.Seek(startPos, SeekOrigin.Current);   //移动文件流中的当前指针
        }
        else
        {
            string basePath = sBasePath;
            // Only the part of the name after basePath goes to the directory helper. For example,
            // name "/data/a/b.bin" with basePath "/data" passes "/a/b.bin". With no base path the
            // whole name is passed.
            DirectoryUtil.CreateDirectory(string.IsNullOrEmpty(basePath) ? sName : sName.Replace(basePath, string.Empty), basePath);
            fs = new FileStream(sName, FileMode.Create);
            startPos = 0;
        }
        try
        {
            HttpWebRequest webRequest = WebRequest.Create(sUrl) as HttpWebRequest;
            byte[] btContent = new byte[1024];
            int intSize = 0;
            // A fresh file sends no Range header, so the server returns the whole body from byte
            // 0.
            if (startPos > 0)
            {
                webRequest.AddRange(startPos);             //设置Range值，与上面的fs.Seek用意相同，是为了定义远程文件读取位置
            }
            Stream sreamResponse = webRequest.GetResponse().GetResponseStream();
            intSize = sreamResponse.Read(btContent, 0, 1024);
            // Copies the body in 1024-byte chunks until Read returns 0 at the end of the stream.
            while (intSize > 0)
            {
                fs.Write(btContent, 0, intSize);
                intSize = sreamResponse.Read(btContent, 0, 1024);
                totalReceived += intSize;
                GameUtil.Log(totalReceived);
            }
            // The callback runs only after the whole body is written. On any other exception the partial
            // file is kept for a later resume, and the callback is not called.
            fs.Close();
            sreamResponse.Close();
            if (onLoadFinish != null)
            {
                onLoadFinish();
            }
            GameUtil.Log("Load Complete");
        }
        catch (WebException e)
        {
            fs.Close();
            HttpWebResponse errorResponse = e.Response as HttpWebResponse;
            // The 416 status counts as success only when a resume was requested. A fresh request
            // never sends a Range header, so for it a 416 is just logged.
            if (startPos > 0 && errorResponse != null && errorResponse.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
            {
                // The existing file already holds the whole body.
                errorResponse.Close();
                if (onLoadFinish != null)
                {
                    onLoadFinish();
                }
                GameUtil.Log("Load Complete");
            }
            else
            {
                GameUtil.Log(e.Message);
            }
        }
        catch (System.Exception e)
        {
            fs.Close();
            GameUtil.Log(e.Message);
        }
    }
}
