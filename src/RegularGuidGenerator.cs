/*
 * IGuidGenerator that returns random, non-sequential GUIDs from Guid.NewGuid. Create is virtual so
 * subclasses can replace it.
 */
using System;

namespace Galbenia
{
    public class RegularGuidGenerator : IGuidGenerator
    {
        public virtual Guid Create()
        {
            return Guid.NewGuid();
        }
    }
}
