// Stand-in for Unity Addressables (UnityEngine.AddressableAssets, UnityEngine.ResourceManagement.AsyncOperations):
// LoadAsset<TextAsset>(key) reads <Host.DataPath>/<key>.* ; Instantiate(key) builds the prefab registered with
// Host.RegisterPrefab. Both complete on the next frame, like an asynchronous load.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    internal enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>
    /// A class here, while Unity's AsyncOperationHandle is a struct, so copies of a handle share
    /// one state.
    /// </summary>
    public class AsyncOperationHandle<TObject>
    {
        readonly List<Action<AsyncOperationHandle<TObject>>> m_callbacks = new List<Action<AsyncOperationHandle<TObject>>>();
        public TObject Result { get; private set; }
        internal AsyncOperationStatus Status { get; private set; }
        bool IsDone => Status != AsyncOperationStatus.None;

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { if (IsDone) value(this); else m_callbacks.Add(value); }
            remove { m_callbacks.Remove(value); }
        }
        internal void Complete(TObject result)
        {
            Result = result;
            Status = result == null ? AsyncOperationStatus.Failed : AsyncOperationStatus.Succeeded;
            foreach (var cb in m_callbacks.ToArray()) cb(this);
            m_callbacks.Clear();
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<TObject> LoadAsset<TObject>(object key)
        {
            var h = new AsyncOperationHandle<TObject>();
            Host.Later(() =>
            {
                object asset = null;
                string[] files = Directory.Exists(Host.DataPath) ? Directory.GetFiles(Host.DataPath, key + ".*") : new string[0];
                // Only TextAsset loads are served. Any other type completes with null and Failed,
                // where Addressables would load the asset of that type.
                if (files.Length > 0 && typeof(TObject) == typeof(TextAsset))
                    asset = new TextAsset(File.ReadAllBytes(files[0])) { name = key.ToString() };
                h.Complete((TObject)asset);
            });
            return h;
        }

        public static AsyncOperationHandle<GameObject> Instantiate(object key, Transform parent = null, bool instantiateInWorldSpace = false)
        {
            var h = new AsyncOperationHandle<GameObject>();
            Host.Later(() =>
            {
                GameObject g = null;
                if (Host.s_prefabs.TryGetValue(key.ToString(), out var build))
                {
                    Host.s_buildDepth++;
                    try { g = build(); if (parent != null) g.transform.SetParent(parent, instantiateInWorldSpace); }
                    finally { Host.s_buildDepth--; }
                    Host.WakeTree(g);
                }
                h.Complete(g);
            });
            return h;
        }

        // nothing is cached here: a released asset is left to the garbage collector
        public static void Release<TObject>(TObject obj) { }

        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance == null) return false;
            Object.Destroy(instance);
            return true;
        }
    }
}
