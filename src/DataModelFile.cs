using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Downloads the binary (Thrift) data-model file and keeps it under the persistent data path,
/// where InitializationManager loads it from.
/// </summary>
public class DataModelFile : Singleton<DataModelFile>
{
    static readonly HttpClient client = new HttpClient();

    public static string LocalPath
    {
        get { return Path.Combine(Application.persistentDataPath, "DataModel.bytes"); }
    }

    // cb gets null once the file is saved, or the error.
    public void DownloadThriftDynamic(string url, Action<string> cb)
    {
        StartCoroutine(Download(url, cb));
    }

    IEnumerator Download(string url, Action<string> cb)
    {
        Task<byte[]> task = client.GetByteArrayAsync(url);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        string error = task.IsFaulted ? task.Exception.GetBaseException().Message : null;
        if (error == null)
        {
            try
            {
                // Written beside and moved over, so a broken download never replaces a good file.
                string part = LocalPath + ".part";
                Directory.CreateDirectory(Path.GetDirectoryName(LocalPath));
                File.WriteAllBytes(part, task.Result);
                File.Move(part, LocalPath, true);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        cb(error);
    }
}
