using System.IO;

/// <summary>
/// File helpers for the downloaded bundles and saved configs under persistentDataPath; the
/// folders are made by DirectoryUtil.
/// </summary>
public class FileTools
{
    public static bool IsExistFile(string path)
    {
        return !string.IsNullOrEmpty(path) && File.Exists(path);
    }

    /// <summary>
    /// The whole file, or null when it does not exist.
    /// </summary>
    public static byte[] FileToBytes(string path)
    {
        if (!IsExistFile(path))
        {
            return null;
        }
        return File.ReadAllBytes(path);
    }

    /// <summary>
    /// Writes the bytes to basePath/relativePath, making the folders of relativePath first
    /// ("Tank/T34_2.assetbundle" makes basePath/Tank).
    /// </summary>
    public static void BytesToFile(byte[] data, string relativePath, string basePath)
    {
        Directory.CreateDirectory(basePath);
        DirectoryUtil.CreateDirectory(relativePath, basePath);
        File.WriteAllBytes(basePath + DirectoryUtil.PATH_SPLIT_CHAR + relativePath, data);
    }

    public static void DeleteFile(string path)
    {
        if (IsExistFile(path))
        {
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
