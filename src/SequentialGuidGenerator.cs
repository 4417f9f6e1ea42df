using System;
using System.Security.Cryptography;

namespace Galbenia
{
    /// <summary>
    ///     Implements IGuidGenerator to generate sequential GUIDs.
    ///     Reference:
    ///     http://www.informit.com/blogs/blog.aspx?uk=Optimizing-the-Identity-Key-Table-with-Efficient-Generator-Classes
    ///     http://nhforge.org/blogs/nhibernate/archive/2011/03/03/effective-guid-primary-keys-with-nhibernate.aspx
    ///     http://stackoverflow.com/questions/1167967/c-sharp-version-of-sql-servers-newsequentialid
    /// </summary>
    public class SequentialGuidGenerator : IGuidGenerator
    {
        /// <summary>
        /// There is one shared instance, so a DatabaseType set on it applies to every caller.
        /// </summary>
        public static SequentialGuidGenerator Instance { get; } = new SequentialGuidGenerator();
        public SequentialGuidDatabaseType DatabaseType { get; set; }
        private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();
        private SequentialGuidGenerator()
        {
            DatabaseType = SequentialGuidDatabaseType.SqlServer;
        }

        public Guid Create()
        {
            return Create(DatabaseType);
        }

        public Guid Create(SequentialGuidDatabaseType databaseType)
        {
            // Undefined enum values throw. MySql and PostgreSql both use the string layout.
            switch (databaseType)
            {
                case SequentialGuidDatabaseType.SqlServer:
                    return Create(SequentialGuidType.SequentialAtEnd);
                case SequentialGuidDatabaseType.Oracle:
                    return Create(SequentialGuidType.SequentialAsBinary);
                case SequentialGuidDatabaseType.MySql:
                    return Create(SequentialGuidType.SequentialAsString);
                case SequentialGuidDatabaseType.PostgreSql:
                    return Create(SequentialGuidType.SequentialAsString);
                default:
                    throw new InvalidOperationException();
            }
        }

        public Guid Create(SequentialGuidType guidType)
        {
            //We start with 10 bytes of cryptographically strong random data.
            var randomBytes = new byte[10];
            // The shared generator is locked, so concurrent calls never use it at the same time.
            Rng.Locking(r => r.GetBytes(randomBytes));

            //Now we have the random basis for our guid... next we need to take the 
            //current timestamp and convert it to an array oh bytes 
            var timestampBytes = BitConverter.GetBytes(DateTime.UtcNow.Ticks / 10000L);

            //Always use big endian (network byte order) to ensure proper sorting when converted to a string.
            //This is important when we are sorting them as strings.

            //Reverse the array if the system architecture isn't big endian.
            if (BitConverter.IsLittleEndian)
            {
                // Ticks / 10000 gives milliseconds since year 1. IDs created in the same
                // millisecond share this part and sort randomly among themselves.
                Array.Reverse(timestampBytes);
            }

            // Only bytes 2 to 7 of the big-endian value are copied, i.e. the low 48 bits. 2^48 ms
            // is about 8,900 years, so the two dropped high bytes stay zero until then.
            var guidBytes = new byte[16];

            switch (guidType)
            {
                case SequentialGuidType.SequentialAsString:
                case SequentialGuidType.SequentialAsBinary:
                    //For string and byte-array version, we copy the timestamp first, followed
                    //by the random bytes. 
                    //For sql-server version, we copy the random bytes first, followed by the timestamp.

                    Buffer.BlockCopy(timestampBytes, 2, guidBytes, 0, 6);
                    Buffer.BlockCopy(randomBytes, 0, guidBytes, 6, 10);

                    //If formatting as a string, we have to compensate for the fact
                    //that .NET regards the Data1 and Data2 block as an Int32 and an Int16, 
                    //respectively.  That means that it switches the order on little-endian
                    //systems.  So again, we have to reverse.
                    if (guidType == SequentialGuidType.SequentialAsString &&
                        BitConverter.IsLittleEndian)
                    {
                        // Data3 (bytes 6 and 7) is also shown swapped, but it holds only random
                        // bytes, so ordering is unaffected.
                        Array.Reverse(guidBytes, 0, 4);
                        Array.Reverse(guidBytes, 4, 2);
                    }

                    break;
                case SequentialGuidType.SequentialAtEnd:
                    //For MS-SQL, we start with the random bytes, followed by the timestamp.
                    //We can do sequential but not natural sort order because of the 
                    //endianness issue on the ms system.
                    //But its not a problem since sql-server knows how to do the order by on 
                    //the guid datatype.
                    Buffer.BlockCopy(randomBytes, 0, guidBytes, 0, 10);
                    // SQL Server compares uniqueidentifier values starting from the last six
                    // bytes, so the timestamp placed here drives index order.
                    Buffer.BlockCopy(timestampBytes, 2, guidBytes, 10, 6);
                    break;
            }

            return new Guid(guidBytes);
        }
    }
}
