using System.Text;
using System.Text.RegularExpressions;

namespace QuaraNo.Common.Extensions;

public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the file name in double quotes so that a started process receives it as one
    /// argument. .NET splits an argument string by the same rules on every platform, so the
    /// platform changes nothing: a double quote is escaped with a backslash, and the backslashes
    /// before it or at the end are doubled.
    /// </summary>
    public static StringBuilder AppendConsoleFileName(this StringBuilder stringBuilder, PlatformID platform,
        string fileName)
    {
        string escaped = Regex.Replace(fileName, @"(\\*)""", @"$1$1\""");
        escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
        return stringBuilder.Append('"').Append(escaped).Append('"');
    }
}
