// Stand-in for the NativeShare plugin (global class NativeShare): the share sheet. Share logs what
// would be shared; there is no other app to share with.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NativeShare
{
    private readonly List<string> _files = new List<string>();
    private readonly List<string> _mimes = new List<string>();
    private string _text = string.Empty;
    private string _title = string.Empty;

    public NativeShare AddFile(string filePath, string mime = null)
    {
        if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        {
            _files.Add(filePath);
            _mimes.Add(mime ?? string.Empty);
        }
        else
        {
            Debug.LogError("Share Error: file does not exist at path or permission denied: " + filePath);
        }
        return this;
    }

    public NativeShare SetText(string text)
    {
        _text = text ?? string.Empty;
        return this;
    }

    public NativeShare SetTitle(string title)
    {
        _title = title ?? string.Empty;
        return this;
    }

    public void Share()
    {
        if (_files.Count == 0 && _text.Length == 0)
        {
            Debug.LogWarning("NativeShare: nothing to share");
            return;
        }
        List<string> files = new List<string>();
        for (int i = 0; i < _files.Count; i++)
        {
            // The MIME type only labels the file in the log here; the real plugin hands it to the
            // platform along with the file.
            files.Add(_mimes[i].Length > 0 ? _files[i] + " (" + _mimes[i] + ")" : _files[i]);
        }
        Debug.Log("NativeShare: shared \"" + _title + "\" text \"" + _text + "\" files [" + string.Join(", ", files) + "]");
    }
}
