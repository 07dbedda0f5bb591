// The client's own in-process cache library, written for this project: one shared cache per
// name for the whole process, so every module loaded into it sees the same "system" cache.
using System.Collections.Generic;

namespace IxleVan.Common.EnterpriseLibrary.Data
{
    /// <summary>
    /// 缓存管理：按名称取进程内唯一的缓存
    /// </summary>
    public static class CacheDataManager
    {
        private static readonly Dictionary<string, CacheDataBase> caches = new Dictionary<string, CacheDataBase>();

        /// <summary>
        /// 取名为cacheName的缓存，没有时创建；同名总是同一个实例(线程安全)
        /// </summary>
        public static CacheDataBase GetCacheDataSafe(string cacheName)
        {
            lock (caches)
            {
                CacheDataBase cache;
                if (!caches.TryGetValue(cacheName, out cache))
                {
                    cache = new CacheDataBase();
                    caches.Add(cacheName, cache);
                }
                return cache;
            }
        }
    }

    /// <summary>
    /// 缓存：键值对
    /// </summary>
    public class CacheDataBase
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// 取缓存数据，没有时返回null
        /// </summary>
        public object GetCacheData(string key)
        {
            lock (items)
            {
                object value;
                items.TryGetValue(key, out value);
                return value;
            }
        }

        /// <summary>
        /// 存入或替换缓存数据
        /// </summary>
        public void SetCacheData(string key, object value)
        {
            lock (items)
            {
                items[key] = value;
            }
        }
    }
}
