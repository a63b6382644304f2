using System;

namespace Localization
{
    /// <summary>
    /// The table of the strings that the code hides (SQL texts and column names of CDownLoadFile).
    /// Those strings are not in the source: nothing here decodes them or stands in for them, so
    /// every read fails with this exception.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int n)
        {
            throw new NotSupportedException("StringTable entry " + n + " is hidden and not in the source");
        }
    }
}
