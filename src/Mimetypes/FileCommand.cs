/*
 * Runs the external "file" utility to identify a file's MIME type and character set. Available
 * detects the utility once per instance and caches the result, and DetectEncoding and
 * GetMimeTypeString check it first, throwing when the utility is missing. On Unix and macOS the
 * command on the PATH is used. On Windows it is file.exe under WindowsCygwinBinPathStorage, which
 * must therefore be set before the first Available check. GetMimetypeByFileCommand builds the
 * platform-specific argument line and returns the first output line, which the public methods trim
 * or map to an Encoding.
 */
using System.Runtime.InteropServices;
using System.Text;
using QuaraNo.Common.Extensions;
using QuaraNo.Common.IO.Cli;
using Process = QuaraNo.Common.IO.Cli.Process;

namespace QuaraNo.Common.Mimetypes;

public class FileCommand
{
    public virtual string? WindowsCygwinBinPathStorage { get; set; }
    /// <summary>
    /// Null until Available is first read; afterwards it holds the cached detection result, so
    /// later changes to the Cygwin path or the PATH are not seen.
    /// </summary>
    private bool? FileCommandDetected;

    public virtual bool Available
    {
        get
        {
            if (!FileCommandDetected.HasValue)
            {
                // Double-checked so that concurrent first reads run DetectAvailable only once. The
                // lock is on the type, so it is shared by every instance.
                lock (typeof(FileCommand))
                {
                    if (!FileCommandDetected.HasValue)
                    {
                        FileCommandDetected = DetectAvailable();
                    }
                }
            }

            return FileCommandDetected.GetValueOrDefault();
        }
    }

    public virtual bool DetectAvailable()
    {
        bool fileCommandDetected = false;

        switch (Environment.OSVersion.Platform)
        {
            case PlatformID.MacOSX:
            case PlatformID.Unix:

                fileCommandDetected = Process.Execute("which", "file");
                break;
            default:
                // Any non-Unix platform takes this branch and needs the Cygwin path; without it
                // the utility counts as unavailable rather than throwing.
                if (string.IsNullOrEmpty(WindowsCygwinBinPathStorage))
                {
                    fileCommandDetected = false;
                    return false;
                }

                fileCommandDetected =
                    new FileInfo(Path.GetFullPath(Path.Combine(WindowsCygwinBinPathStorage, "file.exe")))
                        .Exists;
                break;
        }

        return fileCommandDetected;
    }

    public virtual Encoding DetectEncoding(FileInfo fi)
    {
        if (!Available)
        {
            throw new Exception("File command not available");
        }

        if (!fi.Exists)
        {
            throw new FileNotFoundException(fi.FullName);
        }

        // UTF-8 is the result when the command output is empty or names none of the charsets
        // below. Example: "text/plain; charset=iso-8859-1" contains "iso-8859" and yields Latin1.
        var encoding = System.Text.Encoding.UTF8;
        var mimetypestr = GetMimetypeByFileCommand(fi);
        if (mimetypestr != null && !string.IsNullOrEmpty(mimetypestr))
        {
            if (mimetypestr.IndexOf("utf-8", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                encoding = System.Text.Encoding.UTF8;
            }
            else if (mimetypestr.IndexOf("iso-8859", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                encoding = System.Text.Encoding.Latin1;
            }
            else if (mimetypestr.IndexOf("unknown-8bit", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252)!;
            }
            else if (mimetypestr.StartsWith("ascii text", StringComparison.OrdinalIgnoreCase))
            {
                encoding = System.Text.Encoding.GetEncoding(1252);
            }
        }

        return encoding;
    }

    public string? GetMimeTypeString(FileInfo fi)
    {
        if (!this.Available)
        {
            throw new Exception("File command not available");
        }

        if (!fi.Exists)
        {
            throw new FileNotFoundException();
        }

        string? mimeType = GetMimetypeByFileCommand(fi);
        if (!string.IsNullOrEmpty(mimeType))
        {
            // Cuts off the parameters after the first semicolon, so "text/plain; charset=us-ascii"
            // becomes "text/plain". A semicolon at position 0 leaves the string as it is.
            int semiColon = mimeType.IndexOf(";", StringComparison.Ordinal);
            if (semiColon > 0)
            {
                mimeType = mimeType.Substring(0, semiColon).Trim();
            }
        }

        return mimeType;
    }


    protected virtual string? GetMimetypeByFileCommand(FileInfo fi)
    {
        if (!Available)
        {
            throw new Exception("File command not available");
        }


        Dictionary<string, string>? envVars = null;
        string fileCmd = "file";
        StringBuilder parametersStringBuilder = new StringBuilder();
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            parametersStringBuilder.Append("-b -I ").AppendConsoleFileName(PlatformID.MacOSX, fi.FullName);
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ||
                 Environment.OSVersion.Platform == PlatformID.Unix)
        {
            parametersStringBuilder.Append("-b -i ").AppendConsoleFileName(PlatformID.Unix, fi.FullName);
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // Available is cached, so the path may have been cleared since detection; this check
            // covers that case.
            if (string.IsNullOrEmpty(WindowsCygwinBinPathStorage))
            {
                throw new CygwinNotAvailableException();
            }

            // Cygwin's nodosfilewarning option turns off its warning about the Windows-style path
            // passed as the argument.
            envVars = new Dictionary<string, string>
            {
                { "CYGWIN", "nodosfilewarning" }
            };
            fileCmd = Path.GetFullPath(Path.Combine(WindowsCygwinBinPathStorage, "file.exe"));

            parametersStringBuilder.Append("-b -I ").AppendConsoleFileName(PlatformID.Win32Windows, fi.FullName);
        }
        else
        {
            throw new PlatformNotSupportedException();
        }

        // -b leaves the file name out of the output, so the returned first line starts with the
        // type itself.
        return Process.ExecuteGetFirstLine(fileCmd, parametersStringBuilder.ToString(), 3000, envVars);
    }
}

public class CygwinNotAvailableException : Exception
{
    public CygwinNotAvailableException() : base(
        "Cygwin path is not set. Please add the full path to the cygwin installation.")
    {
    }
}
