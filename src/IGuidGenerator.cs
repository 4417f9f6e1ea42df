using System;

namespace Galbenia
{
    /// <summary>
    /// Makes new Guid values; SequentialGuidGenerator and RegularGuidGenerator implement it.
    /// </summary>
    public interface IGuidGenerator
    {
        Guid Create();
    }
}
