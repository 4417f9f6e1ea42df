/*
 * Marker attribute with no data, for classes, properties and fields.
 */
namespace Galbenia.AutoMappers;

/// <summary>
/// 忽略映射
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
public class IgnoreMapAttribute : Attribute
{
    public IgnoreMapAttribute()
    {
    }
}
