// Stand-in for Better Streaming Assets: reads the files under Application.streamingAssetsPath.
// Paths are relative to that folder ("foo.bar" or "/foo.bar"), as the plugin's are.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class BetterStreamingAssets
{
    private static string _root;

    public static void Initialize()
    {
        _root = Path.GetFullPath(Application.streamingAssetsPath);
    }

    // The files directly in the folder, as paths relative to the streaming assets folder.
    public static string[] GetFiles(string path)
    {
        string dir = FullPath(path);
        if (!Directory.Exists(dir))
        {
            return new string[0];
        }
        return Directory.GetFiles(dir)
            .Select(f => Path.GetRelativePath(_root, f).Replace('\\', '/'))
            .OrderBy(f => f, StringComparer.Ordinal)
            .ToArray();
    }

    public static byte[] ReadAllBytes(string path)
    {
        return File.ReadAllBytes(FullPath(path));
    }

    private static string FullPath(string path)
    {
        if (_root == null)
        {
            throw new InvalidOperationException("BetterStreamingAssets.Initialize has not been called.");
        }
        string relative = (path ?? "").Replace('\\', '/').Trim('/');
        return relative.Length == 0 ? _root : Path.Combine(_root, relative);
    }
}
