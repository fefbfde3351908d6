/*
 * Creates the chain of folders that a relative file path needs under a base folder, and
 * recursively deletes a folder together with its files and subfolders. Paths are split and rebuilt
 * on forward slashes only.
 */
using System;
using UnityEngine;
using System.IO;

/// <summary>
/// 文件目录管理工具
/// </summary>
public class DirectoryUtil
{
    public const string PATH_SPLIT_CHAR = "/";

    /// <summary>
    /// 根据相对路径创建目录
    /// 输入路径的最后一项为文件名，不需要创建目录，因此忽略最后一项
    /// </summary>
    /// <param name="path">相对路径地址</param>
    /// <param name="basePath"></param>
    /// <returns></returns>
    public static bool CreateDirectory(string path, string basePath)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        //根据路径分割符分割路径
        string[] dirArr = path.Split(PATH_SPLIT_CHAR.ToCharArray());

        //累积目录
        string currentPath = basePath;

        // The loop stops before the last segment, which is the file name. For example, "a/b/c.txt"
        // under base "D" creates D/a and then D/a/b. Empty segments from leading or doubled
        // slashes are skipped.
        for (int i = 0; i < dirArr.Length - 1; i++)
        {
            //如果为空目录忽略不计
            if (string.IsNullOrEmpty(dirArr[i]))
            {
                continue;
            }

            currentPath = currentPath + PATH_SPLIT_CHAR + dirArr[i];
            DirectoryInfo dir = new DirectoryInfo(currentPath);

            //如果路径不存在，创建当前目录
            if (!dir.Exists)
            {
                dir.Create();
            }
        }

        return true;
    }

    /// <summary>
    /// 删除文件夹
    /// </summary>
    /// <param name="path"></param>
    public static bool DeleteDirectory(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        string deletePath = path;
        DirectoryInfo dir = new DirectoryInfo(deletePath);

        //如果路径不存在，改用其所在目录
        if (!dir.Exists)
        {
            // When the given path does not exist as a folder, the text up to and including the
            // last slash is used instead. For example, "x/y/file" falls back to "x/y/".
            dir = new DirectoryInfo(deletePath.Substring(0, deletePath.LastIndexOf("/") + 1));
        }

        if (!dir.Exists)
        {
            return false;
        }

        //遍历删除所有文件
        foreach (FileInfo fileInfo in dir.GetFiles())
        {
            // Attributes are reset to Normal first so that a read-only file does not block the
            // delete.
            File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
            fileInfo.Delete();
        }

        //遍历删除所有子文件夹
        DirectoryInfo[] childDic = dir.GetDirectories();

        foreach (DirectoryInfo childDir in childDic)
        {
            // Each child is emptied by this recursion before dir.Delete runs, because the
            // parameterless DirectoryInfo.Delete needs the folder to be empty.
            DeleteDirectory(childDir.FullName);
        }

        //删除当前文件夹
        dir.Delete();

        return true;
    }
}
