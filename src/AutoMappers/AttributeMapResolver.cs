/*
 * AutoMapper value resolver that uses reflection to read one fixed source member from each source
 * object, and returns null when the source itself is null.
 */
using System.Reflection;
using AutoMapper;

namespace Galbenia.AutoMappers;

internal class AttributeMapResolver : IValueResolver<object?, object?, object?>
{
    private readonly MemberInfo _sourceMember;

    public AttributeMapResolver(MemberInfo sourceMember)
    {
        _sourceMember = sourceMember;
    }

    public object? Resolve(object? source, object? destination, object? destMember, ResolutionContext context)
    {
        if (source == null)
        {
            return null;
        }
        // Any member that is not a property is read as a field.
        return _sourceMember.MemberType == MemberTypes.Property ? ((PropertyInfo)_sourceMember).GetValue(source, null) : ((FieldInfo)_sourceMember).GetValue(source);
    }
}
