/*
 * Persists small settings in one bucket per Storage value. Instance lazily builds and caches one
 * KeyValueStorage per enum value, and its constructor loads that bucket's JSON file into an
 * in-memory JsonData object. Reads and writes go to that object under a lock on it, and every
 * change rewrites the whole file through Save. Values are stored as JsonData by round-tripping
 * them through JsonMapper, so GetValue<T> rebuilds them with the same mapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Persistent key/value store with one bucket per Storage, each kept as a JSON file under
/// Application.persistentDataPath, so values survive restarts.
/// </summary>
public class KeyValueStorage
{
    public enum Storage
    {
        PREFERENCES,
        INTERNAL_FLAG,
        LAST_PLAYED_QUEST,
        LAST_TROPHY_ANIMATED,
        APP_RATED,
        APP_LIKED
    }

    static readonly Dictionary<Storage, KeyValueStorage> buckets = new Dictionary<Storage, KeyValueStorage>();

    readonly string path;
    readonly JsonData values = new JsonData();

    KeyValueStorage(Storage storage)
    {
        // Enum ToString gives the member name, so PREFERENCES maps to
        // <persistentDataPath>/KeyValueStorage/PREFERENCES.json.
        path = Path.Combine(Application.persistentDataPath, "KeyValueStorage", storage + ".json");
        // Typed as an empty object so that a bucket with no file accepts keys and saves as {}; an
        // existing file replaces it.
        values.SetJsonType(JsonType.Object);
        if (File.Exists(path))
        {
            values = JsonMapper.ToObject(File.ReadAllText(path));
        }
    }

    /// <summary>
    /// Loads every bucket from disk.
    /// </summary>
    public static void Init()
    {
        foreach (Storage storage in Enum.GetValues(typeof(Storage)))
        {
            Instance(storage);
        }
    }

    public static KeyValueStorage Instance(Storage storage)
    {
        KeyValueStorage bucket;
        if (!buckets.TryGetValue(storage, out bucket))
        {
            buckets[storage] = bucket = new KeyValueStorage(storage);
        }
        return bucket;
    }

    public T GetValue<T>(string key)
    {
        return GetValue(key, default(T));
    }

    public T GetValue<T>(string key, T defaultValue)
    {
        lock (values)
        {
            if (!values.ContainsKey(key))
            {
                return defaultValue;
            }
            // LitJson reads values only inside a container, hence the one-element array.
            JsonData value = values[key];
            // A stored JSON null yields default(T), not defaultValue; only a missing key returns
            // defaultValue.
            return value == null ? default(T) : JsonMapper.ToObject<T[]>("[" + value.ToJson() + "]")[0];
        }
    }

    public void SetValue<T>(string key, T value)
    {
        Put(key, value);
        Save();
    }

    public void SetValueAsync<T>(string key, T value, Action<WorkQueue.Response> done)
    {
        Put(key, value);
        // Put runs before this method returns, so later GetValue calls see the value at once. Only
        // the file write is handed to WorkQueue.Do, with done passed along.
        WorkQueue.Do(() => { Save(); return null; }, done);
    }

    public bool Contains(string key)
    {
        lock (values)
        {
            return values.ContainsKey(key);
        }
    }

    public bool Remove(string key)
    {
        lock (values)
        {
            if (!values.ContainsKey(key))
            {
                return false;
            }
            values.Remove(key);
        }
        Save();
        return true;
    }

    void Put<T>(string key, T value)
    {
        lock (values)
        {
            // The one-element array trick in reverse: serialize { value }, parse it back and keep
            // element 0 as a JsonData node.
            values[key] = JsonMapper.ToObject(JsonMapper.ToJson(new T[] { value }))[0];
        }
    }

    void Save()
    {
        lock (values)
        {
            // Creates the KeyValueStorage folder on the first save; an existing folder is left as
            // is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, values.ToJson());
        }
    }
}
