// Replacement for the maker's utility library (qs.com.Fun), written from the program's calls.
using System;

namespace qs.com
{
    public class Fun
    {
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Whole seconds since 1970-01-01 UTC.</summary>
        public static long DateTimeToUTC(DateTime t)
        {
            return (long)Math.Floor((t.ToUniversalTime() - epoch).TotalSeconds);
        }
    }
}
