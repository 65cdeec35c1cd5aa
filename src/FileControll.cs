using System.IO;

/// <summary>
/// 文件读写工具
/// </summary>
public static class FileControll
{
    /// <summary>
    /// 写入文本文件（UTF-8），目录不存在时自动创建，已有文件会被覆盖
    /// </summary>
    public static void WriteTxtFile(string path, string text)
    {
        string directory = Path.GetDirectoryName(path);
        // A bare file name has no directory part, so it is written in the current directory.
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }
        File.WriteAllText(path, text ?? "");
    }
}
