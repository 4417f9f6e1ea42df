/*
 * Caches reflection lookups in two levels of synchronized Hashtables. GetMemberCache returns a
 * per-type table keyed by Type. GetMemberInfo fills that table with members keyed by name, so
 * callers should pass it the matching type. Both methods use double-checked locking, so concurrent
 * first requests share a single entry.
 */
namespace Galbenia.Reflection;

using System.Collections;
using System.Reflection;

/// <summary>
/// 具有缓存机制的成员反射类
/// </summary>
public static class ReflectionMemberCache
{
    private static readonly Hashtable typeCache = Hashtable.Synchronized(new Hashtable());

    /// <summary>
    /// Get member cache
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns>hashtable</returns>
    public static Hashtable GetMemberCache(Type type)
    {
        var memCache = (Hashtable?)typeCache[type];
        if (memCache == null)
        {
            lock (typeCache)
            {
                // Read again under the lock, because another thread may have added the table after
                // the unlocked check.
                memCache = (Hashtable?)typeCache[type];
                if (memCache == null)
                {
                    memCache = Hashtable.Synchronized([]);
                    typeCache[type] = memCache;
                }
            }
        }
        return memCache;
    }

    /// <summary>
    /// 在缓存区获取 MemberInfo 实例，如果不存在，则创建并加入缓存,调用端并不知晓当前是从缓存中拿的，  
    /// 还是根据反射新创建的  
    /// </summary>
    /// <param name="cache">指定类型的缓存</param>
    /// <param name="type">类型</param>
    /// <param name="name">成员名</param>
    public static MemberInfo GetMemberInfo(Hashtable cache, Type type, string name)
    {
        var localMemberInfo = (MemberInfo)cache[name]!;
        if (localMemberInfo == null)
        {
            lock (cache)
            {
                localMemberInfo = (MemberInfo)cache[name]!;

                if (localMemberInfo == null)
                {
                    var bindingFlags = BindingFlags.Public | BindingFlags.Instance;
                    // Public instance properties are tried first. An event is looked up only when
                    // no such property exists.
                    localMemberInfo = type.GetProperty(name, bindingFlags)!;
                    localMemberInfo ??= type.GetEvent(name, bindingFlags)!;
                    cache[name] = localMemberInfo;
                }
            }
        }
        return localMemberInfo;
    }
}
